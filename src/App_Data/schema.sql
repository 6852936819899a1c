-- Database of the site for SQLite (standing in for SQL Server): one table per DbSet of
-- SystemDBContext, then the seeded administrator, website info and sizes. start.sh applies it
-- with sqlite3 when App_Data/Project_Website.db is missing.
CREATE TABLE Khach_Hangs (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Anh_dai_dien TEXT, Ho_ten TEXT, Ngay_sinh DATETIME, Slug TEXT, Khu_vuc INTEGER, Dia_chi TEXT, Gioi_tinh BIT, Dien_thoai TEXT, Loai_benh_quan_tam TEXT, Facebook TEXT, Mau_sac TEXT, Loai_hoa TEXT, Mon_an TEXT, Am_nhac TEXT, Don_vi_cong_tac TEXT, Chuc_vu TEXT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Lich_Sus (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, ID_khach_hang TEXT, ID_thanh_vien TEXT, Noi_dung TEXT, ID_album TEXT, ID_thuoc TEXT, ID_loai_dieu_tri TEXT, Ngay_kham DATETIME, Ngay_tai_kham DATETIME, Chi_phi REAL, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Danh_Mucs (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Image TEXT, Ten_vn TEXT, Slug_vn TEXT, Ten_en TEXT, Slug_en TEXT, ID_menu_cap INTEGER, Vi_tri_menu INTEGER, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Custom_Menus (ID INTEGER PRIMARY KEY AUTOINCREMENT, Ten TEXT, Link TEXT, Vi_tri INTEGER, Style INTEGER, Submenu INTEGER, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Tin_Tucs (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Anh_dai_dien TEXT, Slug_vn TEXT, Ten_vn TEXT, Mo_ta_vn TEXT, Noi_dung_vn TEXT, Slug_en TEXT, Mo_ta_en TEXT, Ten_en TEXT, Noi_dung_en TEXT, Loai_tin INTEGER, Luu_tam BIT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Upload_Image_Lookbooks (ID_Upload_File INTEGER PRIMARY KEY AUTOINCREMENT, ID_ForeignKey_Tin_Tuc INTEGER, All_File TEXT, NAME TEXT, TYPE TEXT, SIZE TEXT, Member_Upload INTEGER);
CREATE TABLE Pages (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Anh_dai_dien TEXT, Slug_vn TEXT, Ten_vn TEXT, Mo_ta_vn TEXT, Noi_dung_vn TEXT, Slug_en TEXT, Mo_ta_en TEXT, Ten_en TEXT, Noi_dung_en TEXT, Luu_tam BIT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Logos (ID INTEGER PRIMARY KEY AUTOINCREMENT, Ten TEXT, Mota TEXT, Trich_dan TEXT, Button TEXT, Link TEXT, Images TEXT, Nguoi_tao TEXT, Ngay_tao DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE San_Phams (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Anh_dai_dien TEXT, Ma_SP TEXT, Mo_ta TEXT, Ten TEXT, Slug TEXT, Folder TEXT, Noi_dung TEXT, So_luong INTEGER, Don_gia REAL, Gia_khuyen_mai REAL, Tinh_trang_hang INTEGER, Size TEXT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT, Luu_tam BIT);
CREATE TABLE Sizes (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Tinh_trang_xoa BIT);
CREATE TABLE San_Pham_Lien_Quans (ID INTEGER PRIMARY KEY AUTOINCREMENT, ID_San_Pham INTEGER, ID_Lien_Quan INTEGER, PhanLoai INTEGER, Nguoi_tao TEXT, Ngay_tao DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Mau_San_Phams (ID INTEGER PRIMARY KEY AUTOINCREMENT, Ten_mau TEXT, Ma_mau TEXT, ID_ForeignKey_SanPham INTEGER, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Upload_Image_San_Phams (ID_Upload_File INTEGER PRIMARY KEY AUTOINCREMENT, ID_ForeignKey_SanPham INTEGER, All_File TEXT, NAME TEXT, TYPE TEXT, SIZE TEXT, Member_Upload INTEGER);
CREATE TABLE Orders (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code INTEGER, Ten TEXT, Dia_chi TEXT, Email TEXT, Phone TEXT, Ghi_chu TEXT, Nguoi_doc TEXT, Ngay_tao DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE List_Orders (ID INTEGER PRIMARY KEY AUTOINCREMENT, ID_Order INTEGER, ID_Item INTEGER, So_luong INTEGER, Mau TEXT, Ngay_tao DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Supports (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, ID_thanh_vien TEXT, ID_khach_hang TEXT, Tieu_de TEXT, Noi_dung TEXT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Binh_Luans (ID INTEGER PRIMARY KEY AUTOINCREMENT);
CREATE TABLE Thao_Tac_Updates (ID_Thao_Tac_Update TEXT PRIMARY KEY, User_Thao_Tac_Update TEXT, Bai_Viet_Thao_Tac_Update TEXT, Ten_Thao_Tac_Update TEXT, Ngay_Thao_Tac_Update DATETIME);
CREATE TABLE Menu_Khu_Vucs (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Ten TEXT, Slug TEXT, ID_menu_cap INTEGER, Vi_tri_menu INTEGER, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Thanh_Viens (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Anh_dai_dien TEXT, Ho_ten TEXT, Slug TEXT, Ngay_sinh DATETIME, Khu_vuc INTEGER, Dia_chi TEXT, Gioi_tinh BIT, Dien_thoai TEXT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Quan_Tris (ID INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, Slug TEXT, Anh_dai_dien TEXT, Ho_ten TEXT, Dien_thoai TEXT, Email TEXT, Password TEXT, Dia_chi TEXT, So_thich TEXT, Nghe_Nghiep TEXT, Gioi_thieu TEXT, ID_khu_vuc TEXT, Nguoi_tao TEXT, Ngay_tao DATETIME, ID_update TEXT, Nguoi_xoa TEXT, Ngay_xoa DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Banners (ID INTEGER PRIMARY KEY AUTOINCREMENT, Ten TEXT, Mota TEXT, Trich_dan TEXT, Button TEXT, Link TEXT, Images TEXT, Style INTEGER, Vi_tri INTEGER, Nguoi_tao TEXT, Ngay_tao DATETIME, Tinh_trang_xoa BIT);
CREATE TABLE Newsletters (ID INTEGER PRIMARY KEY AUTOINCREMENT, Email TEXT, Tinh_trang_xoa BIT);
CREATE TABLE Info_Websites (ID INTEGER PRIMARY KEY AUTOINCREMENT, Logo TEXT, Ten TEXT, Mo_ta TEXT, Email TEXT, Dia_chi TEXT, So_DT TEXT, Facebook TEXT, Googleplus TEXT, Twitter TEXT, Instagram TEXT, Youtube TEXT, Pinterest TEXT, Kinh_do TEXT, Vi_do TEXT, Tinh_trang_xoa BIT);
CREATE TABLE Contacts (ID INTEGER PRIMARY KEY AUTOINCREMENT, Ngay_tao DATETIME, Tinh_trang_xoa BIT);

-- Sign-in admin@example.com / admin123; the password as Lib.EncryptText("admin123", true) stores it.
INSERT INTO Quan_Tris (Code, Ho_ten, Email, Password, Tinh_trang_xoa) VALUES ('QT00001', 'Administrator', 'admin@example.com', 'cfI8K8l/+lBLG3vUy7F4GQ==', 0);
INSERT INTO Info_Websites (ID, Ten, Tinh_trang_xoa) VALUES (1, 'Project_Website', 0);
INSERT INTO Sizes (Name, Tinh_trang_xoa) VALUES ('S', 0), ('M', 0), ('L', 0);
