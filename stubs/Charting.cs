// Stand-in for System.Web.UI.DataVisualization.Charting (System.Web.DataVisualization), which Mono lacks and
// no registry serves: only the chart types that ReportsController names.
namespace System.Web.UI.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Bar,
        Pie
    }
}
