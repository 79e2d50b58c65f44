using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace GunControl {
    partial class MainForm {

        private JobFolderSelector controlJobFolderSelector;
        private RadButton buttonChangeSettings;
        private RadButton buttonCreate;
        private RadButton buttonGunControl;
        private RadButton buttonHistory;
        private RadButton buttonImport;
        private RadButton buttonVerify;
        private System.ComponentModel.IContainer components;
        private RadGroupBox groupBoxJobFolder;
        private RadGroupBox groupBoxPowerSupply;
        private RadGroupBox groupBoxToolStrings;
        private RadTreeView treeView;
        private RadStatusStrip statusStrip;
        private RadButtonElement buttonQueryRevision;
        private CommandBarSeparator separator1;
        private RadButtonElement buttonSelectPort;
        private CommandBarSeparator separator2;
        private CommandBarSeparator separator3;
        private RadGroupBox radGroupBoxSPS;
        private PictureBox pictureBoxNewFolder;
        private ToolTip _newFolderToolTip;
        private SliderControl sliderCurrentLimit;
        private SliderControl sliderFireCurrentLimit;
        private SliderControl sliderVoltage;
        private ToolStringDisplay controlToolString;
        private RadImageButtonElement imageConnected;
        private RadLabelElement labelConnected;
        private Timer timer;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private SpsDataDisplay _spsdbDataDisplay;
        private RadMenuItem menuItemDemo;
        private RadMenuItem menuItemAutomation;
        private RadMenuItem _depthMenuItem;
        private RadMenuItem _deltaCurrentLimitsMenuItem;
        private RadMenuItem menuItemTemperature;
        private RadMenuItem menuItemArmTimer;
        private RadMenuItem _ertMenuItem;
        private RadMenuSeparatorItem _menuSeparatorItem1;
        private RadMenuItem _perfBoardBootloaderMenuItem;
        private RadMenuItem _spsBoardBootloaderMenuItem;
        private RadMenuSeparatorItem _menuSeparatorItem2;
        private RadMenuItem _helpMenuItem;
        private RadMenuItem _troubleshootingMenuItem;
        private RadMenuItem _aboutMenuItem;
        private RadApplicationMenu appMenu;
        private RadMenuButtonItem radMenuItemExitApplication;
        private PictureBox pictureBox3;
        private PictureBox pictureBoxControlFire;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose ( bool disposing ) {
            if ( disposing && ( components != null ) ) {

                timer.Tick -= OnTimer_Tick;
                buttonCreate.Click -= buttonCreate_Click;
                buttonImport.Click -= buttonImport_Click;
                buttonVerify.Click -= buttonVerifyStringClick;
                buttonHistory.Click -= buttonHistory_Click;
                pictureBoxNewFolder.Click -= buttonNewFolder_Click;
                pictureBoxNewFolder.MouseEnter -= pictureBoxNewJobFolder_MouseEnter;
                pictureBoxNewFolder.MouseLeave -= pictureBoxNewJobFolder_MouseLeave;
                treeView.SelectedNodeChanged -= treeView_SelectedNodeChanged;
                controlToolString.NodeDoubleClicked -= controlToolString_ToolStringSelected;

                components.Dispose ();
            }
            base.Dispose ( disposing );
        }

        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( MainForm ) );
            this.groupBoxJobFolder = new Telerik.WinControls.UI.RadGroupBox ();
            this.controlJobFolderSelector = new GunControl.JobFolderSelector ();
            this.pictureBoxNewFolder = new System.Windows.Forms.PictureBox ();
            this.buttonHistory = new Telerik.WinControls.UI.RadButton ();
            this.groupBoxToolStrings = new Telerik.WinControls.UI.RadGroupBox ();
            this.buttonCreate = new Telerik.WinControls.UI.RadButton ();
            this.buttonImport = new Telerik.WinControls.UI.RadButton ();
            this.treeView = new Telerik.WinControls.UI.RadTreeView ();
            this.statusStrip = new Telerik.WinControls.UI.RadStatusStrip ();
            this.buttonQueryRevision = new Telerik.WinControls.UI.RadButtonElement ();
            this.separator1 = new Telerik.WinControls.UI.CommandBarSeparator ();
            this.buttonSelectPort = new Telerik.WinControls.UI.RadButtonElement ();
            this.separator2 = new Telerik.WinControls.UI.CommandBarSeparator ();
            this.imageConnected = new Telerik.WinControls.UI.RadImageButtonElement ();
            this.labelConnected = new Telerik.WinControls.UI.RadLabelElement ();
            this.separator3 = new Telerik.WinControls.UI.CommandBarSeparator ();
            this.groupBoxPowerSupply = new Telerik.WinControls.UI.RadGroupBox ();
            this.sliderFireCurrentLimit = new GunControl.SliderControl ();
            this.sliderVoltage = new GunControl.SliderControl ();
            this.sliderCurrentLimit = new GunControl.SliderControl ();
            this.buttonChangeSettings = new Telerik.WinControls.UI.RadButton ();
            this.buttonGunControl = new Telerik.WinControls.UI.RadButton ();
            this.buttonVerify = new Telerik.WinControls.UI.RadButton ();
            this._newFolderToolTip = new System.Windows.Forms.ToolTip ( this.components );
            this.timer = new System.Windows.Forms.Timer ( this.components );
            this.radGroupBoxSPS = new Telerik.WinControls.UI.RadGroupBox ();
            this.pictureBox3 = new System.Windows.Forms.PictureBox ();
            this.pictureBoxControlFire = new System.Windows.Forms.PictureBox ();
            this._spsdbDataDisplay = new GunControl.SpsDataDisplay ();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme ();
            this.appMenu = new Telerik.WinControls.UI.RadApplicationMenu ();
            this.radMenuItemExitApplication = new Telerik.WinControls.UI.RadMenuButtonItem ();
            this.menuItemDemo = new Telerik.WinControls.UI.RadMenuItem ();
            this.menuItemAutomation = new Telerik.WinControls.UI.RadMenuItem ();
            this._deltaCurrentLimitsMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this._depthMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this.menuItemTemperature = new Telerik.WinControls.UI.RadMenuItem ();
            this.menuItemArmTimer = new Telerik.WinControls.UI.RadMenuItem ();
            this._ertMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this._menuSeparatorItem1 = new Telerik.WinControls.UI.RadMenuSeparatorItem ();
            this._perfBoardBootloaderMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this._spsBoardBootloaderMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this._menuSeparatorItem2 = new Telerik.WinControls.UI.RadMenuSeparatorItem ();
            this._helpMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this._troubleshootingMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this._aboutMenuItem = new Telerik.WinControls.UI.RadMenuItem ();
            this.controlToolString = new GunControl.ToolStringDisplay ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.groupBoxJobFolder ) ).BeginInit ();
            this.groupBoxJobFolder.SuspendLayout ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBoxNewFolder ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonHistory ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.groupBoxToolStrings ) ).BeginInit ();
            this.groupBoxToolStrings.SuspendLayout ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonCreate ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonImport ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.treeView ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.statusStrip ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.groupBoxPowerSupply ) ).BeginInit ();
            this.groupBoxPowerSupply.SuspendLayout ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonChangeSettings ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonGunControl ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonVerify ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.radGroupBoxSPS ) ).BeginInit ();
            this.radGroupBoxSPS.SuspendLayout ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox3 ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBoxControlFire ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.appMenu ) ).BeginInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this ) ).BeginInit ();
            this.SuspendLayout ();
            // 
            // groupBoxJobFolder
            // 
            this.groupBoxJobFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxJobFolder.Controls.Add ( this.controlJobFolderSelector );
            this.groupBoxJobFolder.Controls.Add ( this.pictureBoxNewFolder );
            this.groupBoxJobFolder.Controls.Add ( this.buttonHistory );
            this.groupBoxJobFolder.Controls.Add ( this.groupBoxToolStrings );
            this.groupBoxJobFolder.Font = new System.Drawing.Font ( "Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.groupBoxJobFolder.HeaderText = "Job Folder";
            this.groupBoxJobFolder.Location = new System.Drawing.Point ( 8, 27 );
            this.groupBoxJobFolder.Name = "groupBoxJobFolder";
            this.groupBoxJobFolder.Size = new System.Drawing.Size ( 232, 472 );
            this.groupBoxJobFolder.TabIndex = 1;
            this.groupBoxJobFolder.Text = "Job Folder";
            this.groupBoxJobFolder.ThemeName = "ControlDefault";
            // 
            // controlJobFolderSelector
            // 
            this.controlJobFolderSelector.Location = new System.Drawing.Point ( 20, 26 );
            this.controlJobFolderSelector.Name = "controlJobFolderSelector";
            this.controlJobFolderSelector.Size = new System.Drawing.Size ( 165, 27 );
            this.controlJobFolderSelector.TabIndex = 0;
            this.controlJobFolderSelector.SelectedFolderChanged += new System.EventHandler<System.EventArgs> ( this.controlJobFolderSelector_NewJobFolderSelected );
            // 
            // pictureBoxNewFolder
            // 
            this.pictureBoxNewFolder.Image = ( ( System.Drawing.Image ) ( resources.GetObject ( "pictureBoxNewFolder.Image" ) ) );
            this.pictureBoxNewFolder.Location = new System.Drawing.Point ( 188, 26 );
            this.pictureBoxNewFolder.Name = "pictureBoxNewFolder";
            this.pictureBoxNewFolder.Size = new System.Drawing.Size ( 33, 26 );
            this.pictureBoxNewFolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxNewFolder.TabIndex = 6;
            this.pictureBoxNewFolder.TabStop = false;
            this.pictureBoxNewFolder.Click += new System.EventHandler ( this.buttonNewFolder_Click );
            this.pictureBoxNewFolder.MouseEnter += new System.EventHandler ( this.pictureBoxNewJobFolder_MouseEnter );
            this.pictureBoxNewFolder.MouseLeave += new System.EventHandler ( this.pictureBoxNewJobFolder_MouseLeave );
            // 
            // buttonHistory
            // 
            this.buttonHistory.Font = new System.Drawing.Font ( "Segoe UI", 9F );
            this.buttonHistory.Location = new System.Drawing.Point ( 73, 430 );
            this.buttonHistory.Name = "buttonHistory";
            this.buttonHistory.Size = new System.Drawing.Size ( 85, 32 );
            this.buttonHistory.TabIndex = 2;
            this.buttonHistory.Text = "&History";
            this.buttonHistory.ThemeName = "Office2010Blue";
            this.buttonHistory.Click += new System.EventHandler ( this.buttonHistory_Click );
            ( ( Telerik.WinControls.UI.RadButtonElement ) ( this.buttonHistory.GetChildAt ( 0 ) ) ).Text = "&History";
            // 
            // groupBoxToolStrings
            // 
            this.groupBoxToolStrings.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxToolStrings.Controls.Add ( this.buttonCreate );
            this.groupBoxToolStrings.Controls.Add ( this.buttonImport );
            this.groupBoxToolStrings.Controls.Add ( this.treeView );
            this.groupBoxToolStrings.Font = new System.Drawing.Font ( "Segoe UI", 12F );
            this.groupBoxToolStrings.HeaderText = "Tool Strings";
            this.groupBoxToolStrings.Location = new System.Drawing.Point ( 10, 61 );
            this.groupBoxToolStrings.Name = "groupBoxToolStrings";
            this.groupBoxToolStrings.Size = new System.Drawing.Size ( 211, 360 );
            this.groupBoxToolStrings.TabIndex = 1;
            this.groupBoxToolStrings.Text = "Tool Strings";
            this.groupBoxToolStrings.ThemeName = "ControlDefault";
            // 
            // buttonCreate
            // 
            this.buttonCreate.Font = new System.Drawing.Font ( "Segoe UI", 9F );
            this.buttonCreate.Location = new System.Drawing.Point ( 115, 317 );
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size ( 85, 32 );
            this.buttonCreate.TabIndex = 2;
            this.buttonCreate.Text = "&Create";
            this.buttonCreate.ThemeName = "Office2010Blue";
            this.buttonCreate.Click += new System.EventHandler ( this.buttonCreate_Click );
            ( ( Telerik.WinControls.UI.RadButtonElement ) ( this.buttonCreate.GetChildAt ( 0 ) ) ).Text = "&Create";
            // 
            // buttonImport
            // 
            this.buttonImport.Font = new System.Drawing.Font ( "Segoe UI", 9F );
            this.buttonImport.Location = new System.Drawing.Point ( 10, 317 );
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size ( 85, 32 );
            this.buttonImport.TabIndex = 1;
            this.buttonImport.Text = "&Import";
            this.buttonImport.ThemeName = "Office2010Blue";
            this.buttonImport.Click += new System.EventHandler ( this.buttonImport_Click );
            ( ( Telerik.WinControls.UI.RadButtonElement ) ( this.buttonImport.GetChildAt ( 0 ) ) ).Text = "&Import";
            // 
            // treeView
            // 
            this.treeView.Font = new System.Drawing.Font ( "Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.treeView.Location = new System.Drawing.Point ( 10, 25 );
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = true;
            this.treeView.Size = new System.Drawing.Size ( 190, 282 );
            this.treeView.SpacingBetweenNodes = -1;
            this.treeView.TabIndex = 0;
            this.treeView.ThemeName = "Office2010Blue";
            this.treeView.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler ( this.treeView_SelectedNodeChanged );
            // 
            // statusStrip
            // 
            this.statusStrip.Font = new System.Drawing.Font ( "Segoe UI", 9.5F );
            this.statusStrip.Items.AddRange ( new Telerik.WinControls.RadItem[] {
            this.buttonQueryRevision,
            this.separator1,
            this.buttonSelectPort,
            this.separator2,
            this.imageConnected,
            this.labelConnected,
            this.separator3} );
            this.statusStrip.Location = new System.Drawing.Point ( 0, 516 );
            this.statusStrip.MaximumSize = new System.Drawing.Size ( 0, 26 );
            this.statusStrip.MinimumSize = new System.Drawing.Size ( 0, 26 );
            this.statusStrip.Name = "statusStrip";
            // 
            // 
            // 
            this.statusStrip.RootElement.MaxSize = new System.Drawing.Size ( 0, 26 );
            this.statusStrip.RootElement.MinSize = new System.Drawing.Size ( 0, 26 );
            this.statusStrip.Size = new System.Drawing.Size ( 792, 26 );
            this.statusStrip.TabIndex = 7;
            this.statusStrip.TabStop = false;
            this.statusStrip.ThemeName = "Office2010Blue";
            // 
            // buttonQueryRevision
            // 
            this.buttonQueryRevision.AccessibleDescription = "buttonQueryRevision";
            this.buttonQueryRevision.AccessibleName = "buttonQueryRevision";
            this.buttonQueryRevision.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonQueryRevision.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonQueryRevision.MaxSize = new System.Drawing.Size ( 215, 21 );
            this.buttonQueryRevision.MinSize = new System.Drawing.Size ( 215, 21 );
            this.buttonQueryRevision.Name = "buttonQueryRevision";
            this.statusStrip.SetSpring ( this.buttonQueryRevision, false );
            this.buttonQueryRevision.Text = "ControlFire Board Firmware v. 0.0";
            this.buttonQueryRevision.ToolTipText = "Click to query the ControlFire® Board firmware. Click Menu > Update ControlFire B" +
                "oard Firmware to update the firmware.";
            this.buttonQueryRevision.Click += new System.EventHandler ( this.menuItemQueryFirmware_Click );
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.statusStrip.SetSpring ( this.separator1, false );
            this.separator1.VisibleInOverflowMenu = false;
            // 
            // buttonSelectPort
            // 
            this.buttonSelectPort.AccessibleDescription = "buttonSelectPort";
            this.buttonSelectPort.AccessibleName = "buttonSelectPort";
            this.buttonSelectPort.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSelectPort.AutoSize = true;
            this.buttonSelectPort.Font = new System.Drawing.Font ( "Segoe UI", 9.5F );
            this.buttonSelectPort.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSelectPort.Margin = new System.Windows.Forms.Padding ( 0 );
            this.buttonSelectPort.MaxSize = new System.Drawing.Size ( 170, 21 );
            this.buttonSelectPort.MinSize = new System.Drawing.Size ( 170, 21 );
            this.buttonSelectPort.Name = "buttonSelectPort";
            this.buttonSelectPort.PositionOffset = new System.Drawing.SizeF ( 0F, 0F );
            this.statusStrip.SetSpring ( this.buttonSelectPort, false );
            this.buttonSelectPort.StretchHorizontally = true;
            this.buttonSelectPort.Text = "Click to select a COM Port";
            this.buttonSelectPort.ToolTipText = "Click to select a new USB COM port";
            this.buttonSelectPort.Click += new System.EventHandler ( this.menuItemSelectPort_Click );
            // 
            // separator2
            // 
            this.separator2.AccessibleDescription = "separator2";
            this.separator2.AccessibleName = "separator2";
            this.separator2.Name = "separator2";
            this.statusStrip.SetSpring ( this.separator2, false );
            this.separator2.VisibleInOverflowMenu = false;
            // 
            // imageConnected
            // 
            this.imageConnected.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.imageConnected.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.FitToAvailableSize;
            this.imageConnected.Image = global::GunControl.ButtonImages.circle_red;
            this.imageConnected.MaxSize = new System.Drawing.Size ( 21, 26 );
            this.imageConnected.MinSize = new System.Drawing.Size ( 21, 26 );
            this.imageConnected.Name = "imageConnected";
            this.imageConnected.ShowBorder = false;
            this.statusStrip.SetSpring ( this.imageConnected, false );
            this.imageConnected.Text = "";
            this.imageConnected.ToolTipText = "Green if the selected USB COM port is available, red otherwise";
            // 
            // labelConnected
            // 
            this.labelConnected.AccessibleDescription = "Perf Unit Offline";
            this.labelConnected.AccessibleName = "Perf Unit Offline";
            this.labelConnected.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelConnected.MaxSize = new System.Drawing.Size ( 90, 21 );
            this.labelConnected.MinSize = new System.Drawing.Size ( 90, 21 );
            this.labelConnected.Name = "labelConnected";
            this.statusStrip.SetSpring ( this.labelConnected, false );
            this.labelConnected.Text = "Disconnected";
            this.labelConnected.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelConnected.TextWrap = true;
            // 
            // separator3
            // 
            this.separator3.AccessibleDescription = "commandBarSeparator1";
            this.separator3.AccessibleName = "commandBarSeparator1";
            this.separator3.Name = "separator3";
            this.statusStrip.SetSpring ( this.separator3, false );
            this.separator3.VisibleInOverflowMenu = false;
            // 
            // groupBoxPowerSupply
            // 
            this.groupBoxPowerSupply.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxPowerSupply.Controls.Add ( this.sliderFireCurrentLimit );
            this.groupBoxPowerSupply.Controls.Add ( this.sliderVoltage );
            this.groupBoxPowerSupply.Controls.Add ( this.sliderCurrentLimit );
            this.groupBoxPowerSupply.Controls.Add ( this.buttonChangeSettings );
            this.groupBoxPowerSupply.Font = new System.Drawing.Font ( "Segoe UI", 12F );
            this.groupBoxPowerSupply.HeaderText = "W/L Power Supply Settings";
            this.groupBoxPowerSupply.Location = new System.Drawing.Point ( 490, 27 );
            this.groupBoxPowerSupply.Name = "groupBoxPowerSupply";
            this.groupBoxPowerSupply.Size = new System.Drawing.Size ( 295, 184 );
            this.groupBoxPowerSupply.TabIndex = 3;
            this.groupBoxPowerSupply.Text = "W/L Power Supply Settings";
            this.groupBoxPowerSupply.ThemeName = "ControlDefault";
            // 
            // sliderFireCurrentLimit
            // 
            this.sliderFireCurrentLimit.IsActive = false;
            this.sliderFireCurrentLimit.InitialValue = 120F;
            this.sliderFireCurrentLimit.LabelText = "Enable Fire Current Limit";
            this.sliderFireCurrentLimit.LargeChange = 25;
            this.sliderFireCurrentLimit.Location = new System.Drawing.Point ( 5, 101 );
            this.sliderFireCurrentLimit.MaximumLimit = 600F;
            this.sliderFireCurrentLimit.MinimumLimit = 100F;
            this.sliderFireCurrentLimit.Name = "sliderFireCurrentLimit";
            this.sliderFireCurrentLimit.Size = new System.Drawing.Size ( 284, 34 );
            this.sliderFireCurrentLimit.SmallChange = 1;
            this.sliderFireCurrentLimit.TabIndex = 2;
            this.sliderFireCurrentLimit.TabStop = false;
            this.sliderFireCurrentLimit.Tag = "Fire ma Setting";
            this.sliderFireCurrentLimit.Units = "mA";
            this.sliderFireCurrentLimit.Value = 120F;
            // 
            // sliderVoltage
            // 
            this.sliderVoltage.IsActive = false;
            this.sliderVoltage.InitialValue = 25F;
            this.sliderVoltage.LabelText = "Communication Voltage";
            this.sliderVoltage.LargeChange = 5;
            this.sliderVoltage.Location = new System.Drawing.Point ( 5, 26 );
            this.sliderVoltage.MaximumLimit = 50F;
            this.sliderVoltage.MinimumLimit = 20F;
            this.sliderVoltage.Name = "sliderVoltage";
            this.sliderVoltage.Size = new System.Drawing.Size ( 284, 34 );
            this.sliderVoltage.SmallChange = 1;
            this.sliderVoltage.TabIndex = 0;
            this.sliderVoltage.TabStop = false;
            this.sliderVoltage.Tag = "PS Volt Setting";
            this.sliderVoltage.Units = "V";
            this.sliderVoltage.Value = 20F;
            // 
            // sliderCurrentLimit
            // 
            this.sliderCurrentLimit.IsActive = false;
            this.sliderCurrentLimit.InitialValue = 120F;
            this.sliderCurrentLimit.LabelText = "Gun Check Current Limit";
            this.sliderCurrentLimit.LargeChange = 25;
            this.sliderCurrentLimit.Location = new System.Drawing.Point ( 5, 63 );
            this.sliderCurrentLimit.MaximumLimit = 600F;
            this.sliderCurrentLimit.MinimumLimit = 100F;
            this.sliderCurrentLimit.Name = "sliderCurrentLimit";
            this.sliderCurrentLimit.Size = new System.Drawing.Size ( 284, 34 );
            this.sliderCurrentLimit.SmallChange = 1;
            this.sliderCurrentLimit.TabIndex = 1;
            this.sliderCurrentLimit.TabStop = false;
            this.sliderCurrentLimit.Tag = "PS ma Setting";
            this.sliderCurrentLimit.Units = "mA";
            this.sliderCurrentLimit.Value = 120F;
            // 
            // buttonChangeSettings
            // 
            this.buttonChangeSettings.Font = new System.Drawing.Font ( "Segoe UI", 9F );
            this.buttonChangeSettings.Location = new System.Drawing.Point ( 105, 138 );
            this.buttonChangeSettings.Name = "buttonChangeSettings";
            this.buttonChangeSettings.Size = new System.Drawing.Size ( 85, 32 );
            this.buttonChangeSettings.TabIndex = 3;
            this.buttonChangeSettings.Text = "Chang&e";
            this.buttonChangeSettings.ThemeName = "Office2010Blue";
            this.buttonChangeSettings.Click += new System.EventHandler ( this.menuItemPowerSupplySettings_Click );
            // 
            // buttonGunControl
            // 
            this.buttonGunControl.Enabled = false;
            this.buttonGunControl.Font = new System.Drawing.Font ( "Segoe UI", 9F );
            this.buttonGunControl.Location = new System.Drawing.Point ( 648, 467 );
            this.buttonGunControl.Name = "buttonGunControl";
            this.buttonGunControl.Size = new System.Drawing.Size ( 85, 32 );
            this.buttonGunControl.TabIndex = 6;
            this.buttonGunControl.Text = "&Gun Control";
            this.buttonGunControl.ThemeName = "Office2010Blue";
            this.buttonGunControl.Click += new System.EventHandler ( this.buttonGunControlClick );
            // 
            // buttonVerify
            // 
            this.buttonVerify.Enabled = false;
            this.buttonVerify.Font = new System.Drawing.Font ( "Segoe UI", 9F );
            this.buttonVerify.Location = new System.Drawing.Point ( 542, 467 );
            this.buttonVerify.Name = "buttonVerify";
            this.buttonVerify.Size = new System.Drawing.Size ( 85, 32 );
            this.buttonVerify.TabIndex = 5;
            this.buttonVerify.Text = "&Verify String";
            this.buttonVerify.TextWrap = true;
            this.buttonVerify.ThemeName = "Office2010Blue";
            this.buttonVerify.Click += new System.EventHandler ( this.buttonVerifyStringClick );
            // 
            // timer
            // 
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler ( this.OnTimer_Tick );
            // 
            // radGroupBoxSPS
            // 
            this.radGroupBoxSPS.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBoxSPS.Controls.Add ( this.pictureBox3 );
            this.radGroupBoxSPS.Controls.Add ( this.pictureBoxControlFire );
            this.radGroupBoxSPS.Controls.Add ( this._spsdbDataDisplay );
            this.radGroupBoxSPS.Font = new System.Drawing.Font ( "Segoe UI", 12F );
            this.radGroupBoxSPS.HeaderText = "Contoso Shooting PS Board Display";
            this.radGroupBoxSPS.Location = new System.Drawing.Point ( 490, 217 );
            this.radGroupBoxSPS.Name = "groupBoxSPS";
            this.radGroupBoxSPS.Size = new System.Drawing.Size ( 295, 240 );
            this.radGroupBoxSPS.TabIndex = 4;
            this.radGroupBoxSPS.TabStop = false;
            this.radGroupBoxSPS.Text = "Contoso Shooting PS Board Display";
            this.radGroupBoxSPS.ThemeName = "ControlDefault";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = ( ( System.Drawing.Image ) ( resources.GetObject ( "pictureBoxDemo.Image" ) ) );
            this.pictureBox3.Location = new System.Drawing.Point ( 50, 105 );
            this.pictureBox3.Name = "pictureBoxDemo";
            this.pictureBox3.Size = new System.Drawing.Size ( 60, 30 );
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 20;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBoxControlFire
            // 
            this.pictureBoxControlFire.Image = ( ( System.Drawing.Image ) ( resources.GetObject ( "pictureBoxControlFire.Image" ) ) );
            this.pictureBoxControlFire.Location = new System.Drawing.Point ( 113, 106 );
            this.pictureBoxControlFire.Name = "pictureBoxControlFire";
            this.pictureBoxControlFire.Size = new System.Drawing.Size ( 132, 28 );
            this.pictureBoxControlFire.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxControlFire.TabIndex = 19;
            this.pictureBoxControlFire.TabStop = false;
            // 
            // _spsdbDataDisplay
            // 
            this._spsdbDataDisplay.ShowHelpText = false;
            this._spsdbDataDisplay.Location = new System.Drawing.Point ( 6, 28 );
            this._spsdbDataDisplay.Name = "spsDataDisplay";
            this._spsdbDataDisplay.Size = new System.Drawing.Size ( 283, 204 );
            this._spsdbDataDisplay.TabIndex = 0;
            this._spsdbDataDisplay.TabStop = false;
            // 
            // appMenu
            // 
            this.appMenu.AutoSize = true;
            this.appMenu.BackColor = System.Drawing.Color.Transparent;
            this.appMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.appMenu.ButtonItems.AddRange ( new Telerik.WinControls.RadItem[] {
            this.radMenuItemExitApplication} );
            this.appMenu.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
            this.appMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.appMenu.Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this.appMenu.ForeColor = System.Drawing.SystemColors.Control;
            this.appMenu.Items.AddRange ( new Telerik.WinControls.RadItem[] {
            this.menuItemDemo,
            this.menuItemAutomation,
            this._deltaCurrentLimitsMenuItem,
            this._depthMenuItem,
            this.menuItemTemperature,
            this.menuItemArmTimer,
            this._ertMenuItem,
            this._menuSeparatorItem1,
            this._perfBoardBootloaderMenuItem,
            this._spsBoardBootloaderMenuItem,
            this._menuSeparatorItem2,
            this._helpMenuItem,
            this._troubleshootingMenuItem,
            this._aboutMenuItem} );
            this.appMenu.Location = new System.Drawing.Point ( 0, 0 );
            this.appMenu.Name = "appMenu";
            this.appMenu.RightColumnWidth = 0;
            this.appMenu.Size = new System.Drawing.Size ( 43, 21 );
            this.appMenu.TabIndex = 0;
            this.appMenu.Text = "&Menu";
            this.appMenu.ThemeName = "Office2010Blue";
            this.appMenu.DropDownOpening += new System.EventHandler ( this.appMenu_DropDownOpening );
            // 
            // radMenuItemExitApplication
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this.radMenuItemExitApplication ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this.radMenuItemExitApplication.Name = "menuItemExit";
            this.radMenuItemExitApplication.Text = "Exit Application";
            this.radMenuItemExitApplication.Click += new System.EventHandler ( this.menuItemExit_Click );
            // 
            // menuItemDemo
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this.menuItemDemo ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this.menuItemDemo.Name = "menuItemDemo";
            this.menuItemDemo.Text = "Demo Settings...";
            this.menuItemDemo.Click += new System.EventHandler ( this.menuItemDemo_Click );
            // 
            // menuItemAutomation
            // 
            this.menuItemAutomation.CheckOnClick = true;
            ( ( Telerik.WinControls.VisualElement ) ( this.menuItemAutomation ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this.menuItemAutomation.Name = "menuItemAutomation";
            this.menuItemAutomation.Text = "ControlFire On-the-Fly";
            this.menuItemAutomation.ToolTipText = "Automatically starts next switch check and arming sequence after firing";
            this.menuItemAutomation.Click += new System.EventHandler ( this.menuItemAutomation_Click );
            // 
            // _deltaCurrentLimitsMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._deltaCurrentLimitsMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._deltaCurrentLimitsMenuItem.Name = "menuItemDeltaCurrent";
            this._deltaCurrentLimitsMenuItem.Text = "&Delta Current Limits...";
            this._deltaCurrentLimitsMenuItem.Click += new System.EventHandler ( this.menuItemDownholeDeltaCurrentLimits_Click );
            // 
            // _depthMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._depthMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._depthMenuItem.Name = "menuItemDepth";
            this._depthMenuItem.Text = "De&pth Settings...";
            this._depthMenuItem.Click += new System.EventHandler ( this.menuItemDownholeDepth_Click );
            // 
            // menuItemTemperature
            // 
            this.menuItemTemperature.CheckOnClick = true;
            ( ( Telerik.WinControls.VisualElement ) ( this.menuItemTemperature ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this.menuItemTemperature.Name = "menuItemTemperature";
            this.menuItemTemperature.Text = "Downhole &Temperature";
            this.menuItemTemperature.Click += new System.EventHandler ( this.menuItemDegreeFormat_Click );
            // 
            // menuItemArmTimer
            // 
            this.menuItemArmTimer.CheckOnClick = true;
            ( ( Telerik.WinControls.VisualElement ) ( this.menuItemArmTimer ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this.menuItemArmTimer.Name = "menuItemArmTimer";
            this.menuItemArmTimer.Text = "&Increase the Armed Timer to 2 min";
            this.menuItemArmTimer.Click += new System.EventHandler ( this.menuItemArmTimer_Click );
            // 
            // _ertMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._ertMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._ertMenuItem.Name = "menuItemERT";
            this._ertMenuItem.Text = "&Contoso Release Tool - Electronic...";
            this._ertMenuItem.Click += new System.EventHandler ( this.menuItemElectronicReleaseTool_Click );
            // 
            // _menuSeparatorItem1
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._menuSeparatorItem1 ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._menuSeparatorItem1.Name = "menuSeparatorItem1";
            this._menuSeparatorItem1.Text = "radMenuSeparatorItem1";
            this._menuSeparatorItem1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _perfBoardBootloaderMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._perfBoardBootloaderMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._perfBoardBootloaderMenuItem.Name = "menuItemPerfUnitBootloader";
            this._perfBoardBootloaderMenuItem.Text = "Update &ControlFire Board Firmware...";
            this._perfBoardBootloaderMenuItem.Click += new System.EventHandler ( this.menuItemPerfUnitBootloader_Click );
            // 
            // _spsBoardBootloaderMenuItem
            // 
            this._spsBoardBootloaderMenuItem.Enabled = false;
            ( ( Telerik.WinControls.VisualElement ) ( this._spsBoardBootloaderMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._spsBoardBootloaderMenuItem.Name = "menuItemSPSBootloader";
            this._spsBoardBootloaderMenuItem.Text = "Update Shooting PS Board &Firmware...";
            this._spsBoardBootloaderMenuItem.Click += new System.EventHandler ( this.menuItemSPSBoardFirmwareBootloader_Click );
            // 
            // _menuSeparatorItem2
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._menuSeparatorItem2 ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._menuSeparatorItem2.Name = "menuSeparatorItem2";
            this._menuSeparatorItem2.Text = "radMenuSeparatorItem1";
            this._menuSeparatorItem2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _helpMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._helpMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._helpMenuItem.Name = "menuItemHelp";
            this._helpMenuItem.Text = "&Help";
            this._helpMenuItem.Click += new System.EventHandler ( this.buttonHelp_Click );
            // 
            // _troubleshootingMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._troubleshootingMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._troubleshootingMenuItem.Name = "menuItemTroubleshooting";
            this._troubleshootingMenuItem.Text = "Troubleshooting &Guide";
            this._troubleshootingMenuItem.Click += new System.EventHandler ( this.menuItemTroubleshootingGuide_Click );
            // 
            // _aboutMenuItem
            // 
            ( ( Telerik.WinControls.VisualElement ) ( this._aboutMenuItem ) ).Font = new System.Drawing.Font ( "Segoe UI", 9.75F );
            this._aboutMenuItem.Name = "menuItemAbout";
            this._aboutMenuItem.Text = "&About...";
            this._aboutMenuItem.Click += new System.EventHandler ( this.menuItemAbout_Click );
            // 
            // controlToolString
            // 
            this.controlToolString.IsERTChecked = false;
            this.controlToolString.Location = new System.Drawing.Point ( 254, 27 );
            this.controlToolString.Name = "controlToolString";
            this.controlToolString.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.controlToolString.Size = new System.Drawing.Size ( 220, 472 );
            this.controlToolString.TabIndex = 2;
            this.controlToolString.TabStop = false;
            this.controlToolString.NodeDoubleClicked += new System.EventHandler<Telerik.WinControls.UI.RadTreeViewEventArgs> ( this.controlToolString_ToolStringSelected );
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size ( 792, 542 );
            this.Controls.Add ( this.appMenu );
            this.Controls.Add ( this.radGroupBoxSPS );
            this.Controls.Add ( this.controlToolString );
            this.Controls.Add ( this.buttonGunControl );
            this.Controls.Add ( this.buttonVerify );
            this.Controls.Add ( this.groupBoxPowerSupply );
            this.Controls.Add ( this.statusStrip );
            this.Controls.Add ( this.groupBoxJobFolder );
            this.Font = new System.Drawing.Font ( "Segoe UI", 8.25F );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( ( System.Drawing.Icon ) ( resources.GetObject ( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size ( 800, 575 );
            this.MinimumSize = new System.Drawing.Size ( 800, 575 );
            this.Name = "FormMain";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size ( 800, 575 );
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Intelligent Perforating System";
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler ( this.FormMain_FormClosing );
            this.Load += new System.EventHandler ( this.FormMain_Load );
            ( ( System.ComponentModel.ISupportInitialize ) ( this.groupBoxJobFolder ) ).EndInit ();
            this.groupBoxJobFolder.ResumeLayout ( false );
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBoxNewFolder ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonHistory ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.groupBoxToolStrings ) ).EndInit ();
            this.groupBoxToolStrings.ResumeLayout ( false );
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonCreate ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonImport ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.treeView ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.statusStrip ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.groupBoxPowerSupply ) ).EndInit ();
            this.groupBoxPowerSupply.ResumeLayout ( false );
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonChangeSettings ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonGunControl ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.buttonVerify ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.radGroupBoxSPS ) ).EndInit ();
            this.radGroupBoxSPS.ResumeLayout ( false );
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBox3 ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBoxControlFire ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.appMenu ) ).EndInit ();
            ( ( System.ComponentModel.ISupportInitialize ) ( this ) ).EndInit ();
            this.ResumeLayout ( false );
            this.PerformLayout ();

        }

        #endregion            
    }
}
