/*
 * Maps the Tin_Tucs table, with a row shaped like Page: parallel _vn and _en slug, name,
 * description and body columns, plus an int Loai_tin, a Luu_tam flag and the shared tracking
 * group.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Tin_Tucs")]
    public class Tin_Tuc
    {
        [Key]
        public int ID { get; set; }
        public string Code { get; set; }
        public string Anh_dai_dien { get; set; }
        public string Slug_vn { get; set; }
        public string Ten_vn { get; set; }
        public string Mo_ta_vn { get; set; }
        public string Noi_dung_vn { get; set; }

        public string Slug_en { get; set; }
        public string Mo_ta_en { get; set; }
        public string Ten_en { get; set; }
        public string Noi_dung_en { get; set; }

        /// <summary>
        /// Loai_tin is a non-nullable int, so an unset value is saved as 0.
        /// </summary>
        public int Loai_tin { get; set; }

        /// <summary>
        /// Luu_tam is a non-nullable bool that maps to a NOT NULL column and defaults to false.
        /// </summary>
        public bool Luu_tam { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
