/*
 * Serves the services pages from the news table. It builds a listing of undeleted articles that
 * carry one code, a listing for a category looked up by its URL slug, and a single article looked
 * up by its slug. Each listing is sorted newest ID first, loaded in full and then paged in memory.
 */
using AttributeRouting;
using AttributeRouting.Web.Mvc;
using PagedList;
using Project_Website.Models;
using System.Linq;
using System.Web.Mvc;

namespace Project_Website.Controllers
{
    public class ServicesController : Controller
    {
        private SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();

        [Route("our-services/")]
        public ActionResult Services(int? page)
        {
            // Codes are matched by substring, so an article is listed when MN00012 appears
            // anywhere in its Code, unless MN00013 also appears there.
            var ListNews = _DBContext.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false &&
                                                   !i.Code.Contains("MN00013") &&
                                                   i.Code.Contains("MN00012"))
                                    .OrderByDescending(i => i.ID).ToList();
            int pageSize = 100;
            int pageNumber = (page ?? 1);
            return View(ListNews.ToPagedList(pageNumber, pageSize));
        }

        [Route("our-services/{category_name}/")]
        public ActionResult Categories(int? page, string category_name)
        {
            // The first category whose slug matches is used, even if several share that slug.
            var thumuc = _DBContext.Danh_Mucs.FirstOrDefault(o => o.Slug_vn == category_name);
            // An unknown slug goes to the not-found page.
            if (thumuc == null)
            {
                return RedirectToAction("Not_Found", "Page");
            }
            // The view gets the category's name and ID through ViewBag, alongside the paged list.
            ViewBag.hienthi_thumuc = thumuc.Ten_vn;
            ViewBag.hienthi_id = thumuc.ID;

            // An article appears here when the category's Code occurs anywhere inside the
            // article's own Code.
            var ListNews = _DBContext.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false
                                                                && i.Code.Contains(thumuc.Code)
                                    )
                                    .OrderByDescending(i => i.ID).ToList();
            int pageSize = 1000;
            int pageNumber = (page ?? 1);
            return View(ListNews.ToPagedList(pageNumber, pageSize));
        }

        [Route("our-services/{category_name}/{alias}/")]
        public ActionResult Detail_Services(string alias)
        {
            // The alias is matched against the slug of an undeleted article; an unknown alias goes
            // to the not-found page.
            var showDetail = _DBContext.Tin_Tucs.FirstOrDefault(o => o.Tinh_trang_xoa == false && o.Slug_vn == alias);
            if (showDetail == null)
            {
                return RedirectToAction("Not_Found", "Page");
            }

            return View(showDetail);
        }
	}
}
