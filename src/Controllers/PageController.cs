/*
 * Serves public content pages by URL slug and a shared 404 page; any slug that matches no live
 * page redirects to the Not_Found action rather than returning an error status.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.Web.UI;
using Project_Website.Models;
using PagedList;
using System.Data.SqlClient;
using AttributeRouting.Web.Mvc;

namespace Project_Website.Controllers
{
    public class PageController : Controller
    {
        //
        // GET: /Page/
        #region Khoi tao
        SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();
        #endregion
        [AttributeRouting.Web.Mvc.Route("page/{alias}/")]
        public ActionResult Detail(string alias)
        {
            {
                // Takes the first page whose Slug_vn equals the alias and that is not
                // soft-deleted; FirstOrDefault gives null when nothing matches.
                var pages = (from o in _DBContext.Pages
                             where o.Tinh_trang_xoa == false && o.Slug_vn == alias
                             select o).FirstOrDefault();

                if (pages == null)
                {
                    // A missing or deleted page ends at the 404-not-found route.
                    return RedirectToAction("Not_Found", "Page");
                }
                else
                {
                    try
                    {
                        return View(pages);
                    }
                    catch (Exception)
                    {
                        // Any exception raised while building the view result also falls back to
                        // the 404 page.
                        return RedirectToAction("Not_Found", "Page");
                    }
                }
            }
        }
        [AttributeRouting.Web.Mvc.Route("404-not-found/")]
        public ActionResult Not_Found()
        {
            return View();
        }

    }
}
