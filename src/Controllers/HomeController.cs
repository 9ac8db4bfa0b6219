/*
 * Index shows one customer from a new repository, or passes null when the id is missing, not
 * positive or unknown. Create reports only whether model validation passed.
 */
using System.Web.Mvc;
using MvcJqGridTest.Models;

namespace MvcJqGridTest.Controllers
{
    public class HomeController : Controller
    {

        public ActionResult Index(int? id)
        {
            CustomerRepository customers = new CustomerRepository();
            return View(customers.Get(id));
        }

        public ActionResult Create(Customer customer)
        {
            if (!ModelState.IsValid)
            {
                return Content("Model is invalid.");
            }

            return Content("Submission successful.");
        }
    }
}
