// Stand-in for System.Windows.Forms.DataVisualization.Charting (the chart library of .NET Framework),
// whose Mono version throws NotImplementedException. Only the members the program and its designer use:
// a Chart with chart areas, series and legends that draws its first chart area (grid, axes with their
// min/max values, each enabled series as a line, a small legend), and RecalculateAxesScale, which
// takes the Y range from the points of the enabled series when AxisY.Maximum/Minimum are NaN.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Only five chart types; the .NET Framework enum has many more, such as Column, Bar and Area.
    /// </summary>
    public enum SeriesChartType { Point, Line, Spline, StepLine, FastLine }

    public abstract class ChartNamedElement
    {
        internal Chart chart;
        public string Name { get; set; }
    }

    public class ChartNamedElementCollection<T> where T : ChartNamedElement
    {
        internal readonly List<T> items = new List<T>();
        private readonly Chart chart;

        internal ChartNamedElementCollection(Chart chart) { this.chart = chart; }

        /// <summary>
        /// Names are not checked, so a duplicate is added and the name indexer returns the first
        /// match. The .NET Framework chart throws ArgumentException when a name is already in use.
        /// </summary>
        public void Add(T item)
        {
            item.chart = chart;
            items.Add(item);
            chart.Invalidate();
        }

        public T this[string name]
        {
            get
            {
                foreach (T item in items)
                    if (item.Name == name)
                        return item;
                throw new KeyNotFoundException("No element named '" + name + "'.");
            }
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { internal ChartAreaCollection(Chart c) : base(c) { } }
    public class SeriesCollection : ChartNamedElementCollection<Series> { internal SeriesCollection(Chart c) : base(c) { } }
    public class LegendCollection : ChartNamedElementCollection<Legend> { internal LegendCollection(Chart c) : base(c) { } }

    public class Grid
    {
        internal ChartArea area;
        private double interval = double.NaN;
        public double Interval { get { return interval; } set { interval = value; ChartArea.Changed(area); } }
    }

    public class Axis
    {
        internal ChartArea area;
        private double minimum = double.NaN, maximum = double.NaN;
        private string title = "";
        internal Axis(ChartArea area) { this.area = area; MajorGrid = new Grid { area = area }; }
        public double Minimum { get { return minimum; } set { minimum = value; ChartArea.Changed(area); } }
        public double Maximum { get { return maximum; } set { maximum = value; ChartArea.Changed(area); } }
        public string Title { get { return title; } set { title = value ?? ""; ChartArea.Changed(area); } }
        public Grid MajorGrid { get; private set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea() : this("") { }
        public ChartArea(string name) { Name = name; AxisX = new Axis(this); AxisY = new Axis(this); }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }

        internal static void Changed(ChartArea area)
        {
            if (area != null && area.chart != null)
                area.chart.Invalidate();
        }

        public void RecalculateAxesScale()
        {
            double min = double.PositiveInfinity, max = double.NegativeInfinity;
            if (chart != null)
                chart.YRange(this, ref min, ref max);
            if (double.IsNaN(AxisY.Maximum))
                AxisY.Maximum = max >= min ? max : 0;
            if (double.IsNaN(AxisY.Minimum))
                AxisY.Minimum = max >= min ? Math.Min(0, min) : 0;
        }
    }

    public class Legend : ChartNamedElement
    {
        public Legend() : this("") { }
        public Legend(string name) { Name = name; }
    }

    public class DataPointCollection
    {
        internal Series series;
        internal readonly List<KeyValuePair<double, double>> pts = new List<KeyValuePair<double, double>>();

        public int Count { get { return pts.Count; } }

        /// <summary>
        /// Only yValues[0] is read, giving one Y per point, while the .NET Framework chart binds
        /// each further Y sequence as further Y values of the points.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            pts.Clear();
            if (xValue != null && yValues != null && yValues.Length > 0 && yValues[0] != null)
            {
                IEnumerator x = xValue.GetEnumerator(), y = yValues[0].GetEnumerator();
                while (x.MoveNext() && y.MoveNext())
                    pts.Add(new KeyValuePair<double, double>(Convert.ToDouble(x.Current), Convert.ToDouble(y.Current)));
            }
            if (series.chart != null)
                series.chart.Invalidate();
        }
    }

    public class Series : ChartNamedElement
    {
        private bool enabled = true;
        public Series() : this("") { }
        public Series(string name)
        {
            Name = name;
            // Defaults to Line, while the .NET Framework Series defaults to Column, which this
            // enum lacks.
            ChartType = SeriesChartType.Line;
            BorderWidth = 1;
            Points = new DataPointCollection { series = this };
        }
        public bool Enabled { get { return enabled; } set { enabled = value; if (chart != null) chart.Invalidate(); } }
        public SeriesChartType ChartType { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public Color Color { get; set; }
        public int BorderWidth { get; set; }
        public DataPointCollection Points { get; private set; }
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] palette = {
            Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Crimson, Color.MediumPurple,
            Color.SaddleBrown, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan };

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            Legends = new LegendCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        public LegendCollection Legends { get; private set; }
        public void BeginInit() { }
        public void EndInit() { }

        // The enabled series drawn in an area: those naming it, or naming none.
        private IEnumerable<Series> Shown(ChartArea area)
        {
            foreach (Series s in Series.items)
                if (s.Enabled && (string.IsNullOrEmpty(s.ChartArea) || s.ChartArea == area.Name))
                    yield return s;
        }

        private static bool Finite(double v) { return !double.IsNaN(v) && !double.IsInfinity(v); }

        internal void YRange(ChartArea area, ref double min, ref double max)
        {
            foreach (Series s in Shown(area))
                foreach (var p in s.Points.pts)
                    if (Finite(p.Value)) { min = Math.Min(min, p.Value); max = Math.Max(max, p.Value); }
        }

        private Color ColorOf(Series s)
        {
            return s.Color.IsEmpty ? palette[Series.items.IndexOf(s) % palette.Length] : s.Color;
        }

        // Whole numbers (counts, times in ms) in full, others to 6 significant digits.
        private static string Num(double v) { return v == Math.Floor(v) && Math.Abs(v) < 1e15 ? v.ToString("0") : v.ToString("G6"); }

        // Grid line positions from min to max: every interval when set (and not too dense), else 5 divisions.
        private static List<double> Ticks(double min, double max, double interval)
        {
            var t = new List<double>();
            if (Finite(interval) && interval > 0 && (max - min) / interval <= 200)
                for (double v = min; v <= max + interval * 1e-9; v += interval) t.Add(v);
            else
                for (int i = 0; i <= 5; i++) t.Add(min + (max - min) * i / 5);
            return t;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            if (ChartAreas.items.Count == 0)
                return;
            // Only the first chart area is drawn, while the .NET Framework chart lays out and
            // draws every area.
            ChartArea area = ChartAreas.items[0];
            var shown = new List<Series>(Shown(area));

            // Ranges: fixed axis values when set, else taken from the points.
            double xMin = double.PositiveInfinity, xMax = double.NegativeInfinity;
            double yMin = double.PositiveInfinity, yMax = double.NegativeInfinity;
            foreach (Series s in shown)
                foreach (var p in s.Points.pts)
                    if (Finite(p.Key)) { xMin = Math.Min(xMin, p.Key); xMax = Math.Max(xMax, p.Key); }
            YRange(area, ref yMin, ref yMax);
            if (yMin > yMax) { yMin = 0; yMax = 1; }
            if (xMin > xMax) { xMin = 0; xMax = 1; }
            if (Finite(area.AxisX.Minimum)) xMin = area.AxisX.Minimum;
            if (Finite(area.AxisX.Maximum)) xMax = area.AxisX.Maximum;
            if (Finite(area.AxisY.Minimum)) yMin = area.AxisY.Minimum;
            else yMin = Math.Min(0, yMin);
            if (Finite(area.AxisY.Maximum)) yMax = area.AxisY.Maximum;
            if (xMax <= xMin) xMax = xMin + 1;
            if (yMax <= yMin) yMax = yMin + 1;

            Font font = Font;
            float lineH = font.GetHeight(g);
            float legendW = 0;
            foreach (Series s in shown)
                legendW = Math.Max(legendW, g.MeasureString(s.Name, font).Width + 24);
            float left = Math.Max(g.MeasureString(Num(yMin), font).Width, g.MeasureString(Num(yMax), font).Width) + 8;
            if (area.AxisY.Title.Length > 0) left += lineH + 2;
            float bottom = lineH + 6 + (area.AxisX.Title.Length > 0 ? lineH + 2 : 0);
            var plot = new RectangleF(left, lineH / 2 + 4, Width - left - legendW - 12, Height - bottom - lineH / 2 - 4);
            if (plot.Width < 10 || plot.Height < 10)
                return;

            Func<double, float> X = v => (float)Math.Max(-1e5, Math.Min(1e5, plot.Left + (v - xMin) / (xMax - xMin) * plot.Width));
            Func<double, float> Y = v => (float)Math.Max(-1e5, Math.Min(1e5, plot.Bottom - (v - yMin) / (yMax - yMin) * plot.Height));

            using (var gridPen = new Pen(Color.Gainsboro))
            {
                foreach (double v in Ticks(xMin, xMax, area.AxisX.MajorGrid.Interval))
                    g.DrawLine(gridPen, X(v), plot.Top, X(v), plot.Bottom);
                foreach (double v in Ticks(yMin, yMax, area.AxisY.MajorGrid.Interval))
                    g.DrawLine(gridPen, plot.Left, Y(v), plot.Right, Y(v));
            }
            g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

            var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            var center = new StringFormat { Alignment = StringAlignment.Center };
            g.DrawString(Num(yMax), font, Brushes.Black, plot.Left - 3, plot.Top, right);
            g.DrawString(Num(yMin), font, Brushes.Black, plot.Left - 3, plot.Bottom, right);
            g.DrawString(Num(xMin), font, Brushes.Black, plot.Left, plot.Bottom + 3);
            g.DrawString(Num(xMax), font, Brushes.Black, plot.Right, plot.Bottom + 3, new StringFormat { Alignment = StringAlignment.Far });
            if (area.AxisX.Title.Length > 0)
                g.DrawString(area.AxisX.Title, font, Brushes.Black, plot.Left + plot.Width / 2, plot.Bottom + lineH + 5, center);
            if (area.AxisY.Title.Length > 0)
            {
                GraphicsState st = g.Save();
                g.TranslateTransform(2, plot.Top + plot.Height / 2);
                g.RotateTransform(-90);
                g.DrawString(area.AxisY.Title, font, Brushes.Black, 0, 0, center);
                g.Restore(st);
            }

            // Each series as a polyline; NaN or infinite values break the line.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.SetClip(plot);
            // ChartType is never read, so every series becomes straight line segments. The .NET
            // Framework chart draws Point as markers, Spline as curves and StepLine as steps.
            foreach (Series s in shown)
                using (var pen = new Pen(ColorOf(s), Math.Max(1, s.BorderWidth)))
                {
                    var run = new List<PointF>();
                    foreach (var p in s.Points.pts)
                    {
                        if (Finite(p.Key) && Finite(p.Value))
                            run.Add(new PointF(X(p.Key), Y(p.Value)));
                        else
                            Flush(g, pen, run);
                    }
                    Flush(g, pen, run);
                }
            g.ResetClip();

            // Legend: enabled series names with their colors, right of the plot.
            float ly = plot.Top;
            // This legend is drawn whenever series are shown, whether or not Legends holds a
            // Legend and whatever Series.Legend names. The .NET Framework chart lists series only
            // in Legend objects that exist.
            foreach (Series s in shown)
            {
                using (var b = new SolidBrush(ColorOf(s)))
                    g.FillRectangle(b, plot.Right + 8, ly + lineH / 2 - 2, 14, 4);
                g.DrawString(s.Name, font, Brushes.Black, plot.Right + 26, ly);
                ly += lineH + 2;
            }
        }

        private static void Flush(Graphics g, Pen pen, List<PointF> run)
        {
            if (run.Count > 1)
                g.DrawLines(pen, run.ToArray());
            run.Clear();
        }
    }
}
