using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Shows one saved V/I plot of a tool of the active string, captioned as in the job history.
    /// </summary>
    public class ChartForm : RadForm
    {
        #region Fields
        private string csvFile;
        private int toolIndex;
        private TimeAxisVIPlotChart chart;
        #endregion

        #region Constructors
        /// <param name="csvFile">The V/I CSV file.</param>
        /// <param name="toolIndex">Index of the tool in the active string.</param>
        public ChartForm(string csvFile, int toolIndex)
        {
            this.csvFile = csvFile;
            this.toolIndex = toolIndex;
            InitializeComponent();
        }
        #endregion

        #region Form
        private void ChartForm_Load(object sender, EventArgs e)
        {
            BackColor = AppContext.FormBackColor;
            Text = Path.GetFileNameWithoutExtension(csvFile) + " - " + FileManager.Version;
            // Same caption as JobHistoryForm.LoadPlot; the header node gives index -1, which has
            // no tool and so no detonation delay.
            string dateTimeLabel = File.GetLastWriteTime(csvFile).ToString(TextFormatter.TextFormat) + ", " + JobHistoryForm.BuildToolDescription(toolIndex);
            chart.LoadCsvPlot(csvFile, dateTimeLabel, toolIndex >= 0 ? JobHistoryForm.GetDetonationDelay(toolIndex) : 0);
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            chart = new TimeAxisVIPlotChart();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            //
            // chart
            //
            chart.Dock = DockStyle.Fill;
            chart.Name = "chart";
            chart.TabIndex = 0;
            //
            // ChartForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(662, 468);
            Controls.Add(chart);
            MinimizeBox = false;
            Name = "FormChart";
            StartPosition = FormStartPosition.CenterParent;
            Text = "V/I Graph";
            ThemeName = "Office2010Blue";
            Load += ChartForm_Load;
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
