/*
 * Shows the history of job runs kept as .gsi files in a job folder. A tree lists the jobs;
 * selecting one opens it as the session's active string and shows its tool string and its operator
 * and port-command logs. Clicking a tool shows up to three V/I plot CSV files, in tabs that are
 * created and removed as needed. Checking jobs in the tree puts the form into export mode, where
 * the checked jobs are copied to a folder or packed, with a nested ZIP of the VIPlots folder, into
 * one ZIP file. The select-all check box and the tree's check events drive each other, so each
 * handler detaches the other while it changes state.
 */
using Talvevex.CFSoftware ;
using Talvevex.Communication ;
using System ;
using System.ComponentModel ;
using System.Drawing ;
using System.IO ;
using System.Linq ;
using System.Windows.Forms ;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.Zip;
using Telerik.WinControls.Zip.Extensions;

namespace GunControl
{
    public class JobHistoryForm : RadForm
    {
        #region Fields
        /// <summary>
        /// Keys (page names) given to the second and third plot tabs when InsertTabPageIfMissing
        /// creates them, so RemoveByKey can find and drop them again; the designer creates no such
        /// pages.
        /// </summary>
        private const string STR_tabPlot2 = "tabPlot2";
        private const string STR_tabPlot3 = "tabPlot3";
        /// <summary>
        /// Tab text of the first plot tab when it has no plot; IsDataTab also reads this text as
        /// the "no data" marker.
        /// </summary>
        private const string STR_NoData = "No Tool V/I Data";

        private IContainer components;
        private RadGroupBox groupBox;
        private RadTreeView treeView;
        private TabControl tabControl;
        private TabPage tabPlot1;
        private TabPage tabOperatorLog;
        private TabPage tabCommandsLog;
        private TabPage tabSpsPlot;
        private RadTextBox textBoxOperatorLog;
        private RadTextBox textBoxPortCommandsLog;
        private RadCheckBox checkBoxSelectAll;
        private ToolStringDisplay controlToolString;
        /// <summary>
        /// The three time-axis charts fill plot tabs 1 to 3 in that order; chart2 and chart3 live
        /// on pages that exist only while enough plot files are found.
        /// </summary>
        private TimeAxisVIPlotChart chart1;
        private TimeAxisVIPlotChart chart2;
        private TimeAxisVIPlotChart chart3;
        private ShootingPsVIPlotChart chartSps;
        private Office2010BlueTheme office2010BlueTheme;
        private RadSplitButton buttonExport;
        private RadMenuButtonItem buttonItemExportToFolder;
        private RadMenuButtonItem buttonItemExportToZip;
        private RadButton buttonOpenSpsPlot;
        private JobFolderSelector controlJobFolderSelector;
        #endregion

