// Stand-in for System.Web.Helpers.Chart (not in Mono, not served): writes the values as an SVG pie or bar chart.
namespace System.Web.Helpers
{
    using System.Collections;
    using System.Linq;
    using System.Text;

    public class Chart
    {
        private readonly StringBuilder svg = new StringBuilder();
        private readonly int width;
        private readonly int height;

        public Chart(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Chart AddTitle(string text)
        {
            return Add($"<text x='10' y='20'>{HttpUtility.HtmlEncode(text)}</text>");
        }

        public Chart AddSeries(string chartType, IEnumerable xValue, IEnumerable yValues)
        {
            var labels = xValue.Cast<object>().ToArray();
            var values = yValues.Cast<object>().Select(Convert.ToDouble).ToArray();
            double total = values.Sum(), max = values.Concat(new[] { 1e-9 }).Max(), r = height / 2 - 30, done = 0;
            for (var i = 0; i < values.Length; i++)
            {
                var color = $"hsl({i * 67 % 360},60%,50%)";
                Add($"<text x='{width - 190}' y='{i * 20 + 54}' fill='{color}'>{HttpUtility.HtmlEncode(labels[i])}: {values[i]:0.##}</text>");
                // Here any chart type other than "Pie" is drawn as horizontal bars, whereas the
                // library Chart renders each named type.
                if (chartType != "Pie")
                {
                    Add($"<rect x='10' y='{i * 20 + 40}' width='{values[i] / max * (width - 210)}' height='16' fill='{color}'/>");
                }
                else
                {
                    Add($"<circle cx='{r + 10}' cy='{r + 40}' r='{r / 2}' fill='none' stroke='{color}' stroke-width='{r}' stroke-dasharray='{values[i] / total * Math.PI * r} {Math.PI * r}' stroke-dashoffset='{-done * Math.PI * r}'/>");
                    done += values[i] / total;
                }
            }
            return this;
        }

        public void Write()
        {
            // This always sends SVG, whereas the library's Write sends a raster image, JPEG unless
            // another format is given.
            HttpContext.Current.Response.ContentType = "image/svg+xml";
            HttpContext.Current.Response.Write(
                $"<svg xmlns='http://www.w3.org/2000/svg' width='{width}' height='{height}'>{svg}</svg>");
        }

        private Chart Add(FormattableString element)
        {
            svg.Append(FormattableString.Invariant(element));
            return this;
        }
    }
}
