// Stand-in for the PagedList and PagedList.Mvc libraries, which no registry serves here.
// Only what the controllers and views call: ToPagedList(pageNumber, pageSize) on a list,
// IPagedList<T>, and Html.PagedListPager for the page links.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace PagedList
{
    public interface IPagedList<T> : IEnumerable<T>
    {
        int PageNumber { get; }
        int PageCount { get; }
    }

    public class PagedList<T> : List<T>, IPagedList<T>
    {
        public PagedList(IEnumerable<T> source, int pageNumber, int pageSize)
        {
            var all = source.ToList();
            PageNumber = pageNumber;
            PageCount = (all.Count + pageSize - 1) / pageSize;
            AddRange(all.Skip((pageNumber - 1) * pageSize).Take(pageSize));
        }

        public int PageNumber { get; private set; }
        public int PageCount { get; private set; }
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> source, int pageNumber, int pageSize)
        {
            return new PagedList<T>(source, pageNumber, pageSize);
        }
    }
}

namespace PagedList.Mvc
{
    public static class HtmlHelperExtensions
    {
        // One link per page, the current page as plain text; nothing when there is one page.
        public static IHtmlString PagedListPager<T>(this HtmlHelper html, IPagedList<T> list, Func<int, string> generatePageUrl)
        {
            var sb = new StringBuilder();
            if (list.PageCount > 1)
            {
                sb.Append("<ul class=\"pagination\">");
                for (int i = 1; i <= list.PageCount; i++)
                {
                    sb.Append(i == list.PageNumber
                        ? "<li class=\"active\"><span>" + i + "</span></li>"
                        : "<li><a href=\"" + HttpUtility.HtmlAttributeEncode(generatePageUrl(i)) + "\">" + i + "</a></li>");
                }
                sb.Append("</ul>");
            }
            return new HtmlString(sb.ToString());
        }
    }
}