        #region Constructors
        public JobHistoryForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // Detaches every handler hooked in InitializeComponent or FormHistory_Load before the
            // components container is disposed.
            if (disposing)
            {
                controlToolString.NodeClicked -= controlToolString_NodeClicked;

                treeView.NodeCheckedChanged -= treeView_NodeChecked;
                treeView.SelectedNodeChanged -= treeView_SelectedNodeChanged;

                // The chart handlers are attached in FormHistory_Load rather than in the designer
                // code, but are detached here like the rest.
                chart1.PlotDoubleClick -= chart_DoubleClick;
                chart2.PlotDoubleClick -= chart_DoubleClick;
                chart3.PlotDoubleClick -= chart_DoubleClick;

                buttonItemExportToZip.Click -= buttonItemExportToZip_Click;
                buttonItemExportToFolder.Click -= buttonItemExportToFolder_Click;

                checkBoxSelectAll.ToggleStateChanged -= checkBoxSelectAll_ToggleStateChanged;

                controlJobFolderSelector.SelectedFolderChanged -= controlFolderSelector_NewFolderSelected;
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Counts checked jobs among the top-level tree nodes only; each job is one top-level node,
        /// so this is the number of jobs marked for export.
        /// </summary>
        private int SelectedJobsCount
        {
            get
            {
                int count = 0;
                foreach (RadTreeNode node in treeView.Nodes)
                {
                    if (node.Checked)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        #endregion

        #region Form
        private void FormHistory_Load(object sender, EventArgs e)
        {
            // Every fixed tab page takes the application's form colour; the plot pages 2 and 3 get
            // it later in LoadPlot, when they are created.
            BackColor = AppContext.FormBackColor ;
            tabPlot1.BackColor = AppContext.FormBackColor ;
            tabOperatorLog.BackColor = AppContext.FormBackColor ;
            tabCommandsLog.BackColor = AppContext.FormBackColor ;
            tabSpsPlot.BackColor = AppContext.FormBackColor ;

            Text = Text + " - " + FileManager.Version;
            ((RadDropDownButtonElement)buttonExport.DropDownButtonElement).ToolTipText = "Exports the job history for the selected job(s).";
            // The form starts with no plot loaded, so the first plot tab shows the no-data text
            // until a tool is clicked.
            tabPlot1.Text = STR_NoData;

            chart1.PlotDoubleClick += chart_DoubleClick;
            chart2.PlotDoubleClick += chart_DoubleClick;
            chart3.PlotDoubleClick += chart_DoubleClick;

            // The active string's name is remembered before the job folder is set, so that the job
            // already open in the session can be selected again in the tree.
            string selectedJobFolder = AppContext.Session.ActiveString.Name ;
            // The tree is filled only by LoadHistory, which runs from the folder selector's
            // SelectedFolderChanged handler; the loop below finds a node only if that has already
            // happened.
            controlJobFolderSelector.SelectedFolder = AppContext.Session.AppSettings.Data.JobFolderPath;
            foreach (RadTreeNode node in treeView.Nodes)
            {
                // Node names match case-insensitively, so a job named "Well1" selects the node
                // "WELL1".
                if (string.Compare(node.Text, selectedJobFolder, true) == 0)
                {
                    // Setting SelectedNode is what routes the matching job through
                    // treeView_SelectedNodeChanged, which reopens it and fills the logs.
                    treeView.SelectedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// True for any tab that is neither log tab nor a plot tab showing the no-data text, which
        /// includes the SPS tab; selectedTab must not be null, because its Text is read.
        /// </summary>
        private bool IsDataTab(TabPage selectedTab)
        {
            return (selectedTab != tabOperatorLog) &&
                   (selectedTab != tabCommandsLog) &&
                   (selectedTab.Text != STR_NoData);
        }
        #endregion

        #region Menu, Tree View, Select And Export
        /// <summary>
        /// Lists one node per .gsi file in the job folder, named without the extension; a read error
        /// is shown and empties the tree, so no job of the previous folder stays listed.
        /// </summary>
        private void LoadHistory()
        {
            // Load the history
            try
            {
                DirectoryInfo folder = new DirectoryInfo(AppContext.Session.AppSettings.Data.JobFolderPath);
                // Only the folder's top level is searched, so files in subfolders are not listed.
                FileInfo[] files = folder.GetFiles("*.gsi");
                // The header shows the file count, for example "Tool Strings (4 items)" for four
                // .gsi files.
                groupBox.Text = TextFormatter.Format("Tool Strings ({0} items)", files.Length);
                treeView.Nodes.Clear();
                foreach (FileInfo file in files)
                {
                    RadTreeNode node = new RadTreeNode(Path.GetFileNameWithoutExtension(file.Name));
                    treeView.Nodes.Add(node);
                }
                controlToolString.RebuildTree();
            }
            catch (Exception ex)
            {
                // Rebuilding the tool-string display after clearing keeps it from showing a job
                // that is no longer listed.
                treeView.Nodes.Clear();
                controlToolString.RebuildTree();
                MessageBox.Show(string.Format("Cannot read the job folder '{0}'. {1}", AppContext.Session.AppSettings.Data.JobFolderPath, ex.Message), "Job Folder Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonItemExportToFolder_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset at the end on every path, including when nothing is checked
            // or the dialog is cancelled.
            Cursor.Current = Cursors.WaitCursor;
            buttonExport.HideDropDown();
            if (SelectedJobsCount > 0)
            {
                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    folderBrowserDialog.Description = "Select or create the folder where you want to copy the selected Job Run(s)";
                    folderBrowserDialog.SelectedPath = AppContext.Session.AppSettings.Data.JobFolderPath;
                    // Choosing the job folder itself as the target is ignored with no message, so
                    // jobs are never copied onto themselves.
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK && folderBrowserDialog.SelectedPath != AppContext.Session.AppSettings.Data.JobFolderPath)
                    {
                        if (ExportToFolder(folderBrowserDialog.SelectedPath) == true)
                        {
                            MessageBox.Show(string.Format("The Export to folder '{0}' was successful.", folderBrowserDialog.SelectedPath), "Export to Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(string.Format("Cannot export to folder '{0}'.", folderBrowserDialog.SelectedPath), "Export to Folder Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies each checked job and unchecks its node as it goes; the first failed copy stops
        /// the loop, leaving the later jobs checked, and returns false. The result is that of the
        /// last copy tried, and false if no node is checked, a case the caller rules out by testing
        /// SelectedJobsCount first.
        /// </summary>
        private bool ExportToFolder(String folderPath)
        {
            bool result = false;
            foreach (RadTreeNode node in treeView.Nodes)
            {
                if (node.Checked)
                {
                    // Unchecking a job before it is copied clears the selection step by step, so
                    // when every job succeeds the form leaves export mode.
                    node.Checked = false;
                    result = FileManager.CopyJobHistory(node.Text, AppContext.Session.AppSettings.Data.JobFolderPath, folderPath);
                    if (!result)
                        break;
                }
            }

            return result;
        }

        private void buttonItemExportToZip_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            buttonExport.HideDropDown();
            if (SelectedJobsCount > 0)
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    DirectoryInfo folder = new DirectoryInfo(AppContext.Session.AppSettings.Data.JobFolderPath);
                    // The suggested ZIP name comes from the job folder's own name, for example
                    // "Jobs.zip" for a folder ending in "Jobs".
                    saveFileDialog.FileName = folder.Name + ".zip";
                    saveFileDialog.DefaultExt = "zip";
                    saveFileDialog.Filter = "ZIP|*.zip";
                    saveFileDialog.Title = "Export to ZIP file";
                    saveFileDialog.InitialDirectory = AppContext.Session.AppSettings.Data.JobFolderPath;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (ExportToZipFile(saveFileDialog.FileName))
                        {
                            MessageBox.Show(string.Format("The Export to file '{0}' was successful.", saveFileDialog.FileName), "Export to ZIP File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(string.Format("Cannot export to file '{0}'.", saveFileDialog.FileName), "Export to ZIP File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns true only if every step finishes; any exception, for example a missing .gsi file
        /// or a missing VIPlots folder, ends the export and returns false. Nodes already added to
        /// the archive stay unchecked.
        /// </summary>
        private bool ExportToZipFile(String filename)
        {
            bool result = true;

            try
            {
                // Create mode needs a new file, so a file the user chose to overwrite goes first.
                File.Delete(filename);
                using (ZipArchive zip = ZipFile.Open(filename, ZipArchiveMode.Create))
                {
                    // The temporary VIPlots.zip is written into the folder chosen for the export,
                    // next to the archive being built.
                    string folderPath = Path.GetDirectoryName(filename);
                    foreach (RadTreeNode node in treeView.Nodes)
                    {
                        if (node.Checked)
                        {
                            node.Checked = false;
                            AppendJobFilesToZip(zip, node.Text, folderPath);
                        }
                    }

                    // Appends the VIPlots folder and its contents as a nested ZIP file
                    string vipZipFileName = "VIPlots.zip";
                    string vipZipFilePath = Path.Combine(folderPath, vipZipFileName); 
                    string vipFolderPath = Path.Combine(FileManager.TitanDataPath, "VIPlots");

                    // The whole VIPlots folder is packed first into its own file and then added as
                    // a single entry, so the exported archive holds one nested ZIP instead of the
                    // separate plot files.
                    ZipFile.CreateFromDirectory(vipFolderPath, vipZipFilePath, CompressionLevel.Best, false);
                    ZipFile.CreateEntryFromFile(zip, vipZipFilePath, vipZipFileName);

                    // The temporary nested ZIP is removed once its entry is in the archive; this
                    // runs before the outer archive is closed by the using block.
                    File.Delete(vipZipFilePath);
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Adds one job's files from the job folder as flat entries named after the files. The .gsi
        /// file is required, and a missing one raises an exception that ExportToZipFile turns into
        /// false; the .gsi.old, .txt and .log files are added only if they exist.
        /// </summary>
        private void AppendJobFilesToZip(ZipArchive zipArchive, String jobName, string folderPath)
        {
            string folderSource = AppContext.Session.AppSettings.Data.JobFolderPath;
            string filePath = Path.Combine(folderSource, jobName);
            ZipFile.CreateEntryFromFile(zipArchive, filePath + ".gsi", jobName + ".gsi", CompressionLevel.Best);

            if (File.Exists(filePath + ".gsi.old"))
            {
                ZipFile.CreateEntryFromFile(zipArchive, filePath + ".gsi.old", jobName + ".gsi.old", CompressionLevel.Best);
            }
            if (File.Exists(filePath + ".txt"))
            {
                ZipFile.CreateEntryFromFile(zipArchive, filePath + ".txt", jobName + ".txt", CompressionLevel.Best);
            }
            if (File.Exists(filePath + ".log"))
            {
                ZipFile.CreateEntryFromFile(zipArchive, filePath + ".log", jobName + ".log", CompressionLevel.Best);
            }

            DirectoryInfo folder = new DirectoryInfo(folderSource);
            // All CSV plot files named "<job>_..." are included; the underscore keeps a job whose
            // name prefixes another job's name from picking up that job's plots.
            FileInfo[] files = folder.GetFiles(jobName + "_*.csv");
            foreach (FileInfo file in files)
            {
                ZipFile.CreateEntryFromFile(zipArchive, file.FullName, file.Name, CompressionLevel.Best);
            }
        }

        /// <summary>
        /// The select-all handler is detached while UpdateMenuItemText sets its CheckState;
        /// otherwise unchecking one job would flip the check box and its handler would then uncheck
        /// every job.
        /// </summary>
        private void treeView_NodeChecked(object sender, TreeNodeCheckedEventArgs e)
        {
            checkBoxSelectAll.ToggleStateChanged -= checkBoxSelectAll_ToggleStateChanged;
            UpdateMenuItemText(SelectedJobsCount);
            checkBoxSelectAll.ToggleStateChanged += checkBoxSelectAll_ToggleStateChanged;
        }

        /// <summary>
        /// Sets the export button, the select-all box and export mode from the count; for example,
        /// 3 of 5 jobs checked gives "E&amp;xport (3)" with the box unchecked, and 5 of 5 gives
        /// "E&amp;xport (5)" with "Deselect &amp;All". While any job is checked, the tool-string
        /// display and tabs are disabled.
        /// </summary>
        private void UpdateMenuItemText(int selectedCount)
        {
            buttonExport.Enabled = selectedCount > 0;
            buttonExport.Text = (selectedCount > 0) ? "E&xport (" + selectedCount + ")" : "E&xport Runs";
            checkBoxSelectAll.CheckState = (selectedCount == treeView.GetNodeCount(false)) ? CheckState.Checked : CheckState.Unchecked;
            checkBoxSelectAll.Text = (checkBoxSelectAll.Checked) ? "Deselect &All" : "Select &All for Export";
            controlToolString.Enabled = !buttonExport.Enabled;
            tabControl.Enabled = !buttonExport.Enabled;
        }

        private void treeView_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            try
            {
                // A selection made while jobs are checked for export is ignored, so the open job
                // and its display stay as they were.
                if (e.Node != null && SelectedJobsCount == 0)
                {
                    string filename = Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, e.Node.Text);
                    // A false return from Open is turned into an IOException so that it reaches
                    // the same error message as any other failure below.
                    if (!AppContext.Session.ActiveString.Open(filename + ".gsi"))
                        throw new IOException("Cannot open the job " + e.Node.Text + ".");
                    controlToolString.RebuildTree();
                    DisplayOperatorLog(filename);
                    // The old job's plots are cleared and the extra plot tabs removed, because the
                    // plot files belong to the previously opened string.
                    chart1.Visible = false;
                    chart2.Visible = false;
                    chart3.Visible = false;
                    tabPlot1.Text = STR_NoData;
                    tabControl.TabPages.RemoveByKey(STR_tabPlot2);
                    tabControl.TabPages.RemoveByKey(STR_tabPlot3);
                    tabControl.SelectedTab = tabPlot1;      // Doing this at the end avoids flashing with multiple redraws
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Job Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the two log tabs from the job's .txt and .log files beside its .gsi; each box is
        /// emptied first, so a missing file leaves its tab blank instead of showing the previous
        /// job's log.
        /// </summary>
        private void DisplayOperatorLog(string filename)
        {
            string log;
            log = filename + ".txt";
            textBoxOperatorLog.Text = "";
            if (File.Exists(log))
            {
                StreamReader sr = new StreamReader(log);
                textBoxOperatorLog.Text = sr.ReadToEnd();
                sr.Close();
            }

            log = filename + ".log";
            textBoxPortCommandsLog.Text = "";
            if (File.Exists(log))
            {
                StreamReader sr = new StreamReader(log);
                textBoxPortCommandsLog.Text = sr.ReadToEnd();
                sr.Close();
            }
        }
        #endregion

        #region V/I Plots
        /// <summary>
        /// Exceptions while loading plots are swallowed here, so a bad plot file leaves the tabs as
        /// they were and shows no message.
        /// </summary>
        private void controlToolString_NodeClicked(object sender, RadTreeViewEventArgs e)
        {
            try
            {
                // Node 0 of the tool-string display is not a tool in the active string, so it
                // shows no plot, and the other nodes map to string index Index - 1.
                if ((e.Node != null) && (e.Node.Index > 0))
                {
                    DisplayVoltageCurrentPlot(e.Node.Index - 1);     // Due to the ERT Check record, the entry index is off by one
                    tabControl.SelectedTab = tabPlot1;      // Doing this at the end avoids flashing with multiple redraws
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills up to three plot tabs from the tool's CSV files, newest name first. For example,
        /// with five matches tab 1 gets files[4], tab 2 files[3] and tab 3 files[2]; with two
        /// matches tab 3 is removed; with none, chart1 is hidden and tab 1 shows the no-data text.
        /// </summary>
        private void DisplayVoltageCurrentPlot(int toolIndex)
        {
            // The file prefix joins the active string's name and the tool entry's text, so the
            // tool's string form decides which plot files match.
            string fileName = AppContext.Session.ActiveString.Name + "_" + AppContext.Session.ActiveString[toolIndex] ;
            DirectoryInfo folder = new DirectoryInfo(AppContext.Session.AppSettings.Data.JobFolderPath);
            // Plot files for a tool are named "<string>_<tool>_NN.csv" in the job folder, so T1 does
            // not match T10's; the last three matches in name order fill tabs 1 to 3, newest name
            // last, so tab 1 gets files[n-1].
            FileInfo[] files = folder.GetFiles(fileName + "_*.csv").OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase).ToArray();
            int fileCount = files.Length;
            if (fileCount >= 1)
            {
                LoadPlot(0, System.IO.Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, files[fileCount - 1].Name), toolIndex);
            }
            else if (fileCount < 1)
            {
                chart1.Visible = false;
                tabPlot1.Text = STR_NoData;
            }
            if (fileCount >= 2)
            {
                // Tab 2 is ensured before tab 3 because InsertTabPageIfMissing places pages by
                // position, and tab 3 needs tab 2 already at index 1.
                InsertTabPageIfMissing(1, STR_tabPlot2, chart2);
                LoadPlot(1, System.IO.Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, files[fileCount - 2].Name), toolIndex);
            }
            else if (fileCount < 2)
            {
                chart2.Visible = false;
                tabControl.TabPages.RemoveByKey(STR_tabPlot2);
            }
            if (fileCount >= 3)
            {
                InsertTabPageIfMissing(2, STR_tabPlot3, chart3);
                LoadPlot(2, System.IO.Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, files[fileCount - 3].Name), toolIndex);
            }
            else if (fileCount < 3)
            {
                chart3.Visible = false;
                tabControl.TabPages.RemoveByKey(STR_tabPlot3);
            }
        }

        /// <summary>
        /// Creates a page at the given position with the key as its name and an empty title, and
        /// moves the chart onto it. If the page already exists, nothing changes and the chart keeps
        /// its current page and visibility.
        /// </summary>
        private void InsertTabPageIfMissing(int tabPageIndex, string tabKey, PlotViewer tabChart)
        {
            if (!tabControl.TabPages.ContainsKey(tabKey))
            {
                tabControl.TabPages.Insert(tabPageIndex, tabKey, "");
                tabChart.Visible = true;
                tabControl.TabPages[tabPageIndex].Controls.Add(tabChart);
            }
        }

        private void OpenSpsPlot(string fullFileName)
        {
            // Switching to the SPS tab before loading shows the plot as soon as it is drawn.
            tabControl.SelectedTab = tabSpsPlot;
            chartSps.LoadCsvPlot(fullFileName, System.IO.Path.GetFileNameWithoutExtension(fullFileName));
        }

        /// <summary>
        /// Indexes 0 and 1 choose chart1 and chart2, and any other index chooses chart3. The tab
        /// title becomes the file name without extension, and the chart label is the file's last
        /// write time followed by the tool's depth description.
        /// </summary>
        private void LoadPlot(int tabPageIndex, string fileName, int itemIndex)
        {
            TimeAxisVIPlotChart chart;
            switch (tabPageIndex)
            {
                case 0: chart = chart1;
                    break;
                case 1: chart = chart2;
                    break;
                default: chart = chart3;
                    break;
            }
            TabPage tabPage = tabControl.TabPages[tabPageIndex];
            tabPage.BackColor = AppContext.FormBackColor;
            tabPage.Text = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string dateTimeLabel = File.GetLastWriteTime(fileName).ToString(TextFormatter.TextFormat) + ", " + BuildToolDescription(itemIndex);
            chart.LoadCsvPlot(fileName, dateTimeLabel, GetDetonationDelay(itemIndex));
        }

        /// <summary>
        /// Returns the value passed to each chart for a tool: 30 for a gun with IsDetoWin30Sec set,
        /// 12 for any other gun, 1200 for a motorized release tool, and 0 for every other tool
        /// type.
        /// </summary>
        public static int GetDetonationDelay(int itemIndex)
        {
            int duration = 0;
            ToolNode toolNode = AppContext.Session.ActiveString[itemIndex];
            if (toolNode is GunNode)
            {
                GunNode gun = (GunNode)toolNode;
                duration = gun.IsDetoWin30Sec ? 30 : 12;
            }
            else if (toolNode is MotorizedReleaseToolNode)
            {
                duration = 1200;
            }
            return duration;
        }

        private void chart_DoubleClick(object sender, EventArgs e)
        {
            // The event may come from any PlotViewer; other senders are ignored.
            PlotViewer chart = sender as PlotViewer;
            if (chart != null)
            {
                // The double-clicked chart sits on the visible tab, so that tab's title is reset
                // to the chart's current file name.
                TabPage tabPage = tabControl.SelectedTab;
                tabPage.BackColor = AppContext.FormBackColor;
                tabPage.Text = System.IO.Path.GetFileNameWithoutExtension(chart.FileName);
            }
        }

        /// <summary>
        /// Builds the depth text for a chart label from the tool's shot depth, CCL/GR offset and
        /// stop depth, each converted from inches to the configured depth unit. Each depth is cast
        /// to int before conversion, so any fraction is dropped; an index outside the string, or
        /// any exception, gives an empty string.
        /// </summary>
        public static string BuildToolDescription(int itemIndex)
        {
            string header = "";
            try
            {
                if ((AppContext.Session.ActiveString.Count > 0) && ((itemIndex >= 0) && (itemIndex < AppContext.Session.ActiveString.Count)))
                {
                    ToolNode toolNode = AppContext.Session.ActiveString[itemIndex];
                    header =
                        "Shot Depth=" + AppContext.Session.AppSettings.ConvertInchesToUnit((int)toolNode.ShotDepth).ToString(TextFormatter.TextFormat) + " " + AppContext.Session.AppSettings.Data.DepthUnit +
                        ", CCL/GR Offset=" + AppContext.Session.AppSettings.ConvertInchesToUnit((int)toolNode.CclGrOffset).ToString(TextFormatter.TextFormat) + " " + AppContext.Session.AppSettings.Data.DepthUnit +
                        ", Stop Depth=" + AppContext.Session.AppSettings.ConvertInchesToUnit((int)toolNode.StopDepth).ToString(TextFormatter.TextFormat) + " " + AppContext.Session.AppSettings.Data.DepthUnit;
                }
            }
            catch
            {
                header = "";
            }
            return header;
        }
        #endregion

        #region UI

        /// <summary>
        /// Handles the ToggleStateChanged event of the checkBoxSelectAll control.
        /// Checks or unchecks all job runs in the tree view to match the check box
        /// and updates the export button and check box texts.
        /// </summary>
        /// <param name="sender">The source object.</param>
        /// <param name="e">The <see cref="StateChangedEventArgs"/> instance containing the event data.</param>
        private void checkBoxSelectAll_ToggleStateChanged(object sender, StateChangedEventArgs e)
        {
            // Tree check events are detached while every node is set, so treeView_NodeChecked does
            // not run once per node and write back to this check box.
            treeView.NodeCheckedChanged -= treeView_NodeChecked;

            foreach (RadTreeNode node in treeView.Nodes)
            {
                node.Checked = checkBoxSelectAll.Checked;
            }
            // The count is taken from the box's state rather than counted again, because every
            // node has just been set to match it.
            UpdateMenuItemText(checkBoxSelectAll.Checked ? treeView.GetNodeCount(false) : 0);

            treeView.NodeCheckedChanged += treeView_NodeChecked;
        }

        private void buttonOpenSpsPlot_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.DefaultExt = "csv";
                openFileDialog.Filter = "CSV (Comma Delimited)|*.csv";
                // This path is joined by string concatenation, so it depends on TitanDataPath
                // ending with a path separator.
                openFileDialog.InitialDirectory = FileManager.TitanDataPath + "VIPlots";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only CSV files directly inside the VIPlots folder are accepted; files in
                    // other folders, including subfolders, are rejected with a message. Both sides
                    // are compared in full form, as GetDirectoryName gives it.
                    if (Path.GetDirectoryName(openFileDialog.FileName) != Path.GetFullPath(openFileDialog.InitialDirectory))
                    {
                        MessageBox.Show(TextFormatter.Format("Select a CSV file from folder {0}.", openFileDialog.InitialDirectory), "Open SPS Plot", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        OpenSpsPlot(openFileDialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Every new job-folder choice reloads the tree from that folder through LoadHistory.
        /// </summary>
        private void controlFolderSelector_NewFolderSelected(object sender, EventArgs e)
        {
           LoadHistory();
        }
        #endregion

        #region Designer
        /// <summary>
        /// Builds the controls, their layout and the handler hookups. The form has a fixed size,
        /// and the export button starts disabled until a job is checked. Only the first plot tab is
        /// created here; pages for chart2 and chart3 are added later by InsertTabPageIfMissing.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JobHistoryForm));
            groupBox = new RadGroupBox();
            controlJobFolderSelector = new JobFolderSelector();
            buttonExport = new RadSplitButton();
            buttonItemExportToFolder = new RadMenuButtonItem();
            buttonItemExportToZip = new RadMenuButtonItem();
            checkBoxSelectAll = new RadCheckBox();
            treeView = new RadTreeView();
            tabPlot1 = new TabPage();
            chart1 = new TimeAxisVIPlotChart();
            tabOperatorLog = new TabPage();
            textBoxOperatorLog = new RadTextBox();
            tabCommandsLog = new TabPage();
            textBoxPortCommandsLog = new RadTextBox();
            tabControl = new TabControl();
            tabSpsPlot = new TabPage();
            chartSps = new ShootingPsVIPlotChart();
            buttonOpenSpsPlot = new RadButton();
            office2010BlueTheme = new Office2010BlueTheme();
            controlToolString = new ToolStringDisplay();
            chart2 = new TimeAxisVIPlotChart();
            chart3 = new TimeAxisVIPlotChart();
            ((ISupportInitialize)groupBox).BeginInit();
            groupBox.SuspendLayout();
            ((ISupportInitialize)buttonExport).BeginInit();
            ((ISupportInitialize)checkBoxSelectAll).BeginInit();
            ((ISupportInitialize)treeView).BeginInit();
            tabPlot1.SuspendLayout();
            tabOperatorLog.SuspendLayout();
            ((ISupportInitialize)textBoxOperatorLog).BeginInit();
            tabCommandsLog.SuspendLayout();
            ((ISupportInitialize)textBoxPortCommandsLog).BeginInit();
            tabControl.SuspendLayout();
            tabSpsPlot.SuspendLayout();
            ((ISupportInitialize)buttonOpenSpsPlot).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            //
            // groupBox
            //
            groupBox.AccessibleRole = AccessibleRole.Grouping;
            groupBox.Controls.Add(controlJobFolderSelector);
            groupBox.Controls.Add(buttonExport);
            groupBox.Controls.Add(checkBoxSelectAll);
            groupBox.Controls.Add(treeView);
            groupBox.Font = new Font("Segoe UI", 12F);
            groupBox.HeaderText = "Job Folder";
            groupBox.Location = new Point(11, 11);
            groupBox.Name = "groupBox";
            groupBox.Size = new Size(220, 472);
            groupBox.TabIndex = 0;
            groupBox.Text = "Job Folder";
            groupBox.ThemeName = "ControlDefault";
            //
            // controlJobFolderSelector
            //
            controlJobFolderSelector.Location = new Point(10, 25);
            controlJobFolderSelector.Name = "controlJobFolderSelector";
            controlJobFolderSelector.Size = new Size(200, 27);
            controlJobFolderSelector.TabIndex = 5;
            controlJobFolderSelector.SelectedFolderChanged += controlFolderSelector_NewFolderSelected;
            //
            // buttonExport
            //
            buttonExport.Enabled = false;
            buttonExport.Items.AddRange(new RadItem[] {
                buttonItemExportToFolder,
                buttonItemExportToZip});
            buttonExport.Location = new Point(55, 432);
            buttonExport.Name = "buttonExport";
            buttonExport.Size = new Size(110, 32);
            buttonExport.TabIndex = 4;
            buttonExport.Text = "E&xport Job Runs";
            buttonExport.ThemeName = "Office2010Blue";
            //
            // buttonItemExportToFolder
            //
            buttonItemExportToFolder.Name = "buttonItemExportToFolder";
            buttonItemExportToFolder.Text = "Export to Folder...";
            buttonItemExportToFolder.Click += buttonItemExportToFolder_Click;
            //
            // buttonItemExportToZip
            //
            buttonItemExportToZip.Name = "buttonItemExportToZip";
            buttonItemExportToZip.Text = "Export to ZIP File...";
            buttonItemExportToZip.Click += buttonItemExportToZip_Click;
            //
            // checkBoxSelectAll
            //
            checkBoxSelectAll.Font = new Font("Segoe UI", 9.75F);
            checkBoxSelectAll.Location = new Point(10, 54);
            checkBoxSelectAll.Name = "checkBoxSelectAll";
            checkBoxSelectAll.Size = new Size(137, 21);
            checkBoxSelectAll.TabIndex = 2;
            checkBoxSelectAll.Text = "Select &All for Export";
            checkBoxSelectAll.ThemeName = "Office2010Blue";
            checkBoxSelectAll.ToggleStateChanged += checkBoxSelectAll_ToggleStateChanged;
            //
            // treeView
            //
            treeView.CheckBoxes = true;
            treeView.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            treeView.Location = new Point(10, 78);
            treeView.Name = "treeView";
            treeView.ShowLines = true;
            treeView.Size = new Size(200, 347);
            treeView.SpacingBetweenNodes = -1;
            treeView.TabIndex = 3;
            treeView.Text = "treeToolStrings";
            treeView.ThemeName = "Office2010Blue";
            treeView.SelectedNodeChanged += treeView_SelectedNodeChanged;
            treeView.NodeCheckedChanged += treeView_NodeChecked;
            //
            // tabPlot1
            //
            tabPlot1.Controls.Add(chart1);
            tabPlot1.Location = new Point(4, 22);
            tabPlot1.Name = "tabPlot1";
            tabPlot1.Padding = new Padding(3);
            tabPlot1.Size = new Size(658, 442);
            tabPlot1.TabIndex = 0;
            tabPlot1.UseVisualStyleBackColor = true;
            //
            // chart1
            //
            chart1.Location = new Point(3, 3);
            chart1.Name = "chart1";
            chart1.Size = new Size(652, 436);
            chart1.TabIndex = 0;
            //
            // tabOperatorLog
            //
            tabOperatorLog.Controls.Add(textBoxOperatorLog);
            tabOperatorLog.Location = new Point(4, 22);
            tabOperatorLog.Name = "tabOperatorLog";
            tabOperatorLog.Padding = new Padding(3);
            tabOperatorLog.Size = new Size(658, 442);
            tabOperatorLog.TabIndex = 1;
            tabOperatorLog.Text = "Operator Log";
            tabOperatorLog.UseVisualStyleBackColor = true;
            //
            // textBoxOperatorLog
            //
            textBoxOperatorLog.AutoSize = false;
            textBoxOperatorLog.Dock = DockStyle.Fill;
            textBoxOperatorLog.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxOperatorLog.Location = new Point(3, 3);
            textBoxOperatorLog.Multiline = true;
            textBoxOperatorLog.Name = "textBoxOperatorLog";
            textBoxOperatorLog.ReadOnly = true;
            textBoxOperatorLog.ScrollBars = ScrollBars.Both;
            textBoxOperatorLog.Size = new Size(652, 436);
            textBoxOperatorLog.TabIndex = 0;
            textBoxOperatorLog.ThemeName = "Office2010Blue";
            textBoxOperatorLog.WordWrap = false;
            //
            // tabCommandsLog
            //
            tabCommandsLog.Controls.Add(textBoxPortCommandsLog);
            tabCommandsLog.Location = new Point(4, 22);
            tabCommandsLog.Name = "tabCommandsLog";
            tabCommandsLog.Padding = new Padding(3);
            tabCommandsLog.Size = new Size(658, 442);
            tabCommandsLog.TabIndex = 2;
            tabCommandsLog.Text = "Port Commands Log";
            tabCommandsLog.UseVisualStyleBackColor = true;
            //
            // textBoxPortCommandsLog
            //
            textBoxPortCommandsLog.AutoSize = false;
            textBoxPortCommandsLog.Dock = DockStyle.Fill;
            textBoxPortCommandsLog.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxPortCommandsLog.Location = new Point(3, 3);
            textBoxPortCommandsLog.Multiline = true;
            textBoxPortCommandsLog.Name = "textBoxPortCommandsLog";
            textBoxPortCommandsLog.ReadOnly = true;
            textBoxPortCommandsLog.ScrollBars = ScrollBars.Both;
            textBoxPortCommandsLog.Size = new Size(652, 436);
            textBoxPortCommandsLog.TabIndex = 1;
            textBoxPortCommandsLog.ThemeName = "Office2010Blue";
            textBoxPortCommandsLog.WordWrap = false;
            //
            // tabControl
            //
            tabControl.Controls.Add(tabPlot1);
            tabControl.Controls.Add(tabOperatorLog);
            tabControl.Controls.Add(tabCommandsLog);
            tabControl.Controls.Add(tabSpsPlot);
            tabControl.Location = new Point(479, 15);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(666, 468);
            tabControl.TabIndex = 2;
            //
            // tabSpsPlot
            //
            tabSpsPlot.Controls.Add(buttonOpenSpsPlot);
            tabSpsPlot.Controls.Add(chartSps);
            tabSpsPlot.Font = new Font("Segoe UI Semibold", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            tabSpsPlot.Location = new Point(4, 22);
            tabSpsPlot.Name = "tabSpsPlot";
            tabSpsPlot.Padding = new Padding(3);
            tabSpsPlot.Size = new Size(658, 442);
            tabSpsPlot.TabIndex = 3;
            tabSpsPlot.Text = "Shooting PS V/I Plots";
            tabSpsPlot.UseVisualStyleBackColor = true;
            //
            // chartSps
            //
            chartSps.Location = new Point(3, 3);
            chartSps.Name = "chartSps";
            chartSps.Size = new Size(652, 436);
            chartSps.TabIndex = 0;
            //
            // buttonOpenSpsPlot
            //
            buttonOpenSpsPlot.Location = new Point(535, 8);
            buttonOpenSpsPlot.Name = "buttonOpenSpsPlot";
            buttonOpenSpsPlot.Size = new Size(110, 24);
            buttonOpenSpsPlot.TabIndex = 1;
            buttonOpenSpsPlot.Text = "&Open Plot...";
            buttonOpenSpsPlot.ThemeName = "Office2010Blue";
            buttonOpenSpsPlot.Click += buttonOpenSpsPlot_Click;
            //
            // controlToolString
            //
            controlToolString.IsERTChecked = false;
            controlToolString.Location = new Point(245, 11);
            controlToolString.Name = "controlToolString";
            controlToolString.RightToLeft = RightToLeft.No;
            controlToolString.Size = new Size(225, 472);
            controlToolString.TabIndex = 1;
            controlToolString.NodeClicked += controlToolString_NodeClicked;
            //
            // chart2
            //
            chart2.Location = new Point(3, 3);
            chart2.Name = "chart2";
            chart2.Size = new Size(652, 436);
            chart2.TabIndex = 0;
            //
            // chart3
            //
            chart3.Location = new Point(3, 3);
            chart3.Name = "chart3";
            chart3.Size = new Size(652, 436);
            chart3.TabIndex = 0;
            //
            // JobHistoryForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = SystemColors.Control;
            ClientSize = new Size(1152, 502);
            Controls.Add(controlToolString);
            Controls.Add(tabControl);
            Controls.Add(groupBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new Size(1160, 535);
            MinimumSize = new Size(1160, 535);
            Name = "FormHistory";
            RootElement.ApplyShapeToControl = true;
            RootElement.MaxSize = new Size(1160, 535);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "History of Job Runs";
            ThemeName = "Office2010Blue";
            Load += FormHistory_Load;
            ((ISupportInitialize)groupBox).EndInit();
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            ((ISupportInitialize)buttonExport).EndInit();
            ((ISupportInitialize)checkBoxSelectAll).EndInit();
            ((ISupportInitialize)treeView).EndInit();
            tabPlot1.ResumeLayout(false);
            tabOperatorLog.ResumeLayout(false);
            ((ISupportInitialize)textBoxOperatorLog).EndInit();
            tabCommandsLog.ResumeLayout(false);
            ((ISupportInitialize)textBoxPortCommandsLog).EndInit();
            tabControl.ResumeLayout(false);
            tabSpsPlot.ResumeLayout(false);
            ((ISupportInitialize)buttonOpenSpsPlot).EndInit();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
