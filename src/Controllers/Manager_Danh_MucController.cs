/*
 * Admin create, edit, list and delete for Danh_Muc menu categories. Every action except
 * Laydm_theoloai first requires a TaiKhoan session value and otherwise redirects to Admin/Login.
 * Create gives each new record a Code from Tao_Ma_Menu, which reads the highest existing Code
 * through GetLastID_Menu and feeds it to NextID with the prefix "MN". Create and Edit copy named
 * form fields onto the entity and fold the posted select_item values into ID_menu_cap. Delete is a
 * soft delete that only sets Tinh_trang_xoa. The Menu helper renders the category tree for the
 * views and the combo options for the JSON endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using Project_Website.Models;
using Project_Website.Helper;

namespace Project_Website.Controllers
{
    public class Manager_Danh_MucController : Controller
    {
        /// <summary>
        /// One context per controller instance; every action reads and writes through it and
        /// commits with SaveChanges.
        /// </summary>
        private SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();

        #region GET ID 
        /// <summary>
        /// Codes are compared as strings, so the highest one is found only while all codes share
        /// the prefix and digit width; returns null when the table is empty, which NextID treats as
        /// the start of the sequence.
        /// </summary>
        public string GetLastID_Menu()
        {
            return _DBContext.Danh_Mucs.OrderByDescending(i => i.Code).Select(i => i.Code).FirstOrDefault();

        }
        /// <summary>
        /// Adds one to the numeric part after prefixID and left-pads it with zeros to the width it
        /// had in lastID; null or empty lastID yields prefixID followed by 00001.
        /// </summary>
        public string NextID(string lastID, string prefixID)
        {
            if (lastID == "" || lastID == null)
            {
                return prefixID + "00001"; // ma bat dau = 00001
            }
            else
            {
                // Digit width taken from lastID, e.g. 5 for "MN00042" with prefix "MN".
                int len_number = lastID.Length - prefixID.Length;

                // Throws FormatException if the text after the prefix is not an integer.
                int number = int.Parse(lastID.Remove(0, prefixID.Length)) + 1;
                string zeros = "";

                // Stops at the smallest i with number below 10^i, which is the digit count of
                // number: for 43 that is i = 2.
                for (int i = 1; i <= len_number; i++)
                {
                    double power = Math.Pow(10, i);
                    if (number < power)
                    {
                        // Each pass adds one zero and raises i, stopping once len_number - i falls
                        // below 1, so len_number minus the digit count zeros are added: for 43 and
                        // width 5, three zeros as i goes from 2 to 5, giving "MN00043".
                        for (int j = 1; j <= len_number - i; i++)
                        {
                            zeros += "0";
                        }
                        return prefixID + zeros + number.ToString();
                    }
                }
                // Reached only when number has outgrown the width, e.g. 99999 + 1 returns
                // "MN100000" with no padding.
                return prefixID + number;
            }

        }
        /// <summary>
        /// Next "MN" code after the current highest; Create calls it just before adding the entity.
        /// </summary>
        public string Tao_Ma_Menu()
        {

            string lastID = GetLastID_Menu();
            string nextID = NextID(lastID, "MN");
            return nextID;
        }

        #endregion

      
        /// <summary>
        /// Returns JSON with a single property tree_menu_option holding the output of
        /// Menu.Tree_Combo_Danh_Muc from root 0 for the given menu position and parent.
        /// </summary>
        [HttpPost]
        public ActionResult Laydm_theoloai(int id_vitri, int id_menu_cap)
        {
            string tree_menu_option = Menu.Tree_Combo_Danh_Muc(0, id_vitri, id_menu_cap);
            var data = new { tree_menu_option };
            return Json(data);
        }


        #region VIEW
        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Category tree from root 0, which the view reads from ViewBag.hienthi_treemenu.
            ViewBag.hienthi_treemenu = Menu.Tree_Danh_Muc(0);          
            return View();
        }

        #endregion

        #region CREATE
        /// <summary>
        /// ValidateInput(false) lets the posted fields carry HTML without triggering request
        /// validation.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Create(Danh_Muc danh_muc, FormCollection frm,IEnumerable<string> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (ModelState.IsValid)
            {
                // Code is generated on the server and replaces any bound value.
                danh_muc.Code = Tao_Ma_Menu();
                danh_muc.Ten_vn = frm["txt_input_ten_vn"];
                danh_muc.Slug_vn = l.ConvertVNtoEN(frm["txt_input_ten_vn"]);
                danh_muc.Ten_en = "";
                danh_muc.Slug_en = "";
                // Int32.Parse throws if select_loaimenu is missing or not numeric.
                danh_muc.Vi_tri_menu = Int32.Parse(frm["select_loaimenu"]);
                danh_muc.Image = frm["Thumbnail_Input"];
                string ID_ = "";
                // Concatenates the posted select_item strings into one number, with "false"
                // counting as "0": no values gives 0, ["false"] gives 0, ["12"] gives 12.
                if(select_item == null)
                {
                    ID_ = "0";
                }
                else
                {
                    foreach (string ID in select_item)
                    {
                        if (ID == "false")
                        {
                            ID_ += "0";
                        }
                        else
                        {
                            ID_ += ID;
                        }
                    }                    
                }

                // Throws FormatException or OverflowException if the joined string is not a valid
                // Int32.
                danh_muc.ID_menu_cap = Int32.Parse(ID_);
              

                string user = "";
                // Always true here, because the method already returned when the session value was
                // null.
                if (Session["TaiKhoan"] != null)
                {
                    user = Session["TaiKhoan"].ToString();
                }
                danh_muc.Nguoi_tao = user;
                danh_muc.Ngay_tao = DateTime.Now;
                danh_muc.Tinh_trang_xoa = false;

                _DBContext.Danh_Mucs.Add(danh_muc);
                _DBContext.SaveChanges();

                return RedirectToAction("Index", "Manager_Danh_Muc");

            }
            // On invalid model state the Index view is rendered without the tree in ViewBag.
            return View("Index");
        }
        #endregion

        #region EDIT
        public ActionResult Edit(int id = 0)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // Find returns null for an unknown id, so the view then receives a null model.
            Danh_Muc danh_muc = _DBContext.Danh_Mucs.Find(id);
            ViewBag.hienthi_treemenu = Menu.Tree_Danh_Muc(0);
            return View(danh_muc);
        }
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Edit(int id, FormCollection frm, IEnumerable<string> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            // First throws InvalidOperationException when no row has this id.
            var item = _DBContext.Danh_Mucs.Where(o => o.ID == id).First();
            if (ModelState.IsValid)
            {
                item.Ten_vn = frm["txt_input_ten_vn"];
                item.Slug_vn = l.ConvertVNtoEN(frm["txt_input_ten_vn"]);
                // Assigned after the converted name, so the stored slug is whatever was typed into
                // txt_input_slug_vn.
                item.Slug_vn = frm["txt_input_slug_vn"];
                item.Ten_en = "";
                item.Slug_en = "";
                item.Vi_tri_menu = Int32.Parse(frm["select_loaimenu"]);
                item.Image = frm["Thumbnail_Input"];
                string ID_ = "";
                if (select_item == null)
                {
                    ID_ = "0";
                }
                else
                {
                    foreach (string ID in select_item)
                    {
                        if (ID == "false")
                        {
                            ID_ += "0";
                        }
                        else
                        {
                            ID_ += ID;
                        }
                    }
                }
                // Same select_item folding and parsing rules as Create.
                item.ID_menu_cap = Int32.Parse(ID_);
                // Nguoi_tao is cleared to empty, and Ngay_tao keeps its creation value.
                item.Nguoi_tao = "";
                item.Tinh_trang_xoa = false;
                // UpdateModel binds any posted values whose names match properties of item, so
                // those can override the assignments above; it throws if binding fails.
                UpdateModel(item);
                _DBContext.SaveChanges();

                return RedirectToAction("Index", "Manager_Danh_Muc");
            }
            return View();
        }

        #endregion

        #region DELETE
        /// <summary>
        /// Soft delete: each selected row gets Tinh_trang_xoa = true, and all are saved in one
        /// SaveChanges; Single throws for an id with no row, so nothing is saved in that case.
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
                    var item = _DBContext.Danh_Mucs.Single(s => s.ID == id);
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
