/*
 * Tests the public pages end to end. Each test inserts rows directly with site.Sql, fetches pages
 * through a client from site.Client(), and checks the returned HTML, status code or redirect
 * target. Names come from Site.Unique, so assertions match only the rows the current test
 * inserted.
 */
using System.Net;
using Xunit;

namespace Project_Website.Tests
{
    /// <summary>
    /// xUnit injects the shared Site collection fixture into the constructor, and tests in the same
    /// collection do not run in parallel.
    /// </summary>
    [Collection("site")]
    public class PublicSiteTests
    {
        readonly Site site;
        public PublicSiteTests(Site site) { this.site = site; }

        /// <summary>
        /// Inserts a live article whose slug is also its title. Its body is "&lt;p&gt;Body of
        /// slug&lt;/p&gt;", which tests later look for in the page. Returns the new row id from
        /// last_insert_rowid(), and the cast needs that scalar to be a long.
        /// </summary>
        long Article(string code, string slug)
        {
            return (long)site.Sql("insert into Tin_Tucs (Code, Slug_vn, Ten_vn, Noi_dung_vn, Loai_tin, Luu_tam, Tinh_trang_xoa) values (@p0, @p1, @p1, @p2, 0, 0, 0); select last_insert_rowid()", code, slug, "<p>Body of " + slug + "</p>");
        }

        [Fact]
        public void Home_page_shows_categories_slides_and_footer_menu()
        {
            string category = Site.Unique("Cat"), slide = Site.Unique("Slide"), footer = Site.Unique("Foot");
            site.Sql("insert into Danh_Mucs (Code, Ten_vn, Slug_vn, ID_menu_cap, Vi_tri_menu, Tinh_trang_xoa) values ('MN80001', @p0, @p0, 0, 1, 0)", category);
            site.Sql("insert into Banners (Ten, Images, Style, Vi_tri, Tinh_trang_xoa) values (@p0, '/s.png', 0, 1, 0)", slide);
            site.Sql("insert into Custom_Menus (Ten, Link, Vi_tri, Style, Submenu, Tinh_trang_xoa) values (@p0, '/f', 2, 1, 0, 0)", footer);
            var html = site.Text(site.Client(), "/");
            Assert.Contains("/shop/" + category, html);
            Assert.Contains("<h2>" + slide + "</h2>", html);
            Assert.Contains("<li><a href=\"/f\">" + footer + "</a></li>", html);
        }

        [Fact]
        public void Lookbook_lists_and_opens_its_articles()
        {
            string look = Site.Unique("look"), other = Site.Unique("other");
            // Only the MN00022 code is expected in the lookbook list. The MN00023 article is the
            // negative case checked two lines below.
            Article("MN00022,", look);
            Article("MN00023,", other);
            var list = site.Text(site.Client(), "/lookbook/");
            Assert.Contains("/lookbook/" + look + "/", list);
            Assert.DoesNotContain("/lookbook/" + other + "/", list);
            Assert.Contains("<p>Body of " + look + "</p>", site.Text(site.Client(), "/lookbook/" + look + "/"));
            // The client must not follow redirects. An unknown slug answers 302 to /404-not-found,
            // and the test checks that status and target directly.
            var missing = site.Client().GetAsync(site.Url + "/lookbook/" + Site.Unique("none") + "/").Result;
            Assert.Equal(HttpStatusCode.Found, missing.StatusCode);
            Assert.Equal("/404-not-found", missing.Headers.Location.OriginalString);
            Assert.Contains("404", site.Text(site.Client(), "/404-not-found/"));
            // Setting Tinh_trang_xoa to 1 must hide an article that was visible a moment earlier.
            site.Sql("update Tin_Tucs set Tinh_trang_xoa = 1 where Slug_vn = @p0", look);
            site.NotFound("/lookbook/" + look + "/");
        }

        [Fact]
        public void Album_shows_the_images_of_its_article()
        {
            var id = Article("MN00022,", Site.Unique("album"));
            // The file path is stored without a leading slash, but the album page is expected to
            // render it with one.
            site.Sql("insert into Upload_Image_Lookbooks (ID_ForeignKey_Tin_Tuc, All_File, NAME, Member_Upload) values (@p0, @p1, 'a', 1)", id, "File/Manager/Lookbook/" + id + "/a.jpg");
            Assert.Contains("<img src=\"/File/Manager/Lookbook/" + id + "/a.jpg\"", site.Text(site.Client(), "/Gallery/Album/" + id));
        }

        [Fact]
        public void Page_shows_by_its_slug()
        {
            var slug = Site.Unique("about");
            site.Sql("insert into Pages (Slug_vn, Ten_vn, Noi_dung_vn, Luu_tam, Tinh_trang_xoa) values (@p0, @p0, '<b>We sell</b>', 0, 0)", slug);
            Assert.Contains("<b>We sell</b>", site.Text(site.Client(), "/page/" + slug + "/"));
        }

        [Fact]
        public void Services_list_their_categories_and_details()
        {
            string category = Site.Unique("svc"), slug = Site.Unique("repair");
            // This category uses Vi_tri_menu 2, where the home page test uses 1. The article below
            // carries both MN00012 and MN90012, which should place it under this category.
            site.Sql("insert into Danh_Mucs (Code, Ten_vn, Slug_vn, ID_menu_cap, Vi_tri_menu, Tinh_trang_xoa) values ('MN90012', @p0, @p0, 0, 2, 0)", category);
            Article("MN00012,MN90012,", slug);
            var link = "/our-services/" + category + "/" + slug + "/";
            Assert.Contains(link, site.Text(site.Client(), "/our-services/"));
            var list = site.Text(site.Client(), "/our-services/" + category + "/");
            Assert.Contains("<h1>" + category + "</h1>", list);
            Assert.Contains(link, list);
            Assert.Contains("<p>Body of " + slug + "</p>", site.Text(site.Client(), link));
            site.NotFound("/our-services/" + Site.Unique("none") + "/");
            site.Sql("update Tin_Tucs set Tinh_trang_xoa = 1 where Slug_vn = @p0", slug);
            site.NotFound(link);
        }

        [Fact]
        public void Principals_list_live_logos()
        {
            var name = Site.Unique("Acme");
            site.Sql("insert into Logos (Ten, Images, Link, Tinh_trang_xoa) values (@p0, '/l.png', 'http://example.com', 0)", name);
            Assert.Contains(name, site.Text(site.Client(), "/principals/"));
        }

        [Fact]
        public void Footer_form_signs_up_for_the_newsletter()
        {
            var email = Site.Unique("reader") + "@example.com";
            // Confirms the footer renders the same field name that the post below submits.
            Assert.Contains("name=\"txt_signup_email\"", site.Text(site.Client(), "/"));
            var r = site.Post(site.Client(), "/Manager_Newsletter/Sign_Up", "txt_signup_email", email);
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            // Passes only if a Newsletters row for this email exists with Tinh_trang_xoa false. If
            // the row is missing, the scalar would not equal false.
            Assert.Equal(false, site.Sql("select Tinh_trang_xoa from Newsletters where Email = @p0", email));
        }
    }
}
