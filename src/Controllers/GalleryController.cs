using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Project_Website.Models;
using System.Web.UI;
using PagedList;
using System.Web.Routing;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System;
using System.Transactions;

namespace Project_Website.Controllers
{
    public class GalleryController : Controller
    {
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();
        public string GetLastID()
        {
            // Code is compared as text, so the highest code is found by string order; with
            // equal lengths "SP00010" sorts after "SP00009".
            return _DBContext.San_Phams.OrderByDescending(i => i.Code).Select(i => i.Code).FirstOrDefault();
        }
        //prefixID là tiền tố
        public string NextID(string lastID, string prefixID)
        {
            if (lastID == "" || lastID == null)//Nếu chưa có id nào thì trả ra id = prefixID + "00001"
                return prefixID + "00001";
            //Nếu đã có. 
            int dso = int.Parse(lastID.Remove(0, prefixID.Length)) + 1;//Số tiếp theo sau ID cuối cùng của CSDL
            // This is the number of digits after the prefix, 5 for "SP00009", and the new code
            // keeps that width.
            int len = lastID.Length - prefixID.Length;//Độ dài của id
            string st = "";
            for (int i = 1; i <= len; i++)
            {
                if (dso < Math.Pow(10, i))//Tách số 0 để giữ độ dài cho ID
                {
                    for (int j = 1; j <= len - i; i++)
                    {
                        st = st + "0";
                    }
                    return prefixID + st + dso.ToString();
                }
            }
            // Reached when the new number needs more digits than len, so "SP99999" becomes
            // "SP100000".
            return prefixID + dso;
        }
        //Hàm tạo mã
        public string Tao_Ma_SP()
        {
            string ID = GetLastID();
            string ID_Moi = NextID(ID, "SP");
            return ID_Moi;
        }
        public ActionResult Album(int id)
        {
            // Returns an empty list when no image has this id.
            List<Upload_Image_Lookbook> DuLieu_Upload_Img_Lookbook = _DBContext.Upload_Image_Lookbooks.Where(ac => ac.ID_ForeignKey_Tin_Tuc == id).ToList();
            return View(DuLieu_Upload_Img_Lookbook);
        }
    }
}
