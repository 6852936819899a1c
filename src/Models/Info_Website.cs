/*
 * Maps the Info_Websites table: one record of site-wide settings held as nullable strings, named
 * for a logo, an email, social sites such as Facebook and Youtube, and Kinh_do and Vi_do.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Info_Websites")]
    public class Info_Website
    {
        [Key]
        public int ID { get; set; }

        public string Logo { get; set; }
        public string Ten { get; set; }
        public string Mo_ta { get; set; }
        public string Email { get; set; }
        public string Dia_chi { get; set; }
        public string So_DT { get; set; }
        public string Facebook { get; set; }
        public string Googleplus { get; set; }
        public string Twitter { get; set; }
        public string Instagram { get; set; }
        public string Youtube { get; set; }
        public string Pinterest { get; set; }

        /// <summary>
        /// Kinh_do and Vi_do are strings, so the model enforces no numeric format or range on them.
        /// </summary>
        public string Kinh_do { get; set; }
        public string Vi_do { get; set; }
     
        /// <summary>
        /// Unlike most models here, only Tinh_trang_xoa is kept, without the Nguoi_tao or Ngay_xoa
        /// columns.
        /// </summary>
        public bool? Tinh_trang_xoa { get; set; }
    }
}
