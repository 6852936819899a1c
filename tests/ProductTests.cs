/*
 * xUnit tests for product administration: a product with categories and sizes through create,
 * edit, search and delete, plus colour album uploads, related products and quick view. The Product
 * helper seeds a row by SQL, and the tests then drive the Manager_San_Pham actions with the
 * signed-in client. Each action is also passed to Refused. Results are read from SQL, from files
 * under site.Folder, and from the returned HTML or JSON.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Project_Website.Tests
{
    [Collection("site")]
    public class ProductTests
    {
        readonly Site site;
        public ProductTests(Site site) { this.site = site; }

        /// <summary>
        /// Inserts a product with the name as both Ten and Folder, Code "MN70001,", Size "S,L," and
        /// Don_gia 250000, and returns its rowid; quick view relies on these sizes and this price.
        /// </summary>
        object Product(string name)
        {
            return site.Sql("insert into San_Phams (Ten, Code, Size, Folder, Don_gia, So_luong, Gia_khuyen_mai, Tinh_trang_hang, Luu_tam, Tinh_trang_xoa) values (@p0, 'MN70001,', 'S,L,', @p0, 250000, 1, 0, 1, 0, 0); select last_insert_rowid()", name);
        }

        [Fact]
        public void Product_with_categories_and_sizes_is_created_edited_found_and_deleted()
        {
            var admin = site.Admin();
            var category = Site.Unique("Shoes");
            // A category with code MN70001 is inserted directly so the product form can select it.
            site.Sql("insert into Danh_Mucs (Code, Ten_vn, Slug_vn, ID_menu_cap, Vi_tri_menu, Tinh_trang_xoa) values ('MN70001', @p0, @p0, 0, 1, 0)", category);
            var name = Site.Unique("Sneaker");
            // select_item and txt_size each start with a "false" entry; the stored Code and Size
            // must keep only the real values, each followed by a comma, so M and L give "M,L,".
            string[] fields = { "title_post", name, "Thumbnail_Input", "/s.png", "editor_post_main", "x", "txt_giasp", "300000", "txt_soluong", "4",
                "txt_giakhuyenmai", "0", "select_tinhtrang", "1", "Luu_tam", "false", "select_item", "false", "select_item", "MN70001",
                "txt_size", "false", "txt_size", "M", "txt_size", "L" };
            site.Refused("/Manager_San_Pham/Create", fields);
            var created = site.Post(admin, "/Manager_San_Pham/Create", fields);
            var id = site.Sql("select ID from San_Phams where Ten = @p0", name);
            // A successful create redirects to the new product's edit page.
            Assert.Equal("/Manager_San_Pham/Edit/" + id, created.Headers.Location.OriginalString);
            Assert.Equal("MN70001,|M,L,", site.Sql("select Code || '|' || Size from San_Phams where ID = @p0", id));
            // Create also makes a folder under File/Manager/Shop named by the product's Folder
            // column.
            Assert.True(Directory.Exists(Path.Combine(site.Folder, "File/Manager/Shop", (string)site.Sql("select Folder from San_Phams where ID = @p0", id))));
            Assert.Contains(name, site.Text(admin, "/Manager_San_Pham"));

            var edit = site.Text(admin, "/Manager_San_Pham/Edit/" + id);
            // The edit form checks the saved category and size L, while S appears only as an
            // unchecked choice.
            Assert.Contains("checked class=\"select_item\" name=\"select_item\" value=\"MN70001\"", edit);
            Assert.Contains("checked class=\"txt_size\" name=\"txt_size\" value=\"L\"", edit);
            Assert.Contains("class=\"txt_size\" name=\"txt_size\" value=\"S\"/>S", edit);
            Assert.DoesNotContain("checked class=\"txt_size\" name=\"txt_size\" value=\"S\"", edit);

            // fields[7] is the txt_giasp value; raising it from 300000 to 350000 must update
            // Don_gia, which is read back as the double 350000.0.
            fields[7] = "350000";
            site.Post(admin, "/Manager_San_Pham/Edit/" + id, new[] { "txt_slug", name, "txt_ngaytao", "2025-03-04 05:06:07" }.Concat(fields).ToArray());
            Assert.Equal(350000.0, site.Sql("select Don_gia from San_Phams where ID = @p0", id));
            Assert.Contains(name, site.PostText(admin, "/Manager_San_Pham/Search", "title", name));
            var marked = Site.Unique("Mark");
            // A name containing <i> must come back from Search encoded.
            Product("<i>" + marked + "</i>");
            Assert.Contains("&lt;i&gt;" + marked, site.PostText(admin, "/Manager_San_Pham/Search", "title", marked));
            site.Refused("/Manager_San_Pham/Search", "title", name);
            site.Refused("/Manager_San_Pham/Edit/" + id, new[] { "txt_slug", "x", "txt_ngaytao", "2025-03-04" }.Concat(fields).ToArray());
            site.Refused("/Manager_San_Pham/Delete", "select_item", id.ToString());
            // After Delete the product leaves the admin list, yet its edit page still renders the
            // size choices.
            site.Post(admin, "/Manager_San_Pham/Delete", "select_item", id.ToString());
            Assert.DoesNotContain(name, site.Text(admin, "/Manager_San_Pham"));
            Assert.Contains("value=\"S\"/>S", site.Text(admin, "/Manager_San_Pham/Edit/" + id));
        }

        [Fact]
        public void Colour_album_image_is_uploaded_and_deleted_then_the_colour_is_deleted()
        {
            var admin = site.Admin();
            var product = Product(Site.Unique("folder"));
            var colour = Site.Unique("Red");
            site.Refused("/Manager_San_Pham/Create_Color", "txt_input_tenmau", colour, "txt_input_mamau", "ff0000", "txt_input_idpost", product.ToString());
            // The colour's code must appear on the album upload page reached by ID_SanPham and
            // ID_Mau.
            site.Post(admin, "/Manager_San_Pham/Create_Color", "txt_input_tenmau", colour, "txt_input_mamau", "ff0000", "txt_input_idpost", product.ToString());
            var id = site.Sql("select ID from Mau_San_Phams where Ten_mau = @p0", colour);
            Assert.Contains("txt_mamau\" value=\"ff0000\"", site.Text(admin, "/Manager_San_Pham/Upload_Album_San_Pham?ID_SanPham=" + product + "&ID_Mau=" + id));

            // Carries the colour ID, the product's Folder and the colour code beside one 5000-byte
            // file whose name is set per call.
            Func<string, MultipartFormDataContent> form = name => new MultipartFormDataContent {
                { new StringContent(id.ToString()), "txt_id" }, { new StringContent((string)site.Sql("select Folder from San_Phams where ID = @p0", product)), "txt_code_folder" },
                { new StringContent("ff0000"), "txt_mamau" }, { new ByteArrayContent(new byte[5000]), "files", name } };
            var url = site.Url + "/Manager_San_Pham/Upload_Album_San_Pham";
            // A client without a session is redirected to sign-in, and a .txt file leaves no row.
            Assert.Equal("/Admin/Login", site.Client().PostAsync(url, form("red.jpg")).Result.Headers.Location.OriginalString);
            admin.PostAsync(url, form("red.txt")).Wait();
            Assert.Null(site.Sql("select ID_Upload_File from Upload_Image_San_Phams where ID_ForeignKey_SanPham = @p0", id));
            admin.PostAsync(url, form("red.jpg")).Wait();
            var image = site.Sql("select ID_Upload_File from Upload_Image_San_Phams where ID_ForeignKey_SanPham = @p0", id);
            var file = (string)site.Sql("select All_File from Upload_Image_San_Phams where ID_Upload_File = @p0", image);
            // Images are saved under File/Manager/Shop/{Folder}/Album/{colour code}/, and the row
            // refers to the colour through ID_ForeignKey_SanPham.
            Assert.StartsWith("File/Manager/Shop/" + site.Sql("select Folder from San_Phams where ID = @p0", product) + "/Album/ff0000/", file);
            Assert.Equal(5000, new FileInfo(Path.Combine(site.Folder, file)).Length);
            Assert.Contains("class=\"gallery-delete\" id=\"" + image + "\"", site.Text(admin, "/Manager_San_Pham/Edit/" + product));

            site.Refused("/Manager_San_Pham/Delete_Album_San_Pham", "id", image.ToString());
            // Deleting the image removes its file and row before the colour itself is deleted.
            site.Post(admin, "/Manager_San_Pham/Delete_Album_San_Pham", "id", image.ToString());
            Assert.False(File.Exists(Path.Combine(site.Folder, file)));
            Assert.Null(site.Sql("select ID_Upload_File from Upload_Image_San_Phams where ID_Upload_File = @p0", image));
            site.Refused("/Manager_San_Pham/Delete_Color", "id", id.ToString());
            site.Post(admin, "/Manager_San_Pham/Delete_Color", "id", id.ToString());
            Assert.DoesNotContain(colour, site.Text(admin, "/Manager_San_Pham/Edit/" + product));
        }

        [Fact]
        public void Related_product_is_added_once_and_deleted()
        {
            var admin = site.Admin();
            var product = Product(Site.Unique("main"));
            var name = Site.Unique("Belt");
            var related = Product(name);
            Assert.Contains("\"message\":\"Success\"", site.PostText(admin, "/Manager_San_Pham/Add_SanPham_LienQuan", "ID", product.ToString(), "IDSPLQ", related.ToString()));
            // The repeated add answers Error yet still includes the related product's name.
            var again = site.PostText(admin, "/Manager_San_Pham/Add_SanPham_LienQuan", "ID", product.ToString(), "IDSPLQ", related.ToString());
            Assert.Contains("\"message\":\"Error\"", again);
            Assert.Contains(name, again);
            site.Refused("/Manager_San_Pham/Add_SanPham_LienQuan", "ID", product.ToString(), "IDSPLQ", related.ToString());
            // Links between two products are stored with PhanLoai 1.
            var row = site.Sql("select ID from San_Pham_Lien_Quans where ID_San_Pham = @p0 and PhanLoai = 1", product);
            site.Refused("/Manager_San_Pham/Delete_SanPham_LienQuan", "id", row.ToString());
            // With the related product's Tinh_trang_xoa set, adding answers Error and the delete
            // reply no longer names it.
            site.Sql("update San_Phams set Tinh_trang_xoa = 1 where ID = @p0", related);
            Assert.Contains("\"message\":\"Error\"", site.PostText(admin, "/Manager_San_Pham/Add_SanPham_LienQuan", "ID", product.ToString(), "IDSPLQ", related.ToString()));
            Assert.DoesNotContain(name, site.PostText(admin, "/Manager_San_Pham/Delete_SanPham_LienQuan", "id", row.ToString()));
        }

        [Fact]
        public void Quick_view_answers_name_price_colour_sizes_and_colour_images()
        {
            var admin = site.Admin();
            var name = Site.Unique("Coat");
            var product = Product(name);
            // A colour and one image for it are seeded so quick view has a colour to link and
            // View_Color has a file to return.
            var colour = site.Sql("insert into Mau_San_Phams (Ten_mau, Ma_mau, ID_ForeignKey_SanPham, Tinh_trang_xoa) values ('Green', '00ff00', @p0, 0); select last_insert_rowid()", product);
            site.Sql("insert into Upload_Image_San_Phams (ID_ForeignKey_SanPham, All_File, NAME, Member_Upload) values (@p0, 'File/green.jpg', 'g', 1)", colour);
            var detail = site.PostText(admin, "/Manager_San_Pham/Detail_Products", "id", product.ToString());
            Assert.Contains("\\u003ch2\\u003e" + name + "\\u003c/h2\\u003e", detail);
            // Don_gia 250000 is shown with a thousands separator as 250,000.
            Assert.Contains("Price: 250,000", detail);
            Assert.Contains("Load_ViewCL(\\u0027" + colour + "\\u0027)", detail);
            // Size "S,L," must render as one li per size, S then L.
            Assert.Contains("\\u003cli\\u003e\\u003cspan\\u003eS\\u003c/span\\u003e\\u003c/li\\u003e\\u003cli\\u003e\\u003cspan\\u003eL\\u003c/span\\u003e", detail);
            Assert.Contains("/File/green.jpg", site.PostText(admin, "/Manager_San_Pham/View_Color", "ID", colour.ToString()));
            var plain = Site.Unique("Plain");
            // A product with no colours must still render its name heading.
            Assert.Contains(plain + "\\u003c/h2\\u003e", site.PostText(admin, "/Manager_San_Pham/Detail_Products", "id", Product(plain).ToString()));
        }
    }
}
