/*
 * Drives the main window's buttons, menus and dialogs through their handlers inside the started
 * program, with the virtual board answering on the loopback address. Each test runs its steps in
 * Gui.OnMain and answers every window those steps open with a Func<Form, bool>. Several tests keep
 * that answer in a local and swap it partway, so the same hook first fills a dialog and later only
 * notes and closes boxes. What the windows showed is gathered in lists or arrays and asserted
 * after OnMain returns. Most files the tests write have names starting Job7 and share the job
 * folder, so several tests delete their leftovers before starting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GunControl;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;
using Xunit;
using AppContext = GunControl.AppContext;

/// <summary>
/// The main window's jobs (issue 7), run from the started program through the window's own
/// handlers, against the virtual board on the loopback address.
/// </summary>
public class MainWindowTests
{
    /// <summary>The text of a message box (Mono's message box form).</summary>
    static string Message(Form form)
    {
        // Reads Mono's private msgbox_text field. A form without that field yields null, which the
        // callers use to tell message boxes from other windows.
        var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        return field == null ? null : (string)field.GetValue(form);
    }

    /// <summary>Answers a window by noting what it shows (its message's first line, or its type) and closing it.</summary>
    static Func<Form, bool> Closer(List<string> seen) => form =>
    {
        // Only the first line is kept. A window without a message is noted as type and title, for
        // example NoResponseFault: Verification Error.
        seen.Add((Message(form) ?? form.GetType().Name + ": " + form.Text).Split('\n')[0]);
        form.Close();
        return true;
    };

    /// <summary>Presses a button as the operator does, so it holds the focus when a dialog it opens closes.</summary>
    static void Press(MainForm main, string button)
    {
        var control = Gui.Field<Button>(main, button);
        control.Focus();
        control.PerformClick();
    }

    static RadTreeView Tree(MainForm main) => Gui.Field<RadTreeView>(main, "treeView");

    /// <summary>Creates a string through the Create button, answering its dialog.</summary>
    static Func<Form, bool> NewJob(string name, int switches) => form =>
    {
        // Only the new-job dialog is filled; any other window is declined with false.
        if (!(form is NewJobDialog)) return false;
        Gui.Field<RadTextBox>(form, "textBoxName").Text = name;
        // The slider sets how many switches the new string has; Job7A's two become the count of 2
        // asserted later.
        Gui.Field<SliderControl>(form, "sliderSwitches").Value = switches;
        Gui.Call(form, "buttonCreate_Click", form, EventArgs.Empty);
        return true;
    };

    /// <summary>
    /// Reaches three private fields deep into the test server's demo board to read the unit ids it
    /// was loaded with; a four-switch string gives 1, 2, 3, 4.
    /// </summary>
    static byte[] BoardIds() => ((List<byte>)Gui.Field<object>(Gui.Field<object>(Gui.Field<object>(AppContext.TestServer,
        "demoPerfBoard"), "_toolString"), "m_UnitIds")).ToArray();

    [Fact]
    public void CreateSavesListsAndSelectsTheStringAndSelectionLoadsTheBoard()
    {
        string[] listed = null, selected = null, logs = null;
        byte[] board = null;
        bool verify = true;
        var seen = new List<string>();
        // Each step sets answer before pressing, because the hook calls whatever answer holds when
        // a window opens.
        Func<Form, bool> answer = null;
        Gui.OnMain(main =>
        {
            string folder = AppContext.Session.AppSettings.Data.JobFolderPath;
            // The ? matches one character, so the files of Job7A and Job7B from earlier runs are
            // removed.
            foreach (string file in Directory.GetFiles(folder, "Job7?.*"))
                File.Delete(file);
            answer = NewJob("Job7B", 4);
            Press(main, "buttonCreate");
            answer = NewJob("Job7A", 2);
            Press(main, "buttonCreate");
            listed = Tree(main).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
            selected = new[] { Tree(main).SelectedNode.Text, AppContext.Session.ActiveString.Count.ToString() };
            logs = new[] { File.ReadAllText(Path.Combine(folder, "Job7A.txt")), File.ReadAllText(Path.Combine(folder, "Job7B.txt")) };
            // Selecting Job7B loads its four switches into the board, which are then read as ids 1
            // to 4.
            Tree(main).SelectedNode = Tree(main).Nodes.Cast<RadTreeNode>().First(n => n.Text == "Job7B");
            board = BoardIds();
            // A string that cannot be read is reported, and the one before it stays unverified.
            File.WriteAllText(Path.Combine(folder, "Job7A.gsi"), "not a tool string");
            answer = Closer(seen);
            // The answer is now Closer, so the error box for the broken Job7A is noted and closed
            // before the Verify button is read.
            Tree(main).SelectedNode = Tree(main).Nodes.Cast<RadTreeNode>().First(n => n.Text == "Job7A");
            verify = Gui.Field<RadButton>(main, "buttonVerify").Enabled;
        }, form => answer(form));
        Assert.Equal(new[] { "Cannot open the tool string Job7A." }, seen);
        Assert.False(verify);
        Assert.Contains("Job7B", listed);
        Assert.Equal(new[] { "Job7A", "2" }, selected);
        // Job7A's search, made while Job7B was active, is logged to Job7A.
        Assert.Contains("Create Job7A", logs[0]);
        Assert.DoesNotContain("Create Job7A", logs[1]);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, board);
    }

    [Fact]
    public void LicenceShowsTextAndAboutGoesOfflineOrEndsTheProgramWhenClosed()
    {
        var seen = new List<string>();
        string[] status = null;
        // OnMain's third callback handles the licence window before the main window exists; status
        // is read only if the main window runs.
        Gui.OnMain(main => status = new[] { Gui.Text(main, "labelConnected"), AppContext.Session.AppSettings.Data.ComPort },
            form =>
            {
                // The licence form is noted by the first line of its text, and any other window by
                // its type name.
                seen.Add(form is LicenseTextForm ? Gui.Field<RichTextBox>(form, "textBoxLicense").Text.Split('\n')[0] : form.GetType().Name);
                form.Close();
                return true;
            },
            licence =>
            {
                // About first: a window cannot be closed while a modal one is open.
                Gui.Call(licence, "buttonAbout_Click", licence, EventArgs.Empty);
                Gui.Call(licence, "buttonLicense_Click", licence, EventArgs.Empty);
                Gui.Field<RadCheckBox>(licence, "checkBoxOffline").Checked = true;
                // With Offline checked, agreeing starts the main window disconnected and with an
                // empty port setting.
                Gui.Agree(licence);
            });
        Assert.Equal(new[] { "Disconnected", "" }, status);
        Assert.Equal(new[] { "AboutDialog", "Software License Agreement" }, seen);
        status = null;
        // Closing the licence window instead of agreeing ends the program, so the main window's
        // callback never runs and status stays null.
        Gui.OnMain(main => status = new string[0], form => true, licence => licence.Close());
        Assert.Null(status);
        // Mono keeps a window closed from inside its Load among the open windows after its program has ended.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            form.Dispose();
    }

    [Fact]
    public void NewFolderIsMadeAndSelectedAndAPickedFolderListsItsStringsAndLoadsItsSettings()
    {
        string name = null;
        var seen = new List<string>();
        Gui.OnMain(main =>
        {
            string data = FileManager.TitanDataPath, pick = data + "Job7Pick", made = data + "Job7Folder", old = AppContext.Session.AppSettings.Data.JobFolderPath;
            foreach (string dir in new[] { pick, made })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(pick);
            File.WriteAllText(Path.Combine(pick, "x.gsi"), "");
            // The picked folder's settings copy the shipped file with every 170 turned into 150.
            // The fire current slider therefore reads 150 only when these settings are loaded.
            File.WriteAllText(Path.Combine(pick, "WscSettings.xml"), File.ReadAllText(FileManager.AssemblyPath + "WscSettings.xml").Replace("170", "150"));
            var selector = Gui.Field<JobFolderSelector>(main, "controlJobFolderSelector");
            var fire = Gui.Field<SliderControl>(main, "sliderFireCurrentLimit");
            // The first pass names the new folder Job7Folder; the second enters an empty name,
            // which leaves the job folder and its settings file as they were.
            foreach (string folder in new[] { "Job7Folder", "" })
            {
                name = folder;
                Gui.Call(main, "buttonNewFolder_Click", main, EventArgs.Empty);
                // Notes the current job folder and whether the made folder has a WscSettings.xml.
                seen.Add(AppContext.Session.AppSettings.Data.JobFolderPath + File.Exists(Path.Combine(made, "WscSettings.xml")));
            }
            // Removed so that the next step shows whether selecting the made folder writes it
            // again.
            File.Delete(Path.Combine(made, "WscSettings.xml"));
            foreach (string folder in new[] { pick, made })
            {
                // Picking pick lists x, reads 150 and writes nothing to made. Picking made lists
                // no strings, reads 170 and writes WscSettings.xml again.
                selector.SelectedFolder = folder;
                seen.Add(string.Join(",", Tree(main).Nodes.Cast<TreeNode>().Select(n => n.Text)) + fire.Value + File.Exists(Path.Combine(made, "WscSettings.xml")));
            }
            selector.SelectedFolder = old;
        }, form =>
        {
            // The new-folder prompt is a plain form titled Create New Folder with a text box and
            // an OK button; other windows are declined.
            var box = form.Controls.OfType<TextBox>().FirstOrDefault();
            if (form.Text != "Create New Folder" || box == null) return false;
            box.Text = name;
            form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            return true;
        });
        string made = FileManager.TitanDataPath + "Job7Folder";
        Assert.Equal(new[] { made + "True", made + "True", "x150False", "170True" }, seen);
    }

    [Fact]
    public void ImportCopiesTheHistoryOnceAndHistoryRestoresTheFolderAndString()
    {
        string source = Path.Combine(Path.GetTempPath(), "Job7Import"), other = FileManager.TitanDataPath + "Job7Other";
        var seen = new List<string>();
        Gui.OnMain(main =>
        {
            // Removes Job7Import files left by earlier runs, so the first import is not refused as
            // a duplicate.
            foreach (string file in Directory.GetFiles(AppContext.Session.AppSettings.Data.JobFolderPath, "Job7Imp*"))
                File.Delete(file);
            // A two-switch string is saved as Job7Import.gsi and Job7Other.gsi, each file named
            // after its own folder.
            var tools = new Talvevex.Communication.ToolString { new Talvevex.Communication.GunNode { Id = "01" }, new Talvevex.Communication.GunNode { Id = "02" } };
            foreach (string dir in new[] { source, other })
                tools.Save(Path.Combine(Directory.CreateDirectory(dir).FullName, Path.GetFileName(dir) + ".gsi"));
            File.WriteAllText(Path.Combine(source, "Job7Import_T0_1.csv"), "");
            // The first import copies the string and its CSV into the job folder and selects it.
            // This is noted as Job7Import, count 2 and True.
            Press(main, "buttonImport");
            string folder = AppContext.Session.AppSettings.Data.JobFolderPath;
            seen.Add(Tree(main).SelectedNode.Text + AppContext.Session.ActiveString.Count + File.Exists(Path.Combine(folder, "Job7Import_T0_1.csv")));
            // Importing the same job again is refused with File already exists in the Job Folder.
            Press(main, "buttonImport");
            // In the history window the hook picks other and its first job. Afterwards the main
            // window is back on its own folder with Job7Import active.
            Press(main, "buttonHistory");
            seen.Add((AppContext.Session.AppSettings.Data.JobFolderPath == folder) + AppContext.Session.ActiveString.Name);
        }, form =>
        {
            if (form is JobHistoryForm)
            {
                Gui.Field<JobFolderSelector>(form, "controlJobFolderSelector").SelectedFolder = other;
                var tree = Gui.Field<RadTreeView>(form, "treeView");
                tree.SelectedNode = tree.Nodes[0];
            }
            else if (form.Text == "Import Job History")
            {
                // As the operator does: types the folder and opens it, then the file.
                var name = form.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                var open = form.Controls.OfType<Button>().First(b => b.Text == "Open");
                // Queued with BeginInvoke so that the typing runs after the import dialog is
                // shown, inside its modal loop.
                form.BeginInvoke(new Action(() =>
                {
                    foreach (string text in new[] { source, "Job7Import.gsi" })
                    {
                        name.Text = text;
                        open.PerformClick();
                    }
                }));
                return true;
            }
            else seen.Add(Message(form));
            form.Close();
            return true;
        });
        Assert.Equal(new[] { "Job7Import2True", "File already exists in the Job Folder", "TrueJob7Import" }, seen);
    }

    [Theory]
    [InlineData(Talvevex.Communication.ErrorType.Open, "NoResponseFault")]
    [InlineData(Talvevex.Communication.ErrorType.Short, "OverCurrentFault")]
    public void VerifyEnablesGunControlAndAnInjectedFaultFailsWithItsErrorDialog(Talvevex.Communication.ErrorType fault, string dialog)
    {
        var seen = new List<string>();
        // answer first fills the new-job dialog for Job7Verify's three switches, and is swapped
        // after the Create press.
        Func<Form, bool> answer = NewJob("Job7Verify", 3);
        Gui.OnMain(main =>
        {
            Press(main, "buttonCreate");
            // The verify dialog is declined and left to run; every other window, such as the error
            // dialog, is noted and closed.
            answer = form => !(form is VerifyStringDialog) && Closer(seen)(form);
            // The first pass verifies a healthy board and notes Gun Control enabled. The fault is
            // then injected, so the second verify fails with that fault's dialog and leaves Gun
            // Control disabled.
            for (int i = 0; i < 2; i++)
            {
                Press(main, "buttonVerify");
                seen.Add(Gui.Field<RadButton>(main, "buttonGunControl").Enabled.ToString());
                AppContext.Device.SetError(fault, 2);
            }
            AppContext.Device.ResetError();
        }, form => answer(form));
        Assert.Equal(new[] { "True", dialog + ": Verification Error", "False" }, seen);
    }

    [Fact]
    public void DoubleClickingASwitchOpensItsNewestPlotAndNothingWithoutOne()
    {
        var seen = new List<string>();
        Func<Form, bool> answer = NewJob("Job7Plot", 2);
        Gui.OnMain(main =>
        {
            Press(main, "buttonCreate");
            string folder = AppContext.Session.AppSettings.Data.JobFolderPath;
            // Three T1 plots and one T10 plot are copied from the shipped Gun.csv; Job7Plot_T10_01
            // begins with the T1 prefix Job7Plot_T1.
            foreach (string plot in new[] { "Job7Plot_T1_01", "Job7Plot_T1_02", "Job7Plot_T1_03", "Job7Plot_T10_01" })
                File.Copy(FileManager.AssemblyPath + "Gun.csv", Path.Combine(folder, plot + ".csv"), true);
            answer = Closer(seen);
            var tree = Gui.Field<RadTreeView>(Gui.Field<ToolStringDisplay>(main, "controlToolString"), "treeView");
            // Node 2 is T1 and opens its newest plot, _03; node 1 is T0, which has no plot and
            // opens nothing.
            foreach (int node in new[] { 2, 1 })
                Gui.Call(main, "controlToolString_ToolStringSelected", main, new RadTreeViewEventArgs(tree.Nodes[node]));
            // Without plots of its own, T1 shows nothing, not T10's.
            foreach (string plot in new[] { "Job7Plot_T1_01", "Job7Plot_T1_02", "Job7Plot_T1_03" })
                File.Delete(Path.Combine(folder, plot + ".csv"));
            // With its own plots deleted, T1 is selected again, and the single chart noted shows
            // that T10's plot is not taken for it.
            Gui.Call(main, "controlToolString_ToolStringSelected", main, new RadTreeViewEventArgs(tree.Nodes[2]));
        }, form => answer(form));
        Assert.Equal(new[] { "ChartForm: Job7Plot_T1_03 - " + FileManager.Version }, seen);
    }

    /// <summary>
    /// Joins the connection label, the port button and the firmware button texts, which the asserts
    /// compare as one string.
    /// </summary>
    static string Status(MainForm main) => Gui.Text(main, "labelConnected") + ", " + Gui.Text(main, "buttonSelectPort") + ", " + Gui.Text(main, "buttonQueryRevision");

    [Fact]
    public void FirmwareButtonQueriesTheBoardAndPortButtonOpensThePortSelector()
    {
        var seen = new List<string>();
        Gui.OnMain(main =>
        {
            // With the server stopped, the query reports no response on COM3 and the window reads
            // disconnected with firmware version 0.0.
            AppContext.TestServer.Stop();
            Gui.Call(main, "menuItemQueryFirmware_Click", main, EventArgs.Empty);
            seen.Add(Status(main));
            AppContext.TestServer.Start();
            // The port selector is answered by picking its first port and opening it only while
            // the server runs. The selector opened after the failed query is just closed.
            Gui.Call(main, "menuItemSelectPort_Click", main, EventArgs.Empty);
            // The revision text is blanked so the second query is shown to rewrite it, with
            // firmware 6.2 and the port connected.
            Gui.Field<RadButtonElement>(main, "buttonQueryRevision").Text = "";
            Gui.Call(main, "menuItemQueryFirmware_Click", main, EventArgs.Empty);
            seen.Add(Status(main));
        }, form =>
        {
            seen.Add(Message(form) ?? form.GetType().Name);
            if (AppContext.TestServer.IsStarted)
            {
                Gui.Field<ComboBox>(form, "comboBoxPorts").SelectedIndex = 0;
                Gui.Call(form, "buttonItemOpen_Click", form, EventArgs.Empty);
            }
            else form.Close();
            return true;
        });
        Assert.Equal(new[] { "The Perf board does not respond on port COM3.", "PortSelectorForm", "Disconnected, Click to select a COM Port, ControlFire Board Firmware v. 0.0", "PortSelectorForm",
                             "Connected, USB COM3 Selected, ControlFire Board Firmware v. 6.2" }, seen);
    }

    /// <summary>Opens the menu and clicks one of its items, as the operator does.</summary>
    static void Menu(MainForm main, string item)
    {
        // The drop-down handler runs before the click, as opening the menu would. Each item is a
        // private wrapper whose Item field holds the ToolStripItem to click.
        Gui.Call(main, "appMenu_DropDownOpening", main, EventArgs.Empty);
        Gui.Field<ToolStripItem>(Gui.Field<object>(main, item), "Item").PerformClick();
    }

    [Fact]
    public void MenuDemoSettingsMovesTheBoardAndThePortToTheNewPort()
    {
        var seen = new List<string>();
        // A free port from the test setup, so the moved board does not clash with one already
        // listening.
        int port = TestSetup.FreePort();
        Gui.OnMain(main =>
        {
            var settings = new Talvevex.Communication.DemoSettingsFile();
            int old = settings.Data.PortNumber;
            // The demo settings dialog is answered with the free port and saved; the settings file
            // read back holds the new number.
            Menu(main, "menuItemDemo");
            seen.Add(new Talvevex.Communication.DemoSettingsFile().Data.PortNumber.ToString());
            Gui.Field<RadButtonElement>(main, "buttonQueryRevision").Text = "";
            // A firmware query still reaches the board, so the board moved with the port setting.
            Gui.Call(main, "menuItemQueryFirmware_Click", main, EventArgs.Empty);
            seen.Add(Status(main));
            // The old port is saved back and the server restarted, so the board is on its old port
            // for later tests.
            settings.Data.PortNumber = old;
            settings.Save();
            AppContext.RestartTestServer();
        }, form =>
        {
            Gui.Field<NumericUpDown>(form, "numericPort").Value = port;
            Gui.Call(form, "buttonSave_Click", form, EventArgs.Empty);
            return true;
        });
        Assert.Equal(new[] { port.ToString(), "Connected, USB COM3 Selected, ControlFire Board Firmware v. 6.2" }, seen);
    }

    [Fact]
    public void MenuSettingsFlipAndSaySoAndDeltaCurrentLimitsUpdateTheString()
    {
        var seen = new List<string>();
        Gui.OnMain(main =>
        {
            var data = AppContext.Session.AppSettings.Data;
            // Keeps the four settings this test changes, so they can be written back and saved at
            // the end.
            var old = new { data.IsGunControlAutomated, data.IsTemperatureInCelsius, data.IsArmTimerExtended, data.RegularSwitchesDeltaCurrent };
            data.IsGunControlAutomated = data.IsTemperatureInCelsius = data.IsArmTimerExtended = false;
            // Voltage 50 is above the 45 V limit that the automation message names. Turning
            // automation on is refused and it stays False, while the other two settings flip to
            // True and each says so.
            Gui.Field<SliderControl>(main, "sliderVoltage").Value = 50;
            foreach (string item in new[] { "menuItemAutomation", "menuItemTemperature", "menuItemArmTimer" })
                Menu(main, item);
            seen.Add(data.IsGunControlAutomated + " " + data.IsTemperatureInCelsius + " " + data.IsArmTimerExtended);

            var tools = new Talvevex.Communication.ToolString { new Talvevex.Communication.GunNode { Id = "01" } };
            tools.Save(Path.Combine(data.JobFolderPath, "Job7Delta.gsi"));
            AppContext.Session.ActiveString.Open(Path.Combine(data.JobFolderPath, "Job7Delta.gsi"));
            // The delta current dialog is answered with 42 and saved, which sets both the setting
            // and the open string's only switch.
            Menu(main, "_deltaCurrentLimitsMenuItem");
            seen.Add(data.RegularSwitchesDeltaCurrent + " " + AppContext.Session.ActiveString[0].DeltaCurrentLimit);
            data.IsGunControlAutomated = old.IsGunControlAutomated;
            data.IsTemperatureInCelsius = old.IsTemperatureInCelsius;
            data.IsArmTimerExtended = old.IsArmTimerExtended;
            data.RegularSwitchesDeltaCurrent = old.RegularSwitchesDeltaCurrent;
            AppContext.Session.AppSettings.Save();
        }, form =>
        {
            if (form is DeltaCurrentDialog)
            {
                Gui.Field<SliderControl>(form, "sliderRegular").Value = 42;
                Gui.Call(form, "buttonSave_Click", form, EventArgs.Empty);
                return true;
            }
            return Closer(seen)(form);
        });
        Assert.Equal(new[] { "ControlFire On-the-Fly cannot be enabled because the Communication Voltage is above 45 V.",
                             "The unit of measurement for temperature is now: Degree Celsius", "The Armed timer is now 5 minutes.", "False True True", "42 42" }, seen);
    }

    /// <summary>
    /// Mono hands no document to the desktop's opener (its shell open gives up after finding one),
    /// so here FileManager.OpenFile reports the file it was given as one it cannot open.
    /// </summary>
    [Fact]
    public void MenuHelpOpensThePdfsAboutShowsAndExitSavesAndStopsTheBoardUnlessGunControlIsOpen()
    {
        var seen = new List<string>();
        // IsGunControlOpen is a private property; setting it by reflection decides whether closing
        // is held back or goes through.
        var gunControlOpen = typeof(MainForm).GetProperty("IsGunControlOpen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        string settings = FileManager.TitanDataPath + "AppSettings.xml";
        Gui.OnMain(main =>
        {
            // Help and troubleshooting each report a PDF under the data path that cannot be
            // opened, and About shows its dialog.
            foreach (string item in new[] { "_helpMenuItem", "_troubleshootingMenuItem", "_aboutMenuItem" })
                Menu(main, item);
            // The settings file is deleted first, so its reappearance shows that the exit saved
            // it.
            File.Delete(settings);
            gunControlOpen.SetValue(main, true);
            // With gun control open, closing leaves the window visible and writes no settings,
            // noted as True False.
            main.Close();
            seen.Add(main.Visible + " " + File.Exists(settings));
            gunControlOpen.SetValue(main, false);
            // Once the flag is cleared, Exit hides the window, saves the settings and stops the
            // board server, noted as False True False.
            Menu(main, "radMenuItemExitApplication");
            seen.Add(main.Visible + " " + File.Exists(settings) + " " + AppContext.TestServer.IsStarted);
        }, Closer(seen));
        Assert.Equal(new[] { "Cannot open file " + FileManager.TitanDataPath + "ControlFire_User_Manual.pdf.",
                             "Cannot open file " + FileManager.TitanDataPath + "Controlfire_Troubleshooting_Guide.pdf.",
                             "AboutDialog: About", "True False", "False True False" }, seen);
    }
}
