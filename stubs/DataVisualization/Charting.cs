// Stand-in for the chart control of System.Windows.Forms.DataVisualization (namespace
// System.Windows.Forms.DataVisualization.Charting), whose Mono build throws
// NotImplementedException. It holds the members GraphsUI calls; ZedGraph draws the charts.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Column,
        Bar,
        Line,
    }

    public class ChartArea
    {
        internal Chart chart;

        public ChartArea()
        {
        }

        public ChartArea(string name) => Name = name;

        public string Name { get; set; }

        /// <summary>Draws the chart again, its axes fitted to the values now held.</summary>
        public void RecalculateAxesScale() => chart?.Invalidate();
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    /// <summary>One value: at a number along the X axis, or at a named place (AxisLabel).</summary>
    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public string AxisLabel { get; set; } = "";
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>Adds a point: a text X names its place, a number is its place.</summary>
        public int AddXY(object xValue, params object[] yValues)
        {
            DataPoint point = new DataPoint { YValues = yValues.Select(Convert.ToDouble).ToArray() };
            if (xValue is string)
            {
                point.AxisLabel = (string)xValue;
                point.XValue = Count + 1;
            }
            else
            {
                point.XValue = Convert.ToDouble(xValue);
            }
            Add(point);
            return Count - 1;
        }
    }

    public class Series
    {
        public Series()
        {
        }

        public Series(string name) => Name = name;

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            Series series = new Series(name);
            Add(series);
            return series;
        }

        public bool IsUniqueName(string name) => this.All(series => series.Name != name);
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart chart;

        internal ChartAreaCollection(Chart owner) => chart = owner;

        protected override void InsertItem(int index, ChartArea item)
        {
            item.chart = chart;
            base.InsertItem(index, item);
        }
    }

    public class LegendCollection : Collection<Legend>
    {
    }

    /// <summary>
    /// Draws its series as columns, bars (across) or lines, each point at its place along the
    /// axis, named by its label or its X value, with a legend.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Colors = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.DarkOrange, Color.MediumPurple };

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            DoubleBuffered = true;
        }

        public ChartAreaCollection ChartAreas { get; }
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Every series is drawn into one ZedGraph pane, whatever the ChartArea and Legend
            // names it is given, and a Bar series turns all the series sideways; the real Chart
            // draws each series in the chart area it names and can show several areas at once. The
            // legend here shows all the series whenever any Legend exists, and each series' axis
            // labels replace those of the one before.
            GraphPane pane = new GraphPane(ClientRectangle, "", "", "");
            pane.Legend.IsVisible = Legends.Count > 0;
            bool across = Series.Any(series => series.ChartType == SeriesChartType.Bar);
            Axis places = across ? (Axis)pane.YAxis : pane.XAxis;
            pane.BarSettings.Base = across ? BarBase.Y : BarBase.X;
            for (int i = 0; i < Series.Count; ++i)
            {
                Series series = Series[i];
                double[] values = series.Points.Select(point => point.YValues[0]).ToArray();
                Color color = Colors[i % Colors.Length];
                places.Type = AxisType.Text;
                places.Scale.TextLabels = series.Points.Select(point => point.AxisLabel.Length > 0 ? point.AxisLabel : point.XValue.ToString()).ToArray();
                if (series.ChartType == SeriesChartType.Line)
                    pane.AddCurve(series.Name, null, values, color, SymbolType.Circle);
                else
                    (across ? pane.AddBar(series.Name, values, null, color) : pane.AddBar(series.Name, null, values, color)).Bar.Fill = new Fill(color);
            }
            pane.AxisChange(e.Graphics);
            pane.Draw(e.Graphics);
        }
    }
}
