// Stand-in for the AttributeRouting library, which no registry serves here.
// Only what the controllers and the start call: the [Route(url)] attribute on actions, and
// MapAttributeRoutes, which maps every such attribute to its controller and action.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;

namespace AttributeRouting.Web.Mvc
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }
}

namespace AttributeRouting
{
    public static class RouteCollectionExtensions
    {
        public static void MapAttributeRoutes(this RouteCollection routes)
        {
            var controllers = Assembly.GetCallingAssembly().GetTypes()
                .Where(t => typeof(Controller).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Controller"));
            foreach (var controller in controllers)
            {
                foreach (var action in controller.GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    foreach (Web.Mvc.RouteAttribute route in action.GetCustomAttributes(typeof(Web.Mvc.RouteAttribute), false))
                    {
                        var name = controller.Name.Substring(0, controller.Name.Length - "Controller".Length);
                        routes.MapRoute(null, route.Url, new { controller = name, action = action.Name });
                    }
                }
            }
        }
    }
}
