/*
 * Exercises the application's settings, port, firmware-update and error dialogs by opening them
 * through the same menu handlers, constructors or static calls the program uses, then invoking
 * their private click, leave and tick handlers by name through Gui. Each test gives Gui an answer
 * callback that sees every form that opens. The dialog under test has its steps queued with Post,
 * and any other form, usually a message box, is answered by Reply, which records its text. Results
 * are gathered into locals inside the UI run and asserted only after it returns. Tests that
 * overwrite the job's WscSettings.xml or change the shared AppSettings put the old contents or
 * values back before they finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GunControl;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Xunit;
using AppContext = GunControl.AppContext;

/// <summary>
/// The settings, port, firmware and error dialogs (issue 10), opened where the program opens them
/// and run through their own handlers, against the virtual board on the loopback address.
/// </summary>
public class DialogTests
{
    /// <summary>Shows a dialog modally as its callers do, with answer answering it.</summary>
    static void Show(Func<Form> dialog, Func<Form, bool> answer)
    {
        // The answer callback is installed before the dialog is created, so it is already in place
        // for anything the form opens while loading. Because of the nesting, it is disposed only
        // after the form, once ShowDialog has returned.
        Gui.Run(() => { using (Gui.Answer(answer)) using (Form form = dialog()) form.ShowDialog(); });
    }

    /// <summary>Runs steps on the form after the calls before them have returned.</summary>
    static bool Post(Form form, Action steps)
    {
        // BeginInvoke makes the steps run later from the form's message loop rather than inside
        // the callback that called Post. It always returns true, so it can stand as one branch of
        // a boolean answer expression.
        form.BeginInvoke(steps);
        return true;
    }

    /// <summary>Answers a message box (Mono's message box form), keeping its text.</summary>
    static bool Reply(Form box, List<string> texts, DialogResult result = DialogResult.OK)
    {
        // msgbox_text is a private field of the message box form. Setting DialogResult closes the
        // modal box with the chosen answer, which is OK unless the caller passes Yes or No.
        texts.Add(Gui.Field<string>(box, "msgbox_text"));
        box.DialogResult = result;
        return true;
    }

    /// <summary>
    /// Reads the named SliderControl field of the form and returns its current Value.
    /// </summary>
    static float Value(Form form, string slider) => Gui.Field<SliderControl>(form, slider).Value;

    /// <summary>
    /// The path is computed on each call from the current JobFolderPath; the wireline tests
    /// overwrite this file and restore it afterwards.
    /// </summary>
    static string JobWscFile() => Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, "WscSettings.xml");

    /// <summary>
    /// The job file is seeded from the shipped WscSettings.xml with 25 turned into 30 and 120 into
    /// 150, so the sliders can only show 30/150 if the dialog loads from the job folder. The menu
    /// handler runs twice: the first dialog restores defaults and cancels, so the file keeps 30;
    /// the second restores defaults and saves, so the file and the main window's voltage slider end
    /// at 25.
    /// </summary>
    [Fact]
    public void WirelineSettingsLoadFromTheJobFolderDefaultsReloadCancelKeepsAndSaveWrites()
    {
        var shown = new List<float[]>();
        string[] files = new string[2];
        float mainVoltage = 0;
        int opened = 0;
        Gui.OnMain(main =>
        {
            // The current job file, or null when there is none, is kept so TestSetup.Restore can
            // put it back.
            byte[] old = File.Exists(JobWscFile()) ? File.ReadAllBytes(JobWscFile()) : null;
            File.WriteAllText(JobWscFile(), File.ReadAllText(FileManager.AssemblyPath + "WscSettings.xml").Replace("\"25\"", "\"30\"").Replace("\"120\"", "\"150\""));
            for (int i = 0; i < 2; i++)
            {
                // The file is read after each handler call returns, so files[0] reflects the
                // cancelled dialog and files[1] the saved one.
                Gui.Call(main, "menuItemPowerSupplySettings_Click", main, EventArgs.Empty);
                files[i] = File.ReadAllText(JobWscFile());
            }
            // This is read after the saved dialog, so the main window's voltage slider should show
            // the saved check voltage of 25.
            mainVoltage = Value(main, "sliderVoltage");
            TestSetup.Restore(JobWscFile(), old);
        }, form => form is WirelineSettingsForm && Post(form, () =>
        {
            Func<float[]> sliders = () => new[] { Value(form, "sliderCheckVoltage"), Value(form, "sliderCheckCurrent"), Value(form, "sliderFireCurrent") };
            shown.Add(sliders());
            Gui.Call(form, "OnClick_btnRestoreDefaults", form, EventArgs.Empty);
            shown.Add(sliders());
            // opened counts dialogs across both menu calls: the first is cancelled and the second
            // saved.
            Gui.Call(form, opened++ == 0 ? "OnClick_btnCancel" : "OnClick_btnSave", form, EventArgs.Empty);
        }));
        // The fire current is 170 both before and after Restore Defaults, because the seeded file
        // only changed 25 and 120.
        Assert.Equal(new[] { 30f, 150f, 170f }, shown[0]);
        Assert.Equal(new[] { 25f, 120f, 170f }, shown[1]);
        Assert.Contains("Key=\"PS Volt Setting\" Max=\"50\" Min=\"20\" Init=\"30\"", files[0]);
        Assert.Contains("Key=\"PS Volt Setting\" Max=\"50\" Min=\"20\" Init=\"25\"", files[1]);
        Assert.Equal(25f, mainVoltage);
    }

    /// <summary>
    /// Saving above 45 V asks first; Yes saves and turns On-the-Fly off, No saves nothing.
    /// </summary>
    [Theory]
    [InlineData(45, DialogResult.None, "45", true)]
    [InlineData(46, DialogResult.No, "20", true)]
    [InlineData(46, DialogResult.Yes, "46", false)]
    public void WirelineSaveAbove45VoltsAsksAndTurnsOnTheFlyOff(int volts, DialogResult reply, string saved, bool onTheFly)
    {
        // asked collects message box texts. A confirmation is expected only above 45 V; reply None
        // marks the case where no box may appear.
        var asked = new List<string>();
        bool automated = false;
        string file = null;
        // The out values are filled inside the UI run and read after it returns.
        Gui.Run(() => SaveWireline(volts, reply, asked, out automated, out file));
        Assert.Equal(reply == DialogResult.None ? 0 : 1, asked.Count);
        Assert.Contains("Key=\"PS Volt Setting\" Max=\"50\" Min=\"20\" Init=\"" + saved + "\"", file);
        Assert.Equal(onTheFly, automated);
    }

    /// <summary>
    /// Seeds the job file with the check voltage at 20, turns On-the-Fly on and opens the dialog
    /// directly. The dialog's steps set the slider to volts and save; any other form is the over-45
    /// V question, answered with reply. The flag and the file are then captured and both are put
    /// back. Traced: 46 with No leaves 20 in the file and the flag true; 46 with Yes writes 46 and
    /// clears the flag.
    /// </summary>
    static void SaveWireline(int volts, DialogResult reply, List<string> asked, out bool automated, out string file)
    {
        byte[] old = File.Exists(JobWscFile()) ? File.ReadAllBytes(JobWscFile()) : null;
        // Starting from 20, the slider's minimum, makes a saved 45 or 46 distinct from an unsaved
        // file.
        File.WriteAllText(JobWscFile(), File.ReadAllText(FileManager.AssemblyPath + "WscSettings.xml").Replace("\"25\"", "\"20\""));
        AppContext.Session.AppSettings.Data.IsGunControlAutomated = true;
        Show(() => new WirelineSettingsForm(), form => form is WirelineSettingsForm ? Post(form, () =>
        {
            Gui.Field<SliderControl>(form, "sliderCheckVoltage").Value = volts;
            Gui.Call(form, "OnClick_btnSave", form, EventArgs.Empty);
            // Closing after Save ends ShowDialog whether or not Save itself closed the form.
            form.Close();
        }) : Reply(form, asked, reply));
        automated = AppContext.Session.AppSettings.Data.IsGunControlAutomated;
        // Reset so that later tests start with On-the-Fly off.
        AppContext.Session.AppSettings.Data.IsGunControlAutomated = false;
        file = File.ReadAllText(JobWscFile());
        TestSetup.Restore(JobWscFile(), old);
    }

    /// <summary>
    /// Text entry is held within the slider's limits; text that is not a number gives the initial
    /// value and a message.
    /// </summary>
    [Theory]
    [InlineData("60", 50f, false)]
    [InlineData("10", 20f, false)]
    [InlineData("33", 33f, false)]
    [InlineData("x", 25f, true)]
    public void SliderEntryIsHeldWithinItsLimits(string text, float value, bool message)
    {
        // The slider is built without a form, with limits 20 to 50 and an initial value of 25.
        // Traced: 60 is held to 50, 10 is raised to 20, 33 stays, and x falls back to 25 with one
        // message.
        var texts = new List<string>();
        float result = 0;
        Gui.Run(() =>
        {
            var slider = new SliderControl { LargeChange = 5, MinimumLimit = 20, MaximumLimit = 50, InitialValue = 25 };
            Gui.Field<TextBox>(slider, "textBoxValue").Text = text;
            using (Gui.Answer(form => Reply(form, texts)))
                Gui.Call(slider, "TextBoxValueLeave", slider, EventArgs.Empty);
            result = slider.Value;
        });
        Assert.Equal(value, result);
        Assert.Equal(message, texts.Count == 1);
    }

    /// <summary>
    /// 40 is stored and saved first, so the dialog must show the stored value. Default then sets
    /// 50, and Save asks one question, answered Yes, before writing the settings file. That file is
    /// read back from TitanDataPath after the menu handler returns.
    /// </summary>
    [Fact]
    public void ReleaseToolVoltageLoadsDefaultSetsFiftyAndSaveStoresIt()
    {
        var asked = new List<string>();
        float shown = 0, afterDefault = 0;
        string file = null;
        Gui.OnMain(main =>
        {
            AppContext.Session.AppSettings.Data.ReleaseToolElectronicVoltage = 40;
            AppContext.Session.AppSettings.Save();
            Gui.Call(main, "menuItemElectronicReleaseTool_Click", main, EventArgs.Empty);
            // The saved value must appear as an XML element in AppSettings.xml.
            file = File.ReadAllText(Path.Combine(FileManager.TitanDataPath, "AppSettings.xml"));
        }, form => form is VoltageSettingsForm ? Post(form, () =>
        {
            shown = Value(form, "sliderVoltage");
            Gui.Call(form, "buttonDefault_Click", form, EventArgs.Empty);
            afterDefault = Value(form, "sliderVoltage");
            Gui.Call(form, "buttonSave_Click", form, EventArgs.Empty);
        }) : Reply(form, asked, DialogResult.Yes));
        Assert.Equal(new[] { 40f, 50f }, new[] { shown, afterDefault });
        Assert.Single(asked);
        Assert.Contains("<ReleaseToolElectronicVoltage>50</ReleaseToolElectronicVoltage>", file);
    }

    [Fact]
    public void ReleaseToolVoltageMovedThenCancelledKeepsTheStoredVoltage()
    {
        // Moving the slider and leaving it must not store the voltage; after Cancel, the stored 40
        // remains.
        short kept = 0;
        Gui.Run(() =>
        {
            AppContext.Session.AppSettings.Data.ReleaseToolElectronicVoltage = 40;
            Show(() => new VoltageSettingsForm(), form => Post(form, () =>
            {
                Gui.Field<SliderControl>(form, "sliderVoltage").Value = 45;
                Gui.Call(form, "sliderVoltage_Leave", form, EventArgs.Empty);
                Gui.Call(form, "buttonCancel_Click", form, EventArgs.Empty);
            }));
            kept = AppContext.Session.AppSettings.Data.ReleaseToolElectronicVoltage;
        });
        Assert.Equal(40, kept);
    }

    [Fact]
    public void DepthSettingsTakeMetersAndWarriorDepthThatCannotLoadTurnsBackOffWithStopDepth()
    {
        var messages = new List<string>();
        object[] state = null;
        Gui.OnMain(main =>
        {
            // Stop depth is turned on beforehand, so the test can see it turned off together with
            // the depth option when the library fails to load.
            AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled = true;
            Gui.Call(main, "menuItemDownholeDepth_Click", main, EventArgs.Empty);
            var data = AppContext.Session.AppSettings.Data;
            // Captured after the handler returns: meters chosen (IsDepthInFeet false) and both
            // depth flags false.
            state = new object[] { data.IsDepthInFeet, data.IsWarriorDepthEnabled, data.IsWarriorStopDepthEnabled };
            // Restores feet, the unit the other depth tests start from.
            data.IsDepthInFeet = true;
        }, form => form is DepthSettingsForm ? Post(form, () =>
        {
            // Choosing meters converts the delta box: 72 inches × 0.0254 = 1.83 m, shown as 1.8.
            Gui.Field<RadRadioButton>(form, "radioButtonMeters").ToggleState = ToggleState.On;
            // Turning this checkbox on makes the form try to load its library. The failure raises
            // the first message box and turns both checkboxes back off, as the recorded Off Off
            // shows.
            Gui.Field<RadCheckBox>(form, "checkBoxWarriorDepth").ToggleState = ToggleState.On;
            messages.Add(Gui.Text(form, "labelDeltaUnit") + " " + Gui.Text(form, "textBoxDelta"));
            messages.Add(Gui.Field<RadCheckBox>(form, "checkBoxWarriorDepth").ToggleState + " " + Gui.Field<RadCheckBox>(form, "checkBoxStopDepth").ToggleState);
            Gui.Call(form, "ButtonOK_Click", form, EventArgs.Empty);
        }) : Reply(form, messages));
        Assert.Equal(new[] { "The Warrior library cannot be loaded.", "meters 1.8", "Off Off" }, messages);
        Assert.Equal(new object[] { false, false, false }, state);
    }

    /// <summary>
    /// The delta depth is stored in whole inches when it is 2 to 240 inches; anything else resets
    /// it to 72 inches with a message.
    /// </summary>
    [Theory]
    [InlineData(true, "1", 12, null)]
    [InlineData(true, "20", 240, null)]
    [InlineData(false, "1", 39, null)]
    [InlineData(true, "0.1", 72, "The delta depth must be in the range: 0.2-20 feet. It will be reset to 6.")]
    [InlineData(true, "21", 72, "The delta depth must be in the range: 0.2-20 feet. It will be reset to 6.")]
    [InlineData(true, "x", 72, "x is not a number.")]
    public void DeltaDepthOutsideTwoTo240InchesResetsTo72(bool feet, string text, int inches, string message)
    {
        // Traced: in feet, 1 ft is 12 in and 20 ft is 240 in; in meters, 1 m is 39.37 in, stored
        // as 39. 0.1 ft (1.2 in) and 21 ft (252 in) fall outside 2–240 in and reset to 72, as does
        // text that is not a number.
        var messages = new List<string>();
        int stored = 0;
        Gui.Run(() => stored = EnterDeltaDepth(feet, text, messages));
        Assert.Equal(inches, stored);
        Assert.Equal(message == null ? new string[0] : new[] { message }, messages);
    }

    /// <summary>
    /// Sets the unit and starts the delta at 100 inches, so any other stored value shows that the
    /// leave handler wrote it. It then types the text, leaves the box and returns what was stored.
    /// Afterwards the settings go back to feet and 72 inches.
    /// </summary>
    static int EnterDeltaDepth(bool feet, string text, List<string> messages)
    {
        var data = AppContext.Session.AppSettings.Data;
        data.IsDepthInFeet = feet;
        data.DeltaWarriorDepthInInches = 100;
        Show(() => new DepthSettingsForm(null), form => form is DepthSettingsForm ? Post(form, () =>
        {
            Gui.Field<RadTextBox>(form, "textBoxDelta").Text = text;
            Gui.Call(form, "TextBoxDelta_Leave", form, EventArgs.Empty);
            form.Close();
        }) : Reply(form, messages));
        int stored = data.DeltaWarriorDepthInInches;
        data.IsDepthInFeet = true;
        data.DeltaWarriorDepthInInches = 72;
        return stored;
    }

    /// <summary>
    /// The selector is opened twice. The first time, Open is pressed with no port chosen, then
    /// again with the first port. The second time, auto-detect runs once with the board stopped and
    /// once after restarting it. The expected result is three messages in the order asserted, and
    /// two connection lines in the operator log.
    /// </summary>
    [Fact]
    public void PortSelectorAsksForAPortOpensCom3AndAutoDetectFindsTheBoardOrSaysItCouldNot()
    {
        var messages = new List<string>();
        var log = new List<string>();
        int opened = 0;
        // The handler is subscribed only for this test and removed after the run; it keeps each
        // operator log line.
        EventHandler<OperatorLogDoneEventArgs> logged = (s, e) => log.Add(e.Text);
        Logger.OperatorLogDone += logged;
        Gui.OnMain(main =>
        {
            // Cleared inside the run, so that only lines written by these two dialogs are counted.
            log.Clear();
            Gui.Call(main, "menuItemSelectPort_Click", main, EventArgs.Empty);
            Gui.Call(main, "menuItemSelectPort_Click", main, EventArgs.Empty);
        }, form => form is PortSelectorForm ? Post(form, () =>
        {
            if (opened++ == 0)
            {
                Gui.Call(form, "buttonItemOpen_Click", form, EventArgs.Empty);
                Gui.Field<RadDropDownList>(form, "comboBoxPorts").SelectedIndex = 0;
                Gui.Call(form, "buttonItemOpen_Click", form, EventArgs.Empty);
                return;
            }
            // Stopping the virtual board before the first auto-detect and restarting it before the
            // second makes one search fail and the other succeed.
            AppContext.TestServer.Stop();
            Gui.Call(form, "buttonItemAutoDetect_Click", form, EventArgs.Empty);
            AppContext.TestServer.Start();
            Gui.Call(form, "buttonItemAutoDetect_Click", form, EventArgs.Empty);
        }) : Reply(form, messages));
        Logger.OperatorLogDone -= logged;
        Assert.Equal(new[] { "Select a valid port.", "The Perf board does not respond on port COM3." }, messages.Take(2));
        Assert.StartsWith("Could not detect a ControlFire® Board.", messages[2]);
        Assert.Equal(2, log.Count(line => line.EndsWith("Connected to COM3, ControlFire Board Firmware v. 6.2")));
    }

    [Fact]
    public void BoardFirmwareUpdateOffersTheShippedHexBrowsesAndShowsTheUpdateToTheEnd()
    {
        var messages = new List<string>();
        var files = new List<string>();
        // other is a copy of the shipped hex under a different name in the temp folder, so the
        // path chosen through Browse can be told apart from the offered default.
        string log = null, other = Path.Combine(Path.GetTempPath(), "Board Firmware.hex");
        File.Copy(FileManager.AssemblyPath + "ControlFire Board Firmware v.6.2.hex", other, true);
        Gui.OnMain(main => Gui.Call(main, "menuItemPerfUnitBootloader_Click", main, EventArgs.Empty), form =>
        {
            if (form is FirmwareUpdateForm)
                return Post(form, () =>
                {
                    // The first reading is the default offered from TitanDataPath; the second is
                    // the file picked through Browse.
                    files.Add(Gui.Text(form, "textBoxFileName"));
                    Gui.Call(form, "buttonBrowse_Click", form, EventArgs.Empty);
                    files.Add(Gui.Text(form, "textBoxFileName"));
                    // The handler keeps the latest full text of the progress box, so the whole
                    // step list can be compared once the update ends.
                    Gui.Field<RadTextBox>(form, "textBox").TextChanged += (s, e) => log = Gui.Text(form, "textBox");
                    Gui.Call(form, "buttonUpdate_Click", form, EventArgs.Empty);
                });
            // Any form other than the update dialog and Mono's file dialog is treated as a message
            // box and answered with OK.
            if (form.GetType().Name != "DialogForm") return Reply(form, messages);
            // Mono's file dialog: type the name and press Open.
            Gui.TypeFileName(Gui.Field<FileDialog>(form, "owner"), other);
            return true;
        });
        Assert.Equal(new[] { FileManager.TitanDataPath + "ControlFire Board Firmware v.6.2.hex", other }, files);
        // Line breaks are replaced by bars, so the whole progress sequence compares as one string.
        Assert.Equal("Port COM3 is open.|Parsing HEX file..|HEX file parsed.|Data sent!|Device reset.|Port COM3 is closed.|", log.Replace(Environment.NewLine, "|"));
        Assert.Equal(new[] { "The firmware was updated successfully! The system is ready for use." }, messages);
    }

    /// <summary>
    /// The board reports revision 6.2, so the prompt is followed here from a revision set below it.
    /// </summary>
    [Theory]
    [InlineData("6.1", true)]
    [InlineData("6.2", false)]
    public void FirmwareCheckPromptAppearsOnlyBelowRevision62(string revision, bool asked)
    {
        // _revision is set through reflection before CheckPerfUnitFirmware runs. shown records
        // whether the form that opened was the firmware check form, and No closes whatever form
        // opened; if none opens, shown stays false.
        bool shown = false;
        Gui.OnMain(main =>
        {
            typeof(MainForm).GetField("_revision", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, revision);
            Gui.Call(main, "CheckPerfUnitFirmware");
        }, form =>
        {
            shown = form is FirmwareCheckForm;
            Gui.Call(form, "buttonNo_Click", form, EventArgs.Empty);
            return true;
        });
        Assert.Equal(asked, shown);
    }

    [Fact]
    public void ShootingPsUpdaterFromThePanelOffersItsHexAndReportsThatNoDeviceIsConnected()
    {
        var messages = new List<string>();
        string offered = null, status = null;
        // The first time the updater is seen, its offered file name is stored and Update is
        // posted. Its no-device report arrives as a message box, recorded by Reply; after that the
        // updater is closed. For the updater, the callback returns false while it is still
        // visible.
        Gui.OnMain(main =>
        {
            var panel = Gui.Field<SpsDataDisplay>(main, "_spsdbDataDisplay");
            Gui.Call(panel, "menuClicked_UpdateFirmware", panel, EventArgs.Empty);
            status = Gui.Text(panel, "labelStatus");
        }, form =>
        {
            if (!(form is ShootingPsFirmwareUpdateForm)) return Reply(form, messages);
            if (offered == null)
            {
                offered = Gui.Text(form, "textBoxFileName");
                Post(form, () => Gui.Call(form, "ButtonUpdateClick", form, EventArgs.Empty));
            }
            else if (messages.Count > 0) form.Close();
            return !form.Visible;
        });
        Assert.Equal(FileManager.TitanDataPath + "Shooting PS Board Firmware v.1.21.hex", offered);
        Assert.StartsWith("ERROR: Unable to update the firmware. Unable to connect to the device.", Assert.Single(messages));
        Assert.Equal("Offline...", status);
    }

    [Fact]
    public void ErrorDialogDetailsShowTheStepsOpenTheSettingsDialogsAndClosingWritesTheLog()
    {
        // Details switches the troubleshooting text and the PS and Delta buttons on and off, so
        // the three booleans are read before and after it. PS and Delta open the wireline settings
        // and delta current dialogs, which the callback records by type name and closes. A second
        // Details hides them again, and Close writes the title, message and troubleshooting lines
        // to the operator log.
        var seen = new List<string>();
        var log = new List<string>();
        EventHandler<OperatorLogDoneEventArgs> logged = (s, e) => log.Add(e.Text);
        Logger.OperatorLogDone += logged;
        Gui.OnMain(main => ErrorForm.ShowError("Gun Check Error", "Switch 2: The Delta Current is 25 mA", 0), form =>
        {
            if (!(form is ErrorForm))
            {
                seen.Add(form.GetType().Name);
                form.Close();
                return true;
            }
            // typeof(ErrorForm) is used rather than the runtime type because the shown form can
            // derive from ErrorForm, and reflection with NonPublic on a derived type does not
            // return private members declared on its base.
            Action<string> click = handler => typeof(ErrorForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            Func<string> shown = () => Private<RadRichTextEditor>(typeof(ErrorForm), form, "textEditor").Text.Contains("Troubleshooting:") + " " +
                Private<RadButton>(typeof(ErrorForm), form, "buttonPS").Enabled + " " + Private<RadButton>(typeof(ErrorForm), form, "buttonDelta").Enabled;
            return Post(form, () =>
            {
                seen.Add(shown());
                click("OnDetails");
                seen.Add(shown());
                click("OnPS");
                click("OnDelta");
                click("OnDetails");
                seen.Add(shown());
                click("OnClose");
            });
        });
        Logger.OperatorLogDone -= logged;
        Assert.Equal(new[] { "False False False", "True True True", "WirelineSettingsForm", "DeltaCurrentDialog", "False False False" }, seen);
        Assert.Contains(log, line => line.EndsWith("Gun Control > Error Message"));
        Assert.Contains(log, line => line.EndsWith(" The Delta Current is 25 mA"));
        Assert.Contains(log, line => line.EndsWith(" Troubleshooting:"));
    }

    [Fact]
    public void LeakReportInAnyLetterCaseShowsTheLeakDialogFromTheDeltaReport()
    {
        // The message is lower case, yet the shown text must still name a possible current leak.
        string shown = null;
        Gui.Run(() =>
        {
            using (Gui.Answer(form => Post(form, () =>
            {
                shown = Private<RadRichTextEditor>(typeof(ErrorForm), form, "textEditor").Text;
                form.Close();
            })))
                ErrorForm.ShowError("Gun Check Error", "Switch 2: the delta current is 25 mA", 0);
        });
        // The switch prefix before the colon is not part of the shown text.
        Assert.StartsWith("the delta current is 25 mA", shown.Trim());
        Assert.Contains("Possible Current Leak", shown);
    }

    [Fact]
    public void ShootingPsPanelComesUpWithNoDeviceAndItsWatchdogFindsItOffline()
    {
        // The panel's timer must already be running when the main window is up. One tick with no
        // device leaves the device closed, sets the status to Offline... and hides the connection
        // picture. Any form that opens meanwhile has its caption added and is closed, so an
        // unexpected dialog lengthens the list and fails the comparison.
        var state = new List<object>();
        Gui.OnMain(main =>
        {
            var panel = Gui.Field<SpsDataDisplay>(main, "_spsdbDataDisplay");
            state.Add(Gui.Field<Timer>(panel, "timer").Enabled);
            Gui.Call(panel, "timer_Tick", panel, EventArgs.Empty);
            state.AddRange(new object[] { panel.IsDeviceOpen, Gui.Text(panel, "labelStatus"), Gui.Field<PictureBox>(panel, "pictureBoxConnection").Visible });
        }, form =>
        {
            state.Add(form.Text);
            form.Close();
            return true;
        });
        Assert.Equal(new object[] { true, false, "Offline...", false }, state);
    }

    /// <summary>
    /// Reads a private instance field declared on the given type, so fields of ErrorForm can be
    /// reached on a derived form.
    /// </summary>
    static T Private<T>(Type type, object owner, string name)
    {
        return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }
}
