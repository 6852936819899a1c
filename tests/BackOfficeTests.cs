/*
 * xUnit tests for the admin back office that seed rows directly by SQL and then read the rendered
 * admin pages. They cover the dashboard counters, an order's detail totals, the website-info form,
 * and deletion from three lists. All tests in the "site" collection share one Site, so counters
 * are compared against values read first rather than fixed numbers.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Project_Website.Tests
{
    [Collection("site")]
    public class BackOfficeTests
    {
        readonly Site site;
        public BackOfficeTests(Site site) { this.site = site; }

        /// <summary>
        /// Inserts an order with the buyer in Ten, an empty Nguoi_doc and Tinh_trang_xoa 0, and
        /// returns last_insert_rowid as the order ID used by the detail and delete tests.
        /// </summary>
        long Order(string buyer)
        {
            return (long)site.Sql("insert into Orders (Code, Ten, Nguoi_doc, Tinh_trang_xoa) values (7, @p0, '', 0); select last_insert_rowid()", buyer);
        }

        /// <summary>
        /// Parses the "New orders: N" counter from /Admin; if the text is missing, the group value
        /// is empty and int.Parse throws.
        /// </summary>
        int NewOrders(System.Net.Http.HttpClient admin)
        {
            return int.Parse(Regex.Match(site.Text(admin, "/Admin"), @"New orders: (\d+)").Groups[1].Value);
        }

        [Fact]
        public void Dashboard_counts_an_unread_order_and_a_contact_of_today()
        {
            var admin = site.Admin();
            // Read before inserting, because the counter also includes any unread orders already
            // in the database.
            var before = NewOrders(admin);
            Order(Site.Unique("buyer"));
            Assert.Equal(before + 1, NewOrders(admin));
            var contacts = int.Parse(Regex.Match(site.Text(admin, "/Admin"), @"New contacts: (\d+)").Groups[1].Value);
            // Dated at the start of today in local time so it falls inside today's contact count.
            site.Sql("insert into Contacts (Ngay_tao, Tinh_trang_xoa) values (datetime('now', 'localtime', 'start of day'), 0)");
            Assert.Contains("New contacts: " + (contacts + 1), site.Text(admin, "/Admin"));
        }

        [Fact]
        public void Order_detail_totals_its_lines_and_marks_it_read_once()
        {
            var admin = site.Admin();
            var product = site.Sql("insert into San_Phams (Ten, Code, Size, Don_gia, So_luong, Gia_khuyen_mai, Tinh_trang_hang, Luu_tam, Tinh_trang_xoa) values ('Shirt', '', '', 150000, 1, 0, 1, 0, 0); select last_insert_rowid()");
            var order = Order(Site.Unique("buyer"));
            site.Sql("insert into List_Orders (ID_Order, ID_Item, So_luong, Tinh_trang_xoa) values (@p0, @p1, 2, 0)", order, product);
            site.Sql("insert into List_Orders (ID_Order, ID_Item, So_luong, Tinh_trang_xoa) values (@p0, @p1, 1, 0)", order, product);
            var html = site.Text(admin, "/Manager_Order/Detail/" + order);
            // Two lines of the same 150,000 product: 2 × 150,000 gives the 300,000 line, and
            // 300,000 + 150,000 gives the 450,000 total.
            Assert.Contains("<td class=\"center\">300,000</td>", html);
            Assert.Contains("<td colspan=\"4\">Total</td><td class=\"center\">450,000</td>", html);
            // A second visit must not append the reader again, so Nguoi_doc still holds a single
            // "QT00001," entry.
            site.Text(admin, "/Manager_Order/Detail/" + order);
            Assert.Equal("QT00001,", site.Sql("select Nguoi_doc from Orders where ID = @p0", order));
            // Setting the product's Tinh_trang_xoa afterwards must leave the order total at
            // 450,000.
            site.Sql("update San_Phams set Tinh_trang_xoa = 1 where ID = @p0", product);
            Assert.Contains("<td colspan=\"4\">Total</td><td class=\"center\">450,000</td>", site.Text(admin, "/Manager_Order/Detail/" + order));
        }

        [Fact]
        public void Website_info_edit_saves_every_field()
        {
            var admin = site.Admin();
            var name = Site.Unique("Shop");
            // Refused gets the path and fields only, with no client, before the signed-in post of
            // the full form.
            site.Refused("/Manager_InfoWebsite/Edit", "txt_input_ten", name);
            site.Post(admin, "/Manager_InfoWebsite/Edit", "thumbnail_input", "/logo.png", "txt_input_ten", name, "txt_input_mota", "m",
                "txt_input_email", "e", "txt_input_diachi", "d", "txt_input_phone", "p", "txt_input_facebook", "f", "txt_input_googleplus", "g",
                "txt_input_twitter", "t", "txt_input_instagram", "i", "txt_input_youtube", "y", "txt_input_pinterest", "pi",
                "txt_input_kinhdo", "105.8", "txt_input_vido", "21.0");
            // Ten, Logo and Vi_do of row 1 are read back joined with '|', so txt_input_vido must
            // land in Vi_do.
            Assert.Equal(name + "|/logo.png|21.0", site.Sql("select Ten || '|' || Logo || '|' || Vi_do from Info_Websites where ID = 1"));
            Assert.Contains("value=\"" + name + "\"", site.Text(admin, "/Manager_InfoWebsite"));
        }

        [Fact]
        public void Deleted_orders_contacts_and_newsletter_addresses_leave_their_lists()
        {
            var admin = site.Admin();
            var order = Order(Site.Unique("buyer"));
            var contact = site.Sql("insert into Contacts (Ngay_tao, Tinh_trang_xoa) values ('2026-01-02 03:04:05', 0); select last_insert_rowid()");
            var email = Site.Unique("gone") + "@example.com";
            var newsletter = site.Sql("insert into Newsletters (Email, Tinh_trang_xoa) values (@p0, 0); select last_insert_rowid()", email);
            // ID is cast to object so all three anonymous entries share one type; each list is
            // then checked for its checkbox, given to Refused, deleted by the admin, and checked
            // for the missing checkbox.
            foreach (var list in new[] { new { Path = "/Manager_Order", ID = (object)order }, new { Path = "/Manager_Contact", ID = contact }, new { Path = "/Manager_Newsletter", ID = newsletter } })
            {
                var box = "name=\"select_item\" value=\"" + list.ID + "\"";
                Assert.Contains(box, site.Text(admin, list.Path));
                site.Refused(list.Path + "/Delete", "select_item", list.ID.ToString());
                site.Post(admin, list.Path + "/Delete", "select_item", list.ID.ToString());
                Assert.DoesNotContain(box, site.Text(admin, list.Path));
            }
        }
    }
}
