/*
 * Maps two entity classes by data annotations: Order to the Orders table and List_Order to the
 * List_Orders table, with each List_Order row referring to one Order through ID_Order. Order holds
 * no collection of its List_Order rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Project_Website.Models
{
    [Table("List_Orders")]
    public class List_Order
    {
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Names the Order navigation property below as the one this key backs; because the key is
        /// a non-nullable int, every row must refer to an Order.
        /// </summary>
        [ForeignKey("Order")]
        public int ID_Order { get; set; }
        public virtual Order Order { get; set; }

        public int ID_Item { get; set; }

        public int So_luong { get; set; }

        public string Mau { get; set; }

        public DateTime? Ngay_tao { get; set; }

        public bool? Tinh_trang_xoa { get; set; }

    }

    [Table("Orders")]
    public class Order
    {
        [Key]
        public int ID { get; set; }

        public int Code { get; set; }

        public string Ten { get; set; }

        public string Dia_chi { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Ghi_chu { get; set; }

        public string Nguoi_doc { get; set; }

        public DateTime? Ngay_tao { get; set; }

        public bool? Tinh_trang_xoa { get; set; }

    }
}
