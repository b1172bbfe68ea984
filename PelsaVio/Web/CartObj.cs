using System.Collections;
using System.Web;
using System.Web.SessionState;

namespace PelsaVio.Web
{
    /// <summary>
    /// The shopping cart of the session, one per language: Session["GoodsList" + language] is a Hashtable of
    /// product id (string) to quantity (int), Session["Gross" + language] the total (float).
    /// </summary>
    public static class CartObj
    {
        private static HttpSessionState Session
        {
            get { return HttpContext.Current.Session; }
        }

        private static Hashtable GoodsList()
        {
            string key = "GoodsList" + Website.GetLanguage();
            Hashtable list = Session[key] as Hashtable;
            if (list == null)
            {
                list = new Hashtable();
                Session[key] = list;
            }
            return list;
        }

        /// <summary>Puts one of the product in the cart; "" and "0" are ignored, a product already there keeps its quantity.</summary>
        public static void Add(string id)
        {
            long number;
            if (!long.TryParse(id, out number) || number <= 0)
                return;
            Hashtable list = GoodsList();
            if (!list.ContainsKey(number.ToString()))
                list[number.ToString()] = 1;
        }

        public static void Del(string id)
        {
            GoodsList().Remove(id);
        }

        /// <summary>Sets the quantity of a product in the cart; below 1 removes it.</summary>
        public static void Update(string id, int count)
        {
            Hashtable list = GoodsList();
            if (!list.ContainsKey(id))
                return;
            if (count < 1)
                list.Remove(id);
            else
                list[id] = count;
        }

        /// <summary>Empties the cart.</summary>
        public static void Clear()
        {
            GoodsList().Clear();
        }

        /// <summary>Clears the stored total.</summary>
        public static void GrossClear()
        {
            Session.Remove("Gross" + Website.GetLanguage());
        }

        /// <summary>The product ids of the cart as a comma list; "0" when the cart is empty.</summary>
        public static string IdList()
        {
            Hashtable list = GoodsList();
            if (list.Count == 0)
                return "0";
            string[] ids = new string[list.Count];
            list.Keys.CopyTo(ids, 0);
            return string.Join(",", ids);
        }

        public static int GetGoodsNum(string id)
        {
            object count = GoodsList()[id];
            return count == null ? 0 : (int)count;
        }

        /// <summary>The number of goods in the cart (sum of the quantities).</summary>
        public static int GetGoodsCount()
        {
            int count = 0;
            foreach (DictionaryEntry entry in GoodsList())
                count += (int)entry.Value;
            return count;
        }

        /// <summary>The stored total as "0.00"; "0.00" when none was set.</summary>
        public static string GetGross()
        {
            object gross = Session["Gross" + Website.GetLanguage()];
            return gross == null ? "0.00" : ((float)gross).ToString("0.00");
        }

        public static void SetGross(float gross)
        {
            Session["Gross" + Website.GetLanguage()] = gross;
        }
    }
}
