/*
 * Sets the application up once at start: an error filter, the routes, the StructureMap container,
 * and MVC hooks that build controllers and FluentValidation validators from that container. The
 * container is configured before those hooks are installed, since both resolve from it.
 */
using System.Web.Mvc;
using System.Web.Routing;
using FluentValidation.Mvc;
using MvcJqGridTest.Models;
using StructureMap;

namespace MvcJqGridTest
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // With these defaults, the site root maps to Home.Index with no id, and Customer/List
            // maps to CustomerController.List.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );

        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
            ObjectFactory.Configure(cfg => cfg.AddRegistry(new MyRegistry()));
            ControllerBuilder.Current.SetControllerFactory(new StructureMapControllerFactory());
            var structureMapValidatorFactory = new StructureMapValidatorFactory();
            ModelValidatorProviders.Providers.Add(new FluentValidationModelValidatorProvider(structureMapValidatorFactory));
            // Stops MVC from adding an implicit required rule to non-nullable value-type
            // properties such as CustomerID and ModifiedDate.
            DataAnnotationsModelValidatorProvider.AddImplicitRequiredAttributeForValueTypes = false;
        }
    }
}
