namespace TimeManager.Web.ViewModels
{
    /// <summary>
    /// Holds a chart's title, its x values as text, and its numeric y values.
    /// </summary>
    public class ChartViewModel
    {
        public string Title { get; set; }

        public string[] XValue { get; set; }

        public double[] YValues { get; set; }
    }
}
