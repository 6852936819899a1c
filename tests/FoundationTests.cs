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
        public void Seeded_administrator_signs_in()
        {
            var r = site.Post(site.Client(), "/Admin/Login", "txt_taikhoan", "admin@example.com", "txt_matkhau", "admin123");
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            Assert.Equal("/Admin", r.Headers.Location.OriginalString);
        }

        [Fact]
        public void Administrator_codes_follow_the_highest()
        {
            var code = site.NextCode("Quan_Tris", "QT");
            var r = site.Post(site.Admin(), "/Quan_Tri/Create", "txt_input_hoten", "Lan", "thumbnail_input", "/a.png",
                "txt_input_dienthoai", "0901", "txt_input_email", "lan@example.com", "txt_input_pass", "pw", "txt_input_repass", "pw",
                "txt_input_diachi", "Hue", "txt_input_sothich", "books", "txt_input_nghenghiep", "clerk", "txt_input_gioithieu", "hi", "select_khuvuc", "0");
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            Assert.Equal(code, site.Sql("select Code from Quan_Tris where Email = @p0", "lan@example.com"));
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
            Assert.Equal("MN" + (int.Parse(code.Substring(2)) + 1).ToString("00000"), site.Sql("select Code from Danh_Mucs where Ten_vn = @p0", second));
        }
    }
}
