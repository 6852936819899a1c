/*
 * Serves the public page shell: Index renders the top-level categories, and the other actions
 * return partial views for the menus, slides, banners, a news sidebar and the footer. Each action
 * builds its result from one query on the controller's SystemDBContext. Every query skips rows
 * whose Tinh_trang_xoa flag is true, so soft-deleted rows never reach a view. Footer also puts
 * four ready-made HTML list fragments into ViewBag, so the footer partial depends on both its
 * model and those ViewBag entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Project_Website.Models;

namespace Project_Website.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// The context is created with the controller, so all queries in one request go through
        /// this one instance.
        /// </summary>
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();
        // GET: Home
        public ActionResult Index()
        {
            // Only top-level rows (ID_menu_cap 0) with Vi_tri_menu 1 reach the view, in ascending
            // ID order.
            List<Danh_Muc> danhmuc = _DBContext.Danh_Mucs.Where(mn => mn.Tinh_trang_xoa == false && mn.ID_menu_cap == 0 && mn.Vi_tri_menu == 1).OrderBy(mn => mn.ID).ToList();
            return View(danhmuc);
        }
        //Menu Sidebar
        public ActionResult Menu_Sidebar()
        {
            // This uses the same filter as Index, but it leaves out the row with ID 21 and lists
            // rows newest first by Ngay_tao.
            List<Danh_Muc> menusidebar = _DBContext.Danh_Mucs.Where(mn => mn.Tinh_trang_xoa == false && mn.Vi_tri_menu == 1 && mn.ID_menu_cap == 0 &&mn.ID != 21).OrderByDescending(mn => mn.Ngay_tao).ToList();
            return PartialView("Fontend/_Partial_Menu_Sidebar", menusidebar);
        }
        //MenuShop
        public ActionResult Menu_Shop()
        {
            // There is no ordering here, so items come in whatever order the database returns
            // them.
            List<Custom_Menu> shopmenu = _DBContext.Custom_Menus.Where(mn => mn.Tinh_trang_xoa == false && mn.Style == 1 && mn.Vi_tri == 1 && mn.Submenu == 0).ToList();
            return PartialView("Fontend/_Partial_Menu", shopmenu);
        }
        //Slide_Home
        public ActionResult Slide_Home()
        {
            List<Banner> slide = _DBContext.Banners.Where(bn => bn.Tinh_trang_xoa == false && bn.Vi_tri == 1).OrderByDescending(bn => bn.Ngay_tao).ToList();
            return PartialView("Fontend/_Partial_Slide_Home", slide);
        }

        //Banner_Home
        public ActionResult Banner_Home()
        {
            List<Banner> banner = _DBContext.Banners.Where(bn => bn.Tinh_trang_xoa == false && bn.Vi_tri == 2).OrderByDescending(bn => bn.Ngay_tao).ToList();
            return PartialView("Fontend/_Partial_Banner_Home", banner);
        }

        //Sidebar

        public ActionResult Sidebar()
        {
            // Contains is a substring match, so any Code that includes MN00023 anywhere qualifies.
            List<Tin_Tuc> tintuc = _DBContext.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.Code.Contains("MN00023")).OrderByDescending(i => i.Ngay_tao).ToList();
            return PartialView("Fontend/_Partial_Sidebar", tintuc);
        }
        //Footer
        public ActionResult Footer()
        {
            // Filtering on ID == 1 yields at most one row, so the ordering has no effect. If that
            // row is missing or flagged deleted, the partial receives null.
            Info_Website infowebsite = _DBContext.Info_Websites.Where(i => i.Tinh_trang_xoa == false && i.ID == 1).OrderByDescending(i => i.ID).FirstOrDefault();

            //Hiển thị Footer
            List<Custom_Menu> col1 = _DBContext.Custom_Menus.Where(i => i.Tinh_trang_xoa == false && i.Vi_tri == 2 && i.Style == 1).OrderByDescending(i => i.ID).ToList();
            // Each footer column is one string of concatenated li/a items; with no matching rows
            // it stays empty.
            String hienthil1 = "";
            foreach (var item in col1)
            {
                // Rows are appended in descending ID order, so IDs 7, 5 and 2 give three li items
                // in that order.
                hienthil1 += "<li><a href=\"" + item.Link + "\">" + item.Ten + "</a></li>";
            }
            ViewBag.hienthi_footer1 = hienthil1;

            //Hiển thị Footer
            List<Custom_Menu> col2 = _DBContext.Custom_Menus.Where(i => i.Tinh_trang_xoa == false && i.Vi_tri == 2 && i.Style == 2).OrderByDescending(i => i.ID).ToList();
            String hienthil2 = "";
            foreach (var item in col2)
            {
                hienthil2 += "<li><a href=\"" + item.Link + "\">" + item.Ten + "</a></li>";
            }
            ViewBag.hienthi_footer2 = hienthil2;

            //Hiển thị Footer
            List<Custom_Menu> col3 = _DBContext.Custom_Menus.Where(i => i.Tinh_trang_xoa == false && i.Vi_tri == 2 && i.Style == 3).OrderByDescending(i => i.ID).ToList();
            String hienthil3 = "";
            foreach (var item in col3)
            {
                hienthil3 += "<li><a href=\"" + item.Link + "\">" + item.Ten + "</a></li>";
            }
            ViewBag.hienthi_footer3 = hienthil3;

            //Hiển thị Footer
            List<Custom_Menu> col4 = _DBContext.Custom_Menus.Where(i => i.Tinh_trang_xoa == false && i.Vi_tri == 2 && i.Style == 4).OrderByDescending(i => i.ID).ToList();
            String hienthil4 = "";
            foreach (var item in col4)
            {
                hienthil4 += "<li><a href=\"" + item.Link + "\">" + item.Ten + "</a></li>";
            }
            ViewBag.hienthi_footer4 = hienthil4;


            return PartialView("Fontend/_Partial_Footer", infowebsite);
        }


    }
}
