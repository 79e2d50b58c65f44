namespace GunControl
{
    /// <summary>
    /// A V/I plot recorded by the Shooting PS panel (VIPlots folder).
    /// </summary>
    public class ShootingPsVIPlotChart : PlotViewer
    {
        public void LoadCsvPlot(string fileName, string title)
        {
            LoadCsv(fileName, title, 0);
        }
    }
}
