/*
 * Computes total hours per user and per project from the task repository, and shows each total
 * either as a table or as a chart. Each total walks the user or project repository and, for each
 * entry, filters all tasks by its id and sums the durations, so the task collection is queried
 * once per entry. The chart actions turn the name/hours pairs into parallel label and value
 * arrays, pass the chart type through ViewBag and share the "Chart" view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI.DataVisualization.Charting;
using TimeManager.Web.Models;
using TimeManager.Web.ViewModels;

namespace TimeManager.Web.Controllers
{
    public class ReportsController : Controller
    {
        private readonly IUserRepository userRepository;
        private readonly ITaskRepository taskRepository;
        private readonly ICategoryRepository categoryRepository;
        private readonly IProjectRepository projectRepository;

        /// <summary>
        /// Used when no repositories are supplied: chains to the other constructor with newly
        /// created concrete repositories.
        /// </summary>
        public ReportsController() : this(new UserRepository(), new TaskRepository(), new CategoryRepository(),
            new ProjectRepository())
        {
        }

        /// <summary>
        /// Keeps the given repositories as they are, which lets other repository implementations be
        /// passed in.
        /// </summary>
        public ReportsController(IUserRepository userRepository, ITaskRepository taskRepository,
            ICategoryRepository categoryRepository, IProjectRepository projectRepository)
        {
            this.userRepository = userRepository;
            this.taskRepository = taskRepository;
            this.categoryRepository = categoryRepository;
            this.projectRepository = projectRepository;
        }

        //
        // GET: /Reports/
        public ViewResult Index()
        {
            return View();
        }

        //
        // GET: /Reports/UserTotals
        public ViewResult UserTotals()
        {
            var totals = new List<UserTotalsViewModel>();
            // Every user gets a row, even one with no tasks, whose TotalHours stays at the value
            // the new view model starts with.
            foreach (var user in userRepository.All)
            {
                var u = new UserTotalsViewModel();
                u.Name = user.Name;
                u.UserId = user.UserId;
                foreach (var task in
                    taskRepository.All.Where(t => t.UserId == user.UserId))
                {
                    // TimeSpan.TotalHours is fractional, so tasks of 90 and 45 minutes add 1.5 and
                    // 0.75, giving 2.25 hours.
                    u.TotalHours += task.Duration.TotalHours;
                }
                totals.Add(u);
            }
            return View(totals);
        }

        /// <summary>
        /// Uses the same per-user sum as UserTotals, but collects name/hours pairs for a pie chart
        /// instead of view models.
        /// </summary>
        public ActionResult UserTotalsChart()
        {
            var chartModel = new ChartViewModel();
            var data = new List<KeyValuePair<string, double>>();
            foreach (var user in userRepository.All)
            {
                var userHours = 0d;
                foreach (var task in
                    taskRepository.All.Where(t => t.UserId == user.UserId))
                {
                    userHours += task.Duration.TotalHours;
                }
                // The user's name is the label, so two users with the same name give two slices
                // with the same label.
                data.Add(new KeyValuePair<string, double>(user.Name, userHours));
            }

            ViewBag.ChartType = SeriesChartType.Pie.ToString();
            chartModel.Title = "User Totals";
            // Labels and values come from the same list in the same order, so XValue[i] labels
            // YValues[i].
            chartModel.XValue = data.Select(p => p.Key).ToArray();
            chartModel.YValues = data.Select(p => p.Value).ToArray();

            return View("Chart", chartModel);
        }

        //
        // GET: /Reports/ProjectTotals
        public ViewResult ProjectTotals()
        {
            var totals = new List<UserTotalsViewModel>();
            foreach (var proj in projectRepository.All)
            {
                var p = new UserTotalsViewModel();
                p.Name = proj.Name;
                // ProjectTotals reuses UserTotalsViewModel, so the project id goes into its UserId
                // property.
                p.UserId = proj.ProjectId;
                foreach (var task in
                    taskRepository.All.Where(t => t.ProjectId == proj.ProjectId))
                {
                    p.TotalHours += task.Duration.TotalHours;
                }
                totals.Add(p);
            }
            return View(totals);
        }

        public ActionResult ProjectTotalsChart()
        {
            var chartModel = new ChartViewModel();
            var data = new List<KeyValuePair<string, double>>();
            foreach (var proj in projectRepository.All)
            {
                var projHours = 0d;
                foreach (var task in
                    taskRepository.All.Where(t => t.ProjectId == proj.ProjectId))
                {
                    projHours += task.Duration.TotalHours;
                }
                data.Add(new KeyValuePair<string, double>(proj.Name, projHours));
            }

            // Project totals are drawn as a bar chart, while user totals use a pie chart.
            ViewBag.ChartType = SeriesChartType.Bar.ToString();
            chartModel.Title = "Project Totals";
            chartModel.XValue = data.Select(p => p.Key).ToArray();
            chartModel.YValues = data.Select(p => p.Value).ToArray();

            return View("Chart", chartModel);
        }
    }
}
