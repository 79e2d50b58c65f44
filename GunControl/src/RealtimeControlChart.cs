using System.Drawing;
using Talvevex.CFSoftware;
using ZedGraph;

namespace GunControl
{
    /// <summary>
    /// The live V/I plot of a shot: the capture adds points while the chart is refreshed.
    /// </summary>
    public class RealtimeControlChart : PlotViewer
    {
        /// <summary>
        /// Starts an empty plot with the given title and a time axis of the given length.
        /// </summary>
        public void RenderPlot(string title, int seconds)
        {
            ClearPoints(title, seconds);
            AxisChange();
            Invalidate();
        }

        /// <summary>
        /// Draws a labelled line across the plot at the given voltage; the text goes under the
        /// line when isTextBelow is set, over it otherwise.
        /// </summary>
        public void DrawLabelAt(int volts, string text, bool isTextBelow)
        {
            LineObj line = new LineObj(Color.DarkOrange, 0, volts, 1, volts);
            line.Location.CoordinateFrame = CoordType.XChartFractionYScale;
            line.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            line.IsClippedToChartRect = true;
            GraphPane.GraphObjList.Add(line);

            TextObj label = new TextObj(text, 0.01, volts, CoordType.XChartFractionYScale, AlignH.Left, isTextBelow ? AlignV.Top : AlignV.Bottom);
            label.FontSpec.FontColor = Color.DarkOrange;
            label.FontSpec.Border.IsVisible = false;
            label.FontSpec.Fill.IsVisible = false;
            label.IsClippedToChartRect = true;
            GraphPane.GraphObjList.Add(label);
            Invalidate();
        }

        /// <summary>
        /// Shows the points captured so far.
        /// </summary>
        public void SetPoints(VIPointCollection points)
        {
            AddPoints(points);
        }
    }
}
