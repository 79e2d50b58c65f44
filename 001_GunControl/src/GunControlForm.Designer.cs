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
            this.gunControlGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.errorDialogButton = new Telerik.WinControls.UI.RadButton();
            this.statusTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.armPictureBox = new System.Windows.Forms.PictureBox();
            this.releasePictureBox = new System.Windows.Forms.PictureBox();
            this.operationGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.faultTextBox = new System.Windows.Forms.TextBox();
            this.onTheFlyLabel = new Telerik.WinControls.UI.RadLabel();
            this.armToggle = new Telerik.WinControls.UI.RadToggleSwitch();
            this.titleLabel = new Telerik.WinControls.UI.RadLabel();
            this.depthTextBox = new System.Windows.Forms.TextBox();
            this.warriorDepthLabel = new Telerik.WinControls.UI.RadLabel();
            this.abortButton = new Telerik.WinControls.UI.RadButton();
            this.armGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.leftLamp = new RoundButton();
            this.hostControl = new RoundButton();
            this.commentTextBox = new System.Windows.Forms.TextBox();
            this.actionButton = new Telerik.WinControls.UI.RadButton();
            this.statusStrip = new Telerik.WinControls.UI.RadStatusStrip();
            this.automationLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.firstSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.progressBar = new Telerik.WinControls.UI.RadProgressBarElement();
            this.secondSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.infoLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.thirdSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.currentLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.fourthSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.depthLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.fifthSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.cycleLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.sixthSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.hintLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.seventhSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.versionLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.depthTimer = new System.Windows.Forms.Timer(this.components);
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.officeTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.skipContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.skipSwitchItem = new Telerik.WinControls.UI.RadMenuItem();
            this.skipAllItem = new Telerik.WinControls.UI.RadMenuItem();
            this.progressTracker = new LegendControl();
            this.gunControlState = new ToolStringDisplay();
            this.windowsTheme = new Telerik.WinControls.Themes.Windows8Theme();
            ((System.ComponentModel.ISupportInitialize)(this.gunControlGroup)).BeginInit();
            this.gunControlGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorDialogButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.armPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.releasePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.operationGroup)).BeginInit();
            this.operationGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onTheFlyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.armToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titleLabel)).BeginInit();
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
            this.automationTimer.Tick += new System.EventHandler(this.SystemTimer_Tick);
            // 
            // gunControlGroup
            // 
            this.gunControlGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gunControlGroup.Controls.Add(this.errorDialogButton);
            this.gunControlGroup.Controls.Add(this.statusTextBox);
            this.gunControlGroup.Controls.Add(this.armPictureBox);
            this.gunControlGroup.Controls.Add(this.releasePictureBox);
            this.gunControlGroup.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.gunControlGroup.HeaderText = "Operator Log";
            this.gunControlGroup.Location = new System.Drawing.Point(244, 292);
            this.gunControlGroup.Name = "groupBoxOperatorLog";
            this.gunControlGroup.Size = new System.Drawing.Size(537, 192);
            this.gunControlGroup.TabIndex = 3;
            this.gunControlGroup.Text = "Operator Log";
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
            // statusTextBox
            // 
            this.statusTextBox.AutoSize = false;
            this.statusTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.statusTextBox.Location = new System.Drawing.Point(7, 30);
            this.statusTextBox.Multiline = true;
            this.statusTextBox.Name = "textBoxOperatorLog";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.statusTextBox.Size = new System.Drawing.Size(522, 155);
            this.statusTextBox.TabIndex = 0;
            // 
            // armPictureBox
            // 
            this.armPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.armPictureBox.Location = new System.Drawing.Point(192, 1);
            this.armPictureBox.Name = "pictureBox1";
            this.armPictureBox.Size = new System.Drawing.Size(60, 25);
            this.armPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.armPictureBox.TabIndex = 29;
            this.armPictureBox.TabStop = false;
            // 
            // releasePictureBox
            // 
            this.releasePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxControlFire.Image")));
            this.releasePictureBox.Location = new System.Drawing.Point(256, 1);
            this.releasePictureBox.Name = "pictureBoxControlFire";
            this.releasePictureBox.Size = new System.Drawing.Size(132, 25);
            this.releasePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.releasePictureBox.TabIndex = 28;
            this.releasePictureBox.TabStop = false;
            // 
            // operationGroup
            // 
            this.operationGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.operationGroup.Controls.Add(this.faultTextBox);
            this.operationGroup.Controls.Add(this.onTheFlyLabel);
            this.operationGroup.Controls.Add(this.armToggle);
            this.operationGroup.Controls.Add(this.titleLabel);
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
            // faultTextBox
            // 
            this.faultTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.faultTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.faultTextBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.faultTextBox.ForeColor = System.Drawing.Color.Black;
            this.faultTextBox.Location = new System.Drawing.Point(159, 240);
            this.faultTextBox.MaximumSize = new System.Drawing.Size(110, 22);
            this.faultTextBox.MaxLength = 32;
            this.faultTextBox.MinimumSize = new System.Drawing.Size(110, 22);
            this.faultTextBox.Name = "textBoxStopDepth";
            this.faultTextBox.ReadOnly = true;
            this.faultTextBox.ShortcutsEnabled = false;
            this.faultTextBox.Size = new System.Drawing.Size(110, 22);
            this.faultTextBox.TabIndex = 8;
            this.faultTextBox.TabStop = false;
            this.faultTextBox.Text = "NaN";
            this.faultTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.faultTextBox.Visible = false;
            this.faultTextBox.WordWrap = false;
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
            // armToggle
            // 
            this.armToggle.Location = new System.Drawing.Point(258, 1);
            this.armToggle.Name = "toggleSwitchOnTheFly";
            this.armToggle.Size = new System.Drawing.Size(50, 20);
            this.armToggle.TabIndex = 1;
            this.armToggle.TabStop = false;
            this.armToggle.Text = "Automation";
            this.armToggle.ThemeName = "Office2010Blue";
            this.armToggle.ThumbTickness = 19;
            this.armToggle.ValueChanged += new System.EventHandler(this.OnTheFlyToggled);
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.titleLabel.ForeColor = System.Drawing.Color.Black;
            this.titleLabel.Location = new System.Drawing.Point(180, 215);
            this.titleLabel.Name = "labelStopDepth";
            this.titleLabel.Size = new System.Drawing.Size(69, 19);
            this.titleLabel.TabIndex = 7;
            this.titleLabel.Text = "Stop Depth";
            this.titleLabel.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.titleLabel.TextWrap = false;
            this.titleLabel.Visible = false;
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
            this.armGroup.Controls.Add(this.leftLamp);
            this.armGroup.Controls.Add(this.hostControl);
            this.armGroup.Controls.Add(this.commentTextBox);
            this.armGroup.Enabled = false;
            this.armGroup.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.armGroup.HeaderText = "Shooting";
            this.armGroup.Location = new System.Drawing.Point(7, 92);
            this.armGroup.Name = "groupBoxShooting";
            this.armGroup.Size = new System.Drawing.Size(301, 115);
            this.armGroup.TabIndex = 4;
            this.armGroup.Text = "Shooting";
            // 
            // leftLamp
            // 
            this.leftLamp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.leftLamp.FillColor = System.Drawing.Color.Gray;
            this.leftLamp.HoverButtonColor = System.Drawing.Color.Blue;
            this.leftLamp.FontFamilyName = "Segoe UI";
            this.leftLamp.CaptionSize = 12;
            this.leftLamp.TextFontStyle = System.Drawing.FontStyle.Bold;
            this.leftLamp.CaptionColor = System.Drawing.Color.DarkGray;
            this.leftLamp.HoverTextColor = System.Drawing.Color.Red;
            this.leftLamp.SubCaption = "Fire";
            this.leftLamp.Caption = "Enable";
            this.leftLamp.Enabled = false;
            this.leftLamp.IsClickable = true;
            this.leftLamp.Location = new System.Drawing.Point(169, 26);
            this.leftLamp.Name = "buttonEnable";
            this.leftLamp.Size = new System.Drawing.Size(78, 78);
            this.leftLamp.TabIndex = 2;
            this.leftLamp.Clicked += new System.EventHandler<System.EventArgs>(this.ArmButtonClick);
            // 
            // hostControl
            // 
            this.hostControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.hostControl.FillColor = System.Drawing.Color.Gray;
            this.hostControl.HoverButtonColor = System.Drawing.Color.Blue;
            this.hostControl.FontFamilyName = "Segoe UI";
            this.hostControl.CaptionSize = 12;
            this.hostControl.TextFontStyle = System.Drawing.FontStyle.Bold;
            this.hostControl.CaptionColor = System.Drawing.Color.DarkGray;
            this.hostControl.HoverTextColor = System.Drawing.Color.Red;
            this.hostControl.SubCaption = "";
            this.hostControl.Caption = "ARM";
            this.hostControl.Enabled = false;
            this.hostControl.IsClickable = true;
            this.hostControl.Location = new System.Drawing.Point(54, 26);
            this.hostControl.Name = "buttonArm";
            this.hostControl.Size = new System.Drawing.Size(78, 78);
            this.hostControl.TabIndex = 1;
            this.hostControl.Clicked += new System.EventHandler<System.EventArgs>(this.HandleArmToolClick);
            // 
            // commentTextBox
            // 
            this.commentTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.commentTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.commentTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.commentTextBox.ForeColor = System.Drawing.Color.Red;
            this.commentTextBox.Location = new System.Drawing.Point(110, 0);
            this.commentTextBox.MaximumSize = new System.Drawing.Size(100, 22);
            this.commentTextBox.MaxLength = 32;
            this.commentTextBox.MinimumSize = new System.Drawing.Size(80, 22);
            this.commentTextBox.Name = "textBoxSwitchToFire";
            this.commentTextBox.ReadOnly = true;
            this.commentTextBox.ShortcutsEnabled = false;
            this.commentTextBox.Size = new System.Drawing.Size(80, 22);
            this.commentTextBox.TabIndex = 0;
            this.commentTextBox.TabStop = false;
            this.commentTextBox.Text = "POS(FFh)";
            this.commentTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.commentTextBox.Visible = false;
            this.commentTextBox.WordWrap = false;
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
            this.automationLabel,
            this.firstSeparator,
            this.progressBar,
            this.secondSeparator,
            this.infoLabel,
            this.thirdSeparator,
            this.currentLabel,
            this.fourthSeparator,
            this.depthLabel,
            this.fifthSeparator,
            this.cycleLabel,
            this.sixthSeparator,
            this.hintLabel,
            this.seventhSeparator,
            this.versionLabel});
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
            // automationLabel
            // 
            this.automationLabel.AccessibleDescription = "labelStatus";
            this.automationLabel.AccessibleName = "labelStatus";
            this.automationLabel.MaxSize = new System.Drawing.Size(170, 26);
            this.automationLabel.MinSize = new System.Drawing.Size(170, 26);
            this.automationLabel.Name = "labelStatus";
            this.statusStrip.SetSpring(this.automationLabel, false);
            this.automationLabel.Text = "Sequence in progress...";
            this.automationLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.automationLabel.TextWrap = true;
            this.automationLabel.ToolTipText = "Shows the status of the string";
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
            // infoLabel
            // 
            this.infoLabel.MaxSize = new System.Drawing.Size(60, 26);
            this.infoLabel.MinSize = new System.Drawing.Size(60, 26);
            this.infoLabel.Name = "labelVoltage";
            this.statusStrip.SetSpring(this.infoLabel, false);
            this.infoLabel.Text = "0 volts";
            this.infoLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.infoLabel.TextWrap = true;
            this.infoLabel.ToolTipText = "W/L Power Supply Voltage";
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
            // depthLabel
            // 
            this.depthLabel.AccessibleDescription = "Max Current";
            this.depthLabel.AccessibleName = "Max Current";
            this.depthLabel.MaxSize = new System.Drawing.Size(87, 26);
            this.depthLabel.MinSize = new System.Drawing.Size(87, 26);
            this.depthLabel.Name = "labelMaxCurrent";
            this.statusStrip.SetSpring(this.depthLabel, false);
            this.depthLabel.Text = "Max: 0 mA";
            this.depthLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.depthLabel.TextWrap = true;
            this.depthLabel.ToolTipText = "Max W/L Power Supply Current";
            // 
            // fifthSeparator
            // 
            this.fifthSeparator.AccessibleDescription = "commandBarSeparator1";
            this.fifthSeparator.AccessibleName = "commandBarSeparator1";
            this.fifthSeparator.Name = "separator4";
            this.statusStrip.SetSpring(this.fifthSeparator, false);
            this.fifthSeparator.VisibleInOverflowMenu = false;
            // 
            // cycleLabel
            // 
            this.cycleLabel.AccessibleDescription = "labelToolVoltage";
            this.cycleLabel.AccessibleName = "labelToolVoltage";
            this.cycleLabel.MaxSize = new System.Drawing.Size(90, 26);
            this.cycleLabel.MinSize = new System.Drawing.Size(90, 26);
            this.cycleLabel.Name = "labelToolVoltage";
            this.statusStrip.SetSpring(this.cycleLabel, false);
            this.cycleLabel.Text = "Tool: NaN V";
            this.cycleLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.cycleLabel.TextWrap = true;
            this.cycleLabel.ToolTipText = "Tool Voltage";
            // 
            // sixthSeparator
            // 
            this.sixthSeparator.AccessibleDescription = "commandBarSeparator1";
            this.sixthSeparator.AccessibleName = "commandBarSeparator1";
            this.sixthSeparator.Name = "separator5";
            this.statusStrip.SetSpring(this.sixthSeparator, false);
            this.sixthSeparator.VisibleInOverflowMenu = false;
            // 
            // hintLabel
            // 
            this.hintLabel.AccessibleDescription = "temperature";
            this.hintLabel.AccessibleName = "temperature";
            this.hintLabel.MaxSize = new System.Drawing.Size(75, 26);
            this.hintLabel.MinSize = new System.Drawing.Size(75, 26);
            this.hintLabel.Name = "labelTemperature";
            this.statusStrip.SetSpring(this.hintLabel, false);
            this.hintLabel.Text = "NaN °C";
            this.hintLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.hintLabel.TextWrap = true;
            this.hintLabel.ToolTipText = "Tool Temperature";
            // 
            // seventhSeparator
            // 
            this.seventhSeparator.AccessibleDescription = "commandBarSeparator1";
            this.seventhSeparator.AccessibleName = "commandBarSeparator1";
            this.seventhSeparator.Name = "separator6";
            this.statusStrip.SetSpring(this.seventhSeparator, false);
            this.seventhSeparator.VisibleInOverflowMenu = false;
            // 
            // versionLabel
            // 
            this.versionLabel.AccessibleDescription = "lblArmedTimer";
            this.versionLabel.AccessibleName = "lblArmedTimer";
            this.versionLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.versionLabel.ForeColor = System.Drawing.Color.Red;
            this.versionLabel.MaxSize = new System.Drawing.Size(0, 26);
            this.versionLabel.MinSize = new System.Drawing.Size(0, 26);
            this.versionLabel.Name = "labelArmedTimeLeft";
            this.statusStrip.SetSpring(this.versionLabel, false);
            this.versionLabel.Text = "";
            this.versionLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.versionLabel.TextWrap = true;
            this.versionLabel.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            // 
            // depthTimer
            // 
            this.depthTimer.Interval = 10;
            this.depthTimer.Tick += new System.EventHandler(this.armedTimer_Tick);
            // 
            // pollTimer
            // 
            this.pollTimer.Interval = 10;
            this.pollTimer.Tick += new System.EventHandler(this.counterTimer_Tick);
            // 
            // skipContextMenu
            // 
            this.skipContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.skipSwitchItem,
            this.skipAllItem});
            // 
            // skipSwitchItem
            // 
            this.skipSwitchItem.AccessibleDescription = "menuItemSkip";
            this.skipSwitchItem.AccessibleName = "menuItemSkip";
            this.skipSwitchItem.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.skipSwitchItem.Name = "menuItemSkip";
            this.skipSwitchItem.Text = "Skip the Corvan Release Tool - Electronic and all the switches below...";
            this.skipSwitchItem.Click += new System.EventHandler(this.NavigationTreeExpand);
            // 
            // skipAllItem
            // 
            this.skipAllItem.AccessibleDescription = "menuItemSkipResume";
            this.skipAllItem.AccessibleName = "menuItemSkipResume";
            this.skipAllItem.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.skipAllItem.Name = "menuItemAttach";
            this.skipAllItem.Text = "Attach the fishing neck to the Corvan Release Tool - Electronic...";
            this.skipAllItem.Click += new System.EventHandler(this.menuItemAttach_Click);
            // 
            // progressTracker
            // 
            this.progressTracker.Location = new System.Drawing.Point(565, 8);
            this.progressTracker.Margin = new System.Windows.Forms.Padding(0);
            this.progressTracker.Name = "gunLegend";
            this.progressTracker.Size = new System.Drawing.Size(216, 273);
            this.progressTracker.TabIndex = 2;
            this.progressTracker.TabStop = false;
            // 
            // gunControlState
            // 
            this.gunControlState.IsERTChecked = false;
            this.gunControlState.Location = new System.Drawing.Point(12, 13);
            this.gunControlState.Name = "controlToolString";
            this.gunControlState.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.gunControlState.Size = new System.Drawing.Size(226, 472);
            this.gunControlState.TabIndex = 0;
            this.gunControlState.TabStop = false;
            this.gunControlState.NodeContextMenuOpening += new System.EventHandler<Telerik.WinControls.UI.TreeViewContextMenuOpeningEventArgs>(this.OnContextMenuOpening);
            // 
            // GunControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(792, 522);
            this.Controls.Add(this.progressTracker);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.operationGroup);
            this.Controls.Add(this.gunControlGroup);
            this.Controls.Add(this.gunControlState);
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
            ((System.ComponentModel.ISupportInitialize)(this.gunControlGroup)).EndInit();
            this.gunControlGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorDialogButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.armPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.releasePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.operationGroup)).EndInit();
            this.operationGroup.ResumeLayout(false);
            this.operationGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.onTheFlyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.armToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titleLabel)).EndInit();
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
