// Stand-in for Telerik UI for WPF's charts (the product is not served): only the members this
// project calls, written from its callers. The charts hold their series and data points; drawing
// them is not rebuilt.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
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
        public ObservableCollection<BarSeries> Series { get; } = new ObservableCollection<BarSeries>();
    }

    [ContentProperty("Series")]
    public class RadPieChart : Control
    {
        public ObservableCollection<PieSeries> Series { get; } = new ObservableCollection<PieSeries>();
    }
}
