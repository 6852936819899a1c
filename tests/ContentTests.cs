/*
 * xUnit tests for content administration: pages, articles in a category, products related to an
 * article, and lookbook images uploaded to an article. Each test writes through the signed-in
 * admin client and reads back by SQL using a unique name or slug. It then checks the public page,
 * passes the request to Refused, and edits and deletes. The Search endpoints must HTML-encode
 * markup stored in a title.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Project_Website.Tests
{
    [Collection("site")]
    public class ContentTests
    {
        readonly Site site;
        public ContentTests(Site site) { this.site = site; }

        [Fact]
        public void Page_gets_its_slug_shows_is_found_edited_and_deleted()
        {
            var admin = site.Admin();
            var hex = Site.Unique("");
            site.Post(admin, "/Manager_Page/Create", "title_post", "Chính Sách Đổi Trả " + hex, "Thumbnail_Input", "/p.png",
                "txt_mota", "m", "editor_post_main", "<p>Returns in 30 days</p>", "Luu_tam", "false");
            // The slug is derived from the title with accents removed, lowercased and hyphenated,
            // so "Chính Sách Đổi Trả " plus the suffix is found as "chinh-sach-doi-tra-" plus the
            // suffix.
            var id = site.Sql("select ID from Pages where Slug_vn = @p0", "chinh-sach-doi-tra-" + hex);
            // The public page at /page/{slug}/ must render the editor body as raw HTML.
            Assert.Contains("<p>Returns in 30 days</p>", site.Text(site.Client(), "/page/chinh-sach-doi-tra-" + hex + "/"));
            Assert.Contains("Chính Sách Đổi Trả " + hex, WebUtility.HtmlDecode(site.PostText(admin, "/Manager_Page/Search", "title", hex)));
            // A row inserted directly with <i> in Ten_vn must come back from Search as &lt;i&gt;.
            site.Sql("insert into Pages (Slug_vn, Ten_vn, Luu_tam, Tinh_trang_xoa) values (@p0, @p1, 0, 0)", "x" + hex, "<i>" + hex + "</i>");
            Assert.Contains("&lt;i&gt;" + hex, site.PostText(admin, "/Manager_Page/Search", "title", hex));
            site.Refused("/Manager_Page/Search", "title", hex);
            site.Refused("/Manager_Page/Create", "title_post", hex, "Luu_tam", "false");
            site.Refused("/Manager_Page/Edit/" + id, "title_post", "x", "txt_ngaytao", "2025-05-06", "Luu_tam", "false");
            site.Refused("/Manager_Page/Delete", "select_item", id.ToString());

            // Luu_tam is posted twice, "true" then "false", and the stored value must read 1; the
            // full txt_ngaytao date and time must show back unchanged on the edit form.
            site.Post(admin, "/Manager_Page/Edit/" + id, "title_post", "Returns " + hex, "txt_slug", "returns-" + hex, "txt_ngaytao", "2025-05-06 07:08:09",
                "Thumbnail_Input", "/p.png", "txt_mota", "m", "editor_post_main", "x", "Luu_tam", "true", "Luu_tam", "false");
            Assert.Equal("returns-" + hex + "|True", site.Sql("select Slug_vn || '|' || case Luu_tam when 1 then 'True' else 'False' end from Pages where ID = @p0", id));
            Assert.Contains("value=\"2025-05-06 07:08:09\"", site.Text(admin, "/Manager_Page/Edit/" + id));
            site.Post(admin, "/Manager_Page/Delete", "select_item", id.ToString());
            Assert.DoesNotContain("value=\"" + id + "\"", site.Text(admin, "/Manager_Page"));
            // After Delete, the public slug URL must answer not found.
            site.NotFound("/page/returns-" + hex + "/");
        }

        [Fact]
        public void Article_in_a_category_shows_on_its_list_is_found_edited_and_deleted()
        {
            var admin = site.Admin();
            var category = Site.Unique("blog");
            // A category created with select_loaimenu 2 must offer its generated Code as a choice
            // on the article create form.
            site.Post(admin, "/Manager_Danh_Muc/Create", "txt_input_ten_vn", category, "select_loaimenu", "2", "Thumbnail_Input", "");
            var code = (string)site.Sql("select Code from Danh_Mucs where Ten_vn = @p0", category);
            Assert.Contains("value=\"" + code + "\"", site.Text(admin, "/Manager_Tin_Tuc/Create"));
            var title = Site.Unique("news");
            // check_menu carries "false" plus the category code; the stored Code must keep only
            // the code followed by a comma.
            site.Post(admin, "/Manager_Tin_Tuc/Create", "title_post", title, "Thumbnail_Input", "", "txt_mota", "m",
                "editor_post_main", "body", "Luu_tam", "false", "check_menu", "false", "check_menu", code);
            var id = site.Sql("select ID from Tin_Tucs where Ten_vn = @p0", title);
            Assert.Equal(code + ",", site.Sql("select Code from Tin_Tucs where ID = @p0", id));
            // The public category list must link to the article at
            // /our-services/{category}/{title}/.
            Assert.Contains("/our-services/" + category + "/" + title + "/", site.Text(site.Client(), "/our-services/" + category + "/"));
            Assert.Contains(title, site.PostText(admin, "/Manager_Tin_Tuc/Search", "title", title));
            site.Sql("insert into Tin_Tucs (Code, Slug_vn, Ten_vn, Loai_tin, Luu_tam, Tinh_trang_xoa) values ('', @p0, @p1, 0, 0, 0)", "x" + title, "<i>" + title + "</i>");
            Assert.Contains("&lt;i&gt;" + title, site.PostText(admin, "/Manager_Tin_Tuc/Search", "title", title));
            site.Refused("/Manager_Tin_Tuc/Search", "title", title);
            site.Refused("/Manager_Tin_Tuc/Create", "title_post", title, "Luu_tam", "false", "check_menu", "false");
            site.Refused("/Manager_Tin_Tuc/Edit/" + id, "title_post", "x", "txt_ngaytao", "2025-01-02", "Luu_tam", "false", "check_menu", "false");
            site.Refused("/Manager_Tin_Tuc/Delete", "select_item", id.ToString());

            // Articles take the slug from slug_post, where pages use txt_slug.
            site.Post(admin, "/Manager_Tin_Tuc/Edit/" + id, "title_post", title + "x", "slug_post", title + "x", "txt_ngaytao", "2025-01-02 03:04:05",
                "Thumbnail_Input", "", "txt_mota", "m", "editor_post_main", "body", "Luu_tam", "false", "check_menu", "false", "check_menu", code);
            Assert.Equal(title + "x", site.Sql("select Slug_vn from Tin_Tucs where ID = @p0", id));
            site.Post(admin, "/Manager_Tin_Tuc/Delete", "select_item", id.ToString());
            Assert.DoesNotContain(title, site.Text(site.Client(), "/our-services/" + category + "/"));
        }

        [Fact]
        public void Related_product_is_added_once_and_deleted()
        {
            var admin = site.Admin();
            // Inserted directly, since only the article's ID is needed to attach the product.
            var article = site.Sql("insert into Tin_Tucs (Code, Slug_vn, Ten_vn, Loai_tin, Luu_tam, Tinh_trang_xoa) values ('', 'a', 'a', 0, 0, 0); select last_insert_rowid()");
            var name = Site.Unique("Bag");
            var product = site.Sql("insert into San_Phams (Ten, Code, Size, Don_gia, So_luong, Gia_khuyen_mai, Tinh_trang_hang, Luu_tam, Tinh_trang_xoa) values (@p0, '', '', 99000, 1, 0, 1, 0, 0); select last_insert_rowid()", name);
            // List_Sanpham returns products as JSON with a Text field, which must include the new
            // product.
            Assert.Contains("\"Text\":\"" + name + "\"", site.Text(admin, "/Manager_Tin_Tuc/List_Sanpham"));
            // The first add answers Success and names the product; the same pair added again
            // answers Error.
            var first = site.PostText(admin, "/Manager_Tin_Tuc/Add_SanPham_LienQuan", "ID", article.ToString(), "IDSPLQ", product.ToString());
            Assert.Contains("\"message\":\"Success\"", first);
            Assert.Contains(name, first);
            Assert.Contains("\"message\":\"Error\"", site.PostText(admin, "/Manager_Tin_Tuc/Add_SanPham_LienQuan", "ID", article.ToString(), "IDSPLQ", product.ToString()));
            site.Refused("/Manager_Tin_Tuc/Add_SanPham_LienQuan", "ID", article.ToString(), "IDSPLQ", product.ToString());
            // Links made from an article are stored with PhanLoai 2, with the article ID in
            // ID_San_Pham.
            var row = site.Sql("select ID from San_Pham_Lien_Quans where ID_San_Pham = @p0 and PhanLoai = 2", article);
            site.Refused("/Manager_Tin_Tuc/Delete_SanPham_LienQuan", "id", row.ToString());
            // Once the product's Tinh_trang_xoa is set, adding it still answers Error.
            site.Sql("update San_Phams set Tinh_trang_xoa = 1 where ID = @p0", product);
            Assert.Contains("\"message\":\"Error\"", site.PostText(admin, "/Manager_Tin_Tuc/Add_SanPham_LienQuan", "ID", article.ToString(), "IDSPLQ", product.ToString()));
            // The delete reply no longer names the product, and the link row is kept with
            // Tinh_trang_xoa set rather than removed.
            Assert.DoesNotContain(name, site.PostText(admin, "/Manager_Tin_Tuc/Delete_SanPham_LienQuan", "id", row.ToString()));
            Assert.Equal(true, site.Sql("select Tinh_trang_xoa from San_Pham_Lien_Quans where ID = @p0", row));
        }

        [Fact]
        public void Lookbook_image_is_uploaded_shown_and_deleted()
        {
            var admin = site.Admin();
            var article = site.Sql("insert into Tin_Tucs (Code, Slug_vn, Ten_vn, Loai_tin, Luu_tam, Tinh_trang_xoa) values ('MN00022,', @p0, @p0, 0, 0, 0); select last_insert_rowid()", Site.Unique("look"));
            var url = site.Url + "/Manager_Tin_Tuc/Upload_Album_Lookbook/" + article;
            // Builds a multipart form with one 3000-byte file under "files"; its name's extension
            // decides acceptance below.
            Func<string, MultipartFormDataContent> form = name => new MultipartFormDataContent { { new ByteArrayContent(new byte[3000]), "files", name } };
            // A client without a session is redirected to /Admin/Login.
            Assert.Equal("/Admin/Login", site.Client().PostAsync(url, form("look.jpg")).Result.Headers.Location.OriginalString);
            // A .txt file is not stored, so no row appears for the article.
            admin.PostAsync(url, form("look.txt")).Wait();
            Assert.Null(site.Sql("select ID_Upload_File from Upload_Image_Lookbooks where ID_ForeignKey_Tin_Tuc = @p0", article));
            Assert.Contains("\"size\":\"3000\"", admin.PostAsync(url, form("look.jpg")).Result.Content.ReadAsStringAsync().Result);
            var image = site.Sql("select ID_Upload_File from Upload_Image_Lookbooks where ID_ForeignKey_Tin_Tuc = @p0", article);
            var file = (string)site.Sql("select All_File from Upload_Image_Lookbooks where ID_Upload_File = @p0", image);
            // Stored paths are relative to site.Folder and sit under
            // File/Manager/Lookbook/{article ID}/.
            Assert.StartsWith("File/Manager/Lookbook/" + article + "/", file);
            Assert.Equal("2.929688 KB", site.Sql("select SIZE from Upload_Image_Lookbooks where ID_Upload_File = @p0", image));
            Assert.Equal(3000, new FileInfo(Path.Combine(site.Folder, file)).Length);
            Assert.Contains("class=\"gallery-delete\" id=\"" + image + "\"", site.Text(admin, "/Manager_Tin_Tuc/Edit/" + article));
            // The public album at /Gallery/Album/{article} shows the image with a root-relative
            // src.
            Assert.Contains("<img src=\"/" + file + "\"", site.Text(site.Client(), "/Gallery/Album/" + article));

            site.Refused("/Manager_Tin_Tuc/Delete_Album_Lookbook", "id", image.ToString());
            // Deleting removes both the file on disk and its row.
            site.PostText(admin, "/Manager_Tin_Tuc/Delete_Album_Lookbook", "id", image.ToString());
            Assert.False(File.Exists(Path.Combine(site.Folder, file)));
            Assert.Null(site.Sql("select ID_Upload_File from Upload_Image_Lookbooks where ID_Upload_File = @p0", image));
        }
    }
}
