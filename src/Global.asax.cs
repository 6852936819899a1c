/*
 * At start-up, fills the route table in match order: .axd requests are ignored, attribute routes
 * go next, and the controller/action/id default route catches everything else.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using AttributeRouting;

namespace Project_Website
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapAttributeRoutes();
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
