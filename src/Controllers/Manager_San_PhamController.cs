/*
 * Serves the admin screens for San_Pham records, their colours, per-colour image albums and
 * related-record links, plus two quick-view endpoints that need no login. Nearly every admin
 * action first checks Session["TaiKhoan"] and sends the caller to Admin/Login when it is missing.
 * The same session value is stored as creator, editor or uploader. Records in San_Phams,
 * Mau_San_Phams and San_Pham_Lien_Quans are never removed here: deleting sets Tinh_trang_xoa to
 * true, and every listing keeps only rows where it is false. Album images are the exception and
 * are removed from both disk and table. Many actions build HTML as strings and return it inside
 * JSON, so that markup must match what the page scripts expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Project_Website.Models;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Configuration;
using PagedList;
using Project_Website.Helper;

namespace Project_Website.Controllers
{
    public class Manager_San_PhamController : Controller
    {
        /// <summary>
        /// The one context every action uses; nothing reaches the database until an action calls
        /// SaveChanges.
        /// </summary>
        SystemDBContext _DBContext = new SystemDBContext();
        /// <summary>
        /// Used for slug conversion in Create and Edit and for the extension check in the album
        /// upload.
        /// </summary>
        Lib l = new Lib();
        //Danh lai ID
        #region Management id
        /// <summary>
        /// lay id
        /// </summary>
        /// <returns></returns>
        public string GetLastID()
        {
            // Code is sorted as a string, so the result is the largest Code in text order. For
            // fixed-width, zero-padded codes such as SP00009 and SP00010 this matches numeric
            // order. The result is null when the table is empty.
            return _DBContext.San_Phams.OrderByDescending(i => i.Code).Select(i => i.Code).FirstOrDefault();
        }
        /// <summary>
        /// tao moi
        /// </summary>
        /// <param name="lastID"></param>
        /// <param name="prefixID"></param>
        /// <returns></returns>
        public string NextID(string lastID, string prefixID)
        {
            // A null or empty last ID starts the sequence: prefix SP gives SP00001.
            if (lastID == "" || lastID == null)
            {
                return prefixID + "00001";
            }
            else
            {
                // Strips the prefix and adds one to the rest: SP00009 with prefix SP gives num 10.
                // int.Parse throws if the remainder is not numeric.
                int num = int.Parse(lastID.Remove(0, prefixID.Length)) + 1;
                // len is the digit width to keep, 5 for SP00009.
                int len = lastID.Length - prefixID.Length;
                string zeros = "";
                // Finds the smallest power of ten above num, which gives num's digit count; the
                // padding is len minus that count.
                for (int i = 1; i <= len; i++)
                    if (num < Math.Pow(10, i))
                    {
                        for (int j = 1; j <= len - i; i++)
                            zeros = zeros + "0";
                        return prefixID + zeros + num.ToString();
                    }
                // Reached when num has more digits than len: SP99999 gives 100000, so the result
                // is SP100000 with no padding.
                return prefixID + num;
            }
        }
        /// <summary>
        /// Chains GetLastID into NextID with the SP prefix.
        /// </summary>
        public String Tao_Ma_SP()
        {
            string lastId = GetLastID();
            string nextId = NextID(lastId, "SP");
            return nextId;
        }
        #endregion
        // list
        public JsonResult List_Sanpham()
        {
            var data = _DBContext.San_Phams.Where(k => k.Tinh_trang_xoa == false);
            // SelectList uses ID as each option value and Ten as its text. AllowGet is needed
            // because MVC refuses JSON replies to GET by default, and this action has no HttpPost
            // attribute.
            return Json(new SelectList(data.ToArray(), "ID", "Ten"), JsonRequestBehavior.AllowGet);
        }
        //search
        [HttpPost]
        public ActionResult Search(String title)
        {
            // Every admin action starts with this check; with no TaiKhoan session value nothing
            // else runs.
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Substring match on Ten over non-deleted records, newest Ngay_tao first.
            List<San_Pham> query = _DBContext.San_Phams.Where(i => i.Tinh_trang_xoa == false && i.Ten.Contains(title)).OrderByDescending(i => i.Ngay_tao).ToList();
            // Builds the whole table, header and body, as one string for the client to insert, so
            // the order of cells in each row must follow the header order.
            String html = "";
            html += "<thead>";
            html += " <tr>";
            html += "<th><input type=\"checkbox\" id=\"select_all\" /></th>";
            html += "<th width=\"80\">Featured Image</th>";
            html += "<th>Title</th>";
            html += "<th>Price</th>";
            html += "<th>Categories</th>";
            html += "<th>Quantity</th>";
            html += "</tr>";
            html += "</thead>";
            html += "<tbody>";
            foreach (var item in query)
            {
                string class_item = "";
                // Records saved with Luu_tam true get the save_draft row class.
                if (item.Luu_tam == true)
                {
                    class_item = "save_draft";
                }
                html += "<tr class=\"" + class_item + "\">";
                html += "<td class=\"checkbox_item\"><input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item.ID + "\"/></td>";
                // The image URL is Setting.Name_Website() followed directly by Anh_dai_dien; no
                // separator is added between the two.
                html += "<td class=\"center\"><a href=\"" + Url.Action("Edit", "Manager_San_Pham", new { @id = item.ID }) + "\"><img width=\"80\" src=\"" + Project_Website.Helper.Setting.Name_Website() + item.Anh_dai_dien + "\" /></a></td>";
                // Ten is HTML-encoded before it goes into the link text.
                html += "<td class=\"center\" style=\"text-align:left\"><a href=\"" + Url.Action("Edit", "Manager_San_Pham", new { @id = item.ID }) + "\">" + HttpUtility.HtmlEncode(item.Ten) + "</a></td>";
                // The price cell comes from three separate if tests, not an else chain, so each
                // condition is checked on its own.
                if (item.Tinh_trang_hang ==1 && item.Don_gia ==0)
                {
                    html += "<td class=\"center\">Contact us</td>";
                }
                if (item.Tinh_trang_hang == 2)
                {
                    html += "<td class=\"center\">Out of stock</td>";
                }
                if (item.Don_gia > 0)
                {
                    // Format {0:0,000} groups thousands with the current culture's separator and
                    // pads to at least four digits: 1500000 gives 1,500,000 and 500 gives 0,500.
                    html += "<td class=\"center\">" + String.Format("{0:0,000}", item.Don_gia) + "</td>";
                }
                // The Categories cell comes from the Menu helper for this record.
                html += "<td class=\"center\">" + Menu.Menu_SanPham(item.ID) + "</td>";
                html += "<td class=\"center\">" + item.So_luong + "</td>";
                html += "</tr>";
            }
            html += "</tbody>";
            // The reply is to a POST, so AllowGet is not needed; Message is fixed text.
            var config = new { Data = html, Message = "Cập nhập" };
            return Json(config);
        }
        //[Admin/Index]
        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Loads every non-deleted record into memory, newest first, then pages the list in
            // memory.
            List<San_Pham> query = _DBContext.San_Phams.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.Ngay_tao).ToList();
            int pageSizes = 10;
            // A missing page defaults to 1; with 10 per page, page 3 shows items 21 to 30.
            int pageIndexs = (page ?? 1);
            return View(query.ToPagedList(pageIndexs, pageSizes));
        }
        //_____________________________________________________Create______________________________________//
        //[Get:Create]
        public ActionResult Create()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }

            // Markup from the Menu helpers reaches the view through ViewBag. Size_SanPham gets 0
            // in the position where Edit passes the record's id.
            ViewBag.hienthi_menu = Menu.Create_SanPham(0, 1);
            ViewBag.hienthi_editsize = Menu.Size_SanPham(0, 0,false);
            return View();
        }
        //[Post:Create]
        #region [Create folder in View]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create(San_Pham san_pham, FormCollection frm, IEnumerable<string> select_item, Boolean Luu_tam, IEnumerable<string> txt_size)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }

            // A new GUID in N format (32 hex digits, no dashes) names this record's media folder.
            // It is stored in Folder, and the album upload later builds its paths under that
            // folder.
            String guid = System.Guid.NewGuid().ToString("N");
            string path = Server.MapPath("~/File/Manager/Shop/" + guid + "/");
            // The folder is created before validation, so it exists on disk even when ModelState
            // is invalid and no record is saved.
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            {
                if (ModelState.IsValid)
                {
                    var id_catalog = "";
                    // Entries equal to "false" are dropped; every other value is added with a
                    // trailing comma, so 3, false, 7 gives "3,7,".
                    foreach (string item in select_item)
                    {
                        if (item == "false")
                        {
                            id_catalog = id_catalog + "";
                        }
                        else
                        {
                            id_catalog = id_catalog + item + ",";
                        }
                    }
                    var size = "";
                    // Sizes are filtered the same way: S, false, M gives "S,M,".
                    foreach (string item in txt_size)
                    {
                        if (item == "false")
                        {
                            size = size + "";
                        }
                        else
                        {
                            size = size + item + ",";
                        }
                    }
                    // Code receives the comma list built from select_item.
                    san_pham.Code = id_catalog;
                    san_pham.Anh_dai_dien = frm["Thumbnail_Input"];
                    // The slug is derived from the posted title; Edit takes it from the separate
                    // txt_slug field instead.
                    san_pham.Slug = l.ConvertVNtoEN(frm["title_post"]);
                    san_pham.Ten = frm["title_post"];
                    san_pham.Noi_dung = frm["editor_post_main"];
                    san_pham.Size = size;
                    // int.Parse throws FormatException on blank or non-numeric text and
                    // OverflowException beyond the Int32 range, so a blank price or quantity fails
                    // the request.
                    san_pham.Don_gia = int.Parse(frm["txt_giasp"]);
                    san_pham.So_luong = int.Parse(frm["txt_soluong"]);
                    san_pham.Gia_khuyen_mai = int.Parse(frm["txt_giakhuyenmai"]);
                    san_pham.Tinh_trang_hang = int.Parse(frm["select_tinhtrang"]);
                    // Links the record to the directory created above.
                    san_pham.Folder = guid;
                    var Nguoi_tao = "";
                    if (Session["TaiKhoan"] != null)
                    {
                        Nguoi_tao = Session["TaiKhoan"].ToString();
                    }
                    san_pham.Nguoi_tao = Nguoi_tao;
                    san_pham.Ngay_tao = DateTime.Now;
                    san_pham.Tinh_trang_xoa = false;
                    san_pham.Luu_tam = Luu_tam;
                    _DBContext.San_Phams.Add(san_pham);
                    _DBContext.SaveChanges();

                    // san_pham.ID is read after SaveChanges, so the redirect points at the record
                    // just stored.
                    return RedirectToAction("Edit", "Manager_San_Pham", new { @id = san_pham.ID });

                }
            }

            // When the model is invalid, the GET logic runs again, rebuilding the ViewBag menus
            // and rendering Create.
            return Create();

        }
        #endregion
        //___________________________________________________________Edit_____________________________________//
        //[Get:Edit]
        public ActionResult Edit(int id = 0)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }

            // Find looks the record up by primary key.
            San_Pham san_pham = _DBContext.San_Phams.Find(id);
            List<Danh_Muc> list_dm_sp = _DBContext.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == 1).ToList();
            ViewBag.hienthi_menu = Menu.Edit_Menu_SanPham(0, 1, san_pham.ID);
            // Each non-deleted colour of this record becomes one row: a swatch, a link to that
            // colour's album upload page, its thumbnails and a delete button.
            var list_color = _DBContext.Mau_San_Phams.Where(color => color.Tinh_trang_xoa == false && color.ID_ForeignKey_SanPham == id).ToList();
            string html_color = "";
            foreach (var item_color in list_color)
            {
                html_color += "<tr>";
                // Ma_mau is written after a "#" as the CSS background, so it is stored as a hex
                // colour code without the hash.
                html_color += "<td class=\"center\"><span style=\"background:#" + item_color.Ma_mau + ";display: block;width: 50px;height: 23px;\"></td>";
                html_color += "<td class=\"center\"><a href=\"/Manager_San_Pham/Upload_Album_San_Pham?ID_SanPham=" + id + "&ID_Mau=" + item_color.ID + "\">" + item_color.Ten_mau + "</a></td>";
                html_color += "<td class=\"center\">";
                html_color += "<ul class=\"list_colorsp\">";
                // Album images are keyed to the colour's ID through ID_ForeignKey_SanPham, not to
                // the record's ID; one query runs per colour.
                var List_Image = _DBContext.Upload_Image_San_Phams.Where(ac => ac.ID_ForeignKey_SanPham == item_color.ID).ToList();
                foreach (var item in List_Image)
                {
                    // Thumbnails of one colour share a fancybox group named after Ma_mau. All_File
                    // is stored relative, so the leading slash makes it site-rooted.
                    html_color += "<li><a class=\"fancybox-thumbs\" data-fancybox-group=\"thumb-" + item_color.Ma_mau + "\" href=\"/" + item.All_File + "\"><img src=\"/" + item.All_File + "\" width=\"50px\" /></a>";
                    // The anchor id carries ID_Upload_File, the key that Delete_Album_San_Pham
                    // takes.
                    html_color += "<a href=\"\" class=\"gallery-delete\" id=\"" + item.ID_Upload_File + "\">x</a>";
                    html_color += "</li>";
                }
                html_color += "</ul>";
                html_color += "</td>";
                // data-id carries the colour ID that Delete_Color takes.
                html_color += "<td><a class=\"button_delete\" data-id=\"" + item_color.ID + "\">Delete</a></td>";
                html_color += "</tr>";
            }
            ViewBag.hienthi_mausp = html_color;
            // Passes this record's id where Create passes 0.
            ViewBag.hienthi_editsize = Menu.Size_SanPham(0, id,false);
            return View(san_pham);

        }
        //[Post:Edit]
        #region [Edit folder in View]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Edit(int id, FormCollection frm, IEnumerable<string> select_item, Boolean Luu_tam, IEnumerable<string> txt_size)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws InvalidOperationException when no record has this id.
            San_Pham san_pham = _DBContext.San_Phams.First(o => o.ID == id);
            if (ModelState.IsValid)
            {

                var id_catalog = "";
                // Same "false"-dropping join as in Create.
                foreach (string item in select_item)
                {
                    if (item == "false")
                    {
                        id_catalog = id_catalog + "";
                    }
                    else
                    {
                        id_catalog = id_catalog + item + ",";
                    }
                }
                var size = "";
                foreach (string item in txt_size)
                {
                    if (item == "false")
                    {
                        size = size + "";
                    }
                    else
                    {
                        size = size + item + ",";
                    }
                }
                san_pham.Code = id_catalog;
                san_pham.Anh_dai_dien = frm["Thumbnail_Input"];
                // The slug comes from txt_slug, so it can differ from the title.
                san_pham.Slug = l.ConvertVNtoEN(frm["txt_slug"]);
                san_pham.Ten = frm["title_post"];
                san_pham.Noi_dung = frm["editor_post_main"];
                san_pham.Size = size;
                san_pham.Don_gia = int.Parse(frm["txt_giasp"]);
                san_pham.So_luong = int.Parse(frm["txt_soluong"]);
                san_pham.Gia_khuyen_mai = int.Parse(frm["txt_giakhuyenmai"]);
                san_pham.Tinh_trang_hang = int.Parse(frm["select_tinhtrang"]);
                var Nguoi_sua = "";
                if (Session["TaiKhoan"] != null)
                {
                    Nguoi_sua = Session["TaiKhoan"].ToString();
                }
                san_pham.ID_update = (Nguoi_sua);
                // Ngay_tao is overwritten from the posted text. DateTime.Parse uses the server
                // culture and throws on blank or unparseable input. Listings sort by Ngay_tao, so
                // changing it moves the record.
                san_pham.Ngay_tao = DateTime.Parse(frm["txt_ngaytao"]);
                // Saving through Edit always sets Tinh_trang_xoa back to false.
                san_pham.Tinh_trang_xoa = false;
                san_pham.Luu_tam = Luu_tam;

                // UpdateModel then binds posted values onto san_pham by property name. Because it
                // runs after the assignments above, any form field named like a property replaces
                // the value set there. It throws if binding fails.
                UpdateModel(san_pham);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_San_Pham");
            }
            // An invalid state runs the GET logic again for the same id.
            return Edit(id);
        }
        #endregion

        #region Color

        public ActionResult Create_Color()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Create_Color(Mau_San_Pham mau_sp, FormCollection frm)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (ModelState.IsValid)
            {
                mau_sp.Ten_mau = frm["txt_input_tenmau"];
                mau_sp.Ma_mau = frm["txt_input_mamau"];
                var Nguoi_tao = "";
                if (Session["TaiKhoan"] != null)
                {
                    Nguoi_tao = Session["TaiKhoan"].ToString();
                }
                // The parent record's ID comes from txt_input_idpost; Int32.Parse throws if it is
                // missing.
                mau_sp.ID_ForeignKey_SanPham = Int32.Parse(frm["txt_input_idpost"]);
                mau_sp.Nguoi_tao = Nguoi_tao;
                mau_sp.Ngay_tao = DateTime.Now;
                mau_sp.Tinh_trang_xoa = false;

                _DBContext.Mau_San_Phams.Add(mau_sp);
                _DBContext.SaveChanges();
                
            }
            // Redirects to the parent's edit page whether or not the colour was saved, parsing
            // txt_input_idpost a second time.
            return RedirectToAction("Edit", "Manager_San_Pham", new { @id = Int32.Parse(frm["txt_input_idpost"]) });

        }
        public ActionResult Delete_Color(int id)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Soft delete: the row stays, Edit and Detail_Products skip it, and its album files
            // and rows are left in place.
            Mau_San_Pham color_delete = _DBContext.Mau_San_Phams.First(o => o.ID == id);
            color_delete.Tinh_trang_xoa = true;
            UpdateModel(color_delete);
            _DBContext.SaveChanges();
            return Json("Xoá thành công");
        }
        #endregion
        #region Album
        /// <summary>
        /// ID_Mau and ID_SanPham arrive in the query string of the colour link that Edit builds.
        /// </summary>
        public ActionResult Upload_Album_San_Pham(int ID_Mau,int ID_SanPham)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            ViewBag.id = ID_Mau;
            var Color = _DBContext.Mau_San_Phams.Where(i => i.ID == ID_Mau).FirstOrDefault();
            ViewBag.ten_mau = Color.Ten_mau;
            ViewBag.mamau = Color.Ma_mau;
            var Product = _DBContext.San_Phams.Where(i => i.ID == ID_SanPham).FirstOrDefault();
            ViewBag.id_sp = Product.ID;
            ViewBag.ten_sp = Product.Ten;
            // The POST action builds its path from txt_code_folder and txt_mamau, the same values
            // as Folder and Ma_mau exposed here.
            ViewBag.folder = Product.Folder;
            return View();
        }

        /// <summary>
        /// Saves each posted image under Shop/&lt;folder&gt;/Album/&lt;colour code&gt;/ and records
        /// one Upload_Image_San_Pham row per file, keyed by txt_id. It replies with JSON for the
        /// first accepted file.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Upload_Album_San_Pham(int txt_id, FormCollection collection)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            #region Login Member
            // The session value is both the uploader ID and part of the file name. Convert.ToInt32
            // below throws if it is not numeric, and the catch then returns an empty reply.
            var members = "";
            if (Session["TaiKhoan"] != null)
            {
                members = Session["TaiKhoan"].ToString();
            }
            #endregion
            #region Upload Image  
            var uploaded = new List<Upload_Image_San_Pham>();
            try
            {
                Upload_Image_San_Pham att = new Upload_Image_San_Pham();
                var folder_code = collection["txt_code_folder"];
                var code_color = collection["txt_mamau"];
                var path = "";
                // folder_code and code_color come from the form, so the combined path is resolved
                // and checked against the Shop root before anything is created.
                path = Server.MapPath("~/File/Manager/Shop/" + folder_code + "/Album/" + code_color + "/");
                var shopFolder = Server.MapPath("~/File/Manager/Shop/");
                if (!IsInsideFolder(shopFolder, path))
                {
                    // A path that resolves outside Shop ends the request with an empty body.
                    return Content("", "application/json");
                }
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                // Request.Files yields form field names, and each is looked up to get its file;
                // missing or empty parts are skipped.
                foreach (string key in Request.Files)
                {
                    HttpPostedFileBase hpf = Request.Files[key];
                    if (hpf != null && hpf.ContentLength > 0)
                    {
                        var savedFolder = Server.MapPath("~/File/Manager/Shop/" + folder_code + "/Album/" + code_color + "/");

                        var originalName = "";
                        originalName = Path.GetFileNameWithoutExtension(Path.GetFileName(hpf.FileName));
                        // length is the session string's character count plus the file's byte
                        // size. A 3-character session value and a 2048-byte file give 2051. With
                        // the timestamp and Ticks it keeps file names apart.
                        var length = members.Length;
                        length += hpf.ContentLength;
                        // hh is the 12-hour clock, so this timestamp alone repeats twice a day;
                        // the Ticks part tells such names apart.
                        var filename = DateTime.Now.ToString("ddMMyyyyhhmmss");
                        var ticks = DateTime.Now.Ticks;
                        var ticks_string = ticks.ToString();
                        var extension = Path.GetExtension(Path.GetFileName(hpf.FileName));
                        // Files whose extension fails l.Is_Image are skipped without an error.
                        if (!l.Is_Image(extension))
                        {
                            continue;
                        }
                        // filename is now an absolute path. Path.Combine returns a rooted second
                        // argument unchanged, so fileSavePath equals filename.
                        filename = Server.MapPath("~/File/Manager/Shop/" + folder_code + "/Album/" + code_color + "/" + filename + "_" + length + "_" + ticks_string + extension);
                        var fileSavePath = "";
                        fileSavePath = Path.Combine(savedFolder, filename);
                        // A second containment check, this time against the album folder itself;
                        // files whose final path falls outside it are skipped.
                        if (!IsInsideFolder(path, fileSavePath))
                        {
                            continue;
                        }
                        hpf.SaveAs(fileSavePath);
                        att = new Upload_Image_San_Pham();
                        att.NAME = originalName;
                        // All_File holds the site-relative path with no leading slash; readers add
                        // "/" or the site name in front.
                        var full_name = "File/Manager/Shop/" + folder_code + "/Album/" + code_color + "/" + DateTime.Now.ToString("ddMMyyyyhhmmss") + "_" + length + "_" + ticks_string + extension;
                        att.All_File = full_name;
                        // SIZE uses binary units: 3145728 bytes is over 1048576, so it gives "3
                        // MB". Files of 1024 bytes or less leave SIZE unset.
                        if (hpf.ContentLength > 1073741824)
                        {
                            float filesizeGB = hpf.ContentLength / 1073741824f;
                            att.SIZE = filesizeGB.ToString() + " GB";
                        }
                        else if (hpf.ContentLength > 1048576)
                        {
                            float filesizeMB = hpf.ContentLength / 1048576f;
                            att.SIZE = filesizeMB.ToString() + " MB";
                        }
                        else if (hpf.ContentLength > 1024)
                        {
                            float filesizeKB = hpf.ContentLength / 1024f;
                            att.SIZE = filesizeKB.ToString() + " KB";
                        }
                        // txt_id is the colour ID, the same key that Edit and View_Color use to
                        // find album images.
                        att.ID_ForeignKey_SanPham = txt_id;
                        att.TYPE = hpf.ContentType;
                        att.Member_Upload = Convert.ToInt32(members);
                        _DBContext.Upload_Image_San_Phams.Add(att);
                        // Each file is saved on its own, so files already recorded stay recorded
                        // if a later one throws.
                        _DBContext.SaveChanges();
                        // uploaded keeps only the name, raw byte count and type for the reply.
                        uploaded.Add(new Upload_Image_San_Pham()
                        {
                            NAME = hpf.FileName,
                            SIZE = hpf.ContentLength.ToString(),
                            TYPE = hpf.ContentType
                        });
                    }
                }

                // Only the first accepted file is reported, with its name JavaScript-escaped. When
                // no file was accepted, uploaded[0] throws ArgumentOutOfRangeException, which the
                // catch logs before the empty reply.
                return Content("{\"name\":\"" + HttpUtility.JavaScriptStringEncode(uploaded[0].NAME) + "\",\"type\":\"" + uploaded[0].TYPE + "\",\"size\":\"" + uploaded[0].SIZE.ToString() + "\"}", "application/json");
            }
            catch (Exception ex)
            {
                // Appends a timestamped line with the message and inner exception to
                // Content\log\logErrors.txt under the application base directory.
                var path = AppDomain.CurrentDomain.BaseDirectory + "Content\\log\\logErrors.txt";
                StreamWriter streamWriter = new StreamWriter(path, true);
                streamWriter.WriteLine(DateTime.Now.ToString() + " " + ex.Message + " " + ex.InnerException);
                streamWriter.Close();
            }
            return Content("", "application/json");
            #endregion


        }
        /// <summary>
        /// Resolves both paths with Path.GetFullPath, so ".." segments are collapsed, then requires
        /// candidate to start with the base plus one separator, ignoring case. Base C:\Shop accepts
        /// C:\Shop\a\b.jpg but rejects C:\Shop2\x and C:\Shop itself.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string candidate)
        {
            // Trimming the end and then adding exactly one separator makes "C:\Shop" and
            // "C:\Shop\" behave the same.
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(candidate);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        //[Delete Album]
        [HttpPost]
        public ActionResult Delete_Album_San_Pham(int id)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws when no row has this ID_Upload_File.
            Upload_Image_San_Pham att = _DBContext.Upload_Image_San_Phams.First(o => o.ID_Upload_File == id);
            if (ModelState.IsValid)
            {
                // All_File is relative, so the leading slash maps it from the application root to
                // a physical path.
                string File_delete = Request.MapPath("/" + att.All_File);
                // The file on disk is deleted only if it exists; the table row is removed either
                // way.
                if (System.IO.File.Exists(File_delete))
                {
                    System.IO.File.Delete(File_delete);
                }
                _DBContext.Upload_Image_San_Phams.Remove(att);
                _DBContext.SaveChanges();
                UpdateModel(att);
                // Replies with the Edit URL, without an id, and Check false.
                return Json(new { Result = @Url.Action("Edit", "Manager_San_Pham"), Check = false });
            }
            return Json("Xoá Dữ Liệu!");
        }
        #endregion




        //delete
        [HttpPost]
        public ActionResult Delete(IEnumerable<int> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }

            // select_item holds the IDs of the ticked list checkboxes; null simply redirects.
            if (select_item != null)
            {
                foreach (int id in select_item)
                {
                    // Single throws if an ID matches no row. One SaveChanges after the loop stores
                    // all flags together, so a throw partway leaves every record unchanged.
                    var san_pham = _DBContext.San_Phams.Single(s => s.ID == id);
                    san_pham.Tinh_trang_xoa = true;
                    UpdateModel(san_pham);
                }
                _DBContext.SaveChanges();
                return RedirectToAction("Index");
            }
            return RedirectToAction("Index");
        }
        //______________________________SAN PHAM LIEN QUAN_______________________________
        [HttpPost]
        public ActionResult Add_SanPham_LienQuan(int ID,int IDSPLQ)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            San_Pham_Lien_Quan splq = new San_Pham_Lien_Quan();
            string html = "";
            string result = "";
            splq.ID_San_Pham = ID;
            splq.ID_Lien_Quan = IDSPLQ;
            // An existing non-deleted link for the same pair sets result to "Error" and adds
            // nothing; the table is still rebuilt and returned.
            var check = _DBContext.San_Pham_Lien_Quans.Where(sp => sp.Tinh_trang_xoa == false && sp.ID_San_Pham == ID && sp.ID_Lien_Quan == IDSPLQ).ToList();
            if (check.Count() > 0)
            {
                result ="Error";
            }
            else
            {
                var Nguoi_tao = "";
                if (Session["TaiKhoan"] != null)
                {
                    Nguoi_tao = Session["TaiKhoan"].ToString();
                }
                // The listing below shows only PhanLoai 1 rows, which is the value set here.
                splq.PhanLoai = 1;
                splq.Nguoi_tao = Nguoi_tao;
                splq.Ngay_tao = DateTime.Now;
                splq.Tinh_trang_xoa = false;
                _DBContext.San_Pham_Lien_Quans.Add(splq);
                _DBContext.SaveChanges();
                result = "Success";
            }
            
            // Rebuilds every related row for ID, newest link first, so the client can replace the
            // whole table.
            var list_splq = _DBContext.San_Pham_Lien_Quans.Where(dm => dm.Tinh_trang_xoa == false && dm.ID_San_Pham == ID && dm.PhanLoai == 1).OrderByDescending(dm => dm.Ngay_tao).ToList();
            foreach (var item in list_splq)
            {
                // Links whose target is deleted or missing are left out of the markup; the link
                // rows themselves stay.
                var query = _DBContext.San_Phams.Where(sp => sp.Tinh_trang_xoa == false && sp.ID == item.ID_Lien_Quan).FirstOrDefault();
                if (query == null)
                {
                    continue;
                }
                html += "<tr>";
                html += "<td class=\"center\">";
                html += "<img width=\"80\" src=\"" + query.Anh_dai_dien + "\" /></td>";
                html += "<td class=\"center\">" + query.Ten + "</td>";
                html += "<td class=\"center\">" + String.Format("{0:0,000}", query.Don_gia) + "</td>";
                // data-id holds the link row's ID, which Delete_SanPham_LienQuan takes.
                html += "<td class=\"center\"><a class=\"splq-delete click_delete\" data-id=\"" + item.ID + "\">Delete</a></td>";
                html += " </tr>";
            }
            var config = new { tr = html, message = result };
            return Json(config);
        }
        [HttpPost]
        public ActionResult Delete_SanPham_LienQuan(int id)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            string message = "";
            string result = "";
            // First throws when the link ID is unknown.
            San_Pham_Lien_Quan splq = _DBContext.San_Pham_Lien_Quans.First(o => o.ID == id);
            try{
                splq.Tinh_trang_xoa = true;
                UpdateModel(splq);
                _DBContext.SaveChanges();
                message = "Success";
            }
            catch(Exception)
            {
                message = "Error";
                // The exception is rethrown after message is set, so a JSON reply is only sent
                // when the save succeeds.
                throw;
            }
            // Uses ID_San_Pham from the link just flagged to rebuild the remaining rows; here
            // result holds the markup, not a status.
            var list_splq = _DBContext.San_Pham_Lien_Quans.Where(dm => dm.Tinh_trang_xoa == false && dm.ID_San_Pham == splq.ID_San_Pham && dm.PhanLoai == 1).OrderByDescending(dm => dm.Ngay_tao).ToList();
            foreach (var item in list_splq)
            {
                var query = _DBContext.San_Phams.Where(sp => sp.Tinh_trang_xoa == false && sp.ID == item.ID_Lien_Quan).FirstOrDefault();
                if (query == null)
                {
                    continue;
                }
                result += "<tr>";
                result += "<td class=\"center\">";
                result += "<img width=\"80\" src=\"" + query.Anh_dai_dien + "\" /></td>";
                result += "<td class=\"center\">" + query.Ten + "</td>";
                result += "<td class=\"center\">" + String.Format("{0:0,000}", query.Don_gia) + "</td>";
                result += "<td class=\"center\"><a href=\"javascript:void(0)\" class=\"splq-delete click_delete\" data-id=\"" + item.ID + "\">Delete</a></td>";
                result += " </tr>";
            }
            var config = new { tr = result,message=message };
            return Json(config);
        }
        /// <summary>
        /// Builds the quick-view modal for one record: the first colour's gallery, price text,
        /// colour swatches, sizes, an add-to-cart button and a link to the full page. There is no
        /// session check here.
        /// </summary>
        [HttpPost]
        public ActionResult Detail_Products(int id)
        {
            string data = "";
            var query = _DBContext.San_Phams.Where(i => i.ID == id && i.Tinh_trang_xoa == false).FirstOrDefault();
            var query_color = _DBContext.Mau_San_Phams.Where(lc => lc.Tinh_trang_xoa == false && lc.ID_ForeignKey_SanPham == id).OrderBy(lc => lc.ID).ToList();
            // The lowest-ID colour supplies the first gallery. With no colours, a placeholder with
            // empty Ma_mau is used; its default ID finds only images keyed to that value, and the
            // colour list is left out.
            var color_first = _DBContext.Mau_San_Phams.Where(lc => lc.Tinh_trang_xoa == false && lc.ID_ForeignKey_SanPham == id).OrderBy(lc => lc.ID).FirstOrDefault() ?? new Mau_San_Pham { Ma_mau = "" };
            var list_img = _DBContext.Upload_Image_San_Phams.Where(img => img.ID_ForeignKey_SanPham == color_first.ID).OrderByDescending(img => img.ID_Upload_File).ToList();
          
            data += "<div class=\"quickview_modal\">";
            data += "<div class=\"left_quickview_modal\">";
            data += "<div class=\"first_product\">";
            // With no images, FirstOrDefault yields null, so the src is just the site name, "/"
            // and the query string.
            data += " <img  class =\"cloudzoom\" id =\"zoom1\" src = \"" + Project_Website.Helper.Setting.Name_Website() + "/" + list_img.Select(img => img.All_File).FirstOrDefault() + "?w=438&h=613&mode=crop\"  data-cloudzoom =\"zoomImage: '" + Project_Website.Helper.Setting.Name_Website() + "/" + list_img.Select(img => img.All_File).FirstOrDefault() + "',zoomPosition:'inside', zoomOffsetX:0 \"/>";
            data += "</div>";
            data += "<div id=\"product-gallery\" class=\"list_product\">";
            foreach (var item in list_img)
            {
                data += " <a href=\"" + Project_Website.Helper.Setting.Name_Website() + "/" + item.All_File + "\" class=\"thumb-link\"><img class=\"cloudzoom-gallery\"  src=\"" + Project_Website.Helper.Setting.Name_Website() + "/" + item.All_File + "?w=50&h=70&mode=crop\" data-cloudzoom='useZoom:\"#zoom1\",image:\"" + Project_Website.Helper.Setting.Name_Website() + "/" + item.All_File + "?w=438&h=613&mode=crop\"'></a>";
            }
            
            data += "</div>";// end list_product
            data += "</div>";// end left_quickview_modal
            data += "<div class=\"right_view_product\">";
            data += "<h2>" + query.Ten + "</h2>";
            // Don_gia 0 with Tinh_trang_hang 2 gives Out of stock, Don_gia 0 with 1 gives Price:
            // Contact, and a positive Don_gia gives the formatted price, 250000 as 250,000.
            if (query.Don_gia == 0 && query.Tinh_trang_hang == 2)
            {
                data += "<span class=\"prince\">Out of stock</span>";
            }
            if (query.Don_gia == 0 && query.Tinh_trang_hang == 1)
            {
                data += "<span class=\"prince\">Price: Contact</span>";
            }
            if (query.Don_gia > 0)
            {
                data += "<span class=\"prince\">Price: " + String.Format("{0:0,000}", query.Don_gia) + "</span>";
            }
            data += "<hr></hr>";
            data += "<span class=\"status\" style=\"width:100%;\"><strong>Quantity:</strong>";
            data += "<input style=\"margin-left:10px\" type=\"text\" value=\"1\" id=\"txt_soluong\" name=\"txt_soluong\"></span>";
            if (color_first.Ma_mau != "")
            {
                data += "<span class=\"color\" style=\"width:100%;float:left\">  <strong style=\"float: left; margin-right: 10px; line-height: 34px;\">Color:</strong>";
                data += "<ul class=\"list-color\">";
                foreach (var item in query_color)
                {
                    // Each swatch calls Load_ViewCL with the colour ID; View_Color builds the
                    // gallery for that ID.
                    data += "<li><a onclick=\"return Load_ViewCL('" + item.ID + "');\" href=\"javascript:void(0)\" style=\"background:#" + item.Ma_mau + "\"></a></li>";
                }
                data += "</ul>";
                data += "</span>";
            }
            data += "<span class=\"status_size\" style=\"width:100%;float:left\"> <strong style=\"float: left; line-height: 34px; margin-right: 10px;\">Size:</strong>";
            data += "<ul class=\"list-size\">";
            data += Menu.Size_SanPham(0, id,true);
            data += "</ul>";
            data += "</span>";
            
            // AddToCart receives the record id.
            data += " <div class=\"clear\"></div><button onclick=\"return AddToCart('" + id + "');\" class=\"add_to_cart_single\">";
            data += "<i class=\"sprite-totecircle\"></i>";
            data += "<span></span>";
            data += "Add to Tote ";
            data += "</button>";

            // Noi_dung is inserted as stored, without encoding.
            data += "<div class=\"content_right_view_product\">" + query.Noi_dung + "</div>";
            data += "<div class=\"see_full\">";
            // The full-page URL is the site name, then /shop/, then the category segment from
            // Menu.Menu_Catalog_SanPham, then Slug.
            data += "<a href=\"" + Project_Website.Helper.Setting.Name_Website() + "/shop/" + Menu.Menu_Catalog_SanPham(id) + "/" + query.Slug + "\">See Full Details</a></div>";
            data += "</div>";
            data += " </div>";
            var config = new { Data = data, Message = "Cập nhập" };
            return Json(config);
        }
        [HttpPost]
        public ActionResult View_Color(int ID)
        {
            string data = "";
            // ID is a colour ID, since album images are keyed to colours. The newest upload comes
            // first and becomes the main zoom image.
            var list_img = _DBContext.Upload_Image_San_Phams.Where(img => img.ID_ForeignKey_SanPham == ID).OrderByDescending(img => img.ID_Upload_File).ToList();

            data += "<div class=\"first_product\">";
            // Matches the first_product and product-gallery blocks of Detail_Products.
            data += " <img  class =\"cloudzoom\" id =\"zoom1\" src = \"" + Project_Website.Helper.Setting.Name_Website() + "/" + list_img.Select(img => img.All_File).FirstOrDefault() + "?w=438&h=613&mode=crop\"  data-cloudzoom =\"zoomImage: '" + Project_Website.Helper.Setting.Name_Website() + "/" + list_img.Select(img => img.All_File).FirstOrDefault() + "',zoomPosition:'inside', zoomOffsetX:0 \"/>";
            data += "</div>";
            data += "<div id=\"product-gallery\" class=\"list_product\">";
            foreach (var item in list_img)
            {
                data += " <a href=\"" + Project_Website.Helper.Setting.Name_Website() + "/" + item.All_File + "\" class=\"thumb-link\"><img class=\"cloudzoom-gallery\"  src=\"" + Project_Website.Helper.Setting.Name_Website() + "/" + item.All_File + "?w=50&h=70&mode=crop\" data-cloudzoom='useZoom:\"#zoom1\",image:\"" + Project_Website.Helper.Setting.Name_Website() + "/" + item.All_File + "?w=438&h=613&mode=crop\"'></a>";
            }

            data += "</div>";
            var config = new { Data = data, Message = "Cập nhập" };
            return Json(config);
        }

    }
}
