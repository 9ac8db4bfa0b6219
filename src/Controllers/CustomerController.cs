/*
 * Serves a customer grid. Index returns the page view, and List answers the grid's data requests
 * with JSON. List reads any search rules for the Name and Company fields from the bound
 * GridSettings and asks a fresh CustomerRepository for the filtered and sorted customers. It then
 * cuts out the requested page and turns each customer into an id plus a string array of cells.
 * Paging happens here, after the repository has returned the whole matching list.
 */
using System.Linq;
using System.Web.Mvc;
using MvcJqGrid;
using MvcJqGridTest.Models;

namespace MvcJqGridTest.Controllers
{
    public class CustomerController : Controller
    {


        //
        // GET: /Customer/

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult List(GridSettings gridSettings)
        {
            CustomerRepository customers = new CustomerRepository();

            string name=string.Empty;
            string company=string.Empty;
            // Without a search both filters stay empty, which the repository treats as no filter,
            // so every customer comes back.
            if (gridSettings.IsSearch)
            {
                 // Only the first rule for each field is used, and rules on other fields are
                 // ignored. For example, a search with a single Company rule leaves name empty.
                 name = gridSettings.Where.rules.Any(r => r.field == "Name") ? gridSettings.Where.rules.FirstOrDefault(r => r.field == "Name").data : string.Empty;
                 company = gridSettings.Where.rules.Any(r => r.field == "Company") ? gridSettings.Where.rules.FirstOrDefault(r => r.field == "Company").data : string.Empty;
            }

            var gridData = customers.List(name, company, gridSettings.SortColumn, gridSettings.SortOrder);
            int totalRecords = gridData.Count;
            // total is a page count from integer division. For example, 13 records with PageSize
            // 10 give (13-1)/10 + 1 = 2, and 10 records give 1.
            var jsonData = new
                               {
                                   total = (totalRecords - 1)/gridSettings.PageSize + 1,
                                   page = gridSettings.PageIndex,
                                   records = totalRecords,
                                   rows =
                               (from c in gridData.Skip((gridSettings.PageIndex - 1)*gridSettings.PageSize).Take(gridSettings.PageSize)
                                select new
                                           {
                                               // PageIndex is 1-based, so page 2 with PageSize 10
                                               // skips 10 of 13 customers and takes the last 3. The
                                               // cells are positional, so their order fixes which
                                               // column each value lands in.
                                               id = c.CustomerID,
                                               cell = new string[]
                                                          {
                                                              c.CustomerID.ToString(),
                                                              string.Format("{0} {1}", c.FirstName, c.LastName),
                                                              c.CompanyName,
                                                              c.EmailAddress,
                                                              c.ModifiedDate.ToShortDateString(),
                                                              c.Phone
                                                          }
                                           }).ToArray()
                               };

            // AllowGet is needed because MVC otherwise refuses to return JSON to a GET request.
            return Json(jsonData, JsonRequestBehavior.AllowGet);
        }

    }
}
