/*
 * Exercises ProjectsController against the SQLite test database, reading results back through a
 * new controller or repository so that only saved rows count. All tests share one database for the
 * whole run, so each test uses its own project name, and where rows from other tests may exist it
 * compares counts taken before and after rather than fixed totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TimeManager.Domain.Entities;
using TimeManager.Web.Controllers;
using TimeManager.Web.Models;

namespace TimeManager.Web.Tests.Controllers
{
    [TestClass]
    public class ProjectsControllerTest
    {
        [TestMethod]
        public void CreateTest()
        {
            ProjectsController target = new ProjectsController();
            ActionResult actual = target.Create(new Project { Name = "Listed project", CategoryId = 3 });
            // A successful create redirects to the Index action rather than rendering a view.
            Assert.AreEqual("Index", ((RedirectToRouteResult)actual).RouteValues["action"]);
            Project listed = ((IEnumerable<Project>)target.Index().Model).Single(p => p.Name == "Listed project");
            // Category 3 is seeded as Documentation by the schema script, so the Index model must
            // carry projects with Category filled in.
            Assert.AreEqual("Documentation", listed.Category.Name);
            Assert.AreEqual("Listed project", ((Project)target.Details(listed.ProjectId).Model).Name);
        }

        [TestMethod]
        public void EditTest()
        {
            Project project = TestData.NewProject("Project to rename", 1);
            project.Name = "Renamed project";
            new ProjectsController().Edit(project);
            // A fresh controller reads from the database, so this shows that Edit saved the change
            // and did not only queue it.
            Assert.AreEqual("Renamed project", ((Project)new ProjectsController().Details(project.ProjectId).Model).Name);
        }

        // Deleting a project takes its tasks with it.
        [TestMethod]
        public void DeleteTest()
        {
            Project project = TestData.NewProject("Project to delete", 1);
            TestData.NewTask("Task of a deleted project", 1, project.ProjectId, TimeSpan.FromHours(1));
            new ProjectsController().DeleteConfirmed(project.ProjectId);
            Assert.IsNull(new ProjectsController().Details(project.ProjectId).Model);
            // The Tasks table declares ON DELETE CASCADE on ProjectId, which SQLite enforces here
            // because every connection turns foreign_keys on.
            Assert.IsFalse(new TaskRepository().All.Any(t => t.ProjectId == project.ProjectId));
        }

        [TestMethod]
        public void CreateInvalidTest()
        {
            ProjectsController target = new ProjectsController();
            int count = new ProjectRepository().All.Count();
            // Calling the action directly skips model binding, so the validation error that a
            // blank Name would raise is added by hand.
            target.ModelState.AddModelError("Name", "The Name field is required.");
            ViewResult actual = (ViewResult)target.Create(new Project { Name = "", CategoryId = 1 });
            Assert.AreEqual(count, new ProjectRepository().All.Count());
            // Three is the number of categories the schema script seeds, and the redisplayed form
            // offers all of them.
            Assert.AreEqual(3, ((IEnumerable<Category>)actual.ViewBag.PossibleCategories).Count());
        }
    }
}
