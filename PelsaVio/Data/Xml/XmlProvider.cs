using System;
using System.Data;
using System.Xml;

namespace PelsaVio.Data.Xml
{
    /// <summary>
    /// Reads and writes the site's XML settings files (App_Data/*.xml): one element per record,
    /// one child element per field.
    /// </summary>
    public class XmlProvider
    {
        private readonly string _path;
        private readonly XmlDocument _doc = new XmlDocument();

        public XmlProvider(string path)
        {
            _path = path;
            _doc.Load(path);
        }

        /// <summary>The first node that matches, one string column per child element; null when none.</summary>
        public DataRow ReadNode(string xpath)
        {
            XmlNode node = _doc.SelectSingleNode(xpath);
            if (node == null) return null;
            DataTable table = new DataTable();
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Element && !table.Columns.Contains(child.Name))
                    table.Columns.Add(child.Name, typeof(string));
            DataRow row = table.NewRow();
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Element) row[child.Name] = child.InnerText;
            table.Rows.Add(row);
            return row;
        }

        public bool ValidateNode(string xpath)
        {
            return _doc.SelectSingleNode(xpath) != null;
        }

        /// <summary>Adds &lt;name&gt; with the given {child, text} pairs under the parent element and saves.</summary>
        public void CreateNode(string parentName, string name, string[,] values)
        {
            XmlNode parent = _doc.SelectSingleNode("descendant-or-self::" + parentName);
            XmlElement element = _doc.CreateElement(name);
            parent.AppendChild(element);
            SetChildren(element, values);
            _doc.Save(_path);
        }

        /// <summary>Sets the text of each named child of the matching node (adding missing ones) and saves.</summary>
        public void ChangeNode(string xpath, string[,] values)
        {
            SetChildren(_doc.SelectSingleNode(xpath), values);
            _doc.Save(_path);
        }

        /// <summary>One row per child element of the matching node, one column per attribute; null when none.</summary>
        public DataTable ReadAttributes(string xpath)
        {
            XmlNode node = _doc.SelectSingleNode(xpath);
            if (node == null) return null;
            DataTable table = new DataTable();
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element) continue;
                DataRow row = table.NewRow();
                foreach (XmlAttribute attribute in child.Attributes)
                {
                    if (!table.Columns.Contains(attribute.Name)) table.Columns.Add(attribute.Name, typeof(string));
                    row[attribute.Name] = attribute.Value;
                }
                table.Rows.Add(row);
            }
            return table.Rows.Count == 0 ? null : table;
        }

        private void SetChildren(XmlNode node, string[,] values)
        {
            for (int i = 0; i < values.GetLength(0); i++)
            {
                XmlNode child = node.SelectSingleNode(values[i, 0]);
                if (child == null) child = node.AppendChild(_doc.CreateElement(values[i, 0]));
                child.InnerText = values[i, 1];
            }
        }
    }
}
