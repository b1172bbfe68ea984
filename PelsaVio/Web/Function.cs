using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;

namespace PelsaVio.Web
{
    public static class Function
    {
        private static readonly Random random = new Random();

        /// <summary>The MD5 of the UTF-8 bytes as 32 upper-case hex characters.</summary>
        public static string MD5(string text)
        {
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
            StringBuilder hex = new StringBuilder(32);
            foreach (byte b in hash)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        /// <summary>The client's IP address.</summary>
        public static string GetIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }

        /// <summary>A string of random digits.</summary>
        public static string RandNum(int length)
        {
            StringBuilder digits = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                    digits.Append(random.Next(10));
            }
            return digits.ToString();
        }

        /// <summary>
        /// A comma list of the id (when includeSelf) and all its descendants, for an IN(...) clause.
        /// Never empty: "0" when there is nothing (or the id is not a number).
        /// </summary>
        public static string ChildIdList(DataTable table, string idColumn, string parentColumn, string id, bool includeSelf)
        {
            if (id == null || !Regex.IsMatch(id, "^[0-9]+$"))
                return "0";
            List<string> list = new List<string>();
            if (includeSelf)
                list.Add(id);
            List<string> parents = new List<string>();
            parents.Add(id);
            for (int p = 0; p < parents.Count; p++)
            {
                foreach (DataRow row in table.Rows)
                {
                    string childId = row[idColumn].ToString();
                    if (row[parentColumn].ToString() == parents[p] && !parents.Contains(childId))
                    {
                        parents.Add(childId);
                        list.Add(childId);
                    }
                }
            }
            return list.Count == 0 ? "0" : string.Join(",", list.ToArray());
        }

        /// <summary>
        /// Copies the rows under parentId into target in tree order (each row followed by its descendants),
        /// filling the column textColumn + "Text" with the text indented by depth and marked with "┠".
        /// </summary>
        public static void PopulateTable(DataTable source, DataTable target, string textColumn, string idColumn, string parentColumn, int parentId, int level)
        {
            if (level > source.Rows.Count)
                return;
            foreach (DataRow row in source.Rows)
            {
                if (row[parentColumn].ToString() != parentId.ToString())
                    continue;
                DataRow newRow = target.NewRow();
                newRow.ItemArray = row.ItemArray;
                string text = row[textColumn].ToString();
                if (level > 0)
                    text = new string('　', level) + "┠" + text;
                newRow[textColumn + "Text"] = text;
                target.Rows.Add(newRow);
                int id;
                if (int.TryParse(row[idColumn].ToString(), out id))
                    PopulateTable(source, target, textColumn, idColumn, parentColumn, id, level + 1);
            }
        }

        /// <summary>
        /// The breadcrumb from the root class down to currentId, each item "&amp;gt;&lt;a href=...&gt;text&lt;/a&gt;".
        /// typeCode: 0 single page, 1 article, 2 picture, 3 product.
        /// </summary>
        public static string PopulateSiteMapPath(DataTable table, string textColumn, string idColumn, string parentColumn, string currentId, string fileNameColumn, string typeCode)
        {
            string path = "";
            string id = currentId;
            for (int i = 0; i < table.Rows.Count && id != "0"; i++)
            {
                DataRow found = null;
                foreach (DataRow row in table.Rows)
                {
                    if (row[idColumn].ToString() == id)
                    {
                        found = row;
                        break;
                    }
                }
                if (found == null)
                    break;
                path = string.Format("&gt;<a href=\"{0}\">{1}</a>", ClassUrl(found[fileNameColumn].ToString(), typeCode), HttpUtility.HtmlEncode(found[textColumn].ToString())) + path;
                id = found[parentColumn].ToString();
            }
            return path;
        }

        /// <summary>
        /// Adds under parent one node for each row under parentId, recursively: value "{typeKey}_{id}", tool tip the
        /// file name, checked when the role list holds that right. The node text carries the member rights of the
        /// type as check boxes checkbox1, checkbox2 (values "{typeKey}_{id}_a", "_b"), which the role page reads.
        /// </summary>
        public static void PopulateTreeNode(DataTable table, TreeNode parent, string textColumn, string idColumn, string parentColumn, int parentId, string fileNameColumn, string typeKey, string roleList)
        {
            string[] rights;
            if (typeKey == "0")
                rights = new string[0]; // a single page's right is the node itself, "0_{id}"
            else if (typeKey == "4")
                rights = new string[] { "查看留言", "发表留言" };
            else
                rights = new string[] { "浏览列表", "查看内容" };
            PopulateNode(table, parent, textColumn, idColumn, parentColumn, parentId, fileNameColumn, typeKey, roleList, rights, false, 0);
        }

