// Stand-in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which
// Mono only stubs. Only the members that GunControl calls; the drawing is handed on to ZedGraph:
// the chart paints its first chart area, which is a GraphPane whose X, Y and Y2 axes are the area's
// axes; a series is a line over a PointPairList. A point added with a string X is plotted by its
// index, and the string labels the X axis there.

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisEnabled { Auto, True, False }

    public enum AxisType { Primary, Secondary }

    public enum ChartValueType { Auto, DateTime }

    public enum DateTimeIntervalType { Auto, Number }

    public enum SeriesChartType { Line, FastLine }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw, true);
        }

        public ChartAreaCollection ChartAreas { get; }

        public SeriesCollection Series { get; }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0)
            {
                return;
            }
            var pane = ChartAreas[0].Pane;
            pane.Rect = ClientRectangle;
            pane.Fill = new ZedGraph.Fill(BackColor);
            var p = ChartAreas[0].InnerPlotPosition;
            pane.Chart.IsRectAuto = p.Auto;
            if (!p.Auto)
            {
                pane.Chart.Rect = new RectangleF(Width * p.X / 100, Height * p.Y / 100,
                                                 Width * p.Width / 100, Height * p.Height / 100);
            }
            pane.AxisChange(e.Graphics);
            pane.Draw(e.Graphics);
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart chart;

        internal ChartAreaCollection(Chart chart) { this.chart = chart; }

        protected override void InsertItem(int index, ChartArea item)
        {
            base.InsertItem(index, item);
            item.Chart = chart;
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart chart;

        internal SeriesCollection(Chart chart) { this.chart = chart; }

        public Series this[string name]
        {
            get
            {
                foreach (var s in this)
                    if (s.Name == name) return s;
                throw new ArgumentException("Series '" + name + "' not found.");
            }
        }

        protected override void InsertItem(int index, Series item)
        {
            base.InsertItem(index, item);
            item.Chart = chart;
            ChartArea area = chart.ChartAreas[0];
            foreach (var a in chart.ChartAreas)
                if (a.Name == item.ChartArea) area = a;
            // ZedGraph draws its first curve last; a series added later lies on top.
            area.Pane.CurveList.Insert(0, item.Line);
        }
    }

    public class ChartArea
    {
        internal readonly ZedGraph.GraphPane Pane = new ZedGraph.GraphPane();
        internal Chart Chart;

        public ChartArea()
        {
            Pane.Title.IsVisible = Pane.Legend.IsVisible = false;
            Pane.Border.IsVisible = Pane.Chart.Border.IsVisible = false;
            Pane.IsFontsScaled = false;
            AxisX = new Axis(this, Pane.XAxis);
            AxisX2 = new Axis(this, Pane.X2Axis);
            AxisY = new Axis(this, Pane.YAxis);
            AxisY2 = new Axis(this, Pane.Y2Axis);
            Pane.XAxis.Type = ZedGraph.AxisType.Ordinal;
            Pane.XAxis.ScaleFormatEvent += XLabel;
        }

        public string Name { get; set; }

        public Axis AxisX { get; }

        public Axis AxisX2 { get; }

        public Axis AxisY { get; }

        public Axis AxisY2 { get; }

        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();

        public Color BackColor
        {
            get { return Pane.Chart.Fill.Color; }
            set { Pane.Chart.Fill = new ZedGraph.Fill(value); }
        }

        // An ordinal X position n shows the string X value of the n-th point.
        private string XLabel(ZedGraph.GraphPane pane, ZedGraph.Axis axis, double value, int index)
        {
            var n = (int)Math.Round(value) - 1;
            var points = pane.CurveList.Count > 0 ? pane.CurveList[0].Points : null;
            return points != null && n >= 0 && n < points.Count ? points[n].Tag as string : "";
        }
    }

    public class Axis
    {
        private readonly ChartArea area;
        private readonly ZedGraph.Axis axis;
        private double intervalOffset;
        private Font titleFont;

        internal Axis(ChartArea area, ZedGraph.Axis axis)
        {
            this.area = area;
            this.axis = axis;
            // Defaults of the chart control: solid major grid, outer major tick marks, 8 pt labels.
            axis.MajorTic.IsAllTics = axis.MinorTic.IsAllTics = false;
            axis.MajorTic.IsOutside = true;
            axis.MajorGrid.IsVisible = true;
            axis.MajorGrid.IsZeroLine = false;
            axis.MajorGrid.DashOff = 0;
            axis.Title.Gap = 0;
            axis.Title.FontSpec.Border.IsVisible = axis.Scale.FontSpec.Border.IsVisible = false;
            axis.Scale.FontSpec.Size = 8 * 96 / 72f;
            axis.Scale.Format = "G";
            MajorGrid = new Grid(axis.MajorGrid);
            MinorGrid = new Grid(axis.MinorGrid);
            MajorTickMark = new TickMark(axis.MajorTic);
            MinorTickMark = new TickMark(axis.MinorTic);
            LabelStyle = new LabelStyle(axis.Scale.FontSpec);
        }

        public Grid MajorGrid { get; }

        public Grid MinorGrid { get; }

        public TickMark MajorTickMark { get; }

        public TickMark MinorTickMark { get; }

        public LabelStyle LabelStyle { get; }

        public DateTimeIntervalType IntervalType { get; set; }

        public AxisEnabled Enabled
        {
            get { return axis.IsVisible ? AxisEnabled.True : AxisEnabled.False; }
            set { axis.IsVisible = value != AxisEnabled.False; }
        }

        public Color LineColor { get { return axis.Color; } set { axis.Color = value; } }

        public double Minimum
        {
            get { return axis.Scale.Min; }
            set { axis.Scale.Min = value; SetBaseTic(); }
        }

        public double Maximum
        {
            get { return axis.Scale.Max; }
            set { axis.Scale.Max = value; Changed(); }
        }

        public double Interval
        {
            get { return axis.Scale.MajorStep; }
            set { axis.Scale.MajorStep = value; Changed(); }
        }

        // The first grid line and label are IntervalOffset above the minimum.
        public double IntervalOffset
        {
            get { return intervalOffset; }
            set { intervalOffset = value; SetBaseTic(); }
        }

        public string Title { get { return axis.Title.Text; } set { axis.Title.Text = value; } }

        public Font TitleFont
        {
            get { return titleFont; }
            set
            {
                titleFont = value;
                var f = axis.Title.FontSpec;
                f.Family = value.FontFamily.Name;
                f.Size = value.SizeInPoints * 96 / 72;
                f.IsBold = value.Bold;
                f.IsItalic = value.Italic;
            }
        }

        public Color TitleForeColor
        {
            get { return axis.Title.FontSpec.FontColor; }
            set { axis.Title.FontSpec.FontColor = value; }
        }

        private void SetBaseTic()
        {
            axis.Scale.BaseTic = axis.Scale.Min + intervalOffset;
            Changed();
        }

        private void Changed()
        {
            area.Chart?.Invalidate();
        }
    }

    public class Grid
    {
        private readonly ZedGraph.MinorGrid grid;

        internal Grid(ZedGraph.MinorGrid grid) { this.grid = grid; }

        public Color LineColor { get { return grid.Color; } set { grid.Color = value; } }
    }

    public class TickMark
    {
        private readonly ZedGraph.MinorTic tic;

        internal TickMark(ZedGraph.MinorTic tic) { this.tic = tic; }

        public Color LineColor { get { return tic.Color; } set { tic.Color = value; } }
    }

    public class LabelStyle
    {
        private readonly ZedGraph.FontSpec font;

        internal LabelStyle(ZedGraph.FontSpec font) { this.font = font; }

        public Color ForeColor { get { return font.FontColor; } set { font.FontColor = value; } }
    }

    public class ElementPosition
    {
        public bool Auto { get; set; } = true;

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }
    }

    public class Series
    {
        internal readonly ZedGraph.LineItem Line;
        internal Chart Chart;

        public Series()
        {
            Line = new ZedGraph.LineItem("", new ZedGraph.PointPairList(), Color.Empty,
                                         ZedGraph.SymbolType.None);
            Points = new DataPointCollection(this);
        }

        public string Name { get { return Line.Label.Text; } set { Line.Label.Text = value; } }

        public string ChartArea { get; set; }

        public SeriesChartType ChartType { get; set; }

        public ChartValueType XValueType { get; set; }

        public Color LabelForeColor { get; set; }

        public Color Color { get { return Line.Color; } set { Line.Color = value; } }

        public AxisType YAxisType
        {
            get { return Line.IsY2Axis ? AxisType.Secondary : AxisType.Primary; }
            set { Line.IsY2Axis = value == AxisType.Secondary; }
        }

        public DataPointCollection Points { get; }
    }

    public class DataPointCollection
    {
        private readonly Series series;
        private readonly ZedGraph.PointPairList points;

        internal DataPointCollection(Series series)
        {
            this.series = series;
            this.points = (ZedGraph.PointPairList)series.Line.Points;
        }

        public int Count { get { return points.Count; } }

        // A string X value becomes the point's axis label; the point is plotted by its index.
        public int AddXY(object xValue, params object[] yValue)
        {
            var label = xValue as string;
            var x = label != null ? 0 : Convert.ToDouble(xValue);
            points.Add(new ZedGraph.PointPair(x, Convert.ToDouble(yValue[0])) { Tag = label });
            Changed();
            return points.Count - 1;
        }

        public void RemoveAt(int index)
        {
            points.RemoveAt(index);
            Changed();
        }

        public void Clear()
        {
            points.Clear();
            Changed();
        }

        private void Changed()
        {
            series.Chart?.Invalidate();
        }
    }
}
