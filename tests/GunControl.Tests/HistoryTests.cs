/*
 * Drives the job history window and the main window's plot window through their own handlers, on
 * job folders that the program's writers fill with string, log and plot files. The constructor
 * rebuilds three folders and saves jobs into them through the shared active string. Dispose
 * restores the job folder setting and deletes the folders. Each test goes through History or
 * FromMain, which build a MainForm and answer every window it opens with a callback. History hands
 * queued paths to file and folder dialogs in the order they open, and collects message box texts
 * in boxes for the asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GunControl;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Xunit;
using AppContext = GunControl.AppContext;

/// <summary>
/// The job history window, opened with the main window's History button, and the main window's
/// saved-plot window, on job folders written by the program's own writers.
/// </summary>
public class HistoryTests : IDisposable
{
    /// <summary>
    /// The history window opens on this folder and lists Job A and Job B from it, plus any job a
    /// test saves here.
    /// </summary>
    static readonly string Folder = Path.Combine(FileManager.TitanDataPath, "History Jobs");
    /// <summary>
    /// A second folder holding only the job Other; the history window's folder picker switches to
    /// it by its bare folder name.
    /// </summary>
    static readonly string Other = Path.Combine(FileManager.TitanDataPath, "History Other");
    /// <summary>
    /// An export target outside the data path; it also holds the copy of the SPS plot that Open SPS
    /// Plot must refuse.
    /// </summary>
    static readonly string Export = Path.Combine(Path.GetTempPath(), "History Export");
    /// <summary>
    /// Read per test instance before the constructor saves any job, so Dispose can put the job
    /// folder setting back whatever the test left in it.
    /// </summary>
    readonly string oldFolder = AppContext.Session.AppSettings.Data.JobFolderPath;
    /// <summary>
    /// Title and text of each message box that History closed, in the order they opened; tests
    /// compare the whole list, so any extra box fails them.
    /// </summary>
    readonly List<string> boxes = new List<string>();

    public HistoryTests()
    {
        // Clearing first removes what an earlier test left if it failed before its own Dispose, so
        // each test starts from these three jobs only.
        Dispose();
        foreach (string folder in new[] { Folder, Other, Export })
            Directory.CreateDirectory(folder);
        // Other gets no plots, Job B one and Job A four, so the plot counts the tests check tell
        // the jobs apart.
        MakeJob(Other, "Other", 0);
        MakeJob(Folder, "Job B", 1);
        // Saved last, so the active job.
        MakeJob(Folder, "Job A", 4);
    }

    public void Dispose()
    {
        AppContext.Session.AppSettings.Data.JobFolderPath = oldFolder;
        foreach (string folder in new[] { Folder, Other, Export })
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
    }

    /// <summary>
    /// Saves a string of two guns, writes both its logs and the given number of plots of its first gun.
    /// </summary>
    static void MakeJob(string folder, string name, int plots)
    {
        // The shared active string is reused for every job, so clearing it drops the previous
        // job's guns before two new ones are added.
        ActiveToolString job = AppContext.Session.ActiveString;
        job.Clear();
        // Guns 01 and 02 appear in the tool tree as T0 and T1 after the power-off row, and plots
        // of the first gun are named with _T0_.
        job.Tools.Add(new GunNode("01", "6.2"));
        job.Tools.Add(new GunNode("02", "6.2"));
        // The logs and plots written next land beside the saved string as name.txt, name.log and
        // name_T0_NN.csv, as the tests' file lists show.
        Assert.True(job.Save(Path.Combine(folder, name + ".gsi")));
        Logger.WriteOperator("Test", name + " checked");
        Logger.WritePortCommands(name + " 01 02");
        // Each pass asks for the next CSV name of gun index 0, so plots are numbered 01, 02 and
        // on. Y is 10 × plot, which marks which plot a chart shows: Job A's fourth plot has Y 40.
        for (int plot = 1; plot <= plots; plot++)
        {
            var points = new VIPointCollection { new VIPoint(0, 10 * plot, 100), new VIPoint(1, 10 * plot, 100) };
            // If no name is given or the save fails, the fixture fails here, before any window is
            // built.
            Assert.True(job.GetCsvFileName(0, out string csv) && points.Save(csv));
        }
    }

    /// <summary>
    /// Reads the private field treeView by reflection; the history window, the main window and
    /// ToolStringDisplay each have one.
    /// </summary>
    static RadTreeView Tree(object owner)
    {
        return Gui.Field<RadTreeView>(owner, "treeView");
    }

    static RadTreeView Tools(object owner)
    {
        // The tool list is the tree inside the controlToolString display, not the owner's own job
        // tree.
        return Tree(Gui.Field<ToolStringDisplay>(owner, "controlToolString"));
    }

    static RadTreeNode Job(JobHistoryForm history, string job)
    {
        // Throws if no top-level job node has that text.
        return Tree(history).Nodes.Cast<RadTreeNode>().First(n => n.Text == job);
    }

    static string[] Jobs(JobHistoryForm history)
    {
        // Sorted, so the asserts do not depend on the order in which the window lists jobs.
        return Tree(history).Nodes.Cast<RadTreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray();
    }

    /// <summary>
    /// Runs act on a main window, made as the program makes it, while answer answers the windows
    /// that act opens.
    /// </summary>
    static void FromMain(Action<MainForm> act, Func<Form, bool> answer)
    {
        // The answer hook stays installed until the main window has been disposed, so windows
        // opened while it closes are still answered.
        Gui.Run(() =>
        {
            using (Gui.Answer(answer))
            {
                var main = new MainForm();
                try { act(main); }
                finally
                {
                    // The test board server is stopped even when act throws, and before the window
                    // is disposed.
                    AppContext.TestServer.Stop();
                    main.Dispose();
                }
            }
        });
    }

    /// <summary>
    /// Presses the main window's History button and runs check on the history window; the folder
    /// or file dialog that check opens is given the path, and message boxes are noted and closed.
    /// </summary>
    void History(Action<JobHistoryForm> check, params string[] paths)
    {
        // Dialogs take these paths in the order they open; one dialog more than there are paths
        // makes Dequeue throw.
        var path = new Queue<string>(paths);
        // It is cleared only when the check actually starts, so a button that opens no history
        // window fails the Assert.Null below.
        Exception failure = new Exception("The History button opened no history window.");
        FromMain(main => Gui.Call(main, "buttonHistory_Click", main, EventArgs.Empty), form =>
        {
            if (form is JobHistoryForm history)
            {
                // Run from the message loop, as a click is, so that this timer answers the dialogs
                // it opens (Mono runs no timer inside its own tick, and drops what an invoked call
                // throws).
                history.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        failure = null;
                        check(history);
                    }
                    catch (Exception e) { failure = e; }
                    finally { history.Close(); }
                }));
                // True marks the window as handled; the queued check closes it itself when done.
                return true;
            }
            // Mono shows file and folder dialogs in a DialogForm and message boxes in a
            // MessageBoxForm. Their private fields owner and msgbox_text hold the dialog object or
            // the box's text.
            string kind = form.GetType().Name;
            // Windows that other tests left open are not this job's.
            if (kind != "DialogForm" && kind != "MessageBoxForm")
                return false;
            object dialog = Gui.Field<object>(form, kind == "DialogForm" ? "owner" : "msgbox_text");
            if (dialog is FileDialog)
            {
                // A file dialog is answered by typing the name and returns here without a
                // DialogResult being set.
                Gui.TypeFileName((FileDialog)dialog, path.Dequeue());
                return true;
            }
            // A folder dialog takes its path as SelectedPath, and anything else is a message box
            // whose text is noted; both are then closed with OK.
            if (dialog is FolderBrowserDialog folderDialog)
                folderDialog.SelectedPath = path.Dequeue();
            else
                boxes.Add(form.Text + ": " + dialog);
            form.DialogResult = DialogResult.OK;
            return true;
        });
        // An exception thrown by the check is carried out of the message loop in failure and fails
        // the test here.
        Assert.Null(failure);
    }

    [Fact]
    public void HistoryListsTheJobsWithTheActiveOneSelectedAndAPickedFolderJobs()
    {
        History(history =>
        {
            Assert.Equal(new[] { "Job A", "Job B" }, Jobs(history));
            Assert.Equal("Job A", Tree(history).SelectedNode.Text);

            var folders = Gui.Field<RadDropDownList>(Gui.Field<JobFolderSelector>(history, "controlJobFolderSelector"), "comboBox");
            // Setting the combo text to the folder name alone switches the listing, so Job A and
            // Job B disappear and Other appears.
            folders.Text = Path.GetFileName(Other);
            Assert.Equal(new[] { "Other" }, Jobs(history));
        });
    }

    [Fact]
    public void SelectingAJobShowsItsToolStringAndBothLogs()
    {
        History(history =>
        {
            // Selecting Job B loads its saved string into the tool display, power-off row first,
            // and fills both log boxes from the files beside Job B.gsi.
            Tree(history).SelectedNode = Job(history, "Job B");
            Assert.Equal(new[] { "     PWR OFF", "T0", "T1" }, Tools(history).Nodes.Cast<RadTreeNode>().Select(n => n.Text));
            Assert.Equal(File.ReadAllText(Path.Combine(Folder, "Job B.txt")), Gui.Text(history, "textBoxOperatorLog"));
            Assert.Equal(File.ReadAllText(Path.Combine(Folder, "Job B.log")), Gui.Text(history, "textBoxPortCommandsLog"));
        });
    }

    [Fact]
    public void ClickingASwitchShowsItsThreeNewestPlotsAndDoubleClickRetitlesTheTab()
    {
        History(history =>
        {
            RadTreeView tools = Tools(history);
            // Node 1 is T0, because node 0 is the power-off row.
            tools.SelectedNode = tools.Nodes[1];
            Gui.Call(Gui.Field<ToolStringDisplay>(history, "controlToolString"), "treeView_Click", tools, EventArgs.Empty);

            var tabs = Gui.Field<TabControl>(history, "tabControl");
            // Job A has four T0 plots. Only the three newest get tabs, newest first, ahead of the
            // log tabs, so plot 01 gets none.
            Assert.Equal(new[] { "Job A_T0_04", "Job A_T0_03", "Job A_T0_02", "Operator Log" }, tabs.TabPages.Cast<TabPage>().Take(4).Select(t => t.Text));
            var chart = Gui.Field<TimeAxisVIPlotChart>(history, "chart1");
            Assert.Contains(", Shot Depth=0 ", chart.GraphPane.Title.Text);
            // The first chart shows plot 04, whose points were saved with Y = 10 × 4 = 40.
            Assert.Equal(40, chart.GraphPane.CurveList[0].Points[0].Y);
            Assert.Equal(12, chart.GraphPane.XAxis.Scale.Max);

            // The second tab's title is blanked first, so the double-click on chart2 is shown to
            // write the plot name Job A_T0_03 back.
            tabs.SelectedIndex = 1;
            tabs.SelectedTab.Text = "";
            Gui.Call(Gui.Field<TimeAxisVIPlotChart>(history, "chart2"), "OnDoubleClick", EventArgs.Empty);
            Assert.Equal("Job A_T0_03", tabs.SelectedTab.Text);
        });
    }

    [Fact]
    public void ASwitchShowsNoPlotOfTheSwitchWhoseNameExtendsItsName()
    {
        // Eleven guns 01 to 11 appear as T0 to T10. The only plot belongs to index 10 (T10), and
        // its name Job C_T10_01 begins with T1's prefix Job C_T1.
        ActiveToolString job = AppContext.Session.ActiveString;
        job.Clear();
        for (int gun = 1; gun <= 11; gun++)
            job.Tools.Add(new GunNode(gun.ToString("00"), "6.2"));
        Assert.True(job.Save(Path.Combine(Folder, "Job C.gsi")));
        var points = new VIPointCollection { new VIPoint(0, 10, 100), new VIPoint(1, 10, 100) };
        Assert.True(job.GetCsvFileName(10, out string csv) && points.Save(csv));
        History(history =>
        {
            RadTreeView tools = Tools(history);
            // Node 2 is T1, which has no plot of its own. Its first tab must read No Tool V/I Data
            // instead of showing T10's plot.
            tools.SelectedNode = tools.Nodes[2];
            Gui.Call(Gui.Field<ToolStringDisplay>(history, "controlToolString"), "treeView_Click", tools, EventArgs.Empty);
            Assert.Equal("T1 No Tool V/I Data", tools.SelectedNode.Text + " " + Gui.Field<TabControl>(history, "tabControl").TabPages[0].Text);
        });
    }

    [Fact]
    public void CheckedJobsAreCountedAndExportToFolderCopiesTheirFiles()
    {
        History(history =>
        {
            // Checking one job gives Export (1); the select-all box then checks both listed jobs.
            Job(history, "Job B").Checked = true;
            Assert.Equal("E&xport (1)", Gui.Text(history, "buttonExport"));
            Gui.Field<RadCheckBox>(history, "checkBoxSelectAll").Checked = true;
            Assert.Equal("E&xport (2)", Gui.Text(history, "buttonExport"));
            // Export to Folder opens a folder dialog, answered with Export from the queued paths,
            // and then a message box whose text is noted.
            Gui.Call(history, "buttonItemExportToFolder_Click", null, EventArgs.Empty);
        }, Export);
        Assert.Equal(new[] { "Export to Folder: The Export to folder '" + Export + "' was successful." }, boxes);
        // Every file of Job A and Job B, strings, logs and plots, is copied by name into Export.
        Assert.Equal(Directory.GetFiles(Folder).Select(Path.GetFileName).OrderBy(n => n), Directory.GetFiles(Export).Select(Path.GetFileName).OrderBy(n => n));
    }

    [Fact]
    public void ExportToZipHoldsTheCheckedJobFilesAndTheNestedPlotsArchive()
    {
        string zip = Path.Combine(Export, "jobs.zip");
        History(history =>
        {
            // With only Job B checked, the zip holds its string, both logs and its single plot,
            // plus a VIPlots.zip entry.
            Job(history, "Job B").Checked = true;
            Gui.Call(history, "buttonItemExportToZip_Click", null, EventArgs.Empty);
        }, zip);
        Assert.Equal(new[] { "Export to ZIP File: The Export to file '" + zip + "' was successful." }, boxes);
        using (ZipArchive archive = ZipFile.OpenRead(zip))
            Assert.Equal(new[] { "Job B.gsi", "Job B.log", "Job B.txt", "Job B_T0_01.csv", "VIPlots.zip" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
    }

    [Fact]
    public void OpenPlotShowsAShootingPsPlotFromVIPlotsAndRefusesOneFromAnotherFolder()
    {
        // This is joined without a separator, so VIPlotsFolder must carry its own; the refusal
        // message names this exact string.
        string plots = FileManager.TitanDataPath + FileManager.VIPlotsFolder;
        string plot = Path.Combine(plots, "SPS_History.csv"), other = Path.Combine(Export, "SPS_History.csv");
        var points = new VIPointCollection { new VIPoint(0, 30, 100), new VIPoint(1, 30, 100) };
        // The same points are saved in the VI plots folder and in Export, so only the folder
        // decides which plot is accepted.
        Assert.True(points.Save(plot) && points.Save(other));
        // The plots folder lies outside the folders that Dispose removes, so the plot is deleted
        // in finally.
        try
        {
            // The first click's dialog gets only the file name, and the second gets the full path
            // of the copy in Export. Only the second produces a message box.
            History(history =>
            {
                Gui.Field<TabControl>(history, "tabControl").SelectedTab = Gui.Field<TabPage>(history, "tabSpsPlot");
                var open = Gui.Field<RadButton>(history, "buttonOpenSpsPlot");
                open.PerformClick();
                var chart = Gui.Field<ShootingPsVIPlotChart>(history, "chartSps");
                Assert.Equal("SPS_History", chart.GraphPane.Title.Text);
                Assert.Equal(30, chart.GraphPane.CurveList[0].Points[0].Y);
                // Only a lower bound is checked on the axis, because the two points span time 0 to
                // 1.
                Assert.True(chart.GraphPane.XAxis.Scale.Max >= 1);
                open.PerformClick();
            }, Path.GetFileName(plot), other);
        }
        finally { File.Delete(plot); }
        Assert.Equal(new[] { "Open SPS Plot: Select a CSV file from folder " + plots + "." }, boxes);
    }

    [Fact]
    public void DoubleClickingASwitchOfTheMainWindowShowsItsSavedPlot()
    {
        string title = null, caption = null;
        FromMain(main =>
        {
            // Job B is opened into the active string and the display is rebuilt by hand, so the
            // main window's tool tree shows Job B's guns.
            AppContext.Session.ActiveString.Open(Path.Combine(Folder, "Job B.gsi"));
            var display = Gui.Field<ToolStringDisplay>(main, "controlToolString");
            display.RebuildTree();
            Tools(main).SelectedNode = Tools(main).Nodes[1];
            // Double-clicking T0 opens a ChartForm of Job B's single plot T0_01, titled with the
            // program version; the answer records the form and closes it.
            Gui.Call(display, "treeView_DoubleClick", null, EventArgs.Empty);
        }, form =>
        {
            if (!(form is ChartForm))
                return false;
            title = form.Text;
            caption = Gui.Field<TimeAxisVIPlotChart>(form, "chart").GraphPane.Title.Text;
            form.Close();
            return true;
        });
        Assert.Equal("Job B_T0_01 - " + FileManager.Version, title);
        Assert.Contains(", Shot Depth=0 ", caption);
    }
}
