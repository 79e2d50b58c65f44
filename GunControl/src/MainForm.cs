/*
 * Runs the operator's main window: it lists the tool-string files (*.gsi) in the selected job
 * folder, opens the picked one as AppContext.Session.ActiveString, and only lets the gun-control
 * window open after the verify dialog returns Yes. State is shared through AppContext: the session
 * settings (saved on close), the active string, the wireline slider settings, and a virtual test
 * board that is started in the constructor and stopped on close. On load, the license dialog must
 * be accepted first; then the app either goes offline or queries the board firmware, falling back
 * to a port picker if the query fails. While the gun-control window is open, every main-window
 * input is locked until its close callback arrives, possibly from another thread. A timer, every
 * 2000 ms, repaints the connected indicator from whether a COM port is set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Talvevex.Communication;
using Talvevex.CFSoftware;
using Microsoft.VisualBasic;
using Telerik.WinControls.UI;

namespace GunControl {
    /// <summary>
    /// Main form of the Perforating application. 
    /// </summary>
    public partial class MainForm : RadForm {

        /// <summary>
        /// Holds the modeless gun-control window from buttonGunControlClick until
        /// OnGunControlClosed, so that OnGunControlClosed can be detached from its Finished event;
        /// it is never reset to null.
        /// </summary>
        private GunControlForm _formGunControl;
        /// <summary>
        /// Firmware revision text, filled by the firmware query's out parameter or by the port
        /// selector dialog; "0.0" stands for not known, and CheckPerfUnitFirmware skips its prompt
        /// for that value.
        /// </summary>
        private string _revision = "0.0";
        /// <summary>
        /// The test server is started here, before Load runs, so that FormMain_Load can read
        /// IsStarted and offer the demo settings if the start failed.
        /// </summary>
        public MainForm () {
            InitializeComponent ();
            AppContext.TestServer.Start ();
            AppContext.DataDisplay = _spsdbDataDisplay;
        }

        /// <summary>
        /// Has no field of its own: the enabled state of the Gun Control button is the flag. Note
        /// that the IsGunControlOpen setter writes the same button, so unlocking the UI also turns
        /// this flag on.
        /// </summary>
        private bool IsToolStringVerified {
            get { return buttonGunControl.Enabled; }
            set {
                buttonGunControl.Enabled = value;
                if ( value ) {
                    buttonGunControl.Focus ();
                }
            }
        }

        /// <summary>
        /// Derived from the menu being disabled. The setter locks or unlocks all inputs in one
        /// step. The port button's Click handler, which the designer attaches once, is removed on
        /// true and added on false, so calls must stay paired true then false; two false calls in a
        /// row would attach it twice.
        /// </summary>
        private bool IsGunControlOpen {
            get { return !appMenu.Enabled; }
            set {
                appMenu.Enabled = !value;
                buttonVerify.Enabled = !value;
                buttonGunControl.Enabled = !value;
                groupBoxJobFolder.Enabled = !value;
                groupBoxPowerSupply.Enabled = !value;
                controlToolString.Enabled = !value;
                _spsdbDataDisplay.ShowHelpText = !value;
                buttonQueryRevision.Enabled = !value;
                if ( value ) {
                    buttonSelectPort.Click -= menuItemSelectPort_Click;
                    buttonSelectPort.ToolTipText = "";
                } else {
                    buttonSelectPort.Click += menuItemSelectPort_Click;
                    buttonSelectPort.ToolTipText = "Click to select a new USB COM port";
                }
            }
        }

        /// <summary>
        /// A port counts as selected only when the saved ComPort text is non-empty. Offline mode
        /// and menuItemSelectPort_Click clear it to "" to show the disconnected state.
        /// </summary>
        private static bool IsPortSelected {
            get { return !string.IsNullOrEmpty ( AppContext.Session.AppSettings.Data.ComPort ); }
        }

        /// <summary>
        /// Write-only helper: it selects the first top-level node whose text matches by
        /// TextFormatter.AreEqual. Selecting a node raises SelectedNodeChanged, which reopens that
        /// string. If no node matches, the selection is left unchanged.
        /// </summary>
        private string TreeViewGsiName {
            set {
                foreach ( RadTreeNode node in treeView.Nodes ) {
                    if ( TextFormatter.AreEqual ( node.Text, value ) ) {
                        treeView.SelectedNode = node;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Declining the license dialog (any result other than Yes) closes the form, which goes
        /// through FormMain_FormClosing and saves the settings. After acceptance, the folder
        /// selector gets the saved job folder; the selector is wired to
        /// controlJobFolderSelector_NewJobFolderSelected, which reloads the sliders and the tree.
        /// </summary>
        private void FormMain_Load ( object sender, EventArgs e ) {

            this.SetToolTips ();
            BackColor = AppContext.FormBackColor;
            // Appends the version to the caption set in the designer, for example "Intelligent
            // Perforating System - " followed by FileManager.Version.
            Text += " - " + FileManager.Version;

            CheckDisplayDpiIsStandard ();

            using ( var dlg = new LicenseAgreementForm () ) {
                if ( dlg.ShowDialog () == DialogResult.Yes ) {
                    GC.Collect ();
                    GC.WaitForPendingFinalizers ();

                    controlJobFolderSelector.SelectedFolder = AppContext.Session.AppSettings.Data.JobFolderPath;

                    CheckSpsToolPath ();

                    // Offline clears the port so IsPortSelected is false; both SetConnectedStatus
                    // overloads run because one paints the indicator and the other the
                    // status-strip texts. Online takes the same path as clicking the firmware
                    // button, including the port dialog if the query fails.
                    if ( dlg.IsOfflineEnabled ) {
                        AppContext.Session.AppSettings.Data.ComPort = "";
                        SetConnectedStatus ( false );
                        SetConnectedStatus ();
                    } else {
                        menuItemQueryFirmware_Click ( this, new EventArgs () );
                    }

                    // The timer starts only after the first port query. menuItemSelectPort_Click
                    // stops it again while a port is being chosen, so ticks do not repaint the
                    // indicator mid-selection.
                    timer.Start ();
                    // Start is not retried here; the operator only gets the demo settings dialog,
                    // where the server port can be changed.
                    if ( AppContext.TestServer.IsStarted == false ) {
                        MessageBox.Show ( "Unable to start the virtual Perf board."
                        + "\nPlease go to Menu > Demo Settings... and try changing the port number.", "Demo TCP Server", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        menuItemDemo_Click ( this, EventArgs.Empty );
                    }
                } else {
                    Close ();
                }
            }
        }

        /// <summary>
        /// Closing is refused while the gun-control window is open; this also catches
        /// Application.Exit from the menu, since it raises FormClosing. Otherwise the timer stops,
        /// the settings are written, and the virtual board stops, in that order.
        /// </summary>
        private void FormMain_FormClosing ( object sender, FormClosingEventArgs e ) {
            if ( IsGunControlOpen == true ) {
                e.Cancel = true;
                return;
            }
            StopTimer ();
            AppContext.Session.AppSettings.Save ();
            AppContext.TestServer.Stop ();
        }

        /// <summary>
        /// Guarded because this runs from FormClosing, which can happen during the Load-time Close.
        /// </summary>
        private void StopTimer () {
            if ( timer != null ) {
                timer.Stop ();
            }
        }

        /// <summary>
        /// Telerik buttons take their tips on ButtonElement. The plain ToolTip component covers the
        /// picture box and the data display.
        /// </summary>
        private void SetToolTips () {

            buttonImport.ButtonElement.ToolTipText = "Imports the job history for a specified job and activates the tool string";
            buttonCreate.ButtonElement.ToolTipText = "Creates a new tool string";
            buttonHistory.ButtonElement.ToolTipText = "Shows the history of each job in the job folder";
            buttonChangeSettings.ButtonElement.ToolTipText = "Modifies the W/L PS settings";
            buttonVerify.ButtonElement.ToolTipText = "Confirms that the active tool string matches the actual string in the well";
            buttonGunControl.ButtonElement.ToolTipText = "Opens the perforating operation interface.";

            _newFolderToolTip.SetToolTip ( pictureBoxNewFolder, "Creates a new job folder" );
            _newFolderToolTip.SetToolTip ( _spsdbDataDisplay, "Right-click to display the menu" );
        }

        /// <summary>
        /// Runs only when the depth feature is on: it tries to start the depth library from the
        /// configured file and overwrites the enabled flag with the result. A failed load therefore
        /// turns the feature off in the settings, which are saved on close.
        /// </summary>
        private static void CheckSpsToolPath () {
            if ( AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled ) {

                AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled =
                    AppContext.Session.WarriorDepth.Start ( AppContext.Session.AppSettings.Data.WarriorLibraryFileName );

                if ( AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled == false ) {
                    MessageBox.Show ( "The Warrior library could not be loaded."
                    + " Check that the path is correct and that Warrior 8 is installed. ",
                        "Warrior Depth Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
            // The stop-depth option is forced off whenever depth is off, whether it was off to
            // begin with or the load just failed.
            if ( AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled == false ) {
                AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled = false;

            }
        }

        /// <summary>
        /// The screen DC for IntPtr.Zero gives the desktop DPI. Any axis other than 96, for example
        /// 120 for 125% scaling, only shows a warning and does not stop startup.
        /// </summary>
        private static void CheckDisplayDpiIsStandard () {
            using ( var graphics = Graphics.FromHwnd ( IntPtr.Zero ) ) {
                if ( graphics.DpiX != 96 || graphics.DpiY != 96 ) {
                    MessageBox.Show ( "Your display is using a custom DPI setting. ControlFire® is designed to run at the "
                        + "default 96 DPI font scaling (100%)."
                        + "Your custom DPI setting will cause the software to not display correctly. "
                        + "Change the screen DPI to 96 then run ControlFire® again.", "Unsupported DPI Setting Detected",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                }
            }
        }

        /// <summary>
        /// Without a port, it returns false and leaves _revision and the status strip untouched.
        /// With a port, a failed query is logged with the port name and query.Error, and the
        /// status-strip texts are repainted either way.
        /// </summary>
        private bool UpdateFirmwareRevision () {
            var isLoaded = false;
            if ( IsPortSelected == true ) {

                var query = new QueryPerfUnitRevision ();
                isLoaded = query.Start ( AppContext.Session.AppSettings.Data.ComPort, out _revision );
                if ( isLoaded == false ) {
                    Logger.WriteOperator ( FileManager.Version,
                        TextFormatter.Format ( "Cannot query the ControlFire Board firmware. Port {0} is not responding.\n\n{1}",
                                                         AppContext.Session.AppSettings.Data.ComPort, query.Error ) );
                }
                SetConnectedStatus ();
            }
            return isLoaded;
        }

        /// <summary>
        /// Node text is the file name without ".gsi"; treeView_SelectedNodeChanged adds the
        /// extension back. For example, A.gsi and B.gsi give nodes A and B and the header "Tool
        /// Strings (2 items)". A fresh list always starts unverified. Any exception, such as a
        /// missing folder, is swallowed, leaving the old nodes and header.
        /// </summary>
        private void UpdateTreeViewWithListOfJobs () {
            try {
                var directory = new DirectoryInfo ( AppContext.Session.AppSettings.Data.JobFolderPath );
                FileInfo[] files = directory.GetFiles ( "*.gsi" );
                groupBoxToolStrings.Text = TextFormatter.Format ( "Tool Strings ({0} items)", files.Length );

                treeView.Nodes.Clear ();

                foreach ( var file in files ) {
                    var node = new RadTreeNode ( Path.GetFileNameWithoutExtension ( file.Name ) );
                    treeView.Nodes.Add ( node );
                }

                controlToolString.RebuildTree ();
                buttonVerify.Enabled = false;
                IsToolStringVerified = false;
            } catch {
            }
        }

        /// <summary>
        /// Opens JobFolder\&lt;node&gt;.gsi and loads its switches into the virtual board. A false
        /// result from Open becomes an IOException so that the catch resets the buttons. Verify is
        /// enabled only when the string has at least one switch, and every selection change clears
        /// verification. A null node (cleared selection) still rebuilds the tree from whatever
        /// string is active.
        /// </summary>
        private void treeView_SelectedNodeChanged ( object sender, RadTreeViewEventArgs e ) {
            try {
                if ( e != null && e.Node != null ) {
                    if ( !AppContext.Session.ActiveString.Open ( Path.Combine (
                        AppContext.Session.AppSettings.Data.JobFolderPath, e.Node.Text + ".gsi" ) ) )
                        throw new IOException ( "Cannot open the tool string " + e.Node.Text + "." );
                    // The virtual board holds the switches of the string the operator works on.
                    AppContext.TestServer.Open ( AppContext.Session.ActiveString.Tools );
                }
                controlToolString.RebuildTree ();
                buttonVerify.Enabled = AppContext.Session.ActiveString.Count > 0;
                IsToolStringVerified = false;
            } catch ( Exception ex ) {
                // The previous string stays active, so it can no longer be verified for this name.
                buttonVerify.Enabled = false;
                IsToolStringVerified = false;
                MessageBox.Show ( ex.Message, "Open Tool String Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// The tree is refreshed and reselected by the active string's name whether the dialog
        /// returned Yes or not. Reselecting reopens that .gsi from the job folder through
        /// SelectedNodeChanged.
        /// </summary>
        private void buttonCreate_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Create" );

            using ( var _formCreateToolString = new NewJobDialog () ) {
                if ( _formCreateToolString.ShowDialog () == DialogResult.Yes ) {
                    Logger.WriteOperator ( FileManager.Version, "Created "
                    + AppContext.Session.ActiveString.Name
                    + " with " + AppContext.Session.ActiveString.Count + " switches" );
                    Logger.WriteOperator ( FileManager.Version, AppContext.Session.ActiveString.ToString () );
                }
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            UpdateTreeViewWithListOfJobs ();

            TreeViewGsiName = AppContext.Session.ActiveString.Name;
        }

        /// <summary>
        /// Sliders are loaded before the tree is rebuilt. LoadSliderSettings may copy the default
        /// WscSettings.xml into the new folder first.
        /// </summary>
        private void controlJobFolderSelector_NewJobFolderSelected ( object sender, EventArgs e ) {
            LoadSliderSettings ();
            UpdateTreeViewWithListOfJobs ();
        }

        /// <summary>
        /// Copies the chosen string's job history from its own folder into the current job folder,
        /// then opens the copy and selects it in the tree. A name already present in the job folder
        /// aborts the import. A false result from CopyJobHistory ends the import with no message
        /// here.
        /// </summary>
        private void buttonImport_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Import" );

            using ( var ofd = new OpenFileDialog () ) {
                ofd.DefaultExt = "gsi";
                ofd.Filter = "Tool String|*.gsi";
                ofd.Title = "Import Job History";
                // default browse to the MyComputer folder so to avoid a delayed FileDialog.ShowDialog 
                // because of it checking the default path which may be on a slow medium.
                ofd.InitialDirectory = Environment.GetFolderPath ( Environment.SpecialFolder.MyComputer );
                ofd.FileName = "";
                if ( ofd.ShowDialog () == DialogResult.OK ) {
                    Cursor.Current = Cursors.WaitCursor;

                    // reference the files
                    var qgsiFileName = ofd.FileName;
                    var qgsiDirectory = Path.GetDirectoryName ( ofd.FileName );
                    // The target keeps the source file name, for example Well1.gsi becomes
                    // JobFolder\Well1.gsi, so the duplicate check below compares by name only.
                    var tgsiFileName = Path.Combine ( AppContext.Session.AppSettings.Data.JobFolderPath,
                                                                          Path.GetFileName ( qgsiFileName ) );

                    if ( File.Exists ( tgsiFileName ) == true ) {
                        Logger.WriteOperator ( FileManager.Version, "Aborting Import! File exists in Job Folder" );
                        MessageBox.Show ( "File already exists in the Job Folder", "Aborting Import!",
                        MessageBoxButtons.OK, MessageBoxIcon.Error );
                    } else {
                        // reference the folder name of files to be copied
                        var gsiName = Path.GetFileNameWithoutExtension ( qgsiFileName );

                        // copy the files to the title folder
                        if ( FileManager.CopyJobHistory ( gsiName, qgsiDirectory, AppContext.Session.AppSettings.Data.JobFolderPath ) == true ) {
                            AppContext.Session.ActiveString.Open ( tgsiFileName );
                            Logger.WriteOperator ( FileManager.Version, "Imported "
                            + AppContext.Session.ActiveString.Name
                            + " with " + AppContext.Session.ActiveString.Count + " switches" );

                            UpdateTreeViewWithListOfJobs ();
                            TreeViewGsiName = AppContext.Session.ActiveString.Name;
                        }
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();
        }

        private void buttonHistory_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > History" );

            // The history dialog can change the job folder, so the folder and the active string's
            // full path are captured first and restored afterwards. For example, Well1 in Jobs\A
            // is reopened from Jobs\A\Well1.gsi. The path uses the string's own JobFolderPath, not
            // the setting.
            var oldJobFolder = AppContext.Session.AppSettings.Data.JobFolderPath;
            var qgsiFileName = Path.Combine (
                AppContext.Session.ActiveString.JobFolderPath, AppContext.Session.ActiveString.Name + ".gsi" );

            using ( var _formJobHistoryManager = new JobHistoryForm () ) {
                _formJobHistoryManager.ShowDialog ();
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            controlJobFolderSelector.SelectedFolder = oldJobFolder;
            AppContext.Session.ActiveString.Open ( qgsiFileName );
            // Reloads the virtual board so it matches the string reopened above.
            AppContext.TestServer.Open ( AppContext.Session.ActiveString.Tools );
        }

        /// <summary>
        /// Stops the timer and clears the port and revision before the dialog, so a cancelled
        /// dialog leaves the disconnected state. A port counts as chosen only if the dialog left a
        /// non-empty ComPort setting, and the revision is taken from the dialog either way.
        /// </summary>
        private void menuItemSelectPort_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Select a new COM Port" );

            timer.Stop ();
            AppContext.Session.AppSettings.Data.ComPort = "";
            _revision = "0.0";
            SetConnectedStatus ( false );
            SetConnectedStatus ();

            using ( var _formSelectComPort = new PortSelectorForm () ) {
                _formSelectComPort.ShowDialog ();
                _revision = _formSelectComPort.Revision;
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            if ( IsPortSelected == true ) {
                SetConnectedStatus ( true );
                Logger.WriteOperator ( FileManager.Version,
                    "Connected to " + AppContext.Session.AppSettings.Data.ComPort + ", ControlFire Board Firmware v. " + _revision );
            } else {
                SetConnectedStatus ( false );
                Logger.WriteOperator ( FileManager.Version, AppContext.Session.AppSettings.Data.ComPort + " not responding " );
            }
            SetConnectedStatus ();
            // Restarts the timer stopped at the top, so every path through this method leaves it
            // running.
            timer.Start ();
        }

        private void menuItemPowerSupplySettings_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > W/L PS Settings" );

            using ( var _formPowerSupplySettings = new WirelineSettingsForm () ) {
                _formPowerSupplySettings.ShowDialog ();
            }

            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            // Re-reads the limits after the dialog, which resets all three sliders to their
            // initial values from the job folder's WscSettings.xml.
            LoadSliderSettings ();
        }

        /// <summary>
        /// The flag is cleared before the dialog, so closing it any way other than Yes leaves Gun
        /// Control disabled. Slider values are cast to short, which truncates; for example, 120.7
        /// mA is passed as 120.
        /// </summary>
        private void buttonVerifyStringClick ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Verify String" );
            Logger.WriteOperator ( FileManager.Version,
                 "Verify Tool String - Communication V=" +
                    sliderVoltage.Value.ToString ( TextFormatter.TextFormat ) +
                    ", Gun Check Limit mA=" +
                    sliderCurrentLimit.Value.ToString ( TextFormatter.TextFormat ) );

            IsToolStringVerified = false;
            using ( var _formVerifyString = new VerifyStringDialog (
                                    ( short ) sliderVoltage.Value,
                                    ( short ) sliderCurrentLimit.Value ) ) {
                IsToolStringVerified = _formVerifyString.ShowDialog () == System.Windows.Forms.DialogResult.Yes;
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            // Only a successful verification is logged; the tree is rebuilt in both cases.
            if ( IsToolStringVerified ) {
                Logger.WriteOperator ( FileManager.Version, "Verified "
                    + AppContext.Session.ActiveString.Name
                    + " with " + AppContext.Session.ActiveString.Count + " switches" );
            }

            controlToolString.RebuildTree ();
        }

        /// <summary>
        /// Opens the gun-control window modelessly with Show and locks the main UI until
        /// OnGunControlClosed runs. If construction or Show throws, the catch unlocks the UI,
        /// closes any created window and detaches the callback; errors during that cleanup are
        /// swallowed.
        /// </summary>
        private void buttonGunControlClick ( object sender, EventArgs e ) {

            try {
                Logger.WriteEmptyLineOperator ();
                Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Gun Control" );
                Logger.WriteOperator ( FileManager.Version,
                    "Gun Control - Communication V=" +
                    sliderVoltage.Value.ToString ( TextFormatter.TextFormat ) +
                    ", Gun Check Limit mA=" +
                    sliderCurrentLimit.Value.ToString ( TextFormatter.TextFormat ) +
                    ", Fire Limit mA=" +
                    sliderFireCurrentLimit.Value.ToString ( TextFormatter.TextFormat ) );

                _formGunControl = new GunControlForm ( new EventHandler<EventArgs> ( this.OnGunControlClosed ) );
                // Locking the main UI before Show keeps the operator from changing settings while
                // the window is live. The catch undoes the lock if Show throws.
                IsGunControlOpen = true;
                _formGunControl.Show ();
            } catch {
                try {
                    if ( IsGunControlOpen ) {
                        IsGunControlOpen = false;
                    }
                    if ( _formGunControl != null ) {
                        _formGunControl.Close ();
                        _formGunControl.Finished -= OnGunControlClosed;
                    }
                } catch {
                }
            }
        }

        /// <summary>
        /// The callback may arrive on a worker thread. In that case it re-enters itself on the UI
        /// thread through Invoke, and only that pass unlocks the UI, which also re-enables the Gun
        /// Control button, detaches from Finished and rebuilds the tree. Exceptions are swallowed.
        /// </summary>
        private void OnGunControlClosed ( object sender, EventArgs e ) {
            try {
                if ( this.buttonGunControl.InvokeRequired ) {
                    var handler = new EventHandler<EventArgs> ( OnGunControlClosed );
                    this.Invoke ( handler, new object[] { handler, e } );
                } else {
                    IsGunControlOpen = false;
                    if ( _formGunControl != null ) {
                        _formGunControl.Finished -= OnGunControlClosed;
                    }
                    GC.Collect ();
                    GC.WaitForPendingFinalizers ();
                    controlToolString.RebuildTree ();
                }
            } catch {
            }
        }

        /// <summary>
        /// The status strip is refreshed by hand because the query blocks the UI thread and the
        /// "Querying.." text would otherwise not paint. If the query fails, the port dialog runs,
        /// and success then just means a port was chosen.
        /// </summary>
        private void menuItemQueryFirmware_Click ( object sender, EventArgs e ) {
            Cursor.Current = Cursors.WaitCursor;
            buttonQueryRevision.Text = "Querying..";
            statusStrip.Refresh ();

            var isQueried = UpdateFirmwareRevision ();
            if ( isQueried == false ) {
                menuItemSelectPort_Click ( this, new EventArgs () );
                isQueried = IsPortSelected;
            }

            if ( isQueried ) {
                SetConnectedStatus ( true );
                SetConnectedStatus ();
                Logger.WriteOperator ( FileManager.Version,
                    "Connected to " + AppContext.Session.AppSettings.Data.ComPort + ", ControlFire Board Firmware v. " + _revision );
                // The check can update the firmware and can turn this setting off. The second
                // query makes the status strip show the revision after a possible update.
                if ( AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware == true ) {
                    CheckPerfUnitFirmware ();
                    UpdateFirmwareRevision ();
                }
            } else {
                SetConnectedStatus ( false );
                Logger.WriteOperator ( FileManager.Version, AppContext.Session.AppSettings.Data.ComPort + " not responding " );
            }
            SetConnectedStatus ();
            // Pauses 100 ms before the cursor goes back to normal.
            Thread.Sleep ( 100 );
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Parses _revision with TextFormatter.TextFormat. "0.0" (not known) is skipped. "6.1" is
        /// below 6.2 and shows the prompt; "6.2" or higher does not. The dialog's checkbox is saved
        /// whatever the result. Yes picks the update route through the shooting PS board when its
        /// device is open, and the direct route otherwise.
        /// </summary>
        private void CheckPerfUnitFirmware () {
            var firmwareRevision = float.Parse ( _revision, TextFormatter.TextFormat );
            if ( firmwareRevision != 0.0 && firmwareRevision < 6.2f ) {
                using ( var _formUpdate = new FirmwareCheckForm () ) {
                    var dr = _formUpdate.ShowDialog ();
                    AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware = _formUpdate.CheckPerfUnitFirmware;
                    if ( dr == DialogResult.Yes ) {
                        if ( this._spsdbDataDisplay.IsDeviceOpen == true ) {
                            using ( var _formBootloader = new FirmwareUpdateViaShootingPsForm () ) {
                                _formBootloader.ShowDialog ();
                            }                            
                        } else {
                            using ( var _formBootloader = new FirmwareUpdateForm () ) {
                                _formBootloader.ShowDialog ();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds ActiveName_NodeText and looks for matching CSV files in the job folder. For
        /// example, string Well1 and node 3 search Well1_3_*.csv, and of Well1_3_01.csv and
        /// Well1_3_02.csv the second is charted. The chart receives the node's Index minus one.
        /// With no match, the cursor shows a cross for 250 ms as the only feedback.
        /// </summary>
        private void controlToolString_ToolStringSelected ( object sender, RadTreeViewEventArgs e ) {
            if ( e.Node != null ) {
                Cursor.Current = Cursors.WaitCursor;
                var prefix = AppContext.Session.ActiveString.Name + "_" + e.Node.Text;
                var _directoryInfo = new DirectoryInfo ( AppContext.Session.AppSettings.Data.JobFolderPath );
                // When several CSV files match the prefix, the last one by name (the newest
                // plot number) is shown; GetFiles gives them sorted only on some file systems.
                var _fileInfos = _directoryInfo.GetFiles ( prefix + "_*.csv" );
                Array.Sort ( _fileInfos, ( a, b ) => string.Compare ( a.Name, b.Name, StringComparison.OrdinalIgnoreCase ) );
                if ( _fileInfos.Length > 0 ) {
                    var filePath = _fileInfos[_fileInfos.Length - 1].FullName;
                    using ( var _formChart = new ChartForm ( filePath, e.Node.Index - 1 ) ) {
                        _formChart.ShowDialog ();
                    }
                } else {
                    Cursor.Current = Cursors.Cross;
                    Thread.Sleep ( 250 );
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// The default file path is built by plain concatenation, so FileManager.AssemblyPath must
        /// end with a directory separator. The three sliders are updated only when the job folder
        /// has a WscSettings.xml after the copy step. Any exception, such as a failed copy, is
        /// shown in a message box.
        /// </summary>
        public void LoadSliderSettings () {
            try {
                var defaultWscFile = FileManager.AssemblyPath + "WscSettings.xml";
                var WscFile = Path.Combine ( AppContext.Session.AppSettings.Data.JobFolderPath, "WscSettings.xml" );

                // Because the wsc file is not in the job folder, then may be this is the first time the operator opens the job folder,
                // so let's copy it there, if possible.
                if ( File.Exists ( WscFile ) == false &&
                   Directory.Exists ( AppContext.Session.AppSettings.Data.JobFolderPath ) &&
                   File.Exists ( defaultWscFile ) == true ) {
                    File.Copy ( defaultWscFile, WscFile );
                }

                // Now let's see if may be the user has copied a custom file to the job folder, and if so, then lets use that one.
                if ( File.Exists ( WscFile ) ) {
                    AppContext.Session.WLSettings.Open ( WscFile );
                    UpdateSlider ( sliderVoltage );
                    UpdateSlider ( sliderCurrentLimit );
                    UpdateSlider ( sliderFireCurrentLimit );
                }
            } catch ( Exception ex ) {
                MessageBox.Show ( "Cannot update the slider bars. " + ex.Message, "W/L Power Supply Settings", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// The slider's Tag is the lookup key; from the designer these are "PS Volt Setting", "PS
        /// ma Setting" and "Fire ma Setting". For example, Max "50", Min "20" and Init "25" give a
        /// 20–50 range at 25. The value always resets to the initial value, dropping the operator's
        /// change. A missing key or unparsable number shows and logs an error, and any limits
        /// already set stay set.
        /// </summary>
        private void UpdateSlider ( SliderControl sliderBar ) {
            try {
                WscSetting WscData = AppContext.Session.WLSettings[sliderBar.Tag.ToString ()];
                sliderBar.MaximumLimit = float.Parse ( WscData.Max, TextFormatter.TextFormat );
                sliderBar.MinimumLimit = float.Parse ( WscData.Min, TextFormatter.TextFormat );
                sliderBar.InitialValue = float.Parse ( WscData.Init, TextFormatter.TextFormat );
                sliderBar.Value = sliderBar.InitialValue;
            } catch {
                var s = "Cannot update '" + sliderBar.Tag.ToString () + "' from WscSetting.xml";
                MessageBox.Show ( s, "W/L Power Supply Settings", MessageBoxButtons.OK, MessageBoxIcon.Error );
                Logger.WriteOperator ( FileManager.Version, s );
            }
        }

        /// <summary>
        /// InputBox returns "" on cancel or empty input, and nothing happens then. A new folder
        /// under FileManager.TitanDataPath gets a copy of the default WscSettings.xml. An existing
        /// folder is only selected, without a copy. The list is refreshed before selecting, so the
        /// new name is present.
        /// </summary>
        private void buttonNewFolder_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > New Folder" );

            try {
                // result contains folder name if user clicked OK, or an empty string if nothing entered, or canceled
                string result =
                Interaction.InputBox ( "Type the folder name:", "Create New Folder", "", -1, -1 );

                if ( string.IsNullOrEmpty ( result ) == false ) {
                    string path = Path.Combine ( FileManager.TitanDataPath, result );
                    if ( Directory.Exists ( path ) == false ) {
                        // If the copy below throws, the folder stays without settings and is not
                        // selected. LoadSliderSettings copies the default file in later, when that
                        // folder is selected and the default exists.
                        Directory.CreateDirectory ( path );
                        File.Copy ( Path.Combine ( FileManager.AssemblyPath, "WscSettings.xml" ),
                                        Path.Combine ( path, "WscSettings.xml" ) );
                        Logger.WriteOperator ( FileManager.Version,
                                               "Created new job folder for " + path );
                    }

                    controlJobFolderSelector.RefreshFolders ();
                    controlJobFolderSelector.SelectedFolder = path;
                }
            } catch ( Exception ex ) {
                MessageBox.Show ( ex.Message, "Create New Folder Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        private void pictureBoxNewJobFolder_MouseEnter ( object sender, EventArgs e ) {
            pictureBoxNewFolder.BackColor = System.Drawing.Color.Orange;
        }

        private void pictureBoxNewJobFolder_MouseLeave ( object sender, EventArgs e ) {
            // Restores the form's back colour, which Load set from AppContext.FormBackColor.
            pictureBoxNewFolder.BackColor = this.BackColor;
        }

        /// <summary>
        /// Paints only the status-strip texts: querying is allowed only with a port set, and the
        /// revision label always shows _revision, "0.0" when not known. The explicit Refresh lets
        /// the texts paint while the UI thread is busy.
        /// </summary>
        private void SetConnectedStatus () {
            buttonQueryRevision.Enabled = IsPortSelected;
            buttonQueryRevision.Text = "ControlFire Board Firmware v. " + _revision;
            buttonSelectPort.Text = IsPortSelected ?
                "USB " + AppContext.Session.AppSettings.Data.ComPort + " Selected" : "Click to select a COM Port";
            statusStrip.Refresh ();
        }

        /// <summary>
        /// Paints only the indicator image and its label. Callers that change the port also call
        /// the text overload, since neither updates the other.
        /// </summary>
        private void SetConnectedStatus ( bool status ) {
            imageConnected.Image = status ? ButtonImages.circle_green : ButtonImages.circle_red;
            labelConnected.Text = status ? "Connected" : "Disconnected";
        }

        private void menuItemDemo_Click ( object sender, EventArgs e ) {
            using ( var _formTcpServerSettings = new SettingsForm () ) {
                _ = _formTcpServerSettings.ShowDialog ();
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();
        }

        /// <summary>
        /// If AppContext already has the manual open, that window is brought to the front;
        /// otherwise FileManager opens the file. The path is concatenated, so TitanDataPath must
        /// end with a separator.
        /// </summary>
        private void buttonHelp_Click ( object sender, EventArgs e ) {
            Form form = null;
            var pdf = FileManager.TitanDataPath + "ControlFire_User_Manual.pdf";
            if ( AppContext.DocumentOpen ( pdf, out form ) == true ) {
                form.BringToFront ();
            } else {
                FileManager.OpenFile ( pdf );
            }
        }

        private void menuItemAbout_Click ( object sender, EventArgs e ) {
            using ( var _formAbout = new AboutDialog () ) {
                _ = _formAbout.ShowDialog ();
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();
        }

        /// <summary>
        /// Same flow as buttonHelp_Click, for the troubleshooting guide.
        /// </summary>
        private void menuItemTroubleshootingGuide_Click ( object sender, EventArgs e ) {
            Form form = null;
            var pdf = FileManager.TitanDataPath + "Controlfire_Troubleshooting_Guide.pdf";
            if ( AppContext.DocumentOpen ( pdf, out form ) == true ) {
                form.BringToFront ();
            } else {
                FileManager.OpenFile ( pdf );
            }
        }

        /// <summary>
        /// Uses the same route choice as CheckPerfUnitFirmware, then re-queries the firmware. The
        /// status then shows the new revision, or the port dialog appears if the board no longer
        /// answers.
        /// </summary>
        private void menuItemPerfUnitBootloader_Click ( object sender, EventArgs e ) {
            if ( this._spsdbDataDisplay.IsDeviceOpen == true ) {
                using ( var _formBootloader = new FirmwareUpdateViaShootingPsForm () ) {
                    _formBootloader.ShowDialog ();
                }
            } else {
                using ( var _formBootloader = new FirmwareUpdateForm () ) {
                    _formBootloader.ShowDialog ();
                }
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            menuItemQueryFirmware_Click ( this, new EventArgs () );
        }

        private void menuItemExit_Click ( object sender, EventArgs e ) {
            // Goes through FormMain_FormClosing, which cancels the exit while the gun-control
            // window is open.
            Application.Exit ();
        }

        /// <summary>
        /// Changed delta current limits are pushed into the active string, and verification is
        /// cleared so the string must be verified again before Gun Control.
        /// </summary>
        private void menuItemDownholeDeltaCurrentLimits_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Delta Current Settings" );

            using ( var _formDcs = new DeltaCurrentDialog () ) {
                _formDcs.ShowDialog ();
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            AppContext.Session.ActiveString.UpdateDeltaCurrents ();

            IsToolStringVerified = false;
        }

        /// <summary>
        /// The depth dialog works on the shared data display; verification is cleared afterwards,
        /// as with delta currents.
        /// </summary>
        private void menuItemDownholeDepth_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Warrior Depth Settings" );

            using ( var _formDepth = new DepthSettingsForm ( this._spsdbDataDisplay ) ) {
                _formDepth.ShowDialog ();
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();

            IsToolStringVerified = false;
        }

        private void menuItemDegreeFormat_Click ( object sender, EventArgs e ) {
            // The item's checked state means Celsius. appMenu_DropDownOpening rewrites IsChecked
            // from the setting each time the menu opens, so the two stay aligned.
            AppContext.Session.AppSettings.Data.IsTemperatureInCelsius = menuItemTemperature.IsChecked;
            var s = AppContext.Session.AppSettings.Data.IsTemperatureInCelsius ? "Degree Celsius" : "Degree Fahrenheit";
            MessageBox.Show ( "The unit of measurement for temperature is now: " + s, "Temperature", MessageBoxButtons.OK, MessageBoxIcon.Information );
        }

        private void menuItemArmTimer_Click ( object sender, EventArgs e ) {
            // Checked means extended: 5 minutes instead of 15 seconds. The designer caption for
            // this item is replaced by appMenu_DropDownOpening before the menu is ever shown.
            AppContext.Session.AppSettings.Data.IsArmTimerExtended = menuItemArmTimer.IsChecked;
            var s = AppContext.Session.AppSettings.Data.IsArmTimerExtended ? "5 minutes." : "15 seconds.";
            MessageBox.Show ( "The Armed timer is now " + s, "Arm Timer", MessageBoxButtons.OK, MessageBoxIcon.Information );
        }

        private void menuItemElectronicReleaseTool_Click ( object sender, EventArgs e ) {
            Logger.WriteEmptyLineOperator ();
            Logger.WriteOperator ( FileManager.AppGuiVersion, "Main > Contoso Release Tool - Electronic" );

            using ( var _formErt = new VoltageSettingsForm () ) {
                _formErt.ShowDialog ();
            }
            GC.Collect ();
            GC.WaitForPendingFinalizers ();
        }

        /// <summary>
        /// Enabling is refused while the voltage slider is above
        /// WirelineSettingsForm.MaxSafeVoltage. The setting is then forced off, and the item's
        /// check mark is corrected the next time the menu opens. Disabling is always allowed.
        /// </summary>
        private void menuItemAutomation_Click ( object sender, EventArgs e ) {
            if ( sliderVoltage.Value > WirelineSettingsForm.MaxSafeVoltage && menuItemAutomation.IsChecked ) {
                MessageBox.Show ( "ControlFire On-the-Fly cannot be enabled because the Communication Voltage is above 45 V.\n\nLower the voltage then try again.",
                    "Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Error );
                AppContext.Session.AppSettings.Data.IsGunControlAutomated = false;
                return;
            }
            AppContext.Session.AppSettings.Data.IsGunControlAutomated = menuItemAutomation.IsChecked;
            var s = menuItemAutomation.IsChecked ?
                  "ControlFire On-the-Fly is now enabled.\n\nControlFire will automatically issue Gun Check and Arm after shooting a switch."
                : "ControlFire On-the-Fly is now disabled.\n\nYou will need to issue Gun Check and Arm manually.";
            MessageBox.Show ( s, "ControlFire On-the-Fly", MessageBoxButtons.OK, MessageBoxIcon.Information );
        }

        /// <summary>
        /// Before the menu shows, the three toggle items are synced from the saved settings. Each
        /// caption names the action a click would take, not the current state alone.
        /// </summary>
        private void appMenu_DropDownOpening ( object sender, EventArgs e ) {
            menuItemAutomation.IsChecked = AppContext.Session.AppSettings.Data.IsGunControlAutomated;
            menuItemAutomation.Text = AppContext.Session.AppSettings.Data.IsGunControlAutomated ?
                "Disable ControlFire On-the-Fly (currently ON)" : "Enable ControlFire On-the-Fly (currently OFF)";
            menuItemTemperature.IsChecked = AppContext.Session.AppSettings.Data.IsTemperatureInCelsius;
            menuItemTemperature.Text = AppContext.Session.AppSettings.Data.IsTemperatureInCelsius ?
                "Use degree Fahrenheit (currently using Celsius)" : "Use degree Celsius (currently using Fahrenheit)";
            menuItemArmTimer.IsChecked = AppContext.Session.AppSettings.Data.IsArmTimerExtended;
            menuItemArmTimer.Text = AppContext.Session.AppSettings.Data.IsArmTimerExtended ?
                "Decrease the Armed Timer to 15 seconds (currently set to 5 min)" : "Increase the Armed Timer to 5 minutes (currently set to 15 sec)";
        }

        private void menuItemSPSBoardFirmwareBootloader_Click ( object sender, EventArgs e ) {
            // The shooting PS board update is handled entirely by the data display control.
            this._spsdbDataDisplay.RequestFirmwareUpdate ();
        }

        /// <summary>
        /// Shows green "Connected" whenever a port name is set. The port itself is not polled here.
        /// </summary>
        private void OnTimer_Tick ( object sender, EventArgs e ) {
            this.SetConnectedStatus ( IsPortSelected );
        }
    } // class
}