        /// <summary>
        /// As PopulateTreeNode, for manager rights: check boxes checkbox1..checkbox6 for the rights a..f of the type,
        /// and on a product menu's root class checkbox7/checkbox8 for the menu rights "m{MenuId}_g" and "m{MenuId}_h".
        /// </summary>
        public static void PopulateManagerTreeNode(DataTable table, TreeNode parent, string textColumn, string idColumn, string parentColumn, int parentId, string fileNameColumn, string typeKey, string roleList)
        {
            string[] rights;
            switch (typeKey)
            {
                case "0":
                    rights = new string[] { "修改", "删除", "添加" };
                    break;
                case "4":
                    rights = new string[] { "删除", "修改", "审核" };
                    break;
                case "5":
                    rights = new string[] { "设置", "修改", "删除", "添加", "修改简历", "删除简历" };
                    break;
                default:
                    rights = new string[] { "修改", "删除", "添加", "修改分类", "删除分类", "添加分类" };
                    break;
            }
            PopulateNode(table, parent, textColumn, idColumn, parentColumn, parentId, fileNameColumn, typeKey, roleList, rights, typeKey == "3", 0);
        }

        private static void PopulateNode(DataTable table, TreeNode parent, string textColumn, string idColumn, string parentColumn, int parentId, string fileNameColumn, string typeKey, string roleList, string[] rights, bool menuRights, int level)
        {
            if (level > table.Rows.Count)
                return;
            foreach (DataRow row in table.Rows)
            {
                if (row[parentColumn].ToString() != parentId.ToString())
                    continue;
                string value = typeKey + "_" + row[idColumn].ToString();
                StringBuilder text = new StringBuilder(HttpUtility.HtmlEncode(row[textColumn].ToString()));
                for (int i = 0; i < rights.Length; i++)
                    AppendCheckBox(text, i + 1, value + "_" + (char)('a' + i), rights[i], roleList);
                if (menuRights && level == 0 && table.Columns.Contains("MenuId"))
                {
                    AppendCheckBox(text, 7, "m" + row["MenuId"] + "_g", "订单配送支付", roleList);
                    AppendCheckBox(text, 8, "m" + row["MenuId"] + "_h", "产品属性", roleList);
                }
                TreeNode node = new TreeNode(text.ToString(), value);
                node.ToolTip = row[fileNameColumn].ToString();
                node.SelectAction = TreeNodeSelectAction.None;
                node.Checked = HasRight(roleList, value) || ("," + roleList).Contains("," + value + "_");
                node.Expand();
                parent.ChildNodes.Add(node);
                int id;
                if (int.TryParse(row[idColumn].ToString(), out id))
                    PopulateNode(table, node, textColumn, idColumn, parentColumn, id, fileNameColumn, typeKey, roleList, rights, menuRights, level + 1);
            }
        }

        private static void AppendCheckBox(StringBuilder text, int number, string value, string label, string roleList)
        {
            text.AppendFormat(" <input type=\"checkbox\" name=\"checkbox{0}\" value=\"{1}\"{2} />{3}", number, value, HasRight(roleList, value) ? " checked=\"checked\"" : "", label);
        }

        /// <summary>True when the comma list holds the right as a whole item (a trailing comma of the right is ignored).</summary>
        internal static bool HasRight(string roleList, string right)
        {
            if (string.IsNullOrEmpty(roleList) || right == null)
                return false;
            right = right.Trim().TrimEnd(',');
            foreach (string item in roleList.Split(','))
            {
                if (item.Trim() == right && right != "")
                    return true;
            }
            return false;
        }

        /// <summary>The link of a class, single page or module (type 0–5): {FileName}-{type}_{lang}.{ext} when rewriting, else the page with its query.</summary>
        internal static string ClassUrl(string fileName, string typeCode)
        {
            string language = Website.GetLanguage();
            if (Website.IsURLRewriter())
                return string.Format("{0}-{1}_{2}.{3}", fileName, typeCode, language, Website.HTMLExtension());
            string page;
            switch (typeCode)
            {
                case "0": page = "Page.aspx"; break;
                case "1": page = "Article.aspx"; break;
                case "2": page = "Pic.aspx"; break;
                case "4": page = "Message.aspx"; break;
                case "5": page = "Job.aspx"; break;
                default: page = "Product.aspx"; break;
            }
            return string.Format("{0}?FileName={1}&amp;Language={2}", page, HttpUtility.UrlEncode(fileName), language);
        }
    }
}
