/*
 * Serves the principals page: it loads every logo not marked as deleted, newest ID first, and
 * hands one ten-item page to the view.
 */
using AttributeRouting;
using AttributeRouting.Web.Mvc;
using PagedList;
using Project_Website.Models;
using System.Linq;
using System.Web.Mvc;

namespace Project_Website.Controllers
{
    public class LogoController : Controller
    {
        private SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();

        [Route("principals/")]
        public ActionResult Index(int? page)
        {
            var ListPartner = _DBContext.Logos.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.ID).ToList();
            int pageSize = 10;
            // A missing page parameter shows page 1.
            int pageNumber = (page ?? 1);
            return View(ListPartner.ToPagedList(pageNumber, pageSize));
        }
	}
}
