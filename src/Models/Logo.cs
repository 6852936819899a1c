/*
 * Entity mapped onto the Logos table, with the same text columns as Banner but no Style or Vi_tri;
 * the tests create, rename and delete these rows through Manager_Logo.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("Logos")]
    public class Logo
    {
        [Key]
        public int ID { get; set; }
        public string Ten { get; set; }
        public string Mota { get; set; }
        public string Trich_dan { get; set; }
        public string Button { get; set; }
        public string Link { get; set; }
        public string Images { get; set; }

        public string Nguoi_tao { get; set; }
        public DateTime? Ngay_tao { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
