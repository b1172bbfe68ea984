using System.Collections;

namespace PelsaVio.Web
{
    /// <summary>The choices of the menu editor (D_Menu): link target, menu location and module type.</summary>
    public class MenuProvider
    {
        /// <summary>Link targets; the second entry, "_self", is the normal default.</summary>
        public SortedList Target
        {
            get
            {
                SortedList list = new SortedList();
                list.Add("_blank", "新窗口");
                list.Add("_self", "本窗口");
                return list;
            }
        }

        /// <summary>Where the menu is shown (stored as an int in menu.Location).</summary>
        public SortedList Location
        {
            get
            {
                SortedList list = new SortedList();
                list.Add("0", "主导航");
                list.Add("1", "顶部导航");
                list.Add("2", "底部导航");
                return list;
            }
        }

        /// <summary>Module types (menu.Attributer); 901 is an external link.</summary>
        public SortedList Attributer
        {
            get
            {
                SortedList list = new SortedList();
                list.Add("0", "单页");
                list.Add("1", "文章");
                list.Add("2", "图片");
                list.Add("3", "产品");
                list.Add("4", "留言");
                list.Add("5", "招聘");
                list.Add("901", "外部链接");
                return list;
            }
        }
    }
}
