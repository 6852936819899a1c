/*
 * Data-annotation entity class mapped to the Custom_Menus table with ID as its primary key; it
 * holds plain columns only, with no navigation properties or relationships.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("Custom_Menus")]
    public class Custom_Menu
    {
        [Key]
        public int ID { get; set; }
        public string Ten { get; set; }
        public string Link { get; set; }
        public int Vi_tri { get; set; }
        public int Style { get; set; }
        public int Submenu { get; set; }

        public string Nguoi_tao { get; set; }

        /// <summary>
        /// Nullable, so a row may have no value here; Ngay_xoa and Tinh_trang_xoa are nullable in
        /// the same way.
        /// </summary>
        public DateTime? Ngay_tao { get; set; }

        public string ID_update { get; set; }

        public string Nguoi_xoa { get; set; }

        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
