/*
 * xUnit tests that drive the catalogue admin pages end to end for categories, custom menus, slide
 * banners and partner logos. Each item is created by a signed-in post and read back from the
 * database by its unique name. It is then checked on admin and public pages, passed to Refused,
 * and finally edited and deleted. Site.Unique names keep rows from other tests in the shared
 * collection from matching.
 */
using System;
using Xunit;

namespace Project_Website.Tests
{
    [Collection("site")]
    public class CatalogueTests
    {
        readonly Site site;
        public CatalogueTests(Site site) { this.site = site; }

        [Fact]
        public void Category_under_a_parent_gets_code_slug_and_parent_then_is_renamed_and_deleted()
        {
            var admin = site.Admin();
            // The parent is created first so the child can point at its ID through select_item.
            var parentName = Site.Unique("Parent ");
            site.Post(admin, "/Manager_Danh_Muc/Create", "txt_input_ten_vn", parentName, "select_loaimenu", "1", "Thumbnail_Input", "");
            var parent = site.Sql("select ID from Danh_Mucs where Ten_vn = @p0", parentName);
            // NextCode is read before the child is created, so the child must take exactly that
            // code.
            var code = site.NextCode("Danh_Mucs", "MN");
            var hex = Site.Unique("");
            site.Post(admin, "/Manager_Danh_Muc/Create", "txt_input_ten_vn", "Giày Đẹp " + hex, "select_loaimenu", "1", "Thumbnail_Input", "/g.png", "select_item", parent.ToString());
            var id = site.Sql("select ID from Danh_Mucs where Ten_vn = @p0", "Giày Đẹp " + hex);
            // The expected slug lowercases, strips accents and hyphenates the name, so "Giày Đẹp "
            // plus the suffix becomes "giay-dep-" plus the suffix; ID_menu_cap must hold the
            // parent ID.
            Assert.Equal(code + "|giay-dep-" + hex + "|" + parent, site.Sql("select Code || '|' || Slug_vn || '|' || ID_menu_cap from Danh_Mucs where ID = @p0", id));

            // Create, Edit and Delete are each given to Refused with no client, before the
            // matching admin posts below.
            site.Refused("/Manager_Danh_Muc/Create", "txt_input_ten_vn", "Giày Đẹp " + hex, "select_loaimenu", "1", "Thumbnail_Input", "");
            site.Refused("/Manager_Danh_Muc/Edit/" + id, "txt_input_ten_vn", "x", "txt_input_slug_vn", "x", "select_loaimenu", "1", "Thumbnail_Input", "");
            site.Refused("/Manager_Danh_Muc/Delete", "select_item", id.ToString());
            var box = "name=\"select_item\" value=\"" + id + "\"/>Giày Đẹp " + hex;
            Assert.Contains(box, site.Text(admin, "/Manager_Danh_Muc"));
            // Laydm_theoloai answers with JSON that wraps HTML, so the quotes in the expected
            // checkbox are backslash-escaped; the parent's box must come back checked.
            var json = site.PostText(admin, "/Manager_Danh_Muc/Laydm_theoloai", "id_vitri", "1", "id_menu_cap", parent.ToString());
            Assert.Contains("checked class=\\\"select_item\\\" name=\\\"select_item\\\" value=\\\"" + parent + "\\\"", json);
            Assert.Contains("Giày Đẹp " + hex, json);

            // The edit posts its own slug in txt_input_slug_vn alongside the new name.
            site.Post(admin, "/Manager_Danh_Muc/Edit/" + id, "txt_input_ten_vn", "Renamed " + hex, "txt_input_slug_vn", "renamed-" + hex, "select_loaimenu", "1", "Thumbnail_Input", "", "select_item", parent.ToString());
            Assert.Equal("Renamed " + hex + "|renamed-" + hex, site.Sql("select Ten_vn || '|' || Slug_vn from Danh_Mucs where ID = @p0", id));
            site.Post(admin, "/Manager_Danh_Muc/Delete", "select_item", id.ToString());
            // After Delete, the admin list no longer shows the checkbox for this ID.
            Assert.DoesNotContain("value=\"" + id + "\"/>", site.Text(admin, "/Manager_Danh_Muc"));
        }

