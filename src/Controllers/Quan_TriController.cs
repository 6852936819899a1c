/*
 * Manages administrator accounts behind a session login check: listing, creating and editing rows
 * in Quan_Tris. Every action first requires Session["TaiKhoan"] and sends anonymous users to
 * Admin/Login. Create builds a new code with GetLastID and NextID, and it stores the password
 * through Lib.EncryptText. Edit decrypts the stored password so the form can show it. Both POST
 * actions check the form fields by hand and add ModelState errors. On failure they re-run the
 * matching GET action, which refills the area dropdown and returns the view with the errors kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Project_Website.Models;
using PagedList;
using PagedList.Mvc;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;
using AttributeRouting.Web.Mvc;
using AttributeRouting;

namespace Project_Website.Controllers
{
    public class Quan_TriController : Controller
    {
        //
        // GET: /Quan_Tri/
        #region Khoi tao csdl
        SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();
        #endregion
        
       #region Danh Sách admin
        /// <summary>
        /// Codes are sorted as strings, so this finds the highest code only while all codes share
        /// the same prefix and width. Soft-deleted rows are not filtered out, so their codes are
        /// never issued again. It returns null on an empty table.
        /// </summary>
        public String GetLastID()
        {
            return _DBContext.Quan_Tris.OrderByDescending(i => i.Code).Select(i => i.Code).FirstOrDefault();
        }
        public String NextID(String lastID, String prefixID)
        {
            // With no previous code, numbering starts at prefix plus "00001", for example
            // "QT00001".
            if (lastID == "" || lastID == null) return (prefixID + "00001");
            else
            {
                // Removes the prefix and parses the rest as an integer, then adds one. A remainder
                // that is not numeric throws FormatException. Example: "QT00041" gives 42.
                int number = (Int32.Parse(lastID.Remove(0, prefixID.Length)) + 1);
                // The digit width of the last code, 5 for "QT00041".
                int len = lastID.Length - prefixID.Length;
                String zeros = "";
                for (int i = 1; i <= len; i++)
                {
                    if (number < (Math.Pow(10, i)))
                    {
                        for (int j = 1; j <= len - i; i++)
                        {
                            zeros = zeros + "0";
                        }
                        return (prefixID + zeros + number.ToString());
                    }
                }
                // Reached when the incremented number no longer fits in the old width. For
                // example, "QT99999" gives 100000, which is not below 10^5, so the result is
                // "QT100000".
                return prefixID + number;
            }
        }
       

        /// <summary>
        /// Admin codes always use the "QT" prefix.
        /// </summary>
        public String Tao_Ma_QT()
        {
            String lastID = GetLastID();
            String newId = NextID(lastID, "QT");
            return newId;
        }
        public ActionResult Index(int? page)
        {
            {
                if (Session["TaiKhoan"] == null) return RedirectToAction("Login", "Admin");
                // Loads every non-deleted admin into memory, and then pages that list: 10 per
                // page, with page 1 when no page is given.
                var admin = _DBContext.Quan_Tris.Where(i => i.Tinh_trang_xoa == false).ToList();
                int pageSize = 10;
                int pageNumber = (page ?? 1);
                return View(admin.ToPagedList(pageNumber, pageSize));
            }
        }
        #endregion
        #region Thêm admin
        public ActionResult Create()
        {
            {
                if (Session["TaiKhoan"] == null) return RedirectToAction("Login", "Admin");
                // The GET and both failed-POST paths rely on this to fill ViewBag.select_khuvuc
                // for the area dropdown.
                List<SelectListItem> select_khuvuc = l.Select_Khuvuc();
                ViewBag.select_khuvuc = select_khuvuc;
                return View();
            }
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create(Quan_Tri quan_tri, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null) return RedirectToAction("Login", "Admin");
            if (string.IsNullOrEmpty(frm["txt_input_hoten"]))
            {
                ModelState.AddModelError("Ho_ten", "Nhập họ và tên");
            }
            if (string.IsNullOrEmpty(frm["txt_input_dienthoai"]))
            {
                ModelState.AddModelError("Dien_thoai", "Nhập số điện thoại");
            }
            if (string.IsNullOrEmpty(frm["txt_input_email"]))
            {
                ModelState.AddModelError("Email", "Nhập email");
            }
            if (string.IsNullOrEmpty(frm["txt_input_pass"]))
            {
                ModelState.AddModelError("Password", "Nhập password");
            }
            else
            {
                // The password must match its confirmation field. This is checked only when a
                // password was entered.
                if (frm["txt_input_pass"] != frm["txt_input_repass"])
                {
                    ModelState.AddModelError("Password", "Password không giống nhau");
                }
            }
            if (string.IsNullOrEmpty(frm["txt_input_diachi"]))
            {
                ModelState.AddModelError("Dia_chi", "Nhập địa chỉ");
            }
            if (string.IsNullOrEmpty(frm["txt_input_sothich"]))
            {
                ModelState.AddModelError("So_thich", "Nhập sở thích");
            }
            if (string.IsNullOrEmpty(frm["txt_input_nghenghiep"]))
            {
                ModelState.AddModelError("Nghe_Nghiep", "Nhập nghề nghiệp");
            }
            if (string.IsNullOrEmpty(frm["txt_input_gioithieu"]))
            {
                ModelState.AddModelError("Gioi_thieu", "Nhập giới thiệu");
            }

            if (ModelState.IsValid)
            {
                // A code is generated only after validation passes, so failed posts use up no
                // number.
                quan_tri.Code = Tao_Ma_QT();
                quan_tri.Ho_ten = frm["txt_input_hoten"];
                quan_tri.Anh_dai_dien = frm["thumbnail_input"];
                quan_tri.Dien_thoai = frm["txt_input_dienthoai"];
                quan_tri.Email = frm["txt_input_email"];
                // The stored password is the output of Lib.EncryptText, not the plain text.
                quan_tri.Password = l.EncryptText(frm["txt_input_pass"], true);
                quan_tri.Dia_chi = frm["txt_input_diachi"];
                quan_tri.So_thich = frm["txt_input_sothich"];
                quan_tri.Nghe_Nghiep = frm["txt_input_nghenghiep"];
                quan_tri.Gioi_thieu = frm["txt_input_gioithieu"];
                quan_tri.ID_khu_vuc = frm["select_khuvuc"];
                // New rows record an empty creator and the current time. Tinh_trang_xoa false
                // marks them as not deleted.
                quan_tri.Nguoi_tao = "";
                quan_tri.Ngay_tao = DateTime.Now;
                quan_tri.Tinh_trang_xoa = false;
                _DBContext.Quan_Tris.Add(quan_tri);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Quan_Tri");
            }
            // Calls the GET action again so the dropdown is rebuilt, while the ModelState errors
            // stay for the view.
            return Create();
        }
        #endregion
        #region Sửa admin
        public ActionResult Edit(int id = 0)
        {
            if (Session["TaiKhoan"] == null) return RedirectToAction("Login", "Admin");
            List<SelectListItem> select_khuvuc = l.Select_Khuvuc();
            ViewBag.select_khuvuc = select_khuvuc;
            // Find looks up by primary key, and id defaults to 0 when none is given.
            Quan_Tri quan_tri = _DBContext.Quan_Tris.Find(id);
            // The stored password is decrypted with the same flag used to encrypt it, and it is
            // passed to the view in ViewBag.dichpass.
            ViewBag.dichpass = l.DecryptText(quan_tri.Password, true);

            return View(quan_tri);


        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Edit(int id, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null) return RedirectToAction("Login", "Admin");
            // First throws InvalidOperationException when no admin has this ID.
            var quan_tri = _DBContext.Quan_Tris.First(o => o.ID == id);
            if (string.IsNullOrEmpty(frm["txt_input_hoten"]))
            {
                ModelState.AddModelError("Ho_ten", "Nhập họ và tên");
            }
            if (string.IsNullOrEmpty(frm["txt_input_dienthoai"]))
            {
                ModelState.AddModelError("Dien_thoai", "Nhập số điện thoại");
            }
            if (string.IsNullOrEmpty(frm["txt_input_email"]))
            {
                ModelState.AddModelError("Email", "Nhập email");
            }
            if (string.IsNullOrEmpty(frm["txt_input_pass"]))
            {
                ModelState.AddModelError("Password", "Nhập password");
            }
            else
            {
                if (frm["txt_input_pass"] != frm["txt_input_repass"])
                {
                    ModelState.AddModelError("Password", "Password không giống nhau");
                }
            }
            if (string.IsNullOrEmpty(frm["txt_input_diachi"]))
            {
                ModelState.AddModelError("Dia_chi", "Nhập địa chỉ");
            }
            if (string.IsNullOrEmpty(frm["txt_input_sothich"]))
            {
                ModelState.AddModelError("So_thich", "Nhập sở thích");
            }
            if (string.IsNullOrEmpty(frm["txt_input_nghenghiep"]))
            {
                ModelState.AddModelError("Nghe_Nghiep", "Nhập nghề nghiệp");
            }
            if (string.IsNullOrEmpty(frm["txt_input_gioithieu"]))
            {
                ModelState.AddModelError("Gioi_thieu", "Nhập giới thiệu");
            }

            if (ModelState.IsValid)
            {
                quan_tri.Ho_ten = frm["txt_input_hoten"];
                quan_tri.Anh_dai_dien = frm["thumbnail_input"];
                quan_tri.Dien_thoai = frm["txt_input_dienthoai"];
                quan_tri.Email = frm["txt_input_email"];
                // Every edit re-encrypts the password, so the form must always send the password
                // again, and the check above requires it.
                quan_tri.Password = l.EncryptText(frm["txt_input_pass"], true);
                quan_tri.Dia_chi = frm["txt_input_diachi"];
                quan_tri.So_thich = frm["txt_input_sothich"];
                quan_tri.Nghe_Nghiep = frm["txt_input_nghenghiep"];
                quan_tri.Gioi_thieu = frm["txt_input_gioithieu"];
                quan_tri.ID_khu_vuc = frm["select_khuvuc"];
                String user = "";
                // The editor's session account name replaces Nguoi_tao, and Ngay_tao is reset to
                // the edit time.
                user = Session["TaiKhoan"].ToString();
                quan_tri.Nguoi_tao = user;

                quan_tri.Ngay_tao = DateTime.Now;
                quan_tri.Tinh_trang_xoa = false;

                // Binds posted values whose names match Quan_Tri properties onto the same tracked
                // entity. It runs after the manual assignments, so matching names can overwrite
                // them before SaveChanges persists the row.
                UpdateModel(quan_tri);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Quan_Tri");
            }
            // When validation fails, the GET Edit is rerun to reload the entity, the dropdown and
            // the decrypted password alongside the errors.
            return Edit(id);

        }
        #endregion
    }
}
