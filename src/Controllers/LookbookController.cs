/*
 * Serves the public lookbook pages: a paged list of news rows whose Code contains MN00022, a
 * detail page looked up by Slug_vn, and a plain gallery view. Missing rows and exceptions redirect
 * to Page/Not_Found instead of showing an error.
 */
using AttributeRouting.Web.Mvc;
using PagedList;
using Project_Website.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace Project_Website.Controllers
{
    public class LookbookController : Controller
    {
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();
        // GET: Lookbook/
        [RouteAttribute("lookbook/")]
        public ActionResult Index(int? page)
        {
            try
            {
                // The whole matching set is loaded into memory before paging, newest ID first.
                List<Tin_Tuc> tintuc = _DBContext.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.Code.Contains("MN00022")).OrderByDescending(i => i.ID).ToList();
                int sotin1trang = 10; //thì phải tạo một biến để lưu số lượng sp trong 1 trang web khi hiển thị
                // A missing page number defaults to 1; with 10 items per page, page 3 shows items
                // 21 to 30.
                int sotrang = (page ?? 1);
                return View(tintuc.ToPagedList(sotrang, sotin1trang));
            }
            catch (Exception)
            {
                return RedirectToAction("Not_Found", "Page"); ;
            }
        }
        // GET: Lookbook//Detail
        [RouteAttribute("lookbook/{alias}/")]
        public ActionResult Detail(string alias)
        {
            // If several non-deleted rows share the slug, the first one returned wins.
            Tin_Tuc tintuc = _DBContext.Tin_Tucs.FirstOrDefault(o => o.Tinh_trang_xoa == false && o.Slug_vn == alias);
            // A slug that matches nothing, or matches only deleted rows, redirects instead of
            // rendering an empty detail page.
            if (tintuc == null)
            {
                return RedirectToAction("Not_Found", "Page");
            }
            else
            {
                try
                {
                    return View(tintuc);
                }
                catch (Exception)
                {
                    return RedirectToAction("Not_Found", "Page"); ;
                }
            }
        }

        // GET: Gallery/
        [RouteAttribute("gallery/")]
        public ActionResult Gallery()
        {
            try
            {
                return View();
            }
            catch (Exception)
            {
                return RedirectToAction("Not_Found", "Page"); ;
            }
        }
    }
}
