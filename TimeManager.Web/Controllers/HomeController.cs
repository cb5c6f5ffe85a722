/*
 * Serves the home page, putting a fixed message in ViewBag.Message for the default view.
 */
using System.Web.Mvc;

namespace TimeManager.Web.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Message = "Individual Project for COMP550 by Alex Sample";
            return View();
        }
    }
}
