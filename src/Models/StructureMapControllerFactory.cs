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
        /// the container. A request that matches no controller is left to the base class, which
        /// answers 404.
        /// </summary>
        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            if (controllerType == null)
            {
                return base.GetControllerInstance(requestContext, controllerType);
            }
            return (IController)ObjectFactory.GetInstance(controllerType);
        }
    }

}
