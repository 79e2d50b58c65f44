namespace GunControl
{
    /// <summary>
    /// A saved V/I plot of one tool, on a time axis as long as the tool's detonation delay.
    /// </summary>
    public class TimeAxisVIPlotChart : PlotViewer
    {
        /// <summary>
        /// Shows the file with the label as title; a detonation delay of 0 fits the time axis to
        /// the data.
        /// </summary>
        public void LoadCsvPlot(string fileName, string label, int detonationDelaySec)
        {
            LoadCsv(fileName, label, detonationDelaySec);
        }
    }
}
