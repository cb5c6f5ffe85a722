using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.VisualStudio.TestTools.UnitTesting.Web;
using System.Web.Mvc;
using TimeManager.Web.Controllers;
using TimeManager.Domain.Entities;
using TimeManager.Web.Models;

namespace TimeManager.Web.Tests.Controllers
{
    /// <summary>
    ///This is a test class for TasksControllerTest and is intended
    ///to contain all TasksControllerTest Unit Tests
    ///</summary>
    [TestClass()]
    public class TasksControllerTest
    {
        /// <summary>
        /// MSTest assigns the TestContext through this property before each test method runs.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        /// <summary>
        ///A test for Create - Create the timesheet.
        ///</summary>
        [TestMethod()]
        [HostType("ASP.NET")]
        [AspNetDevelopmentServerHost("C:\\Users\\devuser\\Dropbox\\School\\COMP550\\Projects\\Individual\\TimeMgr\\TimeManager.Web", "/")]
        [UrlToTest("http://localhost:1518/")]
        public void CreateTest()
        {
            TasksController target = new TasksController();
            Task task = new Task
            {
                Description = "Task to create",
                Duration = new TimeSpan(1, 30, 0),
                TimeStart = new DateTime(2010, 5, 2, 9, 15, 0),
                UserId = 2,
                ProjectId = TestData.NewProject("Create test project", 2).ProjectId
            };
            ActionResult actual;
            actual = target.Create(task);
            Assert.AreEqual("Index", ((RedirectToRouteResult)actual).RouteValues["action"]);
            Task stored = new TaskRepository().All.Single(t => t.Description == "Task to create");
            Assert.AreEqual(task.Duration, stored.Duration);
            Assert.AreEqual(task.TimeStart, stored.TimeStart);
            Assert.AreEqual(task.UserId, stored.UserId);
            Assert.AreEqual(task.ProjectId, stored.ProjectId);
        }

        /// <summary>
        /// Like CreateTest, this runs inside the ASP.NET development server host, but the URL under
        /// test is the edit page for id 1.
        /// </summary>
        [TestMethod()]
        [HostType("ASP.NET")]
        [AspNetDevelopmentServerHost("C:\\Users\\devuser\\Dropbox\\School\\COMP550\\Projects\\Individual\\TimeMgr\\TimeManager.Web", "/")]
        [UrlToTest("http://localhost:1518/Task/Edit/1")]
        public void EditTest()
        {
            TasksController target = new TasksController();
            // This task and the one below are built field by field with the same values, including
            // their nested User and Project objects.
            Task task = new Task
            {
                Description = "Task to test",
                Duration = new TimeSpan(2, 0, 0),
                TimeStart = new DateTime(2010, 5, 1),
                UserId = 1,
                User = new User
                {
                    UserId = 1,
                    Name = "Joe Smith"
                },
                ProjectId = 1,
                Project = new Project {
                    ProjectId = 1,
                    Name = "My Test Project",
                    Category = new Category(),
                    CategoryId = 1
                }
            };
            Task task_expected = new Task
            {
                Description = "Task to test",
                Duration = new TimeSpan(2, 0, 0),
                TimeStart = new DateTime(2010, 5, 1),
                UserId = 1,
                User = new User
                {
                    UserId = 1,
                    Name = "Joe Smith"
                },
                ProjectId = 1,
                Project = new Project
                {
                    ProjectId = 1,
                    Name = "My Test Project",
                    Category = new Category(),
                    CategoryId = 1
                }
            };
            ViewResult actual = new ViewResult();

            // This call throws, so the test ends as inconclusive whatever the lines above set up.
            Assert.Inconclusive("Verify the correctness of this test method.");
        }
    }
}
