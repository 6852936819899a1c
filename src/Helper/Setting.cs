/*
 * Supplies fixed site settings: the absolute root URL used in menu links and the site title, both
 * hard-coded.
 */
using Project_Website.Models;
using System.Web;
namespace Project_Website.Helper
{
    public class Setting
    {
        public static string Name_Website()
        {
            string domain = "http://dalveto.com";
            return domain;
        }
        public static string Title_Website()
        {
            string title = "Dalveto";
            return title;
        }
    }
    
}
