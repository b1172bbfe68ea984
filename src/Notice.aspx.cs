using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_Notice : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;
        if (!IsPostBack)
        {
            if (!ManagerLogin.ValidateRole("D_Notice.aspx_a"))
            {
                Save.Enabled = false;
            }
            Bind();
        }
    }

    protected void Bind()
    {
        //取数据
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();

        string w;
        if (IsSearch.Value == "1")
        {
            w = String.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
            string key = NoticeTitleKey.Text;
            if (key != "" && key != null)
            {
                w = String.Format("{0} AND (Title LIKE '%{1}%' OR NoticeContent LIKE '%{1}%')", w, key.Replace("'", "''"));
            }
        }
        else
        {
            w = String.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
        }
        DataTable dt = db.DataTable("NoticeId,Title,AddTime", "Notice", w, "AddTime DESC");

        db.Close();
        NoticeList.DataSource = dt;
        NoticeList.DataBind();
        AddTime.Text = DateTime.Now.ToString();
    }

    protected void NoticeList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        NoticeList.PageIndex = e.NewPageIndex;
        Bind();
    }

    protected void NoticeList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }

    protected void NoticeList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowindex = e.RowIndex;
        string delId = NoticeList.DataKeys[rowindex].Values[0].ToString();
        //取数据
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();
        db.Delete("notice", String.Format("NoticeId={0}", delId));
        db.Close();
        Bind();
        Msg.Text = "公告删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
        NoticeListUpdatePanel.Update();
    }

    protected void NoticeList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }

    protected void NoticeList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }

    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }

    protected void NoticeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Button btnAdd = (Button)e.Row.FindControl("AddBt");
        Button btnEdit = (Button)e.Row.FindControl("EditBt");
        Button btnDel = (Button)e.Row.FindControl("DelBt");
        if (btnDel != null)
        {
            //权限
            if (!ManagerLogin.ValidateRole("D_Notice.aspx_a"))
            {
                btnAdd.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Notice.aspx_b"))
            {
                btnEdit.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Notice.aspx_c"))
            {
                btnDel.Enabled = false;
            }
        }
    }

    protected void CustomValidator1_ServerValidate1(object source, ServerValidateEventArgs args)
    {
        try
        {
            DateTime dt = Convert.ToDateTime(AddTime.Text);
            args.IsValid = true;
        }
        catch
        {
            args.IsValid = false;
        }
    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            String st = SaveType.Text.Trim();
            if (st == "添加")
            {
                //保存数据
                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();

                string[,] notieItems = new string[4, 4] {
		        {"Title",NoticeTitle.Text,"NVarChar","0"},
                {"NoticeContent",NoticeContent.Value.ToString(),"NText","0"},
                {"AddTime",AddTime.Text,"dateTime","0"},
                {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}};
                db.Insert("Notice", notieItems);
                db.Close();

                Msg.Text = "公告添加成功！";
                Msg.Visible = true;

                NoticeTitle.Text = "";
                NoticeContent.Value = "";
                Bind();
                AddTime.Text = DateTime.Now.ToString();
            }
            else
            {
                //更新数据
                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();
                string time = AddTime.Text.ToString();
                string[,] noticeItems = new string[3, 4] {
		        {"Title",NoticeTitle.Text.ToString(),"NVarChar","0"},
                {"AddTime",time,"DateTime","0"},
                {"NoticeContent",NoticeContent.Value.ToString(),"NText","0"}};
                int editNoticeId;
                int.TryParse(EditId.Value, out editNoticeId);
                db.Update("Notice", noticeItems, String.Format("NoticeId ={0}", editNoticeId));
                db.Close();

                Msg.Text = "公告更新成功！";
                Msg.Visible = true;

                Bind();
                AddTime.Text = time;
            }
            MsgUpdatePanel.Update();
            NoticeListUpdatePanel.Update();
        }
    }

    protected void NoticeList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string cmd = e.CommandName;
        string arg = e.CommandArgument.ToString();
        switch (cmd)
        {
            case "addNotice":
                SaveType.Text = "添加";
                Save.Text = "添加公告";
                Save.Enabled = true;
                NoticeTitle.Text = "";
                NoticeContent.Value = "";
                AddTime.Text = DateTime.Now.ToString();
                break;
            case "editNotice":
                SaveType.Text = "编辑";
                Save.Text = "编辑公告";
                Save.Enabled = true;
                EditId.Value = arg;
                //取数据
                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("Title,NoticeId,NoticeContent,AddTime", "notice", String.Format("noticeId={0}", arg), "");
                db.Close();
                NoticeTitle.Text = (string)dr["Title"];
                NoticeContent.Value = (string)dr["NoticeContent"];
                AddTime.Text = (string)dr["AddTime"];
                break;
        }
        NoticeSaveUpdatePanel.Update();
    }
}
