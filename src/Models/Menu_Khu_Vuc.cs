/*
 * Maps the Menu_Khu_Vucs table, the source of the choices Lib.Select_Khuvuc offers, with a name,
 * slug, two integer placement columns and the shared tracking group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Menu_Khu_Vucs")]
    public class Menu_Khu_Vuc
    {
        [Key]
        public int ID { get; set; }
        public string Code { get; set; }
        public string Ten { get; set; }
        public string Slug { get; set; }
        public int ID_menu_cap { get; set; }
        public int Vi_tri_menu { get; set; }
        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }
        
        /// <summary>
        /// Lib.Select_Khuvuc lists only rows where this is false; rows left null are treated like
        /// true and excluded.
        /// </summary>
        public bool? Tinh_trang_xoa { get; set; }
    }
}
