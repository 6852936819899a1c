/*
 * Maps the Newsletters table, with one Email per row and a nullable Tinh_trang_xoa flag.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Newsletters")]
    public class Newsletter
    {
        [Key]
        public int ID { get; set; }
        public string Email { get; set; }
        public bool? Tinh_trang_xoa { get; set; }
    }
}
