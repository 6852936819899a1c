/*
 * Bundles helpers used outside the data model: a drop-down list built from Menu_Khu_Vucs, rounding
 * to negative digit counts, turning Vietnamese text into a hyphenated ASCII slug, an
 * image-extension check, and reversible TripleDES text encryption keyed from the EncryptionKey app
 * setting. Only Select_Khuvuc touches the database, through a context that each Lib instance
 * creates for itself. EncryptText and DecryptText form a pair and must be given the same setting
 * and the same useHashing flag to round-trip.
 */
using System;
using System.Web.Mvc;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using System.Text;
using System.Data.Entity.Infrastructure;
using PagedList;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;

namespace Project_Website.Models
{
    public class Lib
    {
        //DB context
        private SystemDBContext _DBContext = new SystemDBContext();

        //Select Khu vuc
        public List<SelectListItem> Select_Khuvuc()
        {
            // Only rows whose Tinh_trang_xoa is false are listed; rows where it is null or true
            // are left out.
            var query = _DBContext.Menu_Khu_Vucs.Where(i => i.Tinh_trang_xoa == false);

            List<SelectListItem> list = new List<SelectListItem>();

            // The placeholder goes first with Value "0" so a form with no region chosen posts 0,
            // which no database-generated ID uses.
            list.Add(new SelectListItem() { Text = "-- Chọn khu vực --", Value = "0", Selected = true });

            // Enumerating the query is what sends it to the database; each row becomes one item
            // whose Value is its ID as text.
            foreach (var item in query)
            {
                list.Add(new SelectListItem() { Text = item.Ten, Value = item.ID.ToString() });
            }
            return list;
        }

        public string link()
        {
            string r = "123";
            return r;
        }


        /// <summary>
        /// Rounds to digits decimal places, or for a negative digits to tens, hundreds and so on;
        /// Math.Round's default rounds midpoints to the even neighbour.
        /// </summary>
        public double Round_500(double value, int digits)
        {
            if (digits >= 0)
            {
                return Math.Round(value, digits);
            }
            else
            {
                // Example: value 1234 with digits -2 gives scaler 100, 12.34 rounds to 12, result
                // 1200; value 1250 gives 12.5, which rounds to 12, so also 1200.
                double scaler = Math.Pow(10, -digits);
                return Math.Round(value / scaler, 0) * scaler;
            }
        }

        /// <summary>
        /// Decimal counterpart of Round_500 with the same negative-place behaviour and
        /// midpoint-to-even rounding; decimal.Round throws for decimals above 28.
        /// </summary>
        public decimal Round(decimal d, int decimals)
        {
            if (decimals >= 0)
            {
                return decimal.Round(d, decimals);
            }
            else
            {
                // For decimals of -29 or less, 10^29 exceeds the decimal range and the cast throws
                // OverflowException.
                decimal scaler = (decimal)Math.Pow(10, -decimals);
                return decimal.Round(d / scaler, 0) * scaler;
            }
        }

