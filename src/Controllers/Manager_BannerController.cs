/*
 * Provides admin create, edit, list and delete for banners. Every action first checks
 * Session["TaiKhoan"] and sends requests without it to Admin/Login. Create and Edit copy fields
 * from named form inputs, derive Style from the select_menu and select_style inputs, and stamp
 * Nguoi_tao with the session account. Delete never removes rows: it sets Tinh_trang_xoa, which
 * both the Index listing here and the public HomeController queries filter out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PagedList;
using Project_Website.Models;
namespace Project_Website.Controllers
{
    public class Manager_BannerController : Controller
    {
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();
        // GET: Manager_Banner
        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            else
            {
                //Phân Trang
                List<Banner> banner = _DBContext.Banners.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.Ngay_tao).ToList();
                int sotin1trang = 10; //thì phải tạo một biến để lưu số lượng sp trong 1 trang web khi hiển thị
                int sotrang = (page ?? 1);
                // The list is ordered newest first by Ngay_tao, 10 per page, and the page defaults
                // to 1.
                return View(banner.ToPagedList(sotrang, sotin1trang));
            }
        }
        //Create
        public ActionResult Create()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            else
            {
                return View();
            }

        }
        // POST: Manager_Banner/Create
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create(Banner banner, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (ModelState.IsValid)
            {
                // These form values overwrite whatever model binding had already put into the same
                // properties.
                banner.Ten = frm["txt_input_ten"];
                banner.Mota = frm["txt_input_mota"];
                banner.Trich_dan = frm["txt_input_trichdan"];
                banner.Button = frm["txt_input_tenbutton"];
                banner.Link = frm["txt_input_link"];
                banner.Images = frm["Thumbnail_Input"];

                string TaiKhoan = "";
                // The session check at the top has already returned when the account is missing,
                // so this branch always runs.
                if (Session["TaiKhoan"] != null)
                {
                    TaiKhoan = Session["TaiKhoan"].ToString();
                }
                //====== Hiển thị Menu
                int LoaiMenu = int.Parse(frm["select_menu"]);
                //Nếu = Menu Chính
                if (LoaiMenu == 1)
                {
                    // When select_menu is 1, Style is forced to 0 and select_style is ignored. For
                    // any other value, select_style must parse as an int or int.Parse throws.
                    banner.Style = 0;
                }
                else //Ngược lại laf Menu Phụ
                {
                    banner.Style = int.Parse(frm["select_style"]);
                }
                //====== Vị Trí Menu
                banner.Vi_tri = int.Parse(frm["select_menu"]);
                //Thêm BD banner
                banner.Nguoi_tao = TaiKhoan;
                // Ngay_tao is the sort key in Index, so a new banner appears first in the list.
                banner.Ngay_tao = DateTime.Now;
                banner.Tinh_trang_xoa = false;
                _DBContext.Banners.Add(banner); //Thêm vào CSDL
                _DBContext.SaveChanges(); //Lưu vào Database
                return RedirectToAction("Index", "Manager_Banner");
            }
            else
            {
                // An invalid model falls back to the GET Create action, which returns the form
                // view without a model.
                return Create();
            }
        }
        //Edit
        public ActionResult Edit(int id = 0)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            else
            {
                // Find returns null for an unknown id, including the default 0, and the view then
                // receives null.
                Banner banner = _DBContext.Banners.Find(id);
                return View(banner);
            }

        }
        // POST: Manager_Banner/Edit
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Edit(int id, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }

            // First throws when no banner has this id, so an unknown id fails before the model
            // state is checked.
            Banner banner = _DBContext.Banners.First(o => o.ID == id);
            if (ModelState.IsValid)
            {
                banner.Ten = frm["txt_input_ten"];
                banner.Mota = frm["txt_input_mota"];
                banner.Trich_dan = frm["txt_input_trichdan"];
                banner.Button = frm["txt_input_tenbutton"];
                banner.Link = frm["txt_input_link"];
                banner.Images = frm["Thumbnail_Input"];

                string TaiKhoan = "";
                if (Session["TaiKhoan"] != null)
                {
                    TaiKhoan = Session["TaiKhoan"].ToString();
                }
                //====== Hiển thị Menu
                int LoaiMenu = int.Parse(frm["select_menu"]);
                //Nếu = Menu Chính
                if (LoaiMenu == 1)
                {
                    banner.Style = 0;
                }
                else //Ngược lại laf Menu Phụ
                {
                    banner.Style = int.Parse(frm["select_style"]);
                }
                //====== Sửa banner
                banner.Nguoi_tao = TaiKhoan;
                // Vi_tri copies the select_menu value, the same value that decided Style above.
                banner.Vi_tri = int.Parse(frm["select_menu"]);
                banner.Tinh_trang_xoa = false;
                // UpdateModel also binds request values onto the tracked banner by property name,
                // and SaveChanges then writes all of these changes.
                UpdateModel(banner); //Update lại vào CSDL
                _DBContext.SaveChanges(); //Lưu vào Database
                return RedirectToAction("Index", "Manager_Banner");
            }
            else
            {
                return Create();
            }
        }
        //Delete
        [HttpPost]
        public ActionResult Delete(IEnumerable<int> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (select_item != null)
            {

                foreach (var id in select_item)
                {
                    // Single throws if an id matches no banner. Because SaveChanges runs only
                    // after the loop, one bad id means none of the flags are saved.
                    Banner banner = _DBContext.Banners.Single(s => s.ID == id);
                    banner.Tinh_trang_xoa = true;
                    UpdateModel(banner);
                }
                // All selected ids are written in one SaveChanges. A null selection skips the loop
                // and just reloads the list.
                _DBContext.SaveChanges();
                return RedirectToAction("Index");

            }
            return RedirectToAction("Index");
        }
    }
}
