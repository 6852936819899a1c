/*
 * Entity mapped onto San_Pham_Lien_Quans, where each row links ID_San_Pham to ID_Lien_Quan.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("San_Pham_Lien_Quans")]
    public class San_Pham_Lien_Quan
    {
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// The tests look rows up by this column, using PhanLoai 1 when it holds a product and 2
        /// when it holds a Tin_Tucs article.
        /// </summary>
        public int ID_San_Pham { get; set; }
        public int ID_Lien_Quan { get; set; }
        public int PhanLoai { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