        //Function convert title Vietnamese to English 
        public string ConvertVNtoEN(string strText)
        {
            int i;

            // ArrFind and ArrChange are matched by index, so both must keep the same length and
            // order; each accented lower- or upper-case letter maps to its plain letter.
            char[] ArrFind = { 'á', 'à', 'ả', 'ã', 'ạ', 'â', 'ấ', 'ầ', 'ẩ', 'ẫ', 'ậ', 'ă', 'ắ', 'ằ', 'ẳ', 'ẵ', 'ặ', 'đ', 'é', 'è', 'ẻ', 'ẽ', 'ẹ', 'ê', 'ế', 'ề', 'ể', 'ễ', 'ệ', 'í', 'ì', 'ỉ', 'ĩ', 'ị', 'ó', 'ò', 'ỏ', 'õ', 'ọ', 'ô', 'ố', 'ồ', 'ổ', 'ỗ', 'ộ', 'ơ', 'ớ', 'ờ', 'ở', 'ỡ', 'ợ', 'ú', 'ù', 'ủ', 'ũ', 'ụ', 'ư', 'ứ', 'ừ', 'ử', 'ữ', 'ự', 'ý', 'ỳ', 'ỷ', 'ỹ', 'ỵ', 'Á', 'À', 'Ả', 'Ã', 'Ạ', 'Â', 'Ấ', 'Ầ', 'Ẩ', 'Ẫ', 'Ậ', 'Ă', 'Ắ', 'Ằ', 'Ẳ', 'Ẵ', 'Ặ', 'Đ', 'É', 'È', 'Ẻ', 'Ẽ', 'Ẹ', 'Ê', 'Ế', 'Ề', 'Ể', 'Ễ', 'Ệ', 'Í', 'Ì', 'Ỉ', 'Ĩ', 'Ị', 'Ó', 'Ò', 'Ỏ', 'Õ', 'Ọ', 'Ô', 'Ố', 'Ồ', 'Ổ', 'Ỗ', 'Ộ', 'Ơ', 'Ớ', 'Ờ', 'Ở', 'Ỡ', 'Ợ', 'Ú', 'Ù', 'Ủ', 'Ũ', 'Ụ', 'Ư', 'Ứ', 'Ừ', 'Ử', 'Ữ', 'Ự', 'Ý', 'Ỳ', 'Ỷ', 'Ỹ', 'Ỵ' };
            char[] ArrChange = { 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'd', 'e', 'e', 'e', 'e', 'e', 'e', 'e', 'e', 'e', 'e', 'e', 'i', 'i', 'i', 'i', 'i', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'o', 'u', 'u', 'u', 'u', 'u', 'u', 'u', 'u', 'u', 'u', 'u', 'y', 'y', 'y', 'y', 'y', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'D', 'E', 'E', 'E', 'E', 'E', 'E', 'E', 'E', 'E', 'E', 'E', 'I', 'I', 'I', 'I', 'I', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'O', 'U', 'U', 'U', 'U', 'U', 'U', 'U', 'U', 'U', 'U', 'U', 'Y', 'Y', 'Y', 'Y', 'Y' };

            // Each pass finds the first remaining accented character and replaces every occurrence
            // of it, so the loop runs once per distinct accented character; a null input throws
            // here.
            while ((i = strText.IndexOfAny(ArrFind)) != -1)
            {
                int pos = Array.IndexOf(ArrFind, strText[i]);
                strText = strText.Replace(strText[i], ArrChange[pos]);
            }
            string slug = "";
            // After accents are removed, spaces become hyphens and the text is lower-cased; other
            // punctuation is kept. Example: "Áo đẹp" becomes "Ao dep", then "ao-dep".
            slug += strText.Replace(" ", "-").ToLower();
            return slug;
        }
 

        //Album uploads keep image files only
        public bool Is_Image(string extension)
        {
            // The extension must include its leading dot and is compared case-insensitively:
            // ".PNG" passes, "png" does not, and null throws.
            return new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" }.Contains(extension.ToLower());
        }

        //Function encrypt & decrypt pasword
        public string EncryptText(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);
            // With hashing, MD5 turns the setting of any length into a 16-byte key; without it the
            // raw UTF-8 bytes are the key, so the setting must then be a valid TripleDES key
            // length or assigning Key throws.
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"]));
            }
            else
            {
                keyArray = System.Text.Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"]);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB with PKCS7 padding lets the whole input go through one TransformFinalBlock call
            // with no IV to store alongside the result.
            tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
            tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] ResultArray = cTransform.TransformFinalBlock(toEncryptArray, 0,
            toEncryptArray.Length);
            // The ciphertext is returned as Base64 so it can be kept in a string column and handed
            // back to DecryptText.
            return Convert.ToBase64String(ResultArray, 0, ResultArray.Length);
        }

        public string DecryptText(string toDecrypt, bool useHashing)
        {
            byte[] keyArray;
            // Input must be Base64 produced by EncryptText; other text throws FormatException
            // before any decryption.
            byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"]));
            }
            else
            {
                keyArray = System.Text.Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"]);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
            tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // A different key or useHashing value than was used to encrypt usually fails the
            // padding check and throws CryptographicException.
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            return System.Text.Encoding.UTF8.GetString(resultArray);
        }
    }
}
