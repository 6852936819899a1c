/*
 * Defines the Entity Framework context that exposes each mapped model as a DbSet; Lib creates one
 * instance per Lib object and reads Menu_Khu_Vucs through it.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    /// <summary>
    /// With no constructor, the base DbContext finds its connection and database by convention from
    /// this class's name.
    /// </summary>
    public class SystemDBContext : DbContext
    {
        /// <summary>
        /// Each DbSet property is discovered by Entity Framework and becomes a queryable table; the
        /// table names come from the [Table] attributes on the models.
        /// </summary>
        public DbSet<Khach_Hang> Khach_Hangs { get; set; }
        public DbSet<Lich_Su> Lich_Sus { get; set; }
        public DbSet<Danh_Muc> Danh_Mucs { get; set; }
        public DbSet<Custom_Menu> Custom_Menus { get; set; }

        //tin tuc
        public DbSet<Tin_Tuc> Tin_Tucs { get; set; }
        public DbSet<Upload_Image_Lookbook> Upload_Image_Lookbooks { get; set; }
        public DbSet<Page> Pages { get; set; }
        public DbSet<Logo> Logos { get; set; }

        //san pham
        public DbSet<San_Pham> San_Phams { get; set; }
        public DbSet<Size> Sizes { get; set; }
        public DbSet<San_Pham_Lien_Quan> San_Pham_Lien_Quans { get; set; }
        /// <summary>
        /// Mau_San_Phams sits between San_Phams and Upload_Image_San_Phams: it references the first
        /// and is referenced by the second.
        /// </summary>
        public DbSet<Mau_San_Pham> Mau_San_Phams { get; set; }
        public DbSet<Upload_Image_San_Pham> Upload_Image_San_Phams { get; set; }


        //order
        public DbSet<Order> Orders { get; set; }
        public DbSet<List_Order> List_Orders { get; set; }

        //support
        public DbSet<Support> Supports { get; set; }

        //binh luan
        public DbSet<Binh_Luan> Binh_Luans { get; set; }

        //thao tac update
        public DbSet<Thao_Tac_Update> Thao_Tac_Updates { get; set; }

        //DanhMuc_CapTren
        public DbSet<Menu_Khu_Vuc> Menu_Khu_Vucs { get; set; }

        /// <summary>
        /// Thanh_Viens, like Khach_Hangs, keeps Khu_vuc as a plain int column with no mapped
        /// relationship.
        /// </summary>
        public DbSet<Thanh_Vien> Thanh_Viens { get; set; }

        /// <summary>
        /// Phan_Quyen rows carry navigation properties to Quan_Tri and DS_Quyen.
        /// </summary>
        public DbSet<Quan_Tri> Quan_Tris { get; set; }

        public DbSet<Banner> Banners { get; set; }

        public DbSet<Newsletter> Newsletters { get; set; }

        public DbSet<Info_Website> Info_Websites { get; set; }

        public DbSet<Contact> Contacts { get; set; }
    }
}
