/*
 * Entity mapped onto Upload_Image_Lookbooks, where each row records one file uploaded for the
 * Tin_Tucs row named in ID_ForeignKey_Tin_Tuc.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("Upload_Image_Lookbooks")]
    public class Upload_Image_Lookbook
    {
        [Key]
        public int ID_Upload_File { get; set; }

        public int ID_ForeignKey_Tin_Tuc { get; set; }

        //others properties
        public string All_File { get; set; }
        public string NAME { get; set; }
        public string TYPE { get; set; }
        /// <summary>
        /// Held as text; the tests expect "2.929688 KB" for a 3000-byte upload, since 3000 / 1024 =
        /// 2.9296875.
        /// </summary>
        public string SIZE { get; set; }
        public int Member_Upload { get; set; }
    }
}
