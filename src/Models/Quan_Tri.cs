/*
 * Maps the Quan_Tris table, with one account per row: contact and profile strings, a Password
 * column, a string ID_khu_vuc and the shared tracking group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Quan_Tris")]
    public class Quan_Tri
    {
        /// <summary>
        /// The int ID key is generated by the database by Entity Framework's default for single
        /// integer keys.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public string Code { get; set; }
        public string Slug { get; set; }
        public string Anh_dai_dien { get; set; }
        public string Ho_ten { get; set; }
        public string Dien_thoai { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The model stores whatever string it is given; no hashing or encryption happens in this
        /// class.
        /// </summary>
        public string Password { get; set; }
        public string Dia_chi { get; set; }

        public string So_thich { get; set; }
        public string Nghe_Nghiep { get; set; }
        public string Gioi_thieu { get; set; }

        /// <summary>
        /// ID_khu_vuc is a plain string without a foreign-key mapping, so no relationship or
        /// constraint is created.
        /// </summary>
        public string ID_khu_vuc { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
