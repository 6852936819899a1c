/*
 * Maps the San_Phams table, with one product per row: text details, numeric stock and price
 * columns, a Luu_tam flag and the shared tracking group; Mau_San_Pham rows point back to it.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("San_Phams")]
    public class San_Pham
    {
        [Key]
        public int ID { get; set; }
        public string Code { get; set; }
        public string Anh_dai_dien { get; set; }
        public string Ma_SP { get; set; }
        public string Mo_ta { get; set; }
        public string Ten { get; set; }
        public string Slug { get; set; }
        public string Folder { get; set; }
        public string Noi_dung { get; set; }
        /// <summary>
        /// So_luong and Tinh_trang_hang are non-nullable ints that default to 0 when unset.
        /// </summary>
        public int So_luong { get; set; }
        /// <summary>
        /// Don_gia and Gia_khuyen_mai are doubles, so prices are kept as binary floating point and
        /// both default to 0.
        /// </summary>
        public double Don_gia { get; set; }
        public double Gia_khuyen_mai { get; set; }
        public int Tinh_trang_hang { get; set; }
        /// <summary>
        /// Size is a free-text column, not a link to any other table.
        /// </summary>
        public string Size { get; set; }


        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }

        /// <summary>
        /// Luu_tam is non-nullable, so it is always stored as true or false.
        /// </summary>
        public bool Luu_tam { get; set; }
    }
}
