// Stand-in for Telerik UI for WPF's charts (the product is not served): only the members this
// project calls, written from its callers. A chart draws its data points plainly and draws again
// when its series or their data points change: a cartesian chart as bars, one slot per category
// with one bar per series side by side; a pie chart as one wedge per point of its first series.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Charting
{
    public enum ChartSeriesCombineMode
    {
        Cluster,
    }

    public class CategoricalDataPoint
    {
        public object Category { get; set; }
        public double? Value { get; set; }
    }

    public class PieDataPoint
    {
        public string Label { get; set; }
        public double? Value { get; set; }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    public class BarSeries
    {
        public ChartSeriesCombineMode CombineMode { get; set; }
        public ObservableCollection<CategoricalDataPoint> DataPoints { get; } = new ObservableCollection<CategoricalDataPoint>();
    }

    public class PieSeries
    {
        public ObservableCollection<PieDataPoint> DataPoints { get; } = new ObservableCollection<PieDataPoint>();
    }
}

namespace Telerik.Windows.Controls
{
    [ContentProperty("Series")]
    public class RadCartesianChart : Control
    {
        private const double LabelHeight = 18;

        public RadCartesianChart()
        {
            Height = 200;
            ChartDrawing.RedrawOnChange(this, Series, series => series.DataPoints);
        }

        public ObservableCollection<BarSeries> Series { get; } = new ObservableCollection<BarSeries>();

        /// <summary>
        /// Each category gets a slot along the bottom, labelled with it; each series one bar in
        /// every slot, in proportion to the largest value of the chart, with its value above it.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            var points = Series.SelectMany(series => series.DataPoints).ToList();
            var categories = points.Select(point => point.Category).Distinct().ToList();
            if (categories.Count == 0 || ActualWidth <= 0)
                return;
            var largest = points.Max(point => point.Value ?? 0);
            var baseline = ActualHeight - LabelHeight;
            var plotHeight = Math.Max(baseline - LabelHeight, 0);
            var slotWidth = ActualWidth / categories.Count;
            var barWidth = slotWidth * 0.8 / Series.Count;
            drawingContext.DrawLine(new Pen(Foreground, 1), new Point(0, baseline), new Point(ActualWidth, baseline));
            for (var slot = 0; slot < categories.Count; slot++)
            {
                ChartDrawing.DrawText(this, drawingContext, Convert.ToString(categories[slot]), new Point((slot + 0.5) * slotWidth, baseline + LabelHeight / 2));
                for (var index = 0; index < Series.Count; index++)
                {
                    var value = Series[index].DataPoints.FirstOrDefault(point => Equals(point.Category, categories[slot]))?.Value ?? 0;
                    var height = largest > 0 ? Math.Max(value, 0) / largest * plotHeight : 0;
                    var left = slot * slotWidth + slotWidth * 0.1 + index * barWidth;
                    drawingContext.DrawRectangle(ChartDrawing.Fill(index), null, new Rect(left, baseline - height, barWidth, height));
                    ChartDrawing.DrawText(this, drawingContext, ChartDrawing.Format(value), new Point(left + barWidth / 2, baseline - height - LabelHeight / 2));
                }
            }
        }
    }

    [ContentProperty("Series")]
    public class RadPieChart : Control
    {
        public RadPieChart()
        {
            Height = 200;
            ChartDrawing.RedrawOnChange(this, Series, series => series.DataPoints);
        }

        public ObservableCollection<PieSeries> Series { get; } = new ObservableCollection<PieSeries>();

        /// <summary>
        /// Each point of the first series is a wedge in proportion to its value, marked with its
        /// label and value; when all values are 0 nothing is drawn.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            var points = Series.FirstOrDefault()?.DataPoints ?? new ObservableCollection<PieDataPoint>();
            var total = points.Sum(point => Math.Max(point.Value ?? 0, 0));
            if (total <= 0)
                return;
            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            var radius = Math.Max(Math.Min(ActualWidth, ActualHeight) / 2 - 4, 0);
            var angle = 0.0;
            for (var index = 0; index < points.Count; index++)
            {
                var sweep = Math.Max(points[index].Value ?? 0, 0) / total * 2 * Math.PI;
                if (sweep <= 0)
                    continue;
                Geometry wedge = new EllipseGeometry(center, radius, radius);
                if (sweep < 2 * Math.PI)
                {
                    var figure = new PathFigure { StartPoint = center, IsClosed = true };
                    figure.Segments.Add(new LineSegment(PointAt(center, radius, angle), true));
                    figure.Segments.Add(new ArcSegment(PointAt(center, radius, angle + sweep), new Size(radius, radius), 0, sweep > Math.PI, SweepDirection.Clockwise, true));
                    wedge = new PathGeometry(new[] { figure });
                }
                drawingContext.DrawGeometry(ChartDrawing.Fill(index), new Pen(Background ?? Brushes.White, 1), wedge);
                var text = points[index].Label + ": " + ChartDrawing.Format(points[index].Value ?? 0);
                ChartDrawing.DrawText(this, drawingContext, text, PointAt(center, radius * 0.6, angle + sweep / 2));
                angle += sweep;
            }
        }

        // Angles are measured clockwise from twelve o'clock.
        private static Point PointAt(Point center, double radius, double angle) =>
            new Point(center.X + radius * Math.Sin(angle), center.Y - radius * Math.Cos(angle));
    }

    /// <summary>What both charts share: redrawing on change, the fills and the labels.</summary>
    internal static class ChartDrawing
    {
        private static readonly Brush[] Fills = { Brushes.SteelBlue, Brushes.Orange, Brushes.MediumSeaGreen, Brushes.IndianRed, Brushes.MediumPurple };

        internal static Brush Fill(int index) => Fills[index % Fills.Length];

        internal static string Format(double value) => value.ToString("0.##", CultureInfo.CurrentCulture);

        internal static void RedrawOnChange<TSeries>(UIElement chart, ObservableCollection<TSeries> series, Func<TSeries, INotifyCollectionChanged> dataPoints)
        {
            series.CollectionChanged += (sender, e) =>
            {
                foreach (TSeries added in e.NewItems ?? new List<TSeries>())
                    dataPoints(added).CollectionChanged += (s, a) => chart.InvalidateVisual();
                chart.InvalidateVisual();
            };
        }

        /// <summary>Writes the text centred on the given point, in the chart's font.</summary>
        internal static void DrawText(Control chart, DrawingContext drawingContext, string text, Point center)
        {
            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(chart.FontFamily, chart.FontStyle, chart.FontWeight, chart.FontStretch),
                chart.FontSize, chart.Foreground, VisualTreeHelper.GetDpi(chart).PixelsPerDip);
            drawingContext.DrawText(formatted, new Point(center.X - formatted.Width / 2, center.Y - formatted.Height / 2));
        }
    }
}
