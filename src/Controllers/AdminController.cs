/*
 * Runs the admin area: pages and partial views that need an admin ID in Session["TaiKhoan"] and
 * send the visitor to the login page when it is missing. The POST Login action checks the form,
 * looks for a Quan_Tri row whose Email matches and whose Password equals the entered password
 * passed through l.EncryptText, and on a match stores that row's ID as a string in the session.
 * Logout removes it. The other actions parse that string back to an int and reload the Quan_Tri
 * row to build counts and user details for partial views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Project_Website.Models;
using System.Data.Entity;
using PagedList;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data;
using System.Transactions;

namespace Project_Website.Controllers {
    public class AdminController : Controller {
        /// <summary>
        /// A new context is created with each controller instance and is shared by every action of
        /// that instance.
        /// </summary>
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();
        
        public ActionResult Index() {
            if (Session["TaiKhoan"] == null) { return RedirectToAction("Login", "Admin"); }
            return View();
        }
        public ActionResult Login()
        {
            ModelState.Clear();
            return View();
        }
        public ActionResult Logout()
        {
            Session.Remove("TaiKhoan");
            return RedirectToAction("Index", "Home");
        }
        public ActionResult Thong_Ke_Task()
        {
            if (Session["TaiKhoan"] == null) { return RedirectToAction("Login", "Admin"); }
            string User_ID = "";
            if (Session["TaiKhoan"] != null)
            {
                User_ID = Session["TaiKhoan"].ToString();
            }
            // int.Parse succeeds because Login stores the numeric ID via ToString, e.g. "7"
            // becomes 7.
            int ID_User = int.Parse(User_ID);
            Quan_Tri DuLieu_User = _DBContext.Quan_Tris.Where(qt => qt.Tinh_trang_xoa == false && qt.ID == ID_User).FirstOrDefault();
            // Counts non-deleted orders whose Nguoi_doc text does not contain this user's Code as
            // a substring.
            List<Order> DuLieu_Order = _DBContext.Orders.Where(or => or.Tinh_trang_xoa == false && !or.Nguoi_doc.Contains(DuLieu_User.Code)).ToList();
            ViewBag.hienthi_ordermoi = DuLieu_Order.Count();
            // DateTime.Today is local midnight, so only contacts created today are counted.
            List<Contact> DuLieu_Contact = _DBContext.Contacts.Where(ct => ct.Tinh_trang_xoa == false && ct.Ngay_tao >= DateTime.Today).ToList();
            ViewBag.hienthi_contactmoi = DuLieu_Contact.Count();
            return PartialView("Backend/_Partial_Thong_Ke_Task");
        }
        public ActionResult Info_User()
        {
            if (Session["TaiKhoan"] == null) { return RedirectToAction("Login", "Admin"); }
            string User_ID = "";
            if (Session["TaiKhoan"] != null)
            {
                User_ID = Session["TaiKhoan"].ToString();
            }
            int ID_User = int.Parse(User_ID);
            // FirstOrDefault gives null when the row is deleted or missing, and the partial then
            // receives a null model.
            Quan_Tri DuLieu_UserAll = _DBContext.Quan_Tris.Where(info => info.Tinh_trang_xoa == false && info.ID == ID_User).FirstOrDefault();
            return PartialView("Backend/_Partial_Info_User", DuLieu_UserAll);
        }
        public ActionResult Info_User_Publish()
        {
            if (Session["TaiKhoan"] == null) { return RedirectToAction("Login", "Admin"); }
            string User_ID = "";
            if (Session["TaiKhoan"] != null)
            {
                User_ID = Session["TaiKhoan"].ToString();
            }
            int ID_User = int.Parse(User_ID);
            Quan_Tri DuLieu_User = _DBContext.Quan_Tris.Where(info => info.Tinh_trang_xoa == false && info.ID == ID_User).FirstOrDefault();
            string chuoi_user = "";
            chuoi_user += "<li>User: "+ DuLieu_User.Ho_ten + "</li>";
            ViewBag.hienthi_infouser = chuoi_user;
            return PartialView("Backend/_Partial_Info_User_Publish");
        }
        public ActionResult Logo()
        {
            // Always reads the Info_Website row with ID 1.
            Info_Website DuLieu_Info = _DBContext.Info_Websites.Where(i => i.Tinh_trang_xoa == false && i.ID == 1).FirstOrDefault();
            return PartialView("Backend/_Partial_Logo", DuLieu_Info);
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Login(FormCollection frm)
        {
            // Each empty field adds its own error, so a blank form shows both messages.
            if (string.IsNullOrEmpty(frm["txt_taikhoan"]))
                ModelState.AddModelError("Email", "Nhập email");
            if (string.IsNullOrEmpty(frm["txt_matkhau"]))
                ModelState.AddModelError("Password", "Nhập password");
            // The database lookup runs only when both fields are present.
            if (!string.IsNullOrEmpty(frm["txt_taikhoan"]) && !string.IsNullOrEmpty(frm["txt_matkhau"]))
            {
                string taikhoan = frm["txt_taikhoan"];
                string matkhau = l.EncryptText(frm["txt_matkhau"], true);
                var data = _DBContext.Quan_Tris.Where(i => i.Email == taikhoan && i.Password == matkhau).ToList();
                if (data.Count <= 0)
                    ModelState.AddModelError("Password", "Tài khoản không tồn tại");
            }
            // IsValid is true only when no error was added, which means the earlier query found a
            // matching row.
            if (ModelState.IsValid)
            {
                string _taikhoan = frm["txt_taikhoan"].ToString();
                string _matkhau = l.EncryptText(frm["txt_matkhau"], true);
                Quan_Tri data = _DBContext.Quan_Tris.Where(i => i.Email == _taikhoan && i.Password == _matkhau).FirstOrDefault();
                var id_taikhoan = data.ID.ToString();
                Session["TaiKhoan"] = id_taikhoan;
                return RedirectToAction("Index", "Admin");
            }
            return View();
        }     
    }
}
