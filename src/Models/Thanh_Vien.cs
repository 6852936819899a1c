/*
 * Maps the Thanh_Viens table, with one person per row: profile strings, a required Ngay_sinh, an
 * int Khu_vuc, a bool Gioi_tinh and the shared tracking group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Thanh_Viens")]
    public class Thanh_Vien
    {
        [Key]
        public int ID { get; set; }

        public string Code { get; set; }

        public string Anh_dai_dien { get; set; }
        public string Ho_ten { get; set; }
        public string Slug { get; set; }
        /// <summary>
        /// Ngay_sinh is non-nullable, so an unassigned value is saved as DateTime.MinValue.
        /// </summary>
        public DateTime Ngay_sinh { get; set; }
        public int Khu_vuc { get; set; }
        public string Dia_chi { get; set; }
        /// <summary>
        /// Gioi_tinh is a non-nullable bool, so every row stores true or false.
        /// </summary>
        public bool Gioi_tinh { get; set; }
        public string Dien_thoai { get; set; }
        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
