/*
 * Unit test checking that the Home controller's Index action puts the expected message into its
 * view bag.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Web.Mvc;
using TimeManager.Web.Controllers;

namespace TimeManager.Web.Tests.Controllers
{
    [TestClass]
    public class HomeControllerTest
    {
        [TestMethod]
        public void Index()
        {
            // Arrange
            HomeController controller = new HomeController();

            // Act
            ViewResult result = controller.Index() as ViewResult;

            // Assert
            Assert.AreEqual("Individual Project for COMP550 by Alex Sample", result.ViewBag.Message);
        }
    }
}
