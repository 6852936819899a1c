/*
 * Maps the Phan_Quyens table: each row holds four bool flags, Xem, Them, Sua and Xoa, for the
 * pairing of one DS_Quyen with one Quan_Tri, with navigation properties to both.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Phan_Quyens")]
    public class Phan_Quyen
    {
        [Key]
        public int ID_Phan_Quyen { get; set; }
        /// <summary>
        /// The four flags are non-nullable, so each is stored as true or false and defaults to
        /// false.
        /// </summary>
        public bool Xem { get; set; }
        public bool Them { get; set; }
        public bool Sua { get; set; }
        public bool Xoa { get; set; }

        /// <summary>
        /// ForeignKey names the navigation property that this column backs; as a non-nullable int
        /// the link to DS_Quyen is required.
        /// </summary>
        [ForeignKey("DS_Quyen")]
        public int ID_FK_Quyen { get; set; }
        public virtual DS_Quyen DS_Quyen { get; set; }

        [ForeignKey("Quan_Tri")]
        public string ID_FK_Quan_Tri { get; set; }
        public virtual Quan_Tri Quan_Tri { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }
        public string ID_update { get; set; }
        public string Nguoi_xoa { get; set; }
        public DateTime? Ngay_xoa { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
