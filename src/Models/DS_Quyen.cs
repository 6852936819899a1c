/*
 * Maps each row of the DS_Quyens table for Entity Framework: two text columns, Danh_Muc_Quyen and
 * Ten_Control, plus the Nguoi_tao/Ngay_tao/ID_update/Nguoi_xoa/Ngay_xoa/Tinh_trang_xoa group that
 * most models here repeat.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("DS_Quyens")]
    public class DS_Quyen
    {
        /// <summary>
        /// [Key] is required here because ID_DS_Quyen matches neither Id nor DS_QuyenId, the names
        /// Entity Framework recognises as a key by convention.
        /// </summary>
        [Key]
        public int ID_DS_Quyen { get; set; }
        public string Danh_Muc_Quyen { get; set; }
        public string Ten_Control { get; set; }
        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }
        public bool? Tinh_trang_xoa { get; set; }
    }
}
