/*
 * Maps the Danh_Mucs table, with separate _vn and _en name and slug columns for each row, two
 * integer placement columns, and the shared Nguoi_tao through Tinh_trang_xoa tracking group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Danh_Mucs")]
    public class Danh_Muc
    {
        /// <summary>
        /// With no [Key] attribute, Entity Framework still makes ID the primary key through its Id
        /// naming convention.
        /// </summary>
        public int ID { get; set; }
        public string Code { get; set; }
        public string Image { get; set; }
        public string Ten_vn { get; set; }
        public string Slug_vn { get; set; }
        public string Ten_en { get; set; }
        public string Slug_en { get; set; }
        /// <summary>
        /// ID_menu_cap and Vi_tri_menu are non-nullable ints, so an unset value is saved as 0.
        /// </summary>
        public int ID_menu_cap { get; set; }
        public int Vi_tri_menu { get; set; }
        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
