/*
 * Builds HTML fragments as strings from category rows (Danh_Muc), with article, product and size
 * rows used to mark which categories or sizes apply. Tree builders recurse: each call queries its
 * own SystemDBContext, keeps rows whose ID_menu_cap equals the given parent, and calls itself with
 * each kept row's ID, so nesting follows the parent chain from root value 0. Vi_tri_menu picks
 * which menu set is walked. Articles and products point to categories through a comma-separated
 * Code field, compared exactly against Danh_Muc.Code, which drives both the name/slug lookups and
 * the ticked checkboxes in the edit trees.
 */
using Project_Website.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
namespace Project_Website.Helper
{
    public class Menu
    {
        private Lib lib = new Lib();

		//Danh Mục
		public static string Tree_Show_Danh_Muc(int parent = 0)
        {
			// Produces a two-level navbar: only undeleted root categories (ID_menu_cap 0) of menu
			// position 1, ordered by ID, each followed by a dropdown of its direct children from
			// List_Tree_Show_Danh_Muc.
			SystemDBContext db = new SystemDBContext();
            string str = "";
            str += "<ul class=\"nav navbar-nav verticalmenu\">";
            List<Danh_Muc> list_1 = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == 1 && dm.ID_menu_cap== 0).OrderBy(dm => dm.ID).ToList();
            foreach (Danh_Muc item_1 in list_1)
            {
                // The link is the absolute site root plus "/shop/" plus the slug, so a slug
                // "shirts" gives Name_Website() + "/shop/shirts"; the caret marks the item as a
                // dropdown toggle.
                str += "<li class=\"parent dropdown\"><a class=\"dropdown-toggle\" data-toggle=\"dropdown\" href=\"" + Project_Website.Helper.Setting.Name_Website() + "/shop/" + item_1.Slug_vn + "\"><span class=\"menu-title\">" + item_1.Ten_vn + "</span><b class=\"caret\"></b></a>";
                str += List_Tree_Show_Danh_Muc(item_1.ID);
                str += "</li>";
            }
            str += "</ul>";
            return str;
        }
        /// <summary>
        /// Renders just one level under parent, with no recursion, so grandchildren never appear in
        /// the public menu; the wrapper is emitted even when the parent has no children, giving an
        /// empty list.
        /// </summary>
        public static string List_Tree_Show_Danh_Muc(int parent = 0)
        {
			SystemDBContext db = new SystemDBContext();
            string str = "";
            List<Danh_Muc> list = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == 1 && dm.ID_menu_cap == parent).ToList();
                // The five divs opened here are closed in the same nesting after the list, so
                // adding or removing one on either side means changing the other.
                str += " <div class=\"dropdown-menu level1\">";
                str += "<div class=\"dropdown-menu-inner\">";
                str += "<div class=\"row\">";
                str += "<div class=\"mega-col col-md-12\" data-type=\"menu\">";
                str += "<div class=\"mega-col-inner\">";
                str += "<ul>";
            foreach (Danh_Muc dm in list)
            {
                    if (dm.ID_menu_cap == parent)
                    {
                        str += "<li class=\"first\"><a href=\"" + Project_Website.Helper.Setting.Name_Website() + "/shop/" + dm.Slug_vn + "\"><span class=\"menu-title\">" + dm.Ten_vn + "</span></a></li>";
                    }
            }
                str += "</ul>";
                str += "</div>";
                str += "</div>";
                str += "</div>";
                str += "</div>";
                str += "</div>";
            return str;
        }
        //Danh Mục
        public static string Tree_Danh_Muc(int parent = 0)
        {
            string str = "";
            str += "<ul class=\"tree_menu\">";
            string menu = "";
            // The loop index doubles as the menu position passed to List_Tree_Danh_Muc: position 1
            // is labelled Shop and position 2 Blog, and each label is followed by the full tree of
            // that position from root parent 0.
            for (int j = 1;j<=2;j++)
            {
                if (j==1)
                {
                    menu = "Shop";
                }
                if (j == 2)
                {
                    menu = "Blog";
                }
                str += "<li><a href=\"#\">" + menu + "</a>";

                str += List_Tree_Danh_Muc(0, j);
                
            }
            str += "</li></ul>";
            return str;
        }
        /// <summary>
        /// Admin tree: each category links to its edit page /Manager_Danh_Muc/Edit/{ID} and carries
        /// a checkbox whose value is the ID. Each call runs its own query, so a tree with n
        /// reachable categories costs n + 1 queries, and leaves still get an empty nested list.
        /// Rows must not form a cycle through ID_menu_cap, or the recursion never ends.
        /// </summary>
        public static string List_Tree_Danh_Muc(int parent = 0,int id=0)
        {
			SystemDBContext db = new SystemDBContext();
            string str = "";
            // The query filters only by position; the parent match happens in memory below, so
            // every level reloads the whole position.
            List<Danh_Muc> list = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == id).ToList(); ;
            str += "<ul class=\"tree_menu\">";
            foreach (Danh_Muc dm in list)
            {
               
                if (dm.ID_menu_cap == parent)
                {
                    str += "<li><a href=\"/Manager_Danh_Muc/Edit/" + dm.ID + "\"><input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + dm.ID + "\"/>" + dm.Ten_vn + "</a>";
                    str += List_Tree_Danh_Muc(dm.ID,id);
                    str += "</li>";
                }
            }
            str += "</ul>";
            return str;
        }
        /// <summary>
        /// Same recursive walk as List_Tree_Danh_Muc, but without links; the single row whose ID
        /// equals id_menu_cap is ticked, which lets a form show the currently chosen parent. With
        /// id_menu_cap 0, no row is ticked unless one has ID 0.
        /// </summary>
        public static string Tree_Combo_Danh_Muc(int parent = 0,int id_vitri=0,int id_menu_cap = 0)
        {
			SystemDBContext db = new SystemDBContext();
            string str = "";
            List<Danh_Muc> list = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == id_vitri).ToList(); ;
            str += "<ul class=\"tree_menucombobox\">";
            foreach (Danh_Muc dm in list)
            {

                if (dm.ID_menu_cap == parent)
                {
                    if (dm.ID == id_menu_cap)
                    {
                        str += "<li><input type=\"checkbox\" checked class=\"select_item\" name=\"select_item\" value=\"" + dm.ID + "\"/>" + dm.Ten_vn ;
                    }
                    else   
                    {
                        str += "<li><input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + dm.ID + "\"/>" + dm.Ten_vn ;
                    }
                    str += Tree_Combo_Danh_Muc(dm.ID, id_vitri, id_menu_cap);
                    str += "</li>";
                }
            }
            str += "</ul>";
            return str;
        }
        //Tin Tuc
        public static string Name_Menu_Catalog_TinTuc(int id)
        {
			// If no undeleted article has this ID, a placeholder with empty Code is used, so the
			// split yields one empty string. All categories are loaded, deleted ones included.
			// Because catalog is overwritten for each code, the result is the name matched by the
			// last code that matches anything: Code "A,B" with A named Shirts and B named Pants
			// gives "Pants". Matching is exact, so "A, B" fails on " B".
			SystemDBContext db = new SystemDBContext();
            var tin_tuc = db.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault() ?? new Tin_Tuc { Code = "" };
            string catalog = "";
            var menu = db.Danh_Mucs.Select(mn => mn).ToList();
            var danhmuc = tin_tuc.Code.Split(',');
            foreach (var item in danhmuc)
            {
                foreach (var item1 in menu)
                {
                    if (item == item1.Code)
                    {
                        catalog = item1.Ten_vn;
                        break;
                    }
                }
            }
            // A matched category whose Ten_vn is null would leave catalog null; this turns that
            // into an empty string.
            catalog = catalog ?? "";
            return catalog;
        }
        /// <summary>
        /// Returns the slug of the last category that matches the article's Code list, or "" when
        /// none match.
        /// </summary>
        public static string Menu_Catalog_TinTuc(int id)
        {
			SystemDBContext db = new SystemDBContext();
            var tin_tuc = db.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault() ?? new Tin_Tuc { Code = "" };
            string catalog = "";
            var menu = db.Danh_Mucs.Select(mn => mn).ToList();
            var danhmuc = tin_tuc.Code.Split(',');
            foreach (var item in danhmuc)
            {
                foreach (var item1 in menu)
                {
                    if (item == item1.Code)
                    {
                        catalog = item1.Slug_vn;
                        break;
                    }
                }
            }
            // A matched category with a null Slug_vn would leave catalog null; this restores the
            // empty-string result.
            catalog = catalog ?? "";
            return catalog;
        }
        /// <summary>
        /// Joins every matched category name as " name ,", so Code "A,B" gives " Shirts , Pants ,"
        /// with a leading space and trailing comma; codes with no category are skipped, and no
        /// match gives "".
        /// </summary>
        public static string Menu_TinTuc(int id)
        {
			SystemDBContext db = new SystemDBContext();
            var tin_tuc = db.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault() ?? new Tin_Tuc { Code = "" };
            string catalog = "";
            var menu = db.Danh_Mucs.Select(mn => mn).ToList();
            var danhmuc = tin_tuc.Code.Split(',');
            foreach (var item in danhmuc)
            {
                foreach (var item1 in menu)
                {
                    if (item == item1.Code)
                    {
                        catalog = catalog + " " + item1.Ten_vn + " ,";
                        break;
                    }
                }
            }
            catalog = catalog ?? "";
            return catalog;
        }
        /// <summary>
        /// Checkbox values are category Codes rather than IDs, so the submitted check_menu values
        /// can be joined into the same comma-separated form as the article's Code. A box is ticked
        /// when the article exists and its Code list contains the row's Code; with id 0 or a
        /// missing article, nothing is ticked.
        /// </summary>
        public static string Tree_Catalog_Tin_Tuc(int parent = 0, int id_vitri = 0,int id=0)
        {
			SystemDBContext db = new SystemDBContext();
            string danhmuc_tintuc = "";
            List<Danh_Muc> list = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == id_vitri).ToList();
            // The article is read again at every recursion level, because each call is
            // independent.
            var post = db.Tin_Tucs.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault();
            danhmuc_tintuc += "<ul class=\"tree_menucombobox\">";
            foreach (Danh_Muc dm in list)
            {
                string Checked = "";
                if (post !=null)
                {
                    // The split and scan run for every row of the position, including rows that
                    // the parent test below then skips.
                    var code = post.Code.Split(',');
                    foreach (var item in code)
                    {
                        if (item == dm.Code)
                        {
                            Checked = "checked";
                            break;
                        }
                    }
                }
                if (dm.ID_menu_cap == parent)
                {
                        danhmuc_tintuc += "<li><input type=\"checkbox\" " + Checked + "  class=\"check_menu\" name=\"check_menu\" value=\"" + dm.Code + "\"/>" + dm.Ten_vn;
                    danhmuc_tintuc += Tree_Catalog_Tin_Tuc(dm.ID, id_vitri, id);
                    danhmuc_tintuc += "</li>";
                }
            }
            danhmuc_tintuc += "</ul>";
            return danhmuc_tintuc;
        }
        //San Pham
        public static string Create_SanPham(int parent = 0, int id = 0)
        {
			// Unticked version of the product category tree for a new product; values are category
			// Codes, matching the format stored in San_Pham.Code.
			SystemDBContext db = new SystemDBContext();
            string str = "";
            List<Danh_Muc> list = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == id).ToList();
            str += "<ul class=\"menu\">";
            foreach (Danh_Muc dm in list)
            {

                if (dm.ID_menu_cap == parent)
                {
                    str += "<li><input type=\"checkbox\" class=\"select_item\" name=\"select_item\" value=\"" + dm.Code + "\"/>" + dm.Ten_vn;
                    str += Create_SanPham(dm.ID, id);
                    str += "</li>";
                }
            }
            str += "</ul>";
            return str;
        }
        /// <summary>
        /// Same tree as Create_SanPham, but with the product's codes ticked. When no undeleted
        /// product has id_post, nothing is ticked.
        /// </summary>
        public static string Edit_Menu_SanPham(int parent = 0, int id = 0,int id_post=0)
        {
			SystemDBContext db = new SystemDBContext();
            // The product is reread on each recursive call; the placeholder's empty Code splits
            // into a single empty string.
            var post = db.San_Phams.Where(i => i.Tinh_trang_xoa == false && i.ID == id_post).FirstOrDefault() ?? new San_Pham { Code = "" };
            List<Danh_Muc> list = db.Danh_Mucs.Where(dm => dm.Tinh_trang_xoa == false && dm.Vi_tri_menu == id).ToList();
            string str = "";
            str += "<ul class=\"menu\">";
            foreach (Danh_Muc dm in list)
            {
                if (dm.ID_menu_cap == parent)
                {
                    string Checked = "";
                    var code = post.Code.Split(',');
                    foreach (var item in code)
                    {
                        if (item == dm.Code)
                        {
                            Checked = "checked";
                            break;
                        }
                    }
                    // Checked is either empty or "checked", inserted as a bare HTML attribute.
                    str += "<li><input type=\"checkbox\" " + Checked + " class=\"select_item\" name=\"select_item\" value=\"" + dm.Code + "\"/>" + dm.Ten_vn;
                    str += Edit_Menu_SanPham(dm.ID, id,id_post);
                    str += "</li>";
                }
            }
            str += "</ul>";
            return str;
        }
        /// <summary>
        /// Same last-match rule as Name_Menu_Catalog_TinTuc, applied to an undeleted product's Code
        /// list.
        /// </summary>
        public static string Name_Menu_Catalog_SanPham(int id)
        {
			SystemDBContext db = new SystemDBContext();
            var san_pham = db.San_Phams.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault() ?? new San_Pham { Code = "" };
            string catalog = "";
            var menu = db.Danh_Mucs.Select(mn => mn).ToList();
            var danhmuc = san_pham.Code.Split(',');
            foreach (var item in danhmuc)
            {
                foreach (var item1 in menu)
                {
                    if (item == item1.Code)
                    {
                        catalog = item1.Ten_vn;
                        break;
                    }
                }
            }
            // Guards against a matched category with a null Ten_vn.
            catalog = catalog ?? "";
            return catalog;
        }
        /// <summary>
        /// Slug counterpart of Name_Menu_Catalog_SanPham: the slug of the category matched by the
        /// last matching code, or "".
        /// </summary>
        public static string Menu_Catalog_SanPham(int id)
        {
			SystemDBContext db = new SystemDBContext();
            var san_pham = db.San_Phams.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault() ?? new San_Pham { Code = "" };
            string catalog = "";
            var menu = db.Danh_Mucs.Select(mn => mn).ToList();
            var danhmuc = san_pham.Code.Split(',');
            foreach (var item in danhmuc)
            {
                foreach (var item1 in menu)
                {
                    if (item == item1.Code)
                    {
                        catalog = item1.Slug_vn;
                        break;
                    }
                }
            }
            // A null Slug_vn on the matched category becomes "".
            catalog = catalog ?? "";
            return catalog;
        }
        /// <summary>
        /// Builds the same " name ," list as Menu_TinTuc, but from the product's Code field.
        /// </summary>
        public static string Menu_SanPham(int id)
        {
			SystemDBContext db = new SystemDBContext();
            var san_pham = db.San_Phams.Where(i => i.Tinh_trang_xoa == false && i.ID == id).FirstOrDefault() ?? new San_Pham { Code = "" };
            string catalog = "";
            var menu = db.Danh_Mucs.Select(mn => mn).ToList();
            var danhmuc = san_pham.Code.Split(',');
            foreach (var item in danhmuc)
            {
                foreach (var item1 in menu)
                {
                    if (item == item1.Code)
                    {
                        catalog = catalog + " "+item1.Ten_vn +" ,";
                        break;
                    }
                }
            }
            catalog = catalog ?? "";
            return catalog;
        }
        /// <summary>
        /// Renders sizes in one of three modes. With id_post 0 and show false, every undeleted Size
        /// is an unticked checkbox. With show true, it lists only the sizes named in the product's
        /// comma-separated Size field, in Sizes table order rather than the product's order.
        /// Otherwise every size is a checkbox, with the product's sizes ticked.
        /// </summary>
        public static string Size_SanPham(int parent = 0, int id_post=0, bool show = false)
        {
            SystemDBContext db = new SystemDBContext();
            string str = "";
            // Both conditions must hold for the creation form; show true with id_post 0 falls
            // through to the lookup below.
            if (id_post==0 && show==false)
            {
                var post = db.San_Phams.Where(i => i.Tinh_trang_xoa == false).FirstOrDefault();
                List<Size> list = db.Sizes.Where(dm => dm.Tinh_trang_xoa == false).ToList();
                foreach (Size dm in list)
                {
                    // The checkbox value is the size Name, so the posted txt_size values line up
                    // with the names stored in San_Pham.Size.
                    str += "<span style=\"width: auto;\"><input style=\"width:20px\" type=\"checkbox\" class=\"txt_size\" name=\"txt_size\" value=\"" + dm.Name + "\"/>" + dm.Name + "</span>";
                }
            }
            else
            {
                // If no undeleted product has id_post, the placeholder's empty Size matches only a
                // size with an empty Name, so show mode normally returns "" and the form mode
                // ticks nothing.
                var post = db.San_Phams.Where(i => i.Tinh_trang_xoa == false && i.ID == id_post).FirstOrDefault() ?? new San_Pham { Size = "" };
                List<Size> list = db.Sizes.Where(dm => dm.Tinh_trang_xoa == false).ToList();
                if (show)
                {
                    foreach (Size dm in list)
                    {
                        string[] idsplit = null;
                        idsplit = post.Size.Split(',');
                        foreach (string item in idsplit)
                        {
                            // Exact, case-sensitive comparison: a stored "M, L" would not match
                            // "L" because of the space.
                            if (item == dm.Name)
                            {
                                str += "<li><span>" + dm.Name + "</span></li>";
                                break;
                            }
                        }
                    }
                }
                else
                {
                    foreach (Size dm in list)
                    {
                        string Checked = "";
                        string[] idsplit = null;
                        idsplit = post.Size.Split(',');
                        foreach (string item in idsplit)
                        {
                            if (item == dm.Name)
                            {
                                Checked = "checked";
                                break;
                            }
                        }
                        str += "<span style=\"width: auto;\"><input style=\"width:20px\" type=\"checkbox\" " + Checked + " class=\"txt_size\" name=\"txt_size\" value=\"" + dm.Name + "\"/>" + dm.Name + "</span>";
                    }
                }
            }
            return str;
        }
    }
}
