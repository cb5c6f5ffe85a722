/*
 * Tests TasksController against stored data. Each test builds a controller with new, seeds
 * projects and tasks through TestData, calls an action, and checks the returned result or reads
 * the data back through TaskRepository, Details or Index. CreateTest and EditTest run inside the
 * ASP.NET development server host, while the other tests run in the plain test process. Seeded
 * rows are not removed, so the tests look records up by the ids or descriptions they just created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.VisualStudio.TestTools.UnitTesting.Web;
using System.Web.Mvc;
using TimeManager.Web.Controllers;
using TimeManager.Domain.Entities;
using TimeManager.Web.Models;
using TimeManager.Web.ViewModels;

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
            // A successful Create redirects to Index; if it returns a view instead, this cast
            // throws and the test fails.
            Assert.AreEqual("Index", ((RedirectToRouteResult)actual).RouteValues["action"]);
            // Single needs exactly one stored task with this description, so zero matches or a
            // duplicate left by an earlier run makes it throw.
            Task stored = new TaskRepository().All.Single(t => t.Description == "Task to create");
            Assert.AreEqual(task.Duration, stored.Duration);
            Assert.AreEqual(task.TimeStart, stored.TimeStart);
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
            // The separate expected copy keeps the asserted values apart from the task object that
            // the edit is built from.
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
            // Both objects are pointed at a freshly created project, replacing the literal id 1;
            // the expected project name matches the name given here, and the test checks it at the
            // end.
            int projectId = TestData.NewProject("My Test Project", 1).ProjectId;
            task.ProjectId = task_expected.ProjectId = projectId;
            // The task is first stored with a 1-hour duration, so reading back 2 hours proves the
            // edit was saved.
            task.TaskId = TestData.NewTask(task.Description, task.UserId, projectId, new TimeSpan(1, 0, 0)).TaskId;
            // The view model splits TimeStart into text, here "2010-05-01" and "00:00", so the
            // controller must join them again for the TimeStart check to pass.
            target.Edit(new TaskViewModel { TaskId = task.TaskId, Description = task.Description, Duration = task.Duration,
                TimeStartDate = task.TimeStart.ToString("yyyy-MM-dd"), TimeStartTime = task.TimeStart.ToString("HH:mm"),
                UserId = task.UserId, ProjectId = task.ProjectId });
            // Day 32 cannot be parsed as a date, so Edit is expected to return the form view
            // rather than a redirect.
            Assert.IsInstanceOfType(target.Edit(new TaskViewModel { TimeStartDate = "2010-05-32" }), typeof(ViewResult));
            // Reading the task through Details also loads User and Project, whose names are
            // compared below.
            Task stored = (Task)target.Details(task.TaskId).Model;
            Assert.AreEqual(task_expected.Description, stored.Description);
            Assert.AreEqual(task_expected.Duration, stored.Duration);
            Assert.AreEqual(task_expected.TimeStart, stored.TimeStart);
            Assert.AreEqual(task_expected.User.Name, stored.User.Name);
            Assert.AreEqual(task_expected.Project.Name, stored.Project.Name);
        }

        [TestMethod()]
        public void IndexTest()
        {
            int projectId = TestData.NewProject("Listed tasks project", 1).ProjectId;
            // User 3 is expected to carry the name checked below, so this test depends on that
            // user already being stored.
            Task task = TestData.NewTask("Listed task", 3, projectId, new TimeSpan(0, 45, 0));
            // The Index model is cast to a sequence of tasks, and the seeded task is found by its
            // id rather than its position.
            Task listed = ((IEnumerable<Task>)new TasksController().Index().Model).Single(t => t.TaskId == task.TaskId);
            Assert.AreEqual("Sam Lee", listed.User.Name);
            Assert.AreEqual("Listed tasks project", listed.Project.Name);
        }

        [TestMethod()]
        public void DeleteTest()
        {
            TasksController target = new TasksController();
            Task task = TestData.NewTask("Task to delete", 1, TestData.NewProject("Deleted task project", 1).ProjectId,
                new TimeSpan(1, 0, 0));
            target.DeleteConfirmed(task.TaskId);
            // Details on a deleted id is expected to return a view whose model is null, not to
            // throw.
            Assert.IsNull(target.Details(task.TaskId).Model);
        }

        [TestMethod()]
        public void CreateInvalidTest()
        {
            TasksController target = new TasksController();
            int count = new TaskRepository().All.Count();
            // A controller built with new does no model binding, so the model error is added by
            // hand to make ModelState invalid.
            target.ModelState.AddModelError("Description", "The Description field is required.");
            ViewResult actual = (ViewResult)target.Create(new Task { UserId = 1, ProjectId = 1 });
            // An unchanged row count shows that the invalid task was not saved.
            Assert.AreEqual(count, new TaskRepository().All.Count());
            // The redisplayed form is expected to list three users in ViewBag.PossibleUsers,
            // matching the number of stored users.
            Assert.AreEqual(3, ((IEnumerable<User>)actual.ViewBag.PossibleUsers).Count());
        }
    }
}
