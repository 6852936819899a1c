/*
 * An admin controller that creates, lists, edits and soft-deletes rows of the Custom_Menus table;
 * every action sends the browser to Admin/Login when Session["TaiKhoan"] is empty. Rows are never
 * removed: the Tinh_trang_xoa flag hides them, and every query filters on it being false. Menus
 * nest through Submenu. A value of 0 marks a top-level item, and any other value is the ID of the
 * parent. Index and the Edit form both show the nesting as a checkbox tree three levels deep, and
 * the ticked boxes are posted to Delete. The Create and Edit posts read the name and link from
 * named form fields and read Vi_tri, Style and Submenu from three int select values.
 */
namespace Project_Website.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using Models;
    using PagedList;
   
    
    public class Manager_Custom_MenuController : Controller
    {
        /// <summary>
        /// One context lives for each controller instance, so entities loaded in an action stay
        /// tracked until that action's SaveChanges writes them.
        /// </summary>
        private  SystemDBContext _DBContext = new  SystemDBContext(); 
        private Lib l = new Lib();

        /// <summary>
        /// Builds dropdown items from the undeleted rows whose Vi_tri equals id, with a placeholder
        /// first; every caller here passes 1.
        /// </summary>
        public List<SelectListItem> Select_Custom_Menu(int id)
        {
            var select_menu = from i in _DBContext.Custom_Menus where i.Tinh_trang_xoa == false && i.Vi_tri == id select i;
            var list_menu = new List<SelectListItem>();
            // The placeholder posts "0", and Create stores that as Submenu, so leaving it selected
            // makes the new entry a top-level item.
            list_menu.Add(new SelectListItem { Text = "-- Chọn sub menu --", Value = "0", Selected = true });
            
            foreach (var item in select_menu)
            {
                list_menu.Add(new SelectListItem { Text = item.Ten, Value = item.ID.ToString() });
                
            }
            return list_menu;
        }
        /// <summary>
        /// Returns the same Vi_tri filter as JSON for script calls; AllowGet is required because
        /// MVC rejects JSON on GET requests by default.
        /// </summary>
        public JsonResult Laysubmenu_menu(int Id)
        {
            var select_list = from k in _DBContext.Custom_Menus where k.Vi_tri == Id && k.Tinh_trang_xoa == false select k;
            // SelectList serializes each row with ID as its value and Ten as its text.
            return Json(new SelectList(select_list.ToArray(), "ID", "Ten"), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            var select_menu = Select_Custom_Menu(1);
            ViewBag.select_menu = select_menu;
            // get object menu
            var Model_menu = _DBContext.Custom_Menus.Where(mn => mn.Tinh_trang_xoa == false && mn.Submenu == 0).ToList();
            

            // Builds the menu tree as one HTML string of nested ul/li elements; the view has to
            // output ViewBag.hienthi_treemenu without encoding it again.
            string tree_menu = "";
            tree_menu += "<ul class=\"tree_menu\">";
            foreach (var item_menu in Model_menu)
            {

                // Only Ten is HTML-encoded; the IDs and URLs come from ints and Url.Action. Every
                // checkbox is named select_item so a form post can bind all ticked IDs to Delete's
                // parameter.
                tree_menu += "<li>" + "<a href=\"" + Url.Action("Edit", "Manager_Custom_Menu", new { id = item_menu.ID }) + "\">"+"<input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item_menu.ID + "\"/>" + HttpUtility.HtmlEncode(item_menu.Ten) + "</a>";
                // Children are the undeleted rows whose Submenu equals this item's ID, loaded with
                // one query per parent.
                var Model_sub = _DBContext.Custom_Menus.Where(mn_sub => mn_sub.Tinh_trang_xoa == false && item_menu.ID == mn_sub.Submenu).ToList();
                if (Model_sub.Count > 0)
                {
                    tree_menu += "<ul class=\"tree_menu\">";
                    foreach (var item_sub in Model_sub)
                    {
                        tree_menu += "<li>" + "<a href=\"" + Url.Action("Edit", "Manager_Custom_Menu", new { id = item_sub.ID }) + "\">" + "<input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item_sub.ID + "\"/>" + HttpUtility.HtmlEncode(item_sub.Ten) + "</a>";
                        // Third and last rendered level: rows nested under a third-level item are
                        // never shown in the tree.
                        var Model_sub_3 = _DBContext.Custom_Menus.Where(mn_sub_3 => mn_sub_3.Tinh_trang_xoa == false && item_sub.ID == mn_sub_3.Submenu).ToList();
                        if (Model_sub_3.Count > 0)
                        {
                            tree_menu += "<ul class=\"tree_menu\">";
                            foreach (var sub_3 in Model_sub_3)
                            {
                                tree_menu += "<li>" + "<a href=\"" + Url.Action("Edit", "Manager_Custom_Menu", new { id = sub_3.ID }) + "\">" + "<input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + sub_3.ID + "\"/>" + HttpUtility.HtmlEncode(sub_3.Ten) + "</a></li>";
                            }
                            tree_menu += "</ul>";
                        }
                        tree_menu += "</li>";
                    }
                    tree_menu += "</ul>";

                }
                tree_menu += "</li>";
            }
            tree_menu += "</ul>";
            ViewBag.hienthi_treemenu = tree_menu;

            // The paged list holds every undeleted row, whatever its level. For example, 25 rows
            // and page=3 give rows 21–25; a missing page means page 1.
            var model = (from i in _DBContext.Custom_Menus where (i.Tinh_trang_xoa == false) select i).ToList();
            var pageSize = 10;
            var pageNumber = (page ?? 1);
            return View(model.ToPagedList(pageNumber, pageSize));
        }

        public ActionResult Create()
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            
            var select_menu = Select_Custom_Menu(1);
            ViewBag.select_menu = select_menu;
            
            return View();
        }

        /// <summary>
        /// ValidateInput(false) lets markup in the posted fields through request validation, so Ten
        /// and Link are stored exactly as typed.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult Create(Custom_Menu custom_menu, FormCollection frm,int select_vitrisubmenu,int select_loaimenu,int select_vitrimenu)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (ModelState.IsValid)
            {
                // Ten and Link come from the raw form keys rather than from model binding, so the
                // view's inputs must use these names.
                custom_menu.Ten = frm["txt_input_ten"];
                custom_menu.Link = frm["txt_input_link"];
                custom_menu.Vi_tri = select_loaimenu;
                custom_menu.Style = select_vitrimenu;
                // select_vitrisubmenu is the parent's ID, or 0 for top level, which matches how
                // the tree finds roots.
                custom_menu.Submenu = select_vitrisubmenu;
                // Lưu thông tin người tạo
                string nguoitao = "";
                if (Session["TaiKhoan"] != null)
                {
                    nguoitao = Session["TaiKhoan"].ToString();
                }
                custom_menu.Nguoi_tao = nguoitao;
                // The creator is the session account name, and the creation time is server local
                // time.
                custom_menu.Ngay_tao = System.DateTime.Now;
                // New rows start visible; Delete only ever sets this flag to true.
                custom_menu.Tinh_trang_xoa = false;
                
                
                _DBContext.Custom_Menus.Add(custom_menu);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_Custom_Menu");
            }
            // An invalid post re-runs the GET action, which rebuilds the dropdown and shows an
            // empty form.
            return Create();
        }

        /// <summary>
        /// Loads the row to edit by primary key and renders the same tree as Index beside the form.
        /// </summary>
        public ActionResult Edit(int id = 0)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // lấy dữ liệu cần edit 
            var edit_menu = _DBContext.Custom_Menus.Find(id);
            var select_menu = Select_Custom_Menu(1);
            ViewBag.select_menu = select_menu;
            // get object menu
            var Model_menu = _DBContext.Custom_Menus.Where(mn => mn.Tinh_trang_xoa == false && mn.Submenu == 0).ToList();
          

            // This tree build is the same as the one in Index; a change to the markup must be made
            // in both places.
            string tree_menu = "";
            tree_menu += "<ul class=\"tree_menu\">";
            foreach (var item_menu in Model_menu)
            {

                tree_menu += "<li>" + "<a href=\"" + Url.Action("Edit", "Manager_Custom_Menu", new { id = item_menu.ID }) + "\">" + "<input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item_menu.ID + "\"/>" + HttpUtility.HtmlEncode(item_menu.Ten) + "</a>";
                var Model_sub = _DBContext.Custom_Menus.Where(mn_sub => mn_sub.Tinh_trang_xoa == false && item_menu.ID == mn_sub.Submenu).ToList();
                if (Model_sub.Count > 0)
                {
                    tree_menu += "<ul class=\"tree_menu\">";
                    foreach (var item_sub in Model_sub)
                    {
                        tree_menu += "<li>" + "<a href=\"" + Url.Action("Edit", "Manager_Custom_Menu", new { id = item_sub.ID }) + "\">" + "<input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + item_sub.ID + "\"/>" + HttpUtility.HtmlEncode(item_sub.Ten) + "</a>";

                        var Model_sub_3 = _DBContext.Custom_Menus.Where(mn_sub_3 => mn_sub_3.Tinh_trang_xoa == false && item_sub.ID == mn_sub_3.Submenu).ToList();
                        if (Model_sub_3.Count > 0)
                        {
                            tree_menu += "<ul class=\"tree_menu\">";
                            foreach (var sub_3 in Model_sub_3)
                            {
                                tree_menu += "<li>" + "<a href=\"" + Url.Action("Edit", "Manager_Custom_Menu", new { id = sub_3.ID }) + "\">" + "<input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + sub_3.ID + "\"/>" + HttpUtility.HtmlEncode(sub_3.Ten) + "</a></li>";
                            }
                            tree_menu += "</ul>";
                        }
                        tree_menu += "</li>";
                    }
                    tree_menu += "</ul>";

                }
                tree_menu += "</li>";
            }
            tree_menu += "</ul>";

            ViewBag.hienthi_treemenu = tree_menu;
            return View(edit_menu);
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult Edit(int id, FormCollection frm,int select_loaimenu,int select_vitrimenu,int select_vitrisubmenu)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Loads the tracked entity, so the assignments below are saved by SaveChanges without
            // an explicit attach.
            var custom_Menu = _DBContext.Custom_Menus.First(o => o.ID == id);
            if (ModelState.IsValid)
            {
                // lưu dữ liệu sửa
                custom_Menu.Ten = frm["txt_input_ten"];
                custom_Menu.Link = frm["txt_input_link"];
                custom_Menu.Vi_tri = select_loaimenu;
                custom_Menu.Style = select_vitrimenu;
                custom_Menu.Submenu = select_vitrisubmenu;
                // Saving an edit always makes the row visible again.
                custom_Menu.Tinh_trang_xoa = false;
                // UpdateModel copies posted values whose names match Custom_Menu properties onto
                // the entity, so such fields can override the assignments above.
                UpdateModel(custom_Menu);
                _DBContext.SaveChanges();
                return RedirectToAction("Index", "Manager_Custom_Menu");
            }
            return View();
        }

        [HttpPost]
        public ActionResult Delete(IEnumerable<int> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // select_item is null when no checkbox was ticked; nothing changes and the list is
            // shown again.
            if (select_item != null)
            {
                foreach (int id in select_item)
                {
                    // Each ID is looked up on its own and only flagged deleted, so the row stays
                    // in the table.
                    Custom_Menu custom_menu = _DBContext.Custom_Menus.Single(s => s.ID == id);
                    custom_menu.Tinh_trang_xoa = true;
                    UpdateModel(custom_menu);
                }
                // One SaveChanges writes all flagged rows together after the loop.
                _DBContext.SaveChanges();
                return RedirectToAction("Index");
            }
            else
            {
                return RedirectToAction("Index");
            }
        }
    }
}
