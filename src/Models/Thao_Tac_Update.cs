/*
 * Maps the Thao_Tac_Updates table; each row records four strings and an optional date for one
 * entry.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Thao_Tac_Updates")]
    public class Thao_Tac_Update
    {
        /// <summary>
        /// The key is a string, which Entity Framework does not generate, so the caller must set a
        /// unique value before inserting.
        /// </summary>
        [Key]
        public string ID_Thao_Tac_Update { get; set; }
        public string User_Thao_Tac_Update { get; set; }

        public string Bai_Viet_Thao_Tac_Update { get; set; }

        public string Ten_Thao_Tac_Update { get; set; }
        public DateTime? Ngay_Thao_Tac_Update { get; set; }
    }
}
