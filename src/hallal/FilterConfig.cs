/*
 * Adds HandleErrorAttribute to the global MVC filters, applying it to every controller action.
 */
using System.Web;
using System.Web.Mvc;

namespace hallal
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