        [Fact]
        public void Sub_menu_shows_under_its_menu_then_is_edited_and_deleted()
        {
            var admin = site.Admin();
            string top = Site.Unique("Top"), sub = Site.Unique("Sub");
            // The top menu posts select_vitrisubmenu 0; the sub menu then posts the top menu's ID
            // there, which nests it under the top menu.
            site.Post(admin, "/Manager_Custom_Menu/Create", "txt_input_ten", top, "txt_input_link", "/top", "select_loaimenu", "2", "select_vitrimenu", "3", "select_vitrisubmenu", "0");
            var parent = site.Sql("select ID from Custom_Menus where Ten = @p0", top);
            site.Post(admin, "/Manager_Custom_Menu/Create", "txt_input_ten", sub, "txt_input_link", "/sub", "select_loaimenu", "2", "select_vitrimenu", "3", "select_vitrisubmenu", parent.ToString());
            var id = site.Sql("select ID from Custom_Menus where Ten = @p0", sub);

            site.Refused("/Manager_Custom_Menu/Create", "txt_input_ten", sub, "txt_input_link", "/v", "select_loaimenu", "2", "select_vitrimenu", "3", "select_vitrisubmenu", "0");
            site.Refused("/Manager_Custom_Menu/Edit/" + id, "txt_input_ten", "v", "txt_input_link", "/v", "select_loaimenu", "2", "select_vitrimenu", "3", "select_vitrisubmenu", "0");
            site.Refused("/Manager_Custom_Menu/Delete", "select_item", id.ToString());
            var tree = site.Text(admin, "/Manager_Custom_Menu");
            // The tree must place the sub menu's edit link in a ul.tree_menu directly after the
            // top menu's name.
            Assert.Contains(top + "</a><ul class=\"tree_menu\"><li><a href=\"/Manager_Custom_Menu/Edit/" + id + "\">", tree);
            // Laysubmenu_menu?Id=2 returns the items as JSON objects with Selected, Text and
            // Value, where Value is the row ID.
            Assert.Contains("{\"Selected\":false,\"Text\":\"" + sub + "\",\"Value\":\"" + id + "\"}", site.Text(admin, "/Manager_Custom_Menu/Laysubmenu_menu?Id=2"));

            // select_vitrimenu changes from 3 to 4, and the Style column must then read 4.
            site.Post(admin, "/Manager_Custom_Menu/Edit/" + id, "txt_input_ten", sub + "x", "txt_input_link", "/subx", "select_loaimenu", "2", "select_vitrimenu", "4", "select_vitrisubmenu", parent.ToString());
            Assert.Equal(sub + "x|/subx|4", site.Sql("select Ten || '|' || Link || '|' || Style from Custom_Menus where ID = @p0", id));
            site.Post(admin, "/Manager_Custom_Menu/Delete", "select_item", id.ToString());
            Assert.DoesNotContain("Edit/" + id + "\"", site.Text(admin, "/Manager_Custom_Menu"));
        }

        [Fact]
        public void Slide_banner_gets_style_zero_shows_on_home_then_is_edited_and_deleted()
        {
            var admin = site.Admin();
            var name = Site.Unique("Slide");
            // Builds the full banner form for a given title; select_style is posted as 3 yet the
            // stored Style is expected to be 0, with Vi_tri 1.
            Func<string, string[]> fields = title => new[] { "txt_input_ten", title, "txt_input_mota", "m", "txt_input_trichdan", "q",
                "txt_input_tenbutton", "Shop now", "txt_input_link", "/go", "Thumbnail_Input", "/s.png", "select_menu", "1", "select_style", "3" };
            site.Post(admin, "/Manager_Banner/Create", fields(name));
            var id = site.Sql("select ID from Banners where Ten = @p0", name);
            Assert.Equal("0|1", site.Sql("select Style || '|' || Vi_tri from Banners where ID = @p0", id));
            site.Refused("/Manager_Banner/Create", fields(name));
            site.Refused("/Manager_Banner/Edit/" + id, fields(name + "v"));
            site.Refused("/Manager_Banner/Delete", "select_item", id.ToString());
            var home = site.Text(site.Client(), "/");
            // The heading must fall between the first slide_home and the first banner_home marker
            // on the public home page.
            Assert.InRange(home.IndexOf("<h2>" + name + "</h2>"), home.IndexOf("slide_home"), home.IndexOf("banner_home"));

            site.Post(admin, "/Manager_Banner/Edit/" + id, fields(name + "x"));
            Assert.Contains("<h2>" + name + "x</h2>", site.Text(site.Client(), "/"));
            site.Post(admin, "/Manager_Banner/Delete", "select_item", id.ToString());
            // Deletion is checked on both sides: the admin list loses the checkbox and the home
            // page loses the name.
            Assert.DoesNotContain("value=\"" + id + "\"", site.Text(admin, "/Manager_Banner"));
            Assert.DoesNotContain(name, site.Text(site.Client(), "/"));
        }

        [Fact]
        public void Logo_is_created_edited_and_deleted_on_the_principals_page()
        {
            var admin = site.Admin();
            var name = Site.Unique("Partner");
            // Same fields as the banner form, minus select_menu and select_style.
            Func<string, string[]> fields = title => new[] { "txt_input_ten", title, "txt_input_mota", "m", "txt_input_trichdan", "q",
                "txt_input_tenbutton", "b", "txt_input_link", "http://partner.example", "Thumbnail_Input", "/p.png" };
            site.Post(admin, "/Manager_Logo/Create", fields(name));
            var id = site.Sql("select ID from Logos where Ten = @p0", name);
            site.Refused("/Manager_Logo/Create", fields(name));
            site.Refused("/Manager_Logo/Edit/" + id, fields(name + "v"));
            site.Refused("/Manager_Logo/Delete", "select_item", id.ToString());
            // Logos show on the public /principals/ page, so each change is checked there with a
            // fresh client.
            Assert.Contains(name, site.Text(site.Client(), "/principals/"));
            site.Post(admin, "/Manager_Logo/Edit/" + id, fields(name + "x"));
            Assert.Contains(name + "x", site.Text(site.Client(), "/principals/"));
            site.Post(admin, "/Manager_Logo/Delete", "select_item", id.ToString());
            Assert.DoesNotContain(name, site.Text(site.Client(), "/principals/"));
        }
    }
}
