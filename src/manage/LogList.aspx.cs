/*
 * Lists every log entry newest first in the LogList grid and lets a manager delete single entries,
 * but only entries older than seven days. Bind reads the whole table and binds it again on the
 * first load, on page changes and after a delete. The delete handler checks the C_SysLog.aspx
 * role, asks the database whether the row is old enough, deletes it, rebinds and shows the result
 * through MsgUpdatePanel.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Data;

using PelsaVio.Web;

public partial class manage_LogList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The message style and visibility are reset on every request, so a message appears only
        // when a handler in this request turns it on again.
        Msg.CssClass = "msg";
        Msg.Visible = false;
        if (!IsPostBack)
        {
            Bind();
        }
    }
    protected void Bind()
    {
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();
        // The whole log table is loaded, and the grid pages through this full set.
        DataTable dt = db.DataTable("LogId,ManagerName,Url,Info,AddTime,AddIp", "log", "", "AddTime DESC");
        db.Close();
        LogList.DataSource = dt;
        LogList.DataBind();
    }
    protected void LogList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        LogList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void LogList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

        int rowindex = e.RowIndex;
        if (!ManagerLogin.ValidateRole("C_SysLog.aspx"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // The first data key of the clicked row is used as the LogId.
        string LogId = LogList.DataKeys[rowindex].Values[0].ToString();
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();
        try
        {
            DateTime today = System.DateTime.Now;
            DateTime newDt = today.AddDays(-7);
            // The database does the age test: it counts rows with this id whose AddTime is earlier
            // than now minus seven days. An entry added three days ago gives 0 and is refused.
            int num = db.Scalar("count(LogId)", "log", string.Format("LogId={0} AND AddTime<'{1}'", LogId, newDt.ToString()));
            if (num > 0)
            {
                db.Delete("log", string.Format("LogId={0}", LogId));
                Msg.Text = "日志删除成功！";
            }
            else
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "日志删除出错：只能删除 7 天前的日志！";
            }
        }
        finally
        {
            db.Close();
        }
        // Both branches rebind, so the grid reflects the current table whether or not the row was
        // removed.
        Bind();
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }
    protected void LogList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        if (DelBt != null)
        {
            // Disabling the button only affects the display; LogList_RowDeleting runs its own role
            // check.
            if (!ManagerLogin.ValidateRole("C_SysLog.aspx")){
                DelBt.Enabled = false;
            }
        }
    }
}
