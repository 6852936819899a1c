/*
 * Maps the Upload_Image_San_Phams table: each row records one uploaded file's details against a
 * Mau_San_Pham.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace Project_Website.Models
{
    [Table("Upload_Image_San_Phams")]
    public class Upload_Image_San_Pham
    {
        /// <summary>
        /// [Key] is needed because ID_Upload_File does not match the Id naming convention.
        /// </summary>
        [Key]
        public int ID_Upload_File { get; set; }

        /// <summary>
        /// Despite its name, this column backs the Mau_San_Pham navigation property, so it holds a
        /// Mau_San_Pham ID rather than a San_Pham ID.
        /// </summary>
        [ForeignKey("Mau_San_Pham")]
        public int ID_ForeignKey_SanPham { get; set; }
        public virtual Mau_San_Pham Mau_San_Pham { get; set; }

        //others properties
        public string All_File { get; set; }
        public string NAME { get; set; }
        public string TYPE { get; set; }
        public string SIZE { get; set; }
        public int Member_Upload { get; set; }
    }
}
