/*
 * Admin create, edit, list and delete for Logo entries, each holding a name, description, quote,
 * button text, link and image. Every action redirects to Admin/Login without a TaiKhoan session
 * value. Index lists rows that are not soft-deleted, newest Ngay_tao first, ten per page through
 * PagedList. Create and Edit fill the entity from named form fields and stamp it with the current
 * user and time. Delete sets Tinh_trang_xoa on the selected ids and does not remove rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using PagedList;

using Project_Website.Models;
using Project_Website.Helper;


namespace Project_Website.Controllers
{
    public class Manager_LogoController : Controller
    {
        private SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();

        #region VIEW-INDEX
        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // The whole filtered list is loaded first and ToPagedList then slices it in memory; a
            // null page means page 1.
            List<Logo> item = _DBContext.Logos.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.Ngay_tao).ToList();
            int item_per_page = 10;
            int pageNumber = (page ?? 1);
            return View(item.ToPagedList(pageNumber, item_per_page));
        }
        #endregion

        #region CREATE
        /// <summary>
        /// Also called by both POST actions to show the form again when model state is invalid.
        /// </summary>
        public ActionResult Create()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create(Logo logo, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (ModelState.IsValid)
            {
                logo.Ten = frm["txt_input_ten"];
                logo.Mota = frm["txt_input_mota"];
                logo.Trich_dan = frm["txt_input_trichdan"];
                logo.Button = frm["txt_input_tenbutton"];
                logo.Link = frm["txt_input_link"];
                logo.Images = frm["Thumbnail_Input"];
                // The session value is non-null here because of the check at the top.
                string user = "";
                if (Session["TaiKhoan"] != null)
                {
                    user = Session["TaiKhoan"].ToString();
                }
                logo.Nguoi_tao = user;
                logo.Ngay_tao = DateTime.Now;
                logo.Tinh_trang_xoa = false;
                _DBContext.Logos.Add(logo);
                _DBContext.SaveChanges();

                return RedirectToAction("Index", "Manager_Logo");

            }
            // Runs the GET action, which repeats the session check and returns the Create view.
            return Create();
        }
        #endregion

        #region EDIT
        public ActionResult Edit(int id = 0)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            Logo logo = _DBContext.Logos.Find(id);
            return View(logo);
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Edit(int id, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws InvalidOperationException when no logo has this id.
            var item = _DBContext.Logos.Where(o => o.ID == id).First();
            if (ModelState.IsValid)
            {
                item.Ten = frm["txt_input_ten"];
                item.Mota = frm["txt_input_mota"];
                item.Trich_dan = frm["txt_input_trichdan"];
                item.Button = frm["txt_input_tenbutton"];
                item.Link = frm["txt_input_link"];
                item.Images = frm["Thumbnail_Input"];
                string user = "";
                if (Session["TaiKhoan"] != null)
                {
                    user = Session["TaiKhoan"].ToString();
                }
                // Edit restamps Nguoi_tao and Ngay_tao with the editor and the current time, so an
                // edited logo moves to the top of Index.
                item.Nguoi_tao = user;
                item.Ngay_tao = DateTime.Now;
                item.Tinh_trang_xoa = false;
                // UpdateModel binds posted values with matching property names and can override
                // the assignments above.
                UpdateModel(item);
                _DBContext.SaveChanges();

                return RedirectToAction("Index", "Manager_Logo");
            }
            // An invalid edit falls back to the Create view, not Edit.
            return Create();
        }

        #endregion

        #region DELETE
        /// <summary>
        /// Soft delete: flags each selected logo and saves once; Single throws if an id has no row,
        /// and nothing is saved then.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(IEnumerable<int> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (select_item != null)
            {
                foreach (int id in select_item)
                {
                    var item = _DBContext.Logos.Single(s => s.ID == id);
                    item.Tinh_trang_xoa = true;
                    UpdateModel(item);
                }
                _DBContext.SaveChanges();
                return RedirectToAction("Index");
            }
            return RedirectToAction("Index");

        }

        #endregion
    }
}
