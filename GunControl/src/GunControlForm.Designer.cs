namespace GunControl
{
    public partial class GunControlForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GunControlForm));
            this.automationTimer = new System.Windows.Forms.Timer(this.components);
            this.operatorLogGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.errorDialogButton = new Telerik.WinControls.UI.RadButton();
            this.operatorLogTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.controlFirePictureBox = new System.Windows.Forms.PictureBox();
            this.operationGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.stopDepthTextBox = new System.Windows.Forms.TextBox();
            this.onTheFlyLabel = new Telerik.WinControls.UI.RadLabel();
            this.onTheFlyToggle = new Telerik.WinControls.UI.RadToggleSwitch();
            this.stopDepthLabel = new Telerik.WinControls.UI.RadLabel();
            this.depthTextBox = new System.Windows.Forms.TextBox();
            this.warriorDepthLabel = new Telerik.WinControls.UI.RadLabel();
            this.abortButton = new Telerik.WinControls.UI.RadButton();
            this.armGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.enableButton = new RoundButton();
            this.armButton = new RoundButton();
            this.switchToFireTextBox = new System.Windows.Forms.TextBox();
            this.actionButton = new Telerik.WinControls.UI.RadButton();
            this.statusStrip = new Telerik.WinControls.UI.RadStatusStrip();
            this.statusLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.firstSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.progressBar = new Telerik.WinControls.UI.RadProgressBarElement();
            this.secondSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.voltageLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.thirdSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.currentLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.fourthSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.maxCurrentLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.fifthSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.toolVoltageLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.sixthSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.temperatureLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.seventhSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.armedTimeLeftLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.depthTimer = new System.Windows.Forms.Timer(this.components);
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.officeTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.skipContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.skipSwitchItem = new Telerik.WinControls.UI.RadMenuItem();
            this.attachItem = new Telerik.WinControls.UI.RadMenuItem();
            this.gunLegend = new LegendControl();
            this.toolStringDisplay = new ToolStringDisplay();
            this.windowsTheme = new Telerik.WinControls.Themes.Windows8Theme();
            ((System.ComponentModel.ISupportInitialize)(this.operatorLogGroup)).BeginInit();
            this.operatorLogGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorDialogButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.operatorLogTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.controlFirePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.operationGroup)).BeginInit();
            this.operationGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onTheFlyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.onTheFlyToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stopDepthLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warriorDepthLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abortButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.armGroup)).BeginInit();
            this.armGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusStrip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // automationTimer
            // 
            this.automationTimer.Interval = 1000;
            this.automationTimer.Tick += new System.EventHandler(this.automationTimer_Tick);
            // 
            // operatorLogGroup
            // 
            this.operatorLogGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.operatorLogGroup.Controls.Add(this.errorDialogButton);
            this.operatorLogGroup.Controls.Add(this.operatorLogTextBox);
            this.operatorLogGroup.Controls.Add(this.logoPictureBox);
            this.operatorLogGroup.Controls.Add(this.controlFirePictureBox);
            this.operatorLogGroup.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.operatorLogGroup.HeaderText = "Operator Log";
            this.operatorLogGroup.Location = new System.Drawing.Point(244, 292);
            this.operatorLogGroup.Name = "groupBoxOperatorLog";
            this.operatorLogGroup.Size = new System.Drawing.Size(537, 192);
            this.operatorLogGroup.TabIndex = 3;
            this.operatorLogGroup.Text = "Operator Log";
            // 
            // errorDialogButton
            // 
            this.errorDialogButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.errorDialogButton.ForeColor = System.Drawing.Color.Red;
            this.errorDialogButton.Location = new System.Drawing.Point(392, 1);
            this.errorDialogButton.Name = "buttonErrorGenerator";
            this.errorDialogButton.Size = new System.Drawing.Size(137, 25);
            this.errorDialogButton.TabIndex = 30;
            this.errorDialogButton.Text = "Show Error Simulator";
            this.errorDialogButton.ThemeName = "Windows8";
            this.errorDialogButton.Click += new System.EventHandler(this.buttonErrorGenerator_Click);
            // 
            // operatorLogTextBox
            // 
            this.operatorLogTextBox.AutoSize = false;
            this.operatorLogTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.operatorLogTextBox.Location = new System.Drawing.Point(7, 30);
            this.operatorLogTextBox.Multiline = true;
            this.operatorLogTextBox.Name = "textBoxOperatorLog";
            this.operatorLogTextBox.ReadOnly = true;
            this.operatorLogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.operatorLogTextBox.Size = new System.Drawing.Size(522, 155);
            this.operatorLogTextBox.TabIndex = 0;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.logoPictureBox.Location = new System.Drawing.Point(192, 1);
            this.logoPictureBox.Name = "pictureBox1";
            this.logoPictureBox.Size = new System.Drawing.Size(60, 25);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 29;
            this.logoPictureBox.TabStop = false;
            // 
            // controlFirePictureBox
            // 
            this.controlFirePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxControlFire.Image")));
            this.controlFirePictureBox.Location = new System.Drawing.Point(256, 1);
            this.controlFirePictureBox.Name = "pictureBoxControlFire";
            this.controlFirePictureBox.Size = new System.Drawing.Size(132, 25);
            this.controlFirePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.controlFirePictureBox.TabIndex = 28;
            this.controlFirePictureBox.TabStop = false;
            // 
            // operationGroup
            // 
            this.operationGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.operationGroup.Controls.Add(this.stopDepthTextBox);
            this.operationGroup.Controls.Add(this.onTheFlyLabel);
            this.operationGroup.Controls.Add(this.onTheFlyToggle);
            this.operationGroup.Controls.Add(this.stopDepthLabel);
            this.operationGroup.Controls.Add(this.depthTextBox);
            this.operationGroup.Controls.Add(this.warriorDepthLabel);
            this.operationGroup.Controls.Add(this.abortButton);
            this.operationGroup.Controls.Add(this.armGroup);
            this.operationGroup.Controls.Add(this.actionButton);
            this.operationGroup.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.operationGroup.HeaderText = "Gun Control";
            this.operationGroup.Location = new System.Drawing.Point(244, 12);
            this.operationGroup.Name = "groupBoxGunControl";
            this.operationGroup.Size = new System.Drawing.Size(314, 269);
            this.operationGroup.TabIndex = 1;
            this.operationGroup.Text = "Gun Control";
            // 
            // stopDepthTextBox
            // 
            this.stopDepthTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.stopDepthTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.stopDepthTextBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.stopDepthTextBox.ForeColor = System.Drawing.Color.Black;
            this.stopDepthTextBox.Location = new System.Drawing.Point(159, 240);
            this.stopDepthTextBox.MaximumSize = new System.Drawing.Size(110, 22);
            this.stopDepthTextBox.MaxLength = 32;
            this.stopDepthTextBox.MinimumSize = new System.Drawing.Size(110, 22);
            this.stopDepthTextBox.Name = "textBoxStopDepth";
            this.stopDepthTextBox.ReadOnly = true;
            this.stopDepthTextBox.ShortcutsEnabled = false;
            this.stopDepthTextBox.Size = new System.Drawing.Size(110, 22);
            this.stopDepthTextBox.TabIndex = 8;
            this.stopDepthTextBox.TabStop = false;
            this.stopDepthTextBox.Text = "NaN";
            this.stopDepthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stopDepthTextBox.Visible = false;
            this.stopDepthTextBox.WordWrap = false;
            // 
            // onTheFlyLabel
            // 
            this.onTheFlyLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.onTheFlyLabel.ForeColor = System.Drawing.Color.Black;
            this.onTheFlyLabel.Location = new System.Drawing.Point(189, 2);
            this.onTheFlyLabel.Name = "labelAutomation";
            this.onTheFlyLabel.Size = new System.Drawing.Size(65, 19);
            this.onTheFlyLabel.TabIndex = 0;
            this.onTheFlyLabel.Text = "On-the-Fly";
            this.onTheFlyLabel.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.onTheFlyLabel.TextWrap = false;
            // 
            // onTheFlyToggle
            // 
            this.onTheFlyToggle.Location = new System.Drawing.Point(258, 1);
            this.onTheFlyToggle.Name = "toggleSwitchOnTheFly";
            this.onTheFlyToggle.Size = new System.Drawing.Size(50, 20);
            this.onTheFlyToggle.TabIndex = 1;
            this.onTheFlyToggle.TabStop = false;
            this.onTheFlyToggle.Text = "Automation";
            this.onTheFlyToggle.ThemeName = "Office2010Blue";
            this.onTheFlyToggle.ThumbTickness = 19;
            this.onTheFlyToggle.ValueChanged += new System.EventHandler(this.OnTheFlyToggled);
            // 
            // stopDepthLabel
            // 
            this.stopDepthLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.stopDepthLabel.ForeColor = System.Drawing.Color.Black;
            this.stopDepthLabel.Location = new System.Drawing.Point(180, 215);
            this.stopDepthLabel.Name = "labelStopDepth";
            this.stopDepthLabel.Size = new System.Drawing.Size(69, 19);
            this.stopDepthLabel.TabIndex = 7;
            this.stopDepthLabel.Text = "Stop Depth";
            this.stopDepthLabel.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.stopDepthLabel.TextWrap = false;
            this.stopDepthLabel.Visible = false;
            // 
            // depthTextBox
            // 
            this.depthTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.depthTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.depthTextBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.depthTextBox.ForeColor = System.Drawing.Color.Black;
            this.depthTextBox.Location = new System.Drawing.Point(45, 240);
            this.depthTextBox.MaximumSize = new System.Drawing.Size(110, 22);
            this.depthTextBox.MaxLength = 32;
            this.depthTextBox.MinimumSize = new System.Drawing.Size(110, 22);
            this.depthTextBox.Name = "textBoxWarriorDepth";
            this.depthTextBox.ReadOnly = true;
            this.depthTextBox.ShortcutsEnabled = false;
            this.depthTextBox.Size = new System.Drawing.Size(110, 22);
            this.depthTextBox.TabIndex = 6;
            this.depthTextBox.TabStop = false;
            this.depthTextBox.Text = "NaN";
            this.depthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.depthTextBox.Visible = false;
            this.depthTextBox.WordWrap = false;
            // 
            // warriorDepthLabel
            // 
            this.warriorDepthLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.warriorDepthLabel.ForeColor = System.Drawing.Color.Black;
            this.warriorDepthLabel.Location = new System.Drawing.Point(41, 215);
            this.warriorDepthLabel.Name = "labelWarriorDepth";
            this.warriorDepthLabel.Size = new System.Drawing.Size(118, 19);
            this.warriorDepthLabel.TabIndex = 5;
            this.warriorDepthLabel.Text = "Warrior Depth (Feet)";
            this.warriorDepthLabel.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.warriorDepthLabel.TextWrap = false;
            this.warriorDepthLabel.Visible = false;
            // 
            // abortButton
            // 
            this.abortButton.Enabled = false;
            this.abortButton.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abortButton.Image = ButtonImages.Stop;
            this.abortButton.Location = new System.Drawing.Point(169, 35);
            this.abortButton.Name = "buttonAbort";
            this.abortButton.Size = new System.Drawing.Size(90, 45);
            this.abortButton.TabIndex = 3;
            this.abortButton.Text = "&Abort   ";
            this.abortButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.abortButton.TextWrap = true;
            this.abortButton.ThemeName = "Office2010Blue";
            this.abortButton.Click += new System.EventHandler(this.AbortButtonClick);
            // 
            // armGroup
            // 
            this.armGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.armGroup.Controls.Add(this.enableButton);
            this.armGroup.Controls.Add(this.armButton);
            this.armGroup.Controls.Add(this.switchToFireTextBox);
            this.armGroup.Enabled = false;
            this.armGroup.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.armGroup.HeaderText = "Shooting";
            this.armGroup.Location = new System.Drawing.Point(7, 92);
            this.armGroup.Name = "groupBoxShooting";
            this.armGroup.Size = new System.Drawing.Size(301, 115);
            this.armGroup.TabIndex = 4;
            this.armGroup.Text = "Shooting";
            // 
            // enableButton
            // 
            this.enableButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.enableButton.FillColor = System.Drawing.Color.Gray;
            this.enableButton.HoverButtonColor = System.Drawing.Color.Blue;
            this.enableButton.FontFamilyName = "Segoe UI";
            this.enableButton.CaptionSize = 12;
            this.enableButton.TextFontStyle = System.Drawing.FontStyle.Bold;
            this.enableButton.CaptionColor = System.Drawing.Color.DarkGray;
            this.enableButton.HoverTextColor = System.Drawing.Color.Red;
            this.enableButton.SubCaption = "Fire";
            this.enableButton.Caption = "Enable";
            this.enableButton.Enabled = false;
            this.enableButton.IsClickable = true;
            this.enableButton.Location = new System.Drawing.Point(169, 26);
            this.enableButton.Name = "buttonEnable";
            this.enableButton.Size = new System.Drawing.Size(78, 78);
            this.enableButton.TabIndex = 2;
            this.enableButton.Clicked += new System.EventHandler<System.EventArgs>(this.EnableButtonClick);
            // 
            // armButton
            // 
            this.armButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.armButton.FillColor = System.Drawing.Color.Gray;
            this.armButton.HoverButtonColor = System.Drawing.Color.Blue;
            this.armButton.FontFamilyName = "Segoe UI";
            this.armButton.CaptionSize = 12;
            this.armButton.TextFontStyle = System.Drawing.FontStyle.Bold;
            this.armButton.CaptionColor = System.Drawing.Color.DarkGray;
            this.armButton.HoverTextColor = System.Drawing.Color.Red;
            this.armButton.SubCaption = "";
            this.armButton.Caption = "ARM";
            this.armButton.Enabled = false;
            this.armButton.IsClickable = true;
            this.armButton.Location = new System.Drawing.Point(54, 26);
            this.armButton.Name = "buttonArm";
            this.armButton.Size = new System.Drawing.Size(78, 78);
            this.armButton.TabIndex = 1;
            this.armButton.Clicked += new System.EventHandler<System.EventArgs>(this.HandleArmToolClick);
            // 
            // switchToFireTextBox
            // 
            this.switchToFireTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.switchToFireTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.switchToFireTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.switchToFireTextBox.ForeColor = System.Drawing.Color.Red;
            this.switchToFireTextBox.Location = new System.Drawing.Point(110, 0);
            this.switchToFireTextBox.MaximumSize = new System.Drawing.Size(100, 22);
            this.switchToFireTextBox.MaxLength = 32;
            this.switchToFireTextBox.MinimumSize = new System.Drawing.Size(80, 22);
            this.switchToFireTextBox.Name = "textBoxSwitchToFire";
            this.switchToFireTextBox.ReadOnly = true;
            this.switchToFireTextBox.ShortcutsEnabled = false;
            this.switchToFireTextBox.Size = new System.Drawing.Size(80, 22);
            this.switchToFireTextBox.TabIndex = 0;
            this.switchToFireTextBox.TabStop = false;
            this.switchToFireTextBox.Text = "POS(FFh)";
            this.switchToFireTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.switchToFireTextBox.Visible = false;
            this.switchToFireTextBox.WordWrap = false;
            // 
            // actionButton
            // 
            this.actionButton.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actionButton.Image = ButtonImages.Start;
            this.actionButton.Location = new System.Drawing.Point(55, 35);
            this.actionButton.Name = "buttonGunCheck";
            this.actionButton.Size = new System.Drawing.Size(90, 45);
            this.actionButton.TabIndex = 2;
            this.actionButton.Text = "&Start    ";
            this.actionButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.actionButton.TextWrap = true;
            this.actionButton.ThemeName = "Office2010Blue";
            this.actionButton.Click += new System.EventHandler(this.OnGunCheckClicked);
            // 
            // statusStrip
            // 
            this.statusStrip.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.statusStrip.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusLabel,
            this.firstSeparator,
            this.progressBar,
            this.secondSeparator,
            this.voltageLabel,
            this.thirdSeparator,
            this.currentLabel,
            this.fourthSeparator,
            this.maxCurrentLabel,
            this.fifthSeparator,
            this.toolVoltageLabel,
            this.sixthSeparator,
            this.temperatureLabel,
            this.seventhSeparator,
            this.armedTimeLeftLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 496);
            this.statusStrip.MaximumSize = new System.Drawing.Size(0, 26);
            this.statusStrip.MinimumSize = new System.Drawing.Size(600, 26);
            this.statusStrip.Name = "statusBar";
            // 
            // statusStrip.RootElement
            // 
            this.statusStrip.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.statusStrip.RootElement.MinSize = new System.Drawing.Size(600, 26);
            this.statusStrip.Size = new System.Drawing.Size(792, 26);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.TabStop = false;
            this.statusStrip.ThemeName = "Office2010Blue";
            // 
            // statusLabel
            // 
            this.statusLabel.AccessibleDescription = "labelStatus";
            this.statusLabel.AccessibleName = "labelStatus";
            this.statusLabel.MaxSize = new System.Drawing.Size(170, 26);
            this.statusLabel.MinSize = new System.Drawing.Size(170, 26);
            this.statusLabel.Name = "labelStatus";
            this.statusStrip.SetSpring(this.statusLabel, false);
            this.statusLabel.Text = "Sequence in progress...";
            this.statusLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.TextWrap = true;
            this.statusLabel.ToolTipText = "Shows the status of the string";
            // 
            // firstSeparator
            // 
            this.firstSeparator.AccessibleDescription = "separator0";
            this.firstSeparator.AccessibleName = "separator0";
            this.firstSeparator.Name = "separator0";
            this.statusStrip.SetSpring(this.firstSeparator, false);
            this.firstSeparator.VisibleInOverflowMenu = false;
            // 
            // progressBar
            // 
            this.progressBar.AccessibleDescription = "progressBar";
            this.progressBar.AccessibleName = "progressBar";
            this.progressBar.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.progressBar.AutoSize = false;
            this.progressBar.Bounds = new System.Drawing.Rectangle(0, 1, 80, 26);
            this.progressBar.MaxSize = new System.Drawing.Size(80, 26);
            this.progressBar.MinSize = new System.Drawing.Size(80, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.SeparatorColor1 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor2 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor3 = System.Drawing.Color.White;
            this.progressBar.SeparatorColor4 = System.Drawing.Color.White;
            this.progressBar.SeparatorGradientAngle = 0;
            this.progressBar.SeparatorGradientPercentage1 = 0.4F;
            this.progressBar.SeparatorGradientPercentage2 = 0.6F;
            this.progressBar.SeparatorNumberOfColors = 2;
            this.progressBar.ShowHorizontalLine = false;
            this.progressBar.ShowProgressIndicators = true;
            this.statusStrip.SetSpring(this.progressBar, false);
            this.progressBar.StepWidth = 14;
            this.progressBar.SweepAngle = 90;
            this.progressBar.ToolTipText = "Shows the progress of the current operation";
            this.progressBar.Value1 = 0;
            // 
            // secondSeparator
            // 
            this.secondSeparator.AccessibleDescription = "commandBarSeparator1";
            this.secondSeparator.AccessibleName = "commandBarSeparator1";
            this.secondSeparator.Name = "separator1";
            this.statusStrip.SetSpring(this.secondSeparator, false);
            this.secondSeparator.VisibleInOverflowMenu = false;
            // 
            // voltageLabel
            // 
            this.voltageLabel.MaxSize = new System.Drawing.Size(60, 26);
            this.voltageLabel.MinSize = new System.Drawing.Size(60, 26);
            this.voltageLabel.Name = "labelVoltage";
            this.statusStrip.SetSpring(this.voltageLabel, false);
            this.voltageLabel.Text = "0 volts";
            this.voltageLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.voltageLabel.TextWrap = true;
            this.voltageLabel.ToolTipText = "W/L Power Supply Voltage";
            // 
            // thirdSeparator
            // 
            this.thirdSeparator.AccessibleDescription = "commandBarSeparator2";
            this.thirdSeparator.AccessibleName = "commandBarSeparator2";
            this.thirdSeparator.Name = "separator2";
            this.statusStrip.SetSpring(this.thirdSeparator, false);
            this.thirdSeparator.VisibleInOverflowMenu = false;
            // 
            // currentLabel
            // 
            this.currentLabel.MaxSize = new System.Drawing.Size(55, 26);
            this.currentLabel.MinSize = new System.Drawing.Size(55, 26);
            this.currentLabel.Name = "labelCurrent";
            this.statusStrip.SetSpring(this.currentLabel, false);
            this.currentLabel.Text = "0 mA";
            this.currentLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.currentLabel.TextWrap = true;
            this.currentLabel.ToolTipText = "W/L Power Supply Current";
            // 
            // fourthSeparator
            // 
            this.fourthSeparator.AccessibleDescription = "commandBarSeparator3";
            this.fourthSeparator.AccessibleName = "commandBarSeparator3";
            this.fourthSeparator.Alignment = System.Drawing.ContentAlignment.TopRight;
            this.fourthSeparator.Name = "separator3";
            this.statusStrip.SetSpring(this.fourthSeparator, false);
            this.fourthSeparator.VisibleInOverflowMenu = false;
            // 
            // maxCurrentLabel
            // 
            this.maxCurrentLabel.AccessibleDescription = "Max Current";
            this.maxCurrentLabel.AccessibleName = "Max Current";
            this.maxCurrentLabel.MaxSize = new System.Drawing.Size(87, 26);
            this.maxCurrentLabel.MinSize = new System.Drawing.Size(87, 26);
            this.maxCurrentLabel.Name = "labelMaxCurrent";
            this.statusStrip.SetSpring(this.maxCurrentLabel, false);
            this.maxCurrentLabel.Text = "Max: 0 mA";
            this.maxCurrentLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.maxCurrentLabel.TextWrap = true;
            this.maxCurrentLabel.ToolTipText = "Max W/L Power Supply Current";
            // 
            // fifthSeparator
            // 
            this.fifthSeparator.AccessibleDescription = "commandBarSeparator1";
            this.fifthSeparator.AccessibleName = "commandBarSeparator1";
            this.fifthSeparator.Name = "separator4";
            this.statusStrip.SetSpring(this.fifthSeparator, false);
            this.fifthSeparator.VisibleInOverflowMenu = false;
            // 
            // toolVoltageLabel
            // 
            this.toolVoltageLabel.AccessibleDescription = "labelToolVoltage";
            this.toolVoltageLabel.AccessibleName = "labelToolVoltage";
            this.toolVoltageLabel.MaxSize = new System.Drawing.Size(90, 26);
            this.toolVoltageLabel.MinSize = new System.Drawing.Size(90, 26);
            this.toolVoltageLabel.Name = "labelToolVoltage";
            this.statusStrip.SetSpring(this.toolVoltageLabel, false);
            this.toolVoltageLabel.Text = "Tool: NaN V";
            this.toolVoltageLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolVoltageLabel.TextWrap = true;
            this.toolVoltageLabel.ToolTipText = "Tool Voltage";
            // 
            // sixthSeparator
            // 
            this.sixthSeparator.AccessibleDescription = "commandBarSeparator1";
            this.sixthSeparator.AccessibleName = "commandBarSeparator1";
            this.sixthSeparator.Name = "separator5";
            this.statusStrip.SetSpring(this.sixthSeparator, false);
            this.sixthSeparator.VisibleInOverflowMenu = false;
            // 
            // temperatureLabel
            // 
            this.temperatureLabel.AccessibleDescription = "temperature";
            this.temperatureLabel.AccessibleName = "temperature";
            this.temperatureLabel.MaxSize = new System.Drawing.Size(75, 26);
            this.temperatureLabel.MinSize = new System.Drawing.Size(75, 26);
            this.temperatureLabel.Name = "labelTemperature";
            this.statusStrip.SetSpring(this.temperatureLabel, false);
            this.temperatureLabel.Text = "NaN °C";
            this.temperatureLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.temperatureLabel.TextWrap = true;
            this.temperatureLabel.ToolTipText = "Tool Temperature";
            // 
            // seventhSeparator
            // 
            this.seventhSeparator.AccessibleDescription = "commandBarSeparator1";
            this.seventhSeparator.AccessibleName = "commandBarSeparator1";
            this.seventhSeparator.Name = "separator6";
            this.statusStrip.SetSpring(this.seventhSeparator, false);
            this.seventhSeparator.VisibleInOverflowMenu = false;
            // 
            // armedTimeLeftLabel
            // 
            this.armedTimeLeftLabel.AccessibleDescription = "lblArmedTimer";
            this.armedTimeLeftLabel.AccessibleName = "lblArmedTimer";
            this.armedTimeLeftLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.armedTimeLeftLabel.ForeColor = System.Drawing.Color.Red;
            this.armedTimeLeftLabel.MaxSize = new System.Drawing.Size(0, 26);
            this.armedTimeLeftLabel.MinSize = new System.Drawing.Size(0, 26);
            this.armedTimeLeftLabel.Name = "labelArmedTimeLeft";
            this.statusStrip.SetSpring(this.armedTimeLeftLabel, false);
            this.armedTimeLeftLabel.Text = "";
            this.armedTimeLeftLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.armedTimeLeftLabel.TextWrap = true;
            this.armedTimeLeftLabel.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            // 
            // depthTimer
            // 
            this.depthTimer.Interval = 10;
            this.depthTimer.Tick += new System.EventHandler(this.depthTimer_Tick);
            // 
            // pollTimer
            // 
            this.pollTimer.Interval = 10;
            this.pollTimer.Tick += new System.EventHandler(this.pollTimer_Tick);
            // 
            // skipContextMenu
            // 
            this.skipContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.skipSwitchItem,
            this.attachItem});
            // 
            // skipSwitchItem
            // 
            this.skipSwitchItem.AccessibleDescription = "menuItemSkip";
            this.skipSwitchItem.AccessibleName = "menuItemSkip";
            this.skipSwitchItem.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.skipSwitchItem.Name = "menuItemSkip";
            this.skipSwitchItem.Text = "Skip the Corvan Release Tool - Electronic and all the switches below...";
            this.skipSwitchItem.Click += new System.EventHandler(this.menuItemSkip_Click);
            // 
            // attachItem
            // 
            this.attachItem.AccessibleDescription = "menuItemSkipResume";
            this.attachItem.AccessibleName = "menuItemSkipResume";
            this.attachItem.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.attachItem.Name = "menuItemAttach";
            this.attachItem.Text = "Attach the fishing neck to the Corvan Release Tool - Electronic...";
            this.attachItem.Click += new System.EventHandler(this.menuItemAttach_Click);
            // 
            // gunLegend
            // 
            this.gunLegend.Location = new System.Drawing.Point(565, 8);
            this.gunLegend.Margin = new System.Windows.Forms.Padding(0);
            this.gunLegend.Name = "gunLegend";
            this.gunLegend.Size = new System.Drawing.Size(216, 273);
            this.gunLegend.TabIndex = 2;
            this.gunLegend.TabStop = false;
            // 
            // toolStringDisplay
            // 
            this.toolStringDisplay.IsERTChecked = false;
            this.toolStringDisplay.Location = new System.Drawing.Point(12, 13);
            this.toolStringDisplay.Name = "controlToolString";
            this.toolStringDisplay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStringDisplay.Size = new System.Drawing.Size(226, 472);
            this.toolStringDisplay.TabIndex = 0;
            this.toolStringDisplay.TabStop = false;
            this.toolStringDisplay.NodeContextMenuOpening += new System.EventHandler<Telerik.WinControls.UI.TreeViewContextMenuOpeningEventArgs>(this.OnContextMenuOpening);
            // 
            // GunControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(792, 522);
            this.Controls.Add(this.gunLegend);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.operationGroup);
            this.Controls.Add(this.operatorLogGroup);
            this.Controls.Add(this.toolStringDisplay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 555);
            this.MinimumSize = new System.Drawing.Size(800, 555);
            this.Name = "FormGunControl";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(800, 555);
            this.Text = "Gun Control - Perforating Operation Interface";
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GunForm_FormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.operatorLogGroup)).EndInit();
            this.operatorLogGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorDialogButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.operatorLogTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.controlFirePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.operationGroup)).EndInit();
            this.operationGroup.ResumeLayout(false);
            this.operationGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onTheFlyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.onTheFlyToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stopDepthLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warriorDepthLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abortButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.armGroup)).EndInit();
            this.armGroup.ResumeLayout(false);
            this.armGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusStrip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
