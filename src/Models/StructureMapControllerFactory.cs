using System;
using System.Web.Mvc;
using System.Web.Routing;
using StructureMap;

namespace MvcJqGridTest.Models
{
    public class StructureMapControllerFactory : DefaultControllerFactory
    {
        /// <summary>
        /// Creates controllers through StructureMap, so their constructor dependencies come from
        /// the container.
        /// </summary>
        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            return (IController)ObjectFactory.GetInstance(controllerType);
        }
    }

}
