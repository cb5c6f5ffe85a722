/*
 * Handles listing, showing, creating, editing and deleting tasks through the task repository. The
 * user and project repositories only fill the ViewBag lists the forms choose from. Each POST
 * action that writes calls InsertOrUpdate or Delete, then Save, and redirects to Index. When
 * validation fails, Create and Edit fill the lists again and render the form. Edit receives a
 * TaskViewModel with separate date and time strings and builds a new Task from it.
 */
using System;
using System.Web.Mvc;
using TimeManager.Domain.Entities;
using TimeManager.Web.Models;
using TimeManager.Web.ViewModels;

namespace TimeManager.Web.Controllers
{ 
    public class TasksController : Controller
    {
        private readonly IUserRepository userRepository;
        private readonly IProjectRepository projectRepository;
        private readonly ITaskRepository taskRepository;

        /// <summary>
        /// Used when no repositories are supplied; chains to the other constructor with new
        /// concrete repositories.
        /// </summary>
        public TasksController() : this(new UserRepository(), new ProjectRepository(), new TaskRepository())
        {
        }

        public TasksController(IUserRepository userRepository, IProjectRepository projectRepository,
            ITaskRepository taskRepository)
        {
            this.userRepository = userRepository;
            this.projectRepository = projectRepository;
            this.taskRepository = taskRepository;
        }

        //
        // GET: /Tasks/
        public ViewResult Index()
        {
            // Passes selectors for each task's User and Project along with the request for all
            // tasks, for the list view.
            return View(taskRepository.AllIncluding(task => task.User, task => task.Project));
        }

        //
        // GET: /Tasks/Details/5
        public ViewResult Details(int id)
        {
            return View(taskRepository.Find(id));
        }

        //
        // GET: /Tasks/Create
        public ActionResult Create()
        {
            var task = new Task();

            // The form's user and project choices go through ViewBag rather than through the Task
            // model.
            ViewBag.PossibleUsers = userRepository.All;
            ViewBag.PossibleProjects = projectRepository.All;

            return View(task);
        }

        //
        // POST: /Tasks/Create
        [HttpPost]
        public ActionResult Create(Task task)
        {
            if (ModelState.IsValid)
            {
                taskRepository.InsertOrUpdate(task);
                taskRepository.Save();

                return RedirectToAction("Index");
            }

            // ViewBag does not survive between requests, so the lists must be filled again before
            // the form is shown once more.
            ViewBag.PossibleUsers = userRepository.All;
            ViewBag.PossibleProjects = projectRepository.All;

            return View();
        }

        //
        // GET: /Tasks/Edit/5
        public ActionResult Edit(int id)
        {
            ViewBag.PossibleUsers = userRepository.All;
            ViewBag.PossibleProjects = projectRepository.All;

            return View(taskRepository.Find(id));
        }

        //
        // POST: /Tasks/Edit/5
        [HttpPost]
        public ActionResult Edit(TaskViewModel t)
        {
            DateTime timeStart;
            // The date and time fields are joined with a space and parsed as one value, so both
            // must be valid together.
            if (!DateTime.TryParse(t.TimeStartDate + " " + t.TimeStartTime, out timeStart))
            {
                // Adding this error makes ModelState invalid, so a bad start time blocks the save
                // below and sets timeStart aside.
                ModelState.AddModelError("TimeStartDate", "The start date or time is not valid.");
            }

            if (ModelState.IsValid)
            {
                // A new Task is built from the posted fields, and its TaskId tells the repository
                // which task to write.
                var task = new Task();
                task.TaskId = t.TaskId;
                task.Description = t.Description;
                task.Duration = t.Duration;
                task.UserId = t.UserId;
                task.ProjectId = t.ProjectId;
                task.TimeStart = timeStart;

                taskRepository.InsertOrUpdate(task);
                taskRepository.Save();
                return RedirectToAction("Index");
            }

            ViewBag.PossibleUsers = userRepository.All;
            ViewBag.PossibleProjects = projectRepository.All;

            return View();
        }

        //
        // GET: /Tasks/Delete/5

        public ActionResult Delete(int id)
        {
            return View(taskRepository.Find(id));
        }

        //
        // POST: /Tasks/Delete/5

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int id)
        {
            // ActionName("Delete") lets this POST share the Delete URL, although both methods take
            // the same int id.
            taskRepository.Delete(id);
            taskRepository.Save();

            return RedirectToAction("Index");
        }
    }
}
