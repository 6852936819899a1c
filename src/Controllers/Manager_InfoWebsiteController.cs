/*
 * Admin screen for the single site-information record: Edit always works on the Info_Website row
 * with ID 1, and both actions redirect to Admin/Login without a TaiKhoan session value. Index
 * loads a row by id for display. Edit overwrites the logo, name, description, contact, social-link
 * and coordinate fields from named form inputs, then returns to Admin/Index.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using Project_Website.Models;
using Project_Website.Helper;


namespace Project_Website.Controllers
{
    public class Manager_InfoWebsiteController : Controller
    {
        private SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();

        #region VIEW
        public ActionResult Index(int id = 1)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Find returns null when no row matches id, giving the view a null model.
            Info_Website info_website = _DBContext.Info_Websites.Find(id);
            return View(info_website);
        }
        #endregion

        #region EDIT
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Edit(FormCollection frm)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            int id = 1;
            // First throws InvalidOperationException if row 1 does not exist.
            Info_Website info_website = _DBContext.Info_Websites.Where(o => o.ID == id).First();
            if (ModelState.IsValid)
            {
                // A form field that was not posted reads as null and clears the stored value.
                info_website.Logo = frm["thumbnail_input"];
                info_website.Ten = frm["txt_input_ten"];
                info_website.Mo_ta = frm["txt_input_mota"];
                info_website.Email = frm["txt_input_email"];
                info_website.Dia_chi = frm["txt_input_diachi"];
                info_website.So_DT = frm["txt_input_phone"];
                info_website.Facebook = frm["txt_input_facebook"];
                info_website.Googleplus = frm["txt_input_googleplus"];
                info_website.Twitter = frm["txt_input_twitter"];
                info_website.Instagram = frm["txt_input_instagram"];
                info_website.Youtube = frm["txt_input_youtube"];
                info_website.Pinterest = frm["txt_input_pinterest"];
                info_website.Kinh_do = frm["txt_input_kinhdo"];
                info_website.Vi_do = frm["txt_input_vido"];
                info_website.Tinh_trang_xoa = false;
                // Posted values whose names match Info_Website properties are bound again here and
                // can override the assignments above.
                UpdateModel(info_website);
                _DBContext.SaveChanges();

                return RedirectToAction("Index","Admin");
            }
            return View();
        }

        #endregion

    }
}
