/*
 * Serves the list, detail, create, edit and delete pages for projects, backed by a project
 * repository and a category repository. Reads go through the project repository. Writes call
 * InsertOrUpdate or Delete, then Save, and redirect to Index on success. The create and edit forms
 * get the category choices through ViewBag.PossibleCategories, which is filled on the GET request
 * and again whenever a POST fails validation.
 */
using System.Web.Mvc;

using TimeManager.Domain.Entities;
using TimeManager.Web.Models;

namespace TimeManager.Web.Controllers
{ 
    public class ProjectsController : Controller
    {
        private readonly ICategoryRepository categoryRepository;
        private readonly IProjectRepository projectRepository;

        /// <summary>
        /// The parameterless constructor builds concrete repositories, while the second constructor
        /// lets callers supply their own implementations.
        /// </summary>
        public ProjectsController()
            : this(new CategoryRepository(), new ProjectRepository())
        {
        }

        public ProjectsController(ICategoryRepository categoryRepository, IProjectRepository projectRepository)
        {
            this.categoryRepository = categoryRepository;
            this.projectRepository = projectRepository;
        }

        public ViewResult Index()
        {
            // AllIncluding is asked to bring each project's Category along, so the list view can
            // show category data.
            return View(this.projectRepository.AllIncluding(project => project.Category));
        }

        public ViewResult Details(int id)
        {
            return View(this.projectRepository.Find(id));
        }

        public ActionResult Create()
        {
            ViewBag.PossibleCategories = this.categoryRepository.All;
            return View();
        } 

        [HttpPost]
        public ActionResult Create(Project project)
        {
            if (ModelState.IsValid)
            {
                this.projectRepository.InsertOrUpdate(project);
                this.projectRepository.Save();
                return RedirectToAction("Index");
            }

            // ViewBag does not survive between requests, so the category list must be loaded again
            // before the form is shown a second time.
            ViewBag.PossibleCategories = this.categoryRepository.All;
            return View();
        }

        public ActionResult Edit(int id)
        {
            ViewBag.PossibleCategories = this.categoryRepository.All;
            return View(this.projectRepository.Find(id));
        }

        [HttpPost]
        public ActionResult Edit(Project project)
        {
            if (ModelState.IsValid)
            {
                // Edit uses the same InsertOrUpdate call as Create.
                this.projectRepository.InsertOrUpdate(project);
                this.projectRepository.Save();
                return RedirectToAction("Index");
            }

            ViewBag.PossibleCategories = this.categoryRepository.All;
            return View();
        }

        public ActionResult Delete(int id)
        {
            return View(this.projectRepository.Find(id));
        }

        /// <summary>
        /// ActionName routes this POST to the Delete URL, because a method with the same signature
        /// as the GET Delete(int id) cannot also be named Delete.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int id)
        {
            this.projectRepository.Delete(id);
            this.projectRepository.Save();
            return RedirectToAction("Index");
        }
    }
}
