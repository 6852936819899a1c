/*
 * Entity mapped onto the Sizes table: a key, a Name and a nullable Tinh_trang_xoa.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("Sizes")]
    public class Size
    {
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }

        public bool? Tinh_trang_xoa { get; set; }
    }
}
