/*
 * Gives the admin a paged list of contact records and a soft delete for them. Both actions are
 * gated on Session["TaiKhoan"] and redirect to Admin/Login when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PagedList;
using Project_Website.Models;
namespace Project_Website.Controllers
{
    public class Manager_ContactController : Controller
    {
        SystemDBContext _DBContext = new SystemDBContext();
        Lib l = new Lib();
        // GET: Manager_Contact
        public ActionResult Index(int? page)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            else
            {
                //Phân Trang
                List<Contact> contact = _DBContext.Contacts.Where(i => i.Tinh_trang_xoa == false).OrderByDescending(i => i.Ngay_tao).ToList();
                int sotin1trang = 10; //thì phải tạo một biến để lưu số lượng sp trong 1 trang web khi hiển thị
                int sotrang = (page ?? 1);
                // Non-deleted contacts are shown newest first by Ngay_tao, 10 per page, starting
                // at page 1.
                return View(contact.ToPagedList(sotrang, sotin1trang));
            }
        }
        //Delete
        [HttpPost]
        public ActionResult Delete(IEnumerable<int> select_item)
        {
            if (Session["TaiKhoan"] == null)
            {
                return RedirectToAction("Login", "Admin");
            }
            if (select_item != null)
            {

                foreach (var id in select_item)
                {
                    // Each selected id must exist, because Single throws otherwise. The flags are
                    // set in memory and written together by the SaveChanges below, so one bad id
                    // saves none of them.
                    Contact contact = _DBContext.Contacts.Single(s => s.ID == id);
                    contact.Tinh_trang_xoa = true;
                    UpdateModel(contact);
                }
                _DBContext.SaveChanges();
                return RedirectToAction("Index");
            }
            // A null selection, as when the form is posted with nothing checked, just returns to
            // the list.
            return RedirectToAction("Index");
        }
    }
}
