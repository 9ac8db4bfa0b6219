// Stand-in for MvcJqGrid's GridSettings, which no registry serves: the members that the
// application reads, with the model binder that fills them from the parameters jqGrid sends.
using System;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace MvcJqGrid
{
    [ModelBinder(typeof(GridModelBinder))]
    public class GridSettings
    {
        public bool IsSearch { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SortColumn { get; set; }
        public string SortOrder { get; set; }
        public Filter Where { get; set; }
    }

    /// <summary>
    /// The search that jqGrid sends as JSON in "filters": {"groupOp":"AND","rules":[...]}.
    /// </summary>
    public class Filter
    {
        public Rule[] rules { get; set; }
    }

    public class Rule
    {
        public string field { get; set; }
        public string data { get; set; }
    }

    public class GridModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var request = controllerContext.HttpContext.Request;
            string filters = request["filters"];
            return new GridSettings
                       {
                           IsSearch = request["_search"] == "true",
                           PageIndex = Convert.ToInt32(request["page"]),
                           PageSize = Convert.ToInt32(request["rows"]),
                           SortColumn = request["sidx"],
                           SortOrder = request["sord"],
                           Where = string.IsNullOrEmpty(filters)
                                       ? new Filter { rules = new Rule[0] }
                                       : new JavaScriptSerializer().Deserialize<Filter>(filters)
                       };
        }
    }
}
