/*
 * Handles newsletter email sign-ups. Sign_Up is a public post that stores an address, while Index
 * and Delete are admin actions that redirect to Admin/Login without a TaiKhoan session value.
 * Index pages non-deleted rows ten at a time, and Delete only flags rows with Tinh_trang_xoa.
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
    public class Manager_NewsletterController : Controller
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
            // No ordering is applied, so rows appear in whatever order the database returns them.
            List<Newsletter> Newsletter = _DBContext.Newsletters.Where(i => i.Tinh_trang_xoa == false).ToList();
            int item_per_page = 10;
            int pageNumber = (page ?? 1);
            return View(Newsletter.ToPagedList(pageNumber, item_per_page));
        }
        #endregion
        #region SIGN UP
        /// <summary>
        /// Needs no login; the email comes from txt_signup_email, and valid and invalid posts both
        /// redirect to Home/Index.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Sign_Up(Newsletter newsletter, FormCollection frm)
        {
            if (ModelState.IsValid)
            {
                newsletter.Email = frm["txt_signup_email"];
                newsletter.Tinh_trang_xoa = false;
                // Addresses are not checked against existing rows, so repeated sign-ups add
                // duplicate rows.
                _DBContext.Newsletters.Add(newsletter);
                _DBContext.SaveChanges();

                return RedirectToAction("Index", "Home");

            }
            return RedirectToAction("Index", "Home");
        }
        #endregion

        #region DELETE
        /// <summary>
        /// Soft delete of the selected ids in one SaveChanges; Single throws for an id with no row.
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
                    var item = _DBContext.Newsletters.Single(s => s.ID == id);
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
