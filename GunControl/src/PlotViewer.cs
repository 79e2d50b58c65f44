using System;
using System.Drawing;
using Talvevex.CFSoftware;
using ZedGraph;

namespace GunControl
{
    /// <summary>
    /// Base class of the V/I plots: volts on the left axis and current on the right axis over
    /// time, filled from a VIPointCollection or from a saved V/I CSV file.
    /// </summary>
    public class PlotViewer : ZedGraphControl
    {
        #region Fields
        private string fileName = "";
        private LineItem voltageCurve;
        private LineItem currentCurve;
        #endregion

        #region Constructors
        public PlotViewer()
        {
            GraphPane.Title.Text = "";
            GraphPane.Title.FontSpec.Size = 12;
            GraphPane.XAxis.Title.Text = "Time (sec)";
            GraphPane.YAxis.Title.Text = "Volts (V)";
            GraphPane.Y2Axis.Title.Text = "Current (mA)";
            GraphPane.Y2Axis.IsVisible = true;
            voltageCurve = GraphPane.AddCurve("Volts", new PointPairList(), Color.Blue, SymbolType.None);
            currentCurve = GraphPane.AddCurve("Current", new PointPairList(), Color.Red, SymbolType.None);
            currentCurve.IsY2Axis = true;
            DoubleClick += OnDoubleClick;
        }
        #endregion

        #region Properties and events
        /// <summary>
        /// Occurs when the plot is double-clicked.
        /// </summary>
        public event EventHandler PlotDoubleClick;

        /// <summary>
        /// The CSV file shown, or empty when the points did not come from a file.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Shows the points of the file under the given title; the time axis runs to
        /// timeAxisSec, or fits the data when that is 0. Returns false when the file cannot be read.
        /// </summary>
        protected bool LoadCsv(string file, string title, int timeAxisSec)
        {
            fileName = file;
            VIPointCollection points = new VIPointCollection();
            bool isRead = points.Open(file) >= 0;
            ClearPoints(title, timeAxisSec);
            AddPoints(points);
            Visible = true;
            return isRead;
        }

        protected void ClearPoints(string title, int timeAxisSec)
        {
            GraphPane.Title.Text = title;
            GraphPane.XAxis.Scale.Min = 0;
            GraphPane.XAxis.Scale.Max = timeAxisSec;
            GraphPane.XAxis.Scale.MaxAuto = timeAxisSec <= 0;
            voltageCurve.Clear();
            currentCurve.Clear();
        }

        /// <summary>
        /// Adds the points not shown yet; the collection may still be growing on another thread,
        /// so only the points present when the call starts are read.
        /// </summary>
        protected void AddPoints(VIPointCollection points)
        {
            int count = points.Count;
            for (int index = voltageCurve.Points.Count; index < count; index++)
            {
                VIPoint point = points[index];
                voltageCurve.AddPoint(point.Time, point.Voltage);
                currentCurve.AddPoint(point.Time, point.Current);
            }
            AxisChange();
            Invalidate();
        }
        #endregion

        #region Event handlers
        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (PlotDoubleClick != null)
            {
                PlotDoubleClick(this, e);
            }
        }
        #endregion
    }
}
