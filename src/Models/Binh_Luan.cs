/*
 * Entity mapped onto the Binh_Luans table, carrying only its key ID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("Binh_Luans")]
    public class Binh_Luan
    {
        [Key]
        public int ID { get; set; }
    }
}
