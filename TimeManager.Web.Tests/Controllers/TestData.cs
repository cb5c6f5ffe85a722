/*
 * Creates test rows through the real controllers, fetches each back by its text, and removes the
 * test database file once before any test runs.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TimeManager.Domain.Entities;
using TimeManager.Web.Controllers;
using TimeManager.Web.Models;

namespace TimeManager.Web.Tests.Controllers
{
    [TestClass]
    public class TestData
    {
        [AssemblyInitialize]
        public static void NewDatabase(TestContext context)
        {
            // Runs once before any test in the assembly; File.Delete does nothing when the file is
            // absent.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TimeManagerTests.db"));
        }

        public static Project NewProject(string name, int categoryId)
        {
            new ProjectsController().Create(new Project { Name = name, CategoryId = categoryId });
            // Single throws when the name is already taken, so each caller must pass a name that
            // no other test uses; the same holds for task descriptions.
            return new ProjectRepository().All.Single(p => p.Name == name);
        }

        public static Task NewTask(string description, int userId, int projectId, TimeSpan duration)
        {
            new TasksController().Create(
                new Task { Description = description, UserId = userId, ProjectId = projectId, Duration = duration });
            return new TaskRepository().All.Single(t => t.Description == description);
        }
    }
}
