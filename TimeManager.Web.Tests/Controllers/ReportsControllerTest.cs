/*
 * Checks the hour totals of the report actions by adding tasks through TestData and then picking
 * rows out of the returned view models by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TimeManager.Web.Controllers;
using TimeManager.Web.ViewModels;

namespace TimeManager.Web.Tests.Controllers
{
    [TestClass]
    public class ReportsControllerTest
    {
        [TestMethod]
        public void UserTotalsTest()
        {
            int projectId = TestData.NewProject("User totals project", 1).ProjectId;
            // Seeded user 2 may already have tasks from other tests in the shared database, so the
            // total is read first and only the increase is checked.
            double before = Hours(new ReportsController().UserTotals(), "Jane Doe");
            TestData.NewTask("Jane's task 1", 2, projectId, new TimeSpan(1, 30, 0));
            TestData.NewTask("Jane's task 2", 2, projectId, new TimeSpan(2, 15, 0));
            // 1 h 30 min is 1.5 hours and 2 h 15 min is 2.25 hours, so the total rises by 3.75.
            Assert.AreEqual(before + 3.75, Hours(new ReportsController().UserTotals(), "Jane Doe"));
        }

        [TestMethod]
        public void ProjectTotalsTest()
        {
            int projectId = TestData.NewProject("Project totals project", 2).ProjectId;
            TestData.NewTask("Totals task 1", 1, projectId, new TimeSpan(0, 45, 0));
            TestData.NewTask("Totals task 2", 3, projectId, new TimeSpan(4, 0, 0));
            // The project is new, so its total is absolute: 0.75 hours plus 4 hours, from two
            // different users, gives 4.75.
            Assert.AreEqual(4.75, Hours(new ReportsController().ProjectTotals(), "Project totals project"));
        }

        [TestMethod]
        public void ProjectTotalsChartTest()
        {
            int projectId = TestData.NewProject("Charted project", 3).ProjectId;
            TestData.NewTask("Charted task", 1, projectId, new TimeSpan(2, 30, 0));
            ViewResult actual = (ViewResult)new ReportsController().ProjectTotalsChart();
            ChartViewModel chart = (ChartViewModel)actual.Model;
            Assert.AreEqual("Chart", actual.ViewName);
            Assert.AreEqual("Bar", actual.ViewBag.ChartType);
            // XValue and YValues are parallel arrays, so the project's label index locates its
            // hours: 2 h 30 min gives 2.5.
            Assert.AreEqual(2.5, chart.YValues[Array.IndexOf(chart.XValue, "Charted project")]);
        }

        private static double Hours(ViewResult totals, string name)
        {
            // Both reports' models are read as UserTotalsViewModel rows, with Name holding the
            // user or project name; Single throws unless exactly one row matches.
            return ((IEnumerable<UserTotalsViewModel>)totals.Model).Single(t => t.Name == name).TotalHours;
        }
    }
}
