/*
 * Maps the Supports table, where each row holds a Tieu_de and Noi_dung tied to string member and
 * customer IDs, plus the shared tracking group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Supports")]
    public class Support
    {
        [Key]
        public int ID { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// ID_thanh_vien and ID_khach_hang are plain strings with no foreign-key mapping, so Entity
        /// Framework enforces no link to other tables.
        /// </summary>
        public string ID_thanh_vien { get; set; }
        public string ID_khach_hang { get; set; }

        public string Tieu_de { get; set; }
        public string Noi_dung { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
