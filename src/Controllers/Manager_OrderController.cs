/*
 * Admin views of customer orders, each action redirecting to Admin/Login without a TaiKhoan
 * session value. Index pages non-deleted orders ten at a time. Detail builds the order's line
 * items as an HTML table-row string for ViewBag, totals them, and adds the viewing administrator
 * to the order's Nguoi_doc list. Delete flags orders with Tinh_trang_xoa.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using PagedList;
using Project_Website.Models;
using Project_Website.Helper;

namespace Project_Website.Controllers
{
    public class Manager_OrderController : Controller
    {
        private SystemDBContext _DBContext = new SystemDBContext();
        private Lib l = new Lib();

        #region VIEW-INDEX
        public ActionResult Index(int? page)
        {
            if(Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            List<Order> Order = _DBContext.Orders.Where(i => i.Tinh_trang_xoa == false).ToList();
            int item_per_page = 10;
            int pageNumber = (page ?? 1);
            return View(Order.ToPagedList(pageNumber, item_per_page));
        }
        #endregion

        #region VIEW-DETAIL
        public ActionResult Detail(int id)
        {
            if(Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            Order item_order = _DBContext.Orders.Find(id);
            // List_Orders rows point to their order through ID_Order and to a San_Pham through
            // ID_Item.
            List<List_Order> list_order = _DBContext.List_Orders.Where(i => i.ID_Order == id).ToList();
            string text = "";
            double Thanh_tien = 0;
            double Tong_tien =0;
            foreach (List_Order item_list_order in list_order)
            {
                // Each line expects a matching product; if none is found, san_pham is null and the
                // next line throws NullReferenceException.
                San_Pham san_pham = _DBContext.San_Phams.Where(sp => sp.ID == item_list_order.ID_Item).FirstOrDefault();
                // Line total is unit price times quantity, e.g. 150000 × 2 = 300000, shown as
                // "300,000" with the current culture's group separator.
                Thanh_tien = san_pham.Don_gia * (item_list_order.So_luong);
                text += "<tr>";
                text += "<td>" + "<img src=\"" + san_pham.Anh_dai_dien + "\" width=\"100px\"/>" + "</td>";
                text += "<td>" + san_pham.Ten + "</td>";
                text += "<td class=\"center\">" + item_list_order.So_luong + "</td>";
                text += "<td class=\"center\">" + string.Format("{0:0,000}", san_pham.Don_gia) + "</td>";
                text += "<td class=\"center\">" + string.Format("{0:0,000}", Thanh_tien) + "</td>";
                text += "</tr>";
                // Tong_tien sums the line totals and reaches ViewBag.hienthi_tonggia unformatted.
                Tong_tien += Thanh_tien;

            }

            ViewBag.hienthi_listorder = text;
            ViewBag.hienthi_tonggia = Tong_tien;
            string user = "";
            if (Session["TaiKhoan"] != null)
            {
                user = Session["TaiKhoan"].ToString();
            }
            // The session value is read as the administrator's integer ID; a non-numeric value
            // throws FormatException.
            int ID_User = int.Parse(user);
            Quan_Tri qtri = _DBContext.Quan_Tris.Where(qt => qt.Tinh_trang_xoa == false && qt.ID == ID_User).FirstOrDefault();
            string cv_ng_xem = "";
            string[] arr_nguoi_xem;
            // Nguoi_doc holds administrator Codes, each followed by a comma, e.g. "A1,B2,"; a null
            // Nguoi_doc throws here.
            arr_nguoi_xem = item_order.Nguoi_doc.Split(',');
            foreach (string item_nguoi_xem in arr_nguoi_xem)
            {
                // If this administrator's Code is already listed, the view is returned without
                // saving; qtri is null when no active Quan_Tri has this ID, and reading Code then
                // throws.
                if (item_nguoi_xem == qtri.Code)
                {
                    return View(item_order);
                    
                }
            }
                           
            // Appends the Code plus a trailing comma, so "A1," becomes "A1,B2," and a later Split
            // still finds each Code.
            cv_ng_xem = item_order.Nguoi_doc + qtri.Code + ",";
            item_order.Nguoi_doc = cv_ng_xem;
            UpdateModel(item_order);
            _DBContext.SaveChanges();
            return View(item_order);
           
        }
        #endregion

        #region DELETE
        /// <summary>
        /// Soft delete: flags each selected order and saves once; Single throws for an id with no
        /// row, leaving nothing saved.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(IEnumerable<int> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (select_item != null)
            {
                foreach (int id in select_item)
                {
                    var item = _DBContext.Orders.Single(s => s.ID == id);
                    item.Tinh_trang_xoa = true;
                    UpdateModel(item);
                }
                _DBContext.SaveChanges();
                return RedirectToAction("Index");
            }
            return RedirectToAction("Index");

        }

        #endregion
    }
}
