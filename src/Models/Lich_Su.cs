/*
 * Maps the Lich_Sus table, where each row links related records by string IDs and carries two
 * required dates, a cost value and the shared tracking group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Lich_Sus")]
    public class Lich_Su
    {
        [Key]
        public int ID { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// The ID_ columns are plain strings with no foreign-key mapping, so Entity Framework
        /// creates no relationship or constraint for them.
        /// </summary>
        public string ID_khach_hang { get; set; }
        public string ID_thanh_vien { get; set; }
        public string Noi_dung { get; set; }
        public string ID_album { get; set; }


        public string ID_thuoc { get; set; }
        public string ID_loai_dieu_tri { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so each row must carry them; unset they are
        /// DateTime.MinValue.
        /// </summary>
        public DateTime Ngay_kham { get; set; }
        public DateTime Ngay_tai_kham { get; set; }
        /// <summary>
        /// Chi_phi is a double, so cost amounts are kept as binary floating point.
        /// </summary>
        public double Chi_phi { get; set; }


        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
