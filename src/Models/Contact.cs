/*
 * Entity mapped onto the Contacts table, holding just the key plus nullable Ngay_tao and
 * Tinh_trang_xoa.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("Contacts")]
    public class Contact
    {
        [Key]
        public int ID { get; set; }

        public DateTime? Ngay_tao { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
