/*
 * Maps the Mau_San_Phams table, where each row holds Ten_mau and Ma_mau for one San_Pham and is
 * itself referenced by Upload_Image_San_Pham rows.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Mau_San_Phams")]
    public class Mau_San_Pham
    {
        [Key]
        public int ID { get; set; }

        public string Ten_mau { get; set; }
        public string Ma_mau { get; set; }

        /// <summary>
        /// The attribute names the San_Pham navigation property this column backs; as a
        /// non-nullable int the relationship is required, which Entity Framework cascades on delete
        /// by convention.
        /// </summary>
        [ForeignKey("San_Pham")]
        public int ID_ForeignKey_SanPham { get; set; }
        public virtual San_Pham San_Pham { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
