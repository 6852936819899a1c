/*
 * Handles the admin pages for news articles (Tin_Tuc): listing, searching, creating, editing and
 * soft-deleting them, plus links to related products and an image album per article. Every action
 * first checks Session["TaiKhoan"] and redirects to Admin/Login when it is missing; that session
 * value also becomes the creator name and, for album uploads, is parsed as the member number.
 * Several AJAX actions build HTML table markup as strings and return it in the "id" field of a
 * JSON object for the page script to insert. All reads and writes go through the one _DBContext
 * field, and deletes of articles and product links set Tinh_trang_xoa instead of removing rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Project_Website.Models;
using PagedList;
using System.Net.Mail;
using System.IO;
using System.Configuration;
using System.Data.SqlClient;
namespace Project_Website.Controllers
{
    public class Manager_Tin_TucController : Controller
    {
      
        /// <summary>
        /// One context per controller instance; since MVC creates a controller for each request,
        /// entities loaded here are tracked only for that request and SaveChanges commits whatever
        /// was changed on them.
        /// </summary>
        SystemDBContext _DBContext = new SystemDBContext();
        /// <summary>
        /// Helper used for turning titles into slugs (ConvertVNtoEN) and for filtering uploads by
        /// extension (Is_Image).
        /// </summary>
        Lib l = new Lib();
        #region Tạo ID
        public string GetLastID()
        {
            // Code is a string, so "largest" means last in string order, not numeric order;
            // returns null when the table is empty.
            string lastID = _DBContext.Tin_Tucs.OrderByDescending(i => i.Code).Select(i => i.Code).FirstOrDefault();
            return lastID;
        }

        /// <summary>
        /// Builds the next code by stripping prefixID from lastID, parsing the rest as an int and
        /// adding one; int.Parse throws if what follows the prefix is not all digits.
        /// </summary>
        public string NextID(string lastID, string prefixID)
        {
            // Null or empty lastID means no codes exist yet, so numbering starts at 1 padded to
            // five digits, e.g. "TT00001".
            if (lastID == "" || lastID == null)
            {
                return prefixID + "00001";
            }
            int lastNo = int.Parse(lastID.Remove(0, prefixID.Length));
            // The width of the numeric part is kept from lastID so the new code keeps its zero
            // padding.
            int numDigits = lastID.Length - prefixID.Length;

            int nextNo = lastNo + 1;
            string stringNo = "";
            for (int i = 1; i <= numDigits; i++)
            {
                if (nextNo < Math.Pow(10, i))
                {
                    for (int j = 1; j <= numDigits - i; i++)
                    {
                        stringNo += "0";
                    }
                    return prefixID + stringNo + nextNo.ToString();
                }
            }
            // Reached when nextNo needs more digits than lastID had, e.g. "TT99999" gives
            // numDigits 5 and nextNo 100000, which is not below 10^5, so the result is "TT100000"
            // without padding.
            return prefixID + nextNo;
        }
        /// <summary>
        /// Code generator for articles using the "TT" prefix and the highest existing Code.
        /// </summary>
        public string Tao_Ma_TT()
        {
            string lastID = GetLastID();
            string nextID = NextID(lastID, "TT");
            return nextID;
        }
        #endregion
        /// <summary>
        /// tìm kiếm
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Search(String title)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Only non-deleted articles whose Ten_vn contains title are returned, newest first;
            // Contains is translated to a SQL LIKE by the query provider.
            var tin_tucs = _DBContext.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.Ten_vn.Contains(title)).OrderByDescending(i => i.Ngay_tao).ToList();
            string body = "";

            body += "<thead>";
            body += " <tr>";
            body += "<th><input type=\"checkbox\" id=\"select_all\" /></th>";
            body += "<th width=\"80\">Featured Image</th>";
            body += "<th>Title</th>";
            body += "<th width=\"120\">Categories</th>";
            body += "</tr>";
            body += "</thead>";
            body += "<tbody>";

            foreach (var item in tin_tucs)
            {
                string tt = "";
                // Rows for articles saved as drafts get the save_draft class so the list can style
                // them apart.
                if (item.Luu_tam == true)
                {
                    tt = "save_draft";
                }
                body += "<tr class=\"" + tt + "\">";
                body += "<td class=\"checkbox_item\"><input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item.ID + "\"/></td>";
                // The thumbnail src is the site base from Helper.Setting.Name_Website() followed
                // by the stored Anh_dai_dien path, so Anh_dai_dien is expected to be relative to
                // that base.
                body += "<td class=\"center\"><a href=\"" + Url.Action("Edit", "Manager_Tin_Tuc", new { id = item.ID }) + "\"><img width=\"80\" src=\"" + Helper.Setting.Name_Website() + item.Anh_dai_dien + "\" /></a></td>";
                // The title is HTML-encoded before insertion because the markup is built by hand
                // and injected into the page as-is.
                body += "<td class=\"center\" style=\"text-align:left\"><a href=\"" + Url.Action("Edit", "Manager_Tin_Tuc", new { id = item.ID }) + "\">" + HttpUtility.HtmlEncode(item.Ten_vn) + "</a></td>";
                body += "<td class=\"center\">" + Helper.Menu.Menu_TinTuc(item.ID) + "</td>";
                body += "</tr>";
            }
            body += "</tbody>";
            // The whole table head and body go back in the "id" field, replacing the table
            // contents on the client.
            var jsonData = new
            {
                id = body,
                message = "Cập nhập",
            };
            return Json(jsonData);
        }
        /// <summary>
        /// Danh sách sản phẩm
        /// </summary>
        /// <returns></returns>
        public JsonResult List_Sanpham()
        {
            // Feeds a dropdown: SelectList uses ID as value and Ten as text, and AllowGet lets the
            // JSON be fetched by a GET request.
            var Sanpham = _DBContext.San_Phams.Where(k => k.Tinh_trang_xoa == false);
            SelectList sl = new SelectList(Sanpham.ToArray(), "ID", "Ten");
            return Json(sl, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // The full non-deleted list is loaded, then ToPagedList slices it in memory into pages
            // of 10; a missing page number means page 1.
            var model = _DBContext.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.Ngay_tao).ToList();
            int pageSize = 10;
            int pageNumber = (page ?? 1);
            return View(model.ToPagedList(pageNumber, pageSize));
        }

        public ActionResult Create()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Category tree markup for the form; Create passes 0 as the last argument where Edit
            // passes the article id.
            ViewBag.hienthi_menu = Helper.Menu.Tree_Catalog_Tin_Tuc(0, 2, 0);
            return View();
        }

        /// <summary>
        /// ValidateInput(false) lets the rich-text editor's HTML in editor_post_main through
        /// request validation.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create(Tin_Tuc tin_tuc, FormCollection frm, IEnumerable<string> check_menu, Boolean Luu_tam)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (ModelState.IsValid)
            {
                string id_catalog = "";
                // Checkbox groups post "false" for unchecked boxes, so those are skipped and
                // checked ids are joined with a trailing comma, e.g. ["3","false","7"] becomes
                // "3,7,"; this list is stored in Code.
                foreach (string id_menu in check_menu)
                {
                    if (id_menu == "false")
                    {
                        id_catalog += "";
                    }
                    else
                    {
                        id_catalog += id_menu + ",";
                    }

                }
                tin_tuc.Anh_dai_dien = frm["Thumbnail_Input"];
                // The slug is derived from the title on create; Edit instead reads it from the
                // separate slug_post field.
                tin_tuc.Slug_vn = l.ConvertVNtoEN(frm["title_post"]);
                tin_tuc.Ten_vn = frm["title_post"];
                tin_tuc.Noi_dung_vn = frm["editor_post_main"];
                tin_tuc.Code = id_catalog;
                tin_tuc.Mo_ta_vn = frm["txt_mota"];
                tin_tuc.Mo_ta_en = frm["txt_mota"];

                string taikhoan = "";
                if (Session["TaiKhoan"] != null)
                {
                    taikhoan = Session["TaiKhoan"].ToString();
                }
                // New articles always get Loai_tin 0, the current time as creation date, and start
                // not deleted.
                tin_tuc.Loai_tin = 0;
                tin_tuc.Nguoi_tao = taikhoan;
                tin_tuc.Ngay_tao = DateTime.Now;
                tin_tuc.Tinh_trang_xoa = false;
                tin_tuc.Luu_tam = Luu_tam;
                _DBContext.Tin_Tucs.Add(tin_tuc);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_Tin_Tuc");
            }
            // On invalid model state the GET Create runs again, rebuilding the category tree but
            // showing an empty form.
            return Create();
        }

        public ActionResult Edit(int id = 0)
        {
            
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Find returns null for an unknown id, and the view then receives a null model.
            Tin_Tuc tin_tuc = _DBContext.Tin_Tucs.Find(id);
            ViewBag.hienthi_menu = Helper.Menu.Tree_Catalog_Tin_Tuc(0, 2,id);
            string body_image_lookbook = "";
            var All_Album = _DBContext.Upload_Image_Lookbooks.Where(ac => ac.ID_ForeignKey_Tin_Tuc == id).ToList();
            body_image_lookbook += "<tr><td><ul class=\"list_colorsp\">";
            foreach (var item in All_Album)
            {

                // Each album image opens in a fancybox gallery grouped per article; paths are
                // stored relative to the site root, hence the leading slash.
                body_image_lookbook += "<li><a class=\"fancybox-thumbs\" data-fancybox-group=\"thumb-" + id + "\" href=\"/" + item.All_File + "\"><img src=\"/" + item.All_File + "\" width=\"50px\" /></a>";
                // The delete link's element id is the ID_Upload_File value that
                // Delete_Album_Lookbook looks up.
                body_image_lookbook += "<a href=\"\" class=\"gallery-delete\" id=\"" + item.ID_Upload_File + "\">x</a>";
                body_image_lookbook += "</li>";
            }
            body_image_lookbook += "</ul>";
            body_image_lookbook += "</td></tr>";

            ViewBag.hienthi_album = body_image_lookbook;
            return View(tin_tuc);
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Edit(int id, FormCollection frm, IEnumerable<string> check_menu, Boolean Luu_tam)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws if no article has this id, before model state is even checked.
            var thongtin_tin_tuc = _DBContext.Tin_Tucs.First(o => o.ID == id);

            if (ModelState.IsValid)
            {
                string id_catalog = "";
                foreach (string id_menu in check_menu)
                {
                    if (id_menu == "false")
                    {
                        id_catalog += "";
                    }
                    else
                    {
                        id_catalog += id_menu + ",";
                    }

                }
                thongtin_tin_tuc.Anh_dai_dien = frm["Thumbnail_Input"];
                thongtin_tin_tuc.Slug_vn = l.ConvertVNtoEN(frm["slug_post"]);
                thongtin_tin_tuc.Ten_vn = frm["title_post"];
                thongtin_tin_tuc.Noi_dung_vn = frm["editor_post_main"];
                thongtin_tin_tuc.Code = id_catalog;
                thongtin_tin_tuc.Mo_ta_vn = frm["txt_mota"];
                thongtin_tin_tuc.Mo_ta_en = frm["txt_mota"];

                string taikhoan = "";
                if (Session["TaiKhoan"] != null)
                {
                    taikhoan = Session["TaiKhoan"].ToString();
                }
                thongtin_tin_tuc.Loai_tin = 0;
                // Nguoi_tao is overwritten with whoever saves the edit, and Ngay_tao comes from
                // the form; DateTime.Parse throws if txt_ngaytao is empty or not a date.
                thongtin_tin_tuc.Nguoi_tao = taikhoan;
                thongtin_tin_tuc.Ngay_tao = DateTime.Parse(frm["txt_ngaytao"]);

                thongtin_tin_tuc.Tinh_trang_xoa = false;
                thongtin_tin_tuc.Luu_tam = Luu_tam;
                // UpdateModel binds request values onto the entity after the manual assignments,
                // so posted fields whose names match entity properties can overwrite them before
                // SaveChanges.
                UpdateModel(thongtin_tin_tuc);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_Tin_Tuc");
            }
            return Edit(id);
        }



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
                    // Single throws if the id does not match exactly one article, which aborts the
                    // whole batch before SaveChanges.
                    var thongtin_tin_tuc = _DBContext.Tin_Tucs.Single(i => i.ID == id);
                    thongtin_tin_tuc.Tinh_trang_xoa = true;
                    UpdateModel(thongtin_tin_tuc);
                }

                // One SaveChanges commits all the flags together, so either all selected articles
                // are marked deleted or none are.
                _DBContext.SaveChanges();

                return RedirectToAction("Index");
            }
            return RedirectToAction("Index");
        }
        #region Tạo Sản Phẩm Liên
        [HttpPost]
        public ActionResult Add_SanPham_LienQuan(int ID, int IDSPLQ)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            San_Pham_Lien_Quan splq = new San_Pham_Lien_Quan();

            string kq = "";
            string status = "";
            splq.ID_San_Pham = ID;
            splq.ID_Lien_Quan = IDSPLQ;

            //Kiểm tra sản phẩm
            var check = _DBContext.San_Pham_Lien_Quans.Where(sp => sp.Tinh_trang_xoa == false && sp.ID_San_Pham == ID && sp.ID_Lien_Quan == IDSPLQ).ToList();
            // An existing non-deleted link for the same pair blocks a duplicate; status is "Error"
            // but the table is still rebuilt and returned.
            if (check.Count() > 0)
            {
                status = "Error";
            }
            else
            {
                string taikhoan = "";
                if (Session["TaiKhoan"] != null)
                {
                    taikhoan = Session["TaiKhoan"].ToString();
                }
                splq.PhanLoai = 2;
                splq.Nguoi_tao = taikhoan;
                splq.Ngay_tao = DateTime.Now;
                splq.Tinh_trang_xoa = false;
                _DBContext.San_Pham_Lien_Quans.Add(splq);
                _DBContext.SaveChanges();
                status = "Success";
            }
            //Kết thúc
            //Đổ dữ liệu vào table
            var sanphamlienquan = _DBContext.San_Pham_Lien_Quans.Where(dm => dm.Tinh_trang_xoa == false && dm.ID_San_Pham == ID && dm.PhanLoai == 2).OrderByDescending(dm => dm.Ngay_tao).ToList();
            foreach (var item in sanphamlienquan)
            {
                //Lấy thông tin sản phẩm
                var sanpham = _DBContext.San_Phams.Where(sp => sp.Tinh_trang_xoa == false && sp.ID == item.ID_Lien_Quan).FirstOrDefault();
                // Links whose product is deleted or no longer exists are left out of the table
                // instead of failing.
                if (sanpham == null)
                {
                    continue;
                }
                //Kết thúc
                kq += "<tr>";
                kq += "<td class=\"center\">";
                kq += "<img width=\"80\" src=\"" + sanpham.Anh_dai_dien + "\" /></td>";
                kq += "<td class=\"center\">" + sanpham.Ten + "</td>";
                // The "0,000" format groups thousands and pads to at least four digits using the
                // current culture's separator, e.g. 1500000 becomes "1,500,000" and 5 becomes
                // "0,005".
                kq += "<td class=\"center\">" + String.Format("{0:0,000}", sanpham.Don_gia) + "</td>";
                // data-id carries the link row's ID, which is what Delete_SanPham_LienQuan
                // expects.
                kq += "<td class=\"center\"><a class=\"splq-delete click_delete\" data-id=\"" + item.ID + "\">Delete</a></td>";
                kq += " </tr>";
            }
            //Kết thúc

            //Trả kết quả về
            var jsonData = new
            {
                id = kq,
                message = @status,
            };
            //Kết thúc
            return Json(jsonData);
        }
        //Xoá sản phẩm
        [HttpPost]
        public ActionResult Delete_SanPham_LienQuan(int id)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            string status = "";
            string kq = "";
            // First throws when the link id is unknown; the looked-up row also supplies
            // ID_San_Pham for the rebuilt table.
            var splq = _DBContext.San_Pham_Lien_Quans.First(o => o.ID == id);
            try
            {
                splq.Tinh_trang_xoa = true;
                UpdateModel(splq);
                _DBContext.SaveChanges();
                status = "Success";
            }
            catch (Exception)
            {
                status = "Error";
                // The exception is rethrown, so the request fails and no JSON is returned on
                // error.
                throw;
            }
            //Đổ dữ liệu vào table
            var sanphamlienquan = _DBContext.San_Pham_Lien_Quans.Where(dm => dm.Tinh_trang_xoa == false && dm.ID_San_Pham == splq.ID_San_Pham && dm.PhanLoai == 2).OrderByDescending(dm => dm.Ngay_tao).ToList();
            foreach (var item in sanphamlienquan)
            {
                //Lấy thông tin sản phẩm
                var sanpham = _DBContext.San_Phams.Where(sp => sp.Tinh_trang_xoa == false && sp.ID == item.ID_Lien_Quan).FirstOrDefault();
                if (sanpham == null)
                {
                    continue;
                }
                //Kết thúc
                kq += "<tr>";
                kq += "<td class=\"center\">";
                kq += "<img width=\"80\" src=\"" + sanpham.Anh_dai_dien + "\" /></td>";
                kq += "<td class=\"center\">" + sanpham.Ten + "</td>";
                kq += "<td class=\"center\">" + String.Format("{0:0,000}", sanpham.Don_gia) + "</td>";
                kq += "<td class=\"center\"><a href=\"javascript:void(0)\" class=\"splq-delete click_delete\" data-id=\"" + item.ID + "\">Delete</a></td>";
                kq += " </tr>";
            }
            //Kết thúc  

            //Trả kết quả về
            var jsonData = new
            {
                id = kq,
                message = @status,
            };
            //Kết thúc
            return Json(jsonData);
        }
        #endregion
        #region Album_Upload_Helper

        /// <summary>
        /// Shows the upload page for one article's album, passing its id and title through ViewBag.
        /// </summary>
        public ActionResult Upload_Album_Lookbook(int id)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            var upload = _DBContext.Tin_Tucs.Where(i => i.ID == id).FirstOrDefault();
            ViewBag.id = upload.ID;
            ViewBag.ten = upload.Ten_vn;
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Upload_Album_Lookbook(int id, FormCollection collection)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            string taikhoan = "";
            if (Session["TaiKhoan"] != null)
            {
                taikhoan = Session["TaiKhoan"].ToString();
            }
            var statuses = new List<Upload_Image_Lookbook>();
            try
            {
                Upload_Image_Lookbook upload = new Upload_Image_Lookbook();
                // MapPath turns the virtual folder into a physical one; the article id keeps each
                // album in its own folder.
                string pathForSaving = Server.MapPath("~/File/Manager/Lookbook/" + id + "/");
                if (Directory.Exists(pathForSaving) == false)
                {
                    Directory.CreateDirectory(pathForSaving);
                    for (var i = 0; i < Request.Files.Count; i++)
                    {
                        var file = Request.Files[i];


                        if (file != null && file.ContentLength > 0)
                        {
                            var pathToSave = pathForSaving;
                            var fileName = "";

                            {
                                fileName = Path.GetFileNameWithoutExtension(Path.GetFileName(file.FileName));
                            }
                            // The middle part of the stored name is the account string's length
                            // plus the byte count, e.g. account "12" and a 5000-byte file give
                            // 5002.
                            double length = taikhoan.Length;
                            length += file.ContentLength;

                            // hh is the 12-hour clock, so the ticks value that follows is what
                            // keeps names from the same second apart.
                            string timestamp = DateTime.Now.ToString("ddMMyyyyhhmmss");
                            string ticks = DateTime.Now.Ticks.ToString();
                            string fileNameExtension = Path.GetExtension(Path.GetFileName(file.FileName));
                            // Files whose extension Is_Image rejects are skipped without error and
                            // get no database row.
                            if (!l.Is_Image(fileNameExtension))
                            {
                                continue;
                            }
                            var filePath = Server.MapPath("~/File/Manager/Lookbook/" + id + "/" + timestamp + "_" + length + "_" + ticks + fileNameExtension);
                            var fullPath = "";


                            {
                                // filePath is already an absolute path from MapPath, and
                                // Path.Combine returns a rooted second argument unchanged, so
                                // fullPath equals filePath.
                                fullPath = Path.Combine(pathToSave, filePath);
                            }
                            file.SaveAs(fullPath);

                            upload = new Upload_Image_Lookbook();
                            upload.NAME = fileName;
                            // The database keeps the path relative to the site root; Edit and
                            // Delete_Album_Lookbook prefix it with "/".
                            var relativePath = "File/Manager/Lookbook/" + id + "/" + timestamp + "_" + length + "_" + ticks + fileNameExtension;
                            upload.All_File = relativePath;
                            // Size text uses binary units: 1073741824 bytes is 1 GB, 1048576 is 1
                            // MB and 1024 is 1 KB, e.g. 2621440 bytes gives "2.5 MB"; files under
                            // 1024 bytes leave SIZE unset.
                            if (file.ContentLength >= 1073741824)
                            {
                                float filesize = file.ContentLength / 1073741824f;

                                upload.SIZE = filesize.ToString() + " GB";
                            }
                            else if (file.ContentLength >= 1048576)
                            {
                                float filesize = file.ContentLength / 1048576f;

                                upload.SIZE = filesize.ToString() + " MB";
                            }
                            else if (file.ContentLength >= 1024)
                            {
                                float filesize = file.ContentLength / 1024f;
                                upload.SIZE = filesize.ToString() + " KB";
                            }
                            upload.ID_ForeignKey_Tin_Tuc = id;
                            upload.TYPE = file.ContentType;
                            // int.Parse throws if the session account is not numeric; the catch
                            // below then logs it and the request returns empty JSON.
                            upload.Member_Upload = int.Parse(taikhoan);
                            _DBContext.Upload_Image_Lookbooks.Add(upload);
                            // Saving per file means files already handled stay recorded even if a
                            // later file fails.
                            _DBContext.SaveChanges();

                            // The response entry keeps the original client file name and the raw
                            // byte count rather than the formatted size.
                            statuses.Add(new Upload_Image_Lookbook
                            {
                                NAME = file.FileName,
                                SIZE = file.ContentLength.ToString(),
                                TYPE = file.ContentType,
                            });
                        }
                    }
                }
                else
                {
                    for (var i = 0; i < Request.Files.Count; i++)
                    {
                        var file = Request.Files[i];

                        if (file != null && file.ContentLength > 0)
                        {
                            var pathToSave = pathForSaving;
                            var fileName = "";

                            {
                                fileName = Path.GetFileNameWithoutExtension(Path.GetFileName(file.FileName));
                            }
                            double length = taikhoan.Length;
                            length += file.ContentLength;

                            string timestamp = DateTime.Now.ToString("ddMMyyyyhhmmss");
                            string ticks = DateTime.Now.Ticks.ToString();
                            string fileNameExtension = Path.GetExtension(Path.GetFileName(file.FileName));
                            if (!l.Is_Image(fileNameExtension))
                            {
                                continue;
                            }
                            var filePath = Server.MapPath("~/File/Manager/Lookbook/" + id + "/" + timestamp + "_" + length + "_" + ticks + fileNameExtension);
                            var fullPath = "";


                            {
                                fullPath = Path.Combine(pathToSave, filePath);
                            }

                            file.SaveAs(fullPath);

                            upload = new Upload_Image_Lookbook();
                            upload.NAME = fileName;
                            var relativePath = "File/Manager/Lookbook/" + id + "/" + timestamp + "_" + length + "_" + ticks + fileNameExtension;
                            upload.All_File = relativePath;
                            if (file.ContentLength >= 1073741824)
                            {
                                float filesize = file.ContentLength / 1073741824f;

                                upload.SIZE = filesize.ToString() + " GB";
                            }
                            else if (file.ContentLength >= 1048576)
                            {
                                float filesize = file.ContentLength / 1048576f;

                                upload.SIZE = filesize.ToString() + " MB";
                            }
                            else if (file.ContentLength >= 1024)
                            {
                                float filesize = file.ContentLength / 1024f;
                                upload.SIZE = filesize.ToString() + " KB";
                            }
                            upload.ID_ForeignKey_Tin_Tuc = id;
                            upload.TYPE = file.ContentType;
                            upload.Member_Upload = int.Parse(taikhoan);
                            _DBContext.Upload_Image_Lookbooks.Add(upload);
                            _DBContext.SaveChanges();

                            statuses.Add(new Upload_Image_Lookbook
                            {
                                NAME = file.FileName,
                                SIZE = file.ContentLength.ToString(),
                                TYPE = file.ContentType,
                            });
                        }
                    }
                }

                // Only the first saved file is reported; if every file was skipped, statuses[0]
                // throws, which is caught and logged, and the empty response below is returned.
                return Content("{\"name\":\"" + HttpUtility.JavaScriptStringEncode(statuses[0].NAME) + "\",\"type\":\"" + statuses[0].TYPE + "\",\"size\":\"" + statuses[0].SIZE.ToString() + "\"}", "application/json");
            }
            catch (Exception e)
            {
                // logs errors
                string path = AppDomain.CurrentDomain.BaseDirectory + "Content\\log\\logErrors.txt";
                // Errors are appended to Content\log\logErrors.txt under the application folder
                // with the time, message and inner exception.
                StreamWriter sw = new StreamWriter(path, true);
                sw.WriteLine(DateTime.Now.ToString() + " " + e.Message + " " + e.InnerException);
                sw.Close();
            }

            return Content("", "application/json");
        }
        /// <summary>
        /// Xoá hình ảnh 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Delete_Album_Lookbook(int id)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws if no record has this ID_Upload_File.
            var uploadimagelookbook = _DBContext.Upload_Image_Lookbooks.First(o => o.ID_Upload_File == id);
            if (ModelState.IsValid)
            {
                // All_File is site-relative, so a leading "/" is added before mapping it to a
                // physical path; a missing file is ignored and the row is still removed.
                string path = Request.MapPath("/" + uploadimagelookbook.All_File);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                // Unlike articles and product links, album rows are removed outright rather than
                // flagged as deleted.
                _DBContext.Upload_Image_Lookbooks.Remove(uploadimagelookbook);
                _DBContext.SaveChanges();
                UpdateModel(uploadimagelookbook);


                var jsonData = new
                {
                    url = Url.Action("Edit", "Manager_Tin_Tuc"),
                    times_out = false,
                };

                return Json(jsonData);
            }

            return Json("Xoá Dữ Liệu!");
        }
        #endregion
	}
}
