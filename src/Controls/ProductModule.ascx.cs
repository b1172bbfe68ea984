/*
 * Shows a grid of the newest products from one product class and all classes below it, in the
 * current site language. It includes optional number, price and short text. Page_Load first loads
 * the currency prefix from site settings and then calls Bind. Bind serves the product table from
 * the application cache when present, or else queries it and caches it for ten minutes of
 * inactivity. The string properties parse text into the matching fields and ignore values that
 * fail to parse, keeping the previous setting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class Controls_ProductModule : System.Web.UI.UserControl
{
    /// <summary>
    /// Bind fetches _rowNum × _columnsNum products, so the defaults give at most 15.
    /// </summary>
    protected int _rowNum = 5;
    protected int _columnsNum = 3;
    protected int _titleLength = 15;
    protected int _shortContentLength = 15;
    protected int _classId = 0;
    protected string _width = "100";
    protected string _height = "100";
    protected bool _showClassName = false;
    protected bool _showShortContent = true;
    protected bool _showProductNumber = true;
    protected bool _showPrice = true;
    /// <summary>
    /// Currency prefix; replaced in Page_Load by the MoneyUnit setting when that can be read.
    /// </summary>
    protected string _moneyUnit = "￥";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Any failure while reading the setting leaves "￥" in place. It is read before Bind,
            // so the value is set by the time the list binds.
            _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        }
        catch
        { }

        Bind();
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void Bind()
    {
        //缓存
        string cacheKey = "ProductModule" + _classId + this.ID + Website.GetLanguage();
        // The key joins class id, control ID and language so each instance and language has its
        // own cached table; for example, class 0, ID "New" and language 1 give
        // "ProductModule0New1".
        System.Data.DataTable dt = (System.Data.DataTable)System.Web.HttpContext.Current.Cache[cacheKey];
        // Set on every load, cached or not, so the grid always has _columnsNum columns.
        ProductList.RepeatColumns = _columnsNum;//多列
        if (dt == null)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            try
            {
                // The full class table lets ChildIdList follow ParentId links down from _classId.
                // The id list it returns fills the IN clause below.
                DataTable htmlProductClassTable = db.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", "", "OrderId ASC");

                string strProductClassId = Function.ChildIdList(htmlProductClassTable, "ProductClassId", "ParentId", this._classId.ToString(), true);

                // TOP caps the rows at rows × columns. Rows are ordered by newest AddTime, then
                // OrderId, then highest ProductId.
                dt = db.DataTable(string.Format("TOP {0} ClassName,ProductId,ProductName,ProductNumber,Price,PicPathSmall,ProductShortContent,FileName", _rowNum * _columnsNum), "ProductList",
                    string.Format("SiteLanguage={0}  AND ProductClassId IN ({1})", Website.GetLanguage(), strProductClassId), "AddTime DESC,OrderId ASC,ProductId DESC");
            }
            finally
            {
                // Closes the connection even when a query fails; the exception then also skips
                // caching.
                db.Close();
            }

            // No absolute expiry; the table drops out of the cache after ten minutes without a
            // read.
            System.Web.HttpContext.Current.Cache.Insert(cacheKey, dt, null, DateTime.MaxValue, TimeSpan.FromMinutes(10));//十分钟
        }

        ProductList.DataSource = dt;
        ProductList.DataBind();
    }

    /// <summary>
    /// 是否显示分类名称
    /// </summary>
    public string ShowClassName
    {
        get
        {
            return _showClassName.ToString();
        }
        set
        {
            try
            {
                // A string that is not a boolean throws and is swallowed, keeping the earlier
                // value.
                _showClassName = Convert.ToBoolean(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 是否显示简短的介绍
    /// </summary>
    public string ShowShortContent
    {
        get
        {
            return _showShortContent.ToString();
        }
        set
        {
            try
            {
                _showShortContent = Convert.ToBoolean(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 是否显示编号
    /// </summary>
    public string ShowProductNumber
    {
        get
        {
            return _showProductNumber.ToString();
        }
        set
        {
            try
            {
                // Same parse-or-keep pattern as the other flags.
                _showProductNumber = Convert.ToBoolean(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// Whether to show the price. Text that is not a boolean is ignored and the previous value is
    /// kept.
    /// </summary>
    public string ShowPrice
    {
        get
        {
            return _showPrice.ToString();
        }
        set
        {
            try
            {
                _showPrice = Convert.ToBoolean(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 标题截取的长度
    /// </summary>
    public string TitleLength
    {
        get
        {
            return _titleLength.ToString();
        }
        set
        {
            try
            {
                // A non-numeric string such as "abc" throws inside Convert and leaves _titleLength
                // as it was.
                _titleLength = Convert.ToInt32(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 简短介绍截取的长度
    /// </summary>
    public string ShortContentLength
    {
        get
        {
            return _shortContentLength.ToString();
        }
        set
        {
            try
            {
                _shortContentLength = Convert.ToInt32(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 显示的行数
    /// </summary>
    public string RowNum
    {
        get
        {
            return _rowNum.ToString();
        }
        set
        {
            try
            {
                _rowNum = Convert.ToInt32(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 显示的列数
    /// </summary>
    public string ColumnsNum
    {
        get
        {
            return _columnsNum.ToString();
        }
        set
        {
            try
            {
                _columnsNum = Convert.ToInt32(value);
                // Also pushed to ProductList at once, though Bind sets RepeatColumns again on
                // load.
                ProductList.RepeatColumns = _columnsNum;
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 分类Id
    /// </summary>
    public string ClassId
    {
        get
        {
            return _classId.ToString();
        }
        set
        {
            try
            {
                // Changing the class also changes the cache key, so another class's cached
                // products are not shown.
                _classId = Convert.ToInt32(value);
            }
            catch
            { }
        }
    }
    /// <summary>
    /// 图片宽
    /// </summary>
    public string Width
    {
        get
        {
            return _width;
        }
        set
        {
            // Kept as plain text with no parsing.
            _width = value;
        }
    }
    /// <summary>
    /// 图片高
    /// </summary>
    public string Height
    {
        get
        {
            return _height;
        }
        set
        {
            _height = value;
        }
    }
    /// <summary>
    /// 样式
    /// </summary>
    public string CssClass
    {
        get
        {
            return ProductList.CssClass;
        }
        set
        {
            // No backing field; the value lives on ProductList.
            ProductList.CssClass = value;
        }
    }
}
