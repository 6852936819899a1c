/*
 * Serves the admin screens for Page records: listing, searching, creating, editing and
 * soft-deleting them through one SystemDBContext per controller instance. Every action first
 * checks Session["TaiKhoan"] and sends visitors without it to the Admin Login action. Create and
 * Edit copy fixed form fields (title_post, editor_post_main, txt_mota, Thumbnail_Input) onto the
 * entity. Index and Search show only rows whose Tinh_trang_xoa is false, newest Ngay_tao first, so
 * Delete hides a page instead of removing its row.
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
    public class Manager_PageController : Controller
    {
        /// <summary>
        /// All actions of this controller instance share this context; the changes it tracks are
        /// written only when SaveChanges runs.
        /// </summary>
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();

        [HttpPost]
        public ActionResult Search(String title)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Contains becomes a substring match on Ten_vn, so the title "abc" matches any
            // non-deleted page whose Ten_vn includes "abc"; drafts are not filtered out and are
            // listed with published pages.
            List<Page> list = _DBContext.Pages.Where(i => i.Tinh_trang_xoa == false && i.Ten_vn.Contains(title)).OrderByDescending(i => i.Ngay_tao).ToList();
            String html = "";
            html = html + "<thead>";
            html = html + " <tr>";
            html = html + "<th><input type=\"checkbox\" id=\"select_all\" /></th>";
            html = html + "<th width=\"80\">Featured Image</th>";
            html = html + "<th>Title</th>";
            html = html + "<th width=\"120\">Status</th>";
            html = html + "</tr>";
            html = html + "</thead>";

            html = html + "<tbody>";
            foreach (Page item in list)
            {
                //Hiển thị theme page control
                String hintheme = "";
                // Drafts (Luu_tam true) get the save_draft row class; a false or null value leaves
                // the class empty.
                if (item.Luu_tam == true)//Nếu false tức là ko hiển thị
                {
                    hintheme = "save_draft";
                }
                html = html + "<tr class=\"" + hintheme + "\">";
                html = html + "<td class=\"checkbox_item\"><input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item.ID + "\"/></td>";
                // The image and the title both link to the Edit action for this page's ID.
                html = html + "<td class=\"center\"><a href=\"" + Url.Action("Edit", "Manager_Page", new { id = item.ID }) + "\"><img width=\"80\" src=\"" + Project_Website.Helper.Setting.Name_Website() + item.Anh_dai_dien + "\" /></a></td>";
                html = html + "<td class=\"center\" style=\"text-align:left\"><a href=\"" + Url.Action("Edit", "Manager_Page", new { id = item.ID }) + "\">" + HttpUtility.HtmlEncode(item.Ten_vn) + "</a></td>";
                html = html + "<td class=\"center\"><i class=\"fa fa-toggle-on\"></i></td>";
                html = html + "</tr>";
            }
            html = html + "</tbody>";

            // The JSON holds the complete table markup plus a fixed status text.
            var json = new
            {
                html = html,
                success = "Cập nhập"
            };
            return Json(json);
        }
        // GET: /Manager_Page/
        #region "List page"
        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // The whole filtered list is loaded into memory, and ToPagedList then takes the
            // requested slice from it.
            List<Page> list = _DBContext.Pages.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.Ngay_tao).ToList();

            int pageSize = 10;
            // A missing page number means the first page; with 25 pages in the list, page 3 shows
            // items 21 to 25.
            int pageNumber = (page ?? 1);
            return View(list.ToPagedList(pageNumber, pageSize));
        }
        #endregion

        #region "Create"
        // GET: /Manager_Page/Create
        public ActionResult Create()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            return View();
        }

        // POST: /Manager_Page/Create
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Create(Page page, FormCollection frm, Boolean Luu_tam)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }

            if (ModelState.IsValid)
            {
                // Code is always reset to empty, and the slug comes from the same title_post value
                // that is stored as Ten_vn.
                page.Code = "";
                page.Anh_dai_dien = frm["Thumbnail_Input"];
                page.Slug_vn = l.ConvertVNtoEN(frm["title_post"]);
                page.Ten_vn = frm["title_post"];
                page.Noi_dung_vn = frm["editor_post_main"];
                page.Mo_ta_vn = frm["txt_mota"];
                // The English description gets the same txt_mota text as the Vietnamese one.
                page.Mo_ta_en = frm["txt_mota"];
                String username = "";
                if(Session["TaiKhoan"] != null)
                {
                    username =  Session["TaiKhoan"].ToString();
                }
                page.Nguoi_tao = username;
                page.Ngay_tao = DateTime.Now;                
                page.Tinh_trang_xoa = false;

                // Luu_tam is bound from the posted value and marks the page as a draft.
                page.Luu_tam = Luu_tam;


                _DBContext.Pages.Add(page);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_Page");
            }





            // When validation fails, the blank Create view is returned, after the same login
            // check.
            return Create();
        }
        #endregion

        public ActionResult Edit(Int32 id = 0)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            Page page = _DBContext.Pages.Find(id);
            return View(page);
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Edit(Int32 id, FormCollection frm, Boolean Luu_tam)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws when no page has this ID.
            Page page = _DBContext.Pages.Where(o => o.ID == id).First();

            if (ModelState.IsValid)
            {
                page.Code = "";
                page.Anh_dai_dien = frm["Thumbnail_Input"];
                // Unlike Create, the slug here comes from the separate txt_slug field, converted
                // by ConvertVNtoEN.
                page.Slug_vn = l.ConvertVNtoEN(frm["txt_slug"]);
                page.Ten_vn = frm["title_post"];
                page.Noi_dung_vn = frm["editor_post_main"];
                page.Mo_ta_vn = frm["txt_mota"];
                page.Mo_ta_en = frm["txt_mota"];

                String username = "";
                if (Session["TaiKhoan"] != null)
                {
                    username = Session["TaiKhoan"].ToString();
                }
                // The creator becomes whoever saved last, and Ngay_tao is re-read from
                // txt_ngaytao, which can move the page within the newest-first ordering.
                page.Nguoi_tao = username;
                page.Ngay_tao = DateTime.Parse(frm["txt_ngaytao"]);
                page.Tinh_trang_xoa = false;
                page.Luu_tam = Luu_tam;
                // UpdateModel also binds any posted values whose names match Page properties onto
                // the tracked entity before the save.
                UpdateModel(page);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_Page");
            }

            return Create();
        }

        [HttpPost]
        public ActionResult Delete(IEnumerable<Int32> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // A post with no boxes checked binds select_item as null and simply returns to the
            // list.
            if (select_item != null)
            {

                foreach (int id in select_item)
                {

                    // Single throws if an ID matches no page. Each selected page is only flagged
                    // as deleted, and one SaveChanges after the loop writes all the flags
                    // together, so a failure on any ID leaves none of them saved.
                    Page page = _DBContext.Pages.Single(s => s.ID == id);
                    page.Tinh_trang_xoa = true;
                    UpdateModel(page);
                }
                _DBContext.SaveChanges();
                return RedirectToAction("Index");
            }

            return RedirectToAction("Index");
        }



        
    }
}
