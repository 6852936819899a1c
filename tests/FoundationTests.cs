/*
 * xUnit tests for sign-in and administrator accounts: sign-in validation and sign-out, creating
 * and editing an administrator with its generated code, and category codes that count up from the
 * highest. Outcomes are read from redirects, from rendered HTML decoded with
 * WebUtility.HtmlDecode, and from direct SQL.
 */
using System.Net;
using Xunit;

namespace Project_Website.Tests
{
    [Collection("site")]
    public class FoundationTests
    {
        readonly Site site;
        public FoundationTests(Site site) { this.site = site; }

        [Fact]
        public void Sign_in_refuses_empty_fields_and_wrong_password_and_signs_out()
        {
            var c = site.Client();
            // Without a session, /Admin redirects to /Admin/Login; the same check after Logout
            // shows the session has ended.
            Assert.Equal("/Admin/Login", c.GetAsync(site.Url + "/Admin").Result.Headers.Location.OriginalString);
            // Empty fields must yield both validation messages, matched after HTML-decoding the
            // page.
            var empty = WebUtility.HtmlDecode(site.PostText(c, "/Admin/Login", "txt_taikhoan", "", "txt_matkhau", ""));
            Assert.Contains("Nhập email", empty);
            Assert.Contains("Nhập password", empty);
            var wrong = site.PostText(c, "/Admin/Login", "txt_taikhoan", "admin@example.com", "txt_matkhau", "wrong");
            Assert.Contains("Tài khoản không tồn tại", WebUtility.HtmlDecode(wrong));
            // The seeded account signs in and is redirected to /Admin, which then shows its name.
            var good = site.Post(c, "/Admin/Login", "txt_taikhoan", "admin@example.com", "txt_matkhau", "admin123");
            Assert.Equal("/Admin", good.Headers.Location.OriginalString);
            Assert.Contains("<li>User: Administrator</li>", site.Text(c, "/Admin"));
            c.GetAsync(site.Url + "/Admin/Logout").Wait();
            Assert.Equal("/Admin/Login", c.GetAsync(site.Url + "/Admin").Result.Headers.Location.OriginalString);
        }

        [Fact]
        public void Administrator_is_refused_with_unequal_passwords_then_created_with_the_next_code_and_edited()
        {
            var admin = site.Admin();
            var email = Site.Unique("lan") + "@example.com";
            // fields[1] is the txt_input_hoten value and fields[11] the txt_input_repass value;
            // the test changes them in place between posts.
            string[] fields = { "txt_input_hoten", "Lan", "thumbnail_input", "/a.png", "txt_input_dienthoai", "0901", "txt_input_email", email,
                "txt_input_pass", "pw", "txt_input_repass", "pw", "txt_input_diachi", "Hue", "txt_input_sothich", "books",
                "txt_input_nghenghiep", "clerk", "txt_input_gioithieu", "hi", "select_khuvuc", "0" };
            // With unequal passwords, the create must show the mismatch message and save no row
            // for the email.
            fields[11] = "other";
            var refused = site.PostText(admin, "/Quan_Tri/Create", fields);
            Assert.Contains("Password không giống nhau", WebUtility.HtmlDecode(refused));
            Assert.Null(site.Sql("select ID from Quan_Tris where Email = @p0", email));

            fields[11] = "pw";
            site.Refused("/Quan_Tri/Create", fields);
            // Read before the create, so the new administrator must take exactly that QT code.
            var code = site.NextCode("Quan_Tris", "QT");
            Assert.Equal(HttpStatusCode.Found, site.Post(admin, "/Quan_Tri/Create", fields).StatusCode);
            Assert.Equal(code, site.Sql("select Code from Quan_Tris where Email = @p0", email));

            var id = site.Sql("select ID from Quan_Tris where Email = @p0", email);
            // The edit form shows the stored password in its value attribute.
            Assert.Contains("value=\"pw\"", site.Text(admin, "/Quan_Tri/Edit/" + id));
            fields[1] = "Lan Anh";
            site.Post(admin, "/Quan_Tri/Edit/" + id, fields);
            Assert.Equal("Lan Anh", site.Sql("select Ho_ten from Quan_Tris where ID = @p0", id));
            // An empty name is refused on edit, and the redisplayed form keeps the previously
            // saved name.
            fields[1] = "";
            var again = WebUtility.HtmlDecode(site.PostText(admin, "/Quan_Tri/Edit/" + id, fields));
            Assert.Contains("Nhập họ và tên", again);
            Assert.Contains("value=\"Lan Anh\"", again);
        }

        [Fact]
        public void Category_codes_follow_the_highest()
        {
            var admin = site.Admin();
            var code = site.NextCode("Danh_Mucs", "MN");
            string first = Site.Unique("Áo Dài "), second = Site.Unique("Nón Lá ");
            site.Post(admin, "/Manager_Danh_Muc/Create", "txt_input_ten_vn", first, "select_loaimenu", "1", "Thumbnail_Input", "");
            site.Post(admin, "/Manager_Danh_Muc/Create", "txt_input_ten_vn", second, "select_loaimenu", "1", "Thumbnail_Input", "");
            Assert.Equal(code, site.Sql("select Code from Danh_Mucs where Ten_vn = @p0", first));
            // Consecutive creates take consecutive codes: if NextCode gives MN00012, the second
            // gets "MN" plus 13 padded to five digits, MN00013.
            Assert.Equal("MN" + (int.Parse(code.Substring(2)) + 1).ToString("00000"), site.Sql("select Code from Danh_Mucs where Ten_vn = @p0", second));
        }
    }
}
