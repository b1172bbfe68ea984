/*
 * Back-office order handling: orders for the current site language are shown in a paged grid,
 * optionally filtered by two state lists and an order-number fragment. Choosing a row opens a
 * disposal panel, where a manager sets BargainorState to 1, 2 or 3 or deletes the order together
 * with its goods. ManagerList_RowCommand stores the chosen id in EditId and the order number in
 * OrderNum, and the action buttons read them back. Every action needs the "m" + menu id + "_g"
 * permission and rebinds the grid after writing.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_OrderList : System.Web.UI.Page
{
    //页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // The message is hidden on every request, so only a handler that sets it during this
        // request makes it visible.
        Msg.Visible = false;

        if (!IsPostBack)
        {
            Bind();
        }
    }

    //----------------------------------------------------------------
    // Bind 数据绑定
    //----------------------------------------------------------------
    protected void Bind()
    {
        //---------------------------
        //获取菜单栏目的ID
        string menuid = ManageSiteInfo.GetMenuId();

        //-------------------------
        //获取菜单栏目的名称
        string menuName = ManageSiteInfo.GetMenuName();
        MenuName.Text = menuName;
        //---------------------------------------------------------------
        //执行数据库查询

        DbFactory dbf = new DbFactory();
        IDb db = dbf.DriverDb();
        db.Open();

        string where = "";

        // IsSearch is a hidden field set by Search_Click, so paging after a search keeps applying
        // the same filter.
        if (IsSearch.Value=="1")
        {
            // The selected values go unchanged into the IN(...) lists, so each list item's value
            // must itself be a valid comma list of state numbers.
            string PurchaserStateValue = PurchaserStateList.SelectedValue.ToString();
            string BargainorStateValue = BargainorStateList.SelectedValue.ToString();

            where = "BargainorState IN(" + BargainorStateValue + ") AND PurchaserState IN(" + PurchaserStateValue + ") AND SiteLanguage=" + ManageSiteInfo.SiteLanguage();
            string orderNumKeyValue = OrderNumKey.Text;
            // A non-empty order number adds a substring match, with quotes doubled to keep it a
            // SQL literal.
            if (!(orderNumKeyValue == "" || orderNumKeyValue == null))
            {
                where = where + " AND OrderNum LIKE '%" + orderNumKeyValue.Replace("'", "''") + "%'";
            }
        }
        else
        {
            where = "SiteLanguage=" + ManageSiteInfo.SiteLanguage();
        }
        // Orders are listed newest first by OrderId, and the grid pages this full result.
        DataTable DataSource = db.DataTable("OrderNum,OrderId,TotalPrices,PurchaserState,BargainorState,AddTime,AddIP", "orderTable", where, "OrderId DESC");
        db.Close();

        OrderList.DataSource = DataSource;
        OrderList.DataBind();

        // Without the "_g" permission the whole grid is disabled after binding, which also blocks
        // its command buttons.
        if (!ManagerLogin.ValidateRole("m" + menuid + "_g"))   //如无查询权限，则全布相关操作
        {
            OrderList.Enabled = false;
        }
    }

    //----------------------------------------------------------------
    // OrderList_PageIndexChanging 页码改变时产生
    //----------------------------------------------------------------
    protected void OrderList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging calls Bind again, which reuses the stored IsSearch state, so filtered results
        // stay filtered.
        OrderList.PageIndex = e.NewPageIndex;
        Bind();
    }

    //----------------------------------------------------------------
    // OrderList_RowCancelingEdit 编辑取消时产生
    //----------------------------------------------------------------
    protected void OrderList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }

    //----------------------------------------------------------------
    // OrderList_RowDeleting 订单删除前产生
    //----------------------------------------------------------------
    protected void OrderList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
    }

    //----------------------------------------------------------------
    // OrderList_RowEditing 编辑检索数据时产生
    //----------------------------------------------------------------
    protected void OrderList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }

    //----------------------------------------------------------------
    // OrderList_RowUpdating 数据产生更新时产生
    //----------------------------------------------------------------
    protected void OrderList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }

    //----------------------------------------------------------------
    // Search_Click 搜索事件
    //----------------------------------------------------------------
    protected void Search_Click(object sender, EventArgs e)
    {
        // IsSearch is set to "1" here and stays that way for the rest of the page's postbacks.
        IsSearch.Value = "1";
        Bind();
    }

    //确认到款
    protected void ConfirmPaymentBt_Click(object sender, EventArgs e)
    {
        // All four order actions check this same "_g" permission, the one Bind uses to enable the
        // grid.
        if (!ManagerLogin.ValidateRole("m" + ManageSiteInfo.GetMenuId() + "_g"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string orderId = EditId.Value;
        // Only an id of up to 30 digits is accepted; otherwise the handler returns without
        // updating or showing a message.
        bool isValid = Strings.RegexValid(orderId, "^[0-9]{0,30}$");
        if (isValid)
        {
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();

            //声明一个参数数组
            string[,] paramArr = new string[1, 4];
            paramArr[0, 0] = "BargainorState";
            // Confirming payment sets BargainorState to 1, and the status label shows it through
            // the resource key "BargainorState1".
            paramArr[0, 1] = "1";
            paramArr[0, 2] = "int";
            paramArr[0, 3] = "32";

            db.Update("orderTable", paramArr, "OrderId =" + orderId);
            db.Close();

            Msg.Visible = true;
            Msg.Text = "确认到款操作成功！";
            Bind();

            MsgUpdatePanel.Update();
            OrderListUpdatePanel.Update();
        }
    }

    //确认发货
    protected void ConfirmShipmentBt_Click(object sender, EventArgs e)
    {
        if (!ManagerLogin.ValidateRole("m" + ManageSiteInfo.GetMenuId() + "_g"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string orderId = EditId.Value;
        bool isValid = Strings.RegexValid(orderId, "^[0-9]{0,30}$");
        if (isValid)
        {
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();

            //声明一个参数数组
            string[,] paramArr = new string[1, 4];
            paramArr[0, 0] = "BargainorState";
            // Confirming shipment sets BargainorState to 2.
            paramArr[0, 1] = "2";
            paramArr[0, 2] = "int";
            paramArr[0, 3] = "32";

            db.Update("orderTable", paramArr, "OrderId =" + orderId);
            db.Close();

            Msg.Visible = true;
            Msg.Text = "确认已发货操作成功！";
            Bind();

            MsgUpdatePanel.Update();
            OrderListUpdatePanel.Update();
        }
    }

    //确认归档
    protected void ArchiveBt_Click(object sender, EventArgs e)
    {
        if (!ManagerLogin.ValidateRole("m" + ManageSiteInfo.GetMenuId() + "_g"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string orderId = EditId.Value;
        bool isValid = Strings.RegexValid(orderId, "^[0-9]{0,30}$");
        if (isValid)
        {
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();

            //声明一个参数数组
            string[,] paramArr = new string[1, 4];
            paramArr[0, 0] = "BargainorState";
            // Archiving sets BargainorState to 3, and with that value OrderList_RowCommand
            // disables payment and shipment and hides cancel.
            paramArr[0, 1] = "3";
            paramArr[0, 2] = "int";
            paramArr[0, 3] = "32";

            db.Update("orderTable", paramArr, "OrderId =" + orderId);
            db.Close();

            Msg.Visible = true;
            Msg.Text = "订单归档操作成功！";
            Bind();

            MsgUpdatePanel.Update();
            OrderListUpdatePanel.Update();
        }
    }

    //取消订单
    protected void CancelOrderBt_Click(object sender, EventArgs e)
    {
        if (!ManagerLogin.ValidateRole("m" + ManageSiteInfo.GetMenuId() + "_g"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string orderId = EditId.Value;
        string orderNum = OrderNum.Text.Trim();
        // The id and the order number are checked as one string, so both must be digits only and
        // their combined length at most 30; for example, "12" and "987" give "12987", which
        // passes.
        bool isValid = Strings.RegexValid(orderId + orderNum, "^[0-9]{0,30}$");
        if (isValid)
        {
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();

            // The order row is deleted by id and its goods by OrderNum, each as a separate delete
            // call.
            db.Delete("orderTable", "OrderId =" + orderId);
            db.Delete("goods", "OrderNum='"+ orderNum +"'");

            db.Close();

            Msg.Visible = true;
            Msg.Text = "订单取消操作成功！";
            Bind();

            MsgUpdatePanel.Update();
            OrderListUpdatePanel.Update();
        }
    }

    //处理订单
    protected void OrderList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string command = e.CommandName;
        string arg = e.CommandArgument.ToString();
        switch (command)
        {
            case "orderDisposal":
                OrderDisposalPanel.CssClass = "";
                EditId.Value = arg;

                string orderId = arg;
                DbFactory dbf = new DbFactory();
                IDb db = dbf.DriverDb();
                db.Open();
                // The details come from orderList, filtered by both site language and OrderId.
                DataRow orderTable = db.TopRow("*", "orderList", "SiteLanguage=" + ManageSiteInfo.SiteLanguage() + " AND OrderId=" + orderId + "", "OrderId DESC");
                OrderId.Text = orderTable["OrderId"].ToString();
                // Customer-entered fields are HTML-encoded before display; the remark also has its
                // leading and trailing newlines trimmed, and its CRLF pairs become <br /> after
                // encoding.
                ConsigneeName.Text = Server.HtmlEncode(orderTable["ConsigneeName"].ToString());
                ConsigneeEmail.Text = Server.HtmlEncode(orderTable["ConsigneeEmail"].ToString());
                ConsigneeTel.Text = Server.HtmlEncode(orderTable["ConsigneeTel"].ToString());
                ConsigneeAddress.Text = Server.HtmlEncode(orderTable["ConsigneeAddress"].ToString());
                ConsigneeRemark.Text = Server.HtmlEncode(orderTable["ConsigneeRemark"].ToString().Trim(new char[] { '\n', '\r' })).Replace("\r\n", "<br />"); ;
                ConsigneePost.Text = Server.HtmlEncode(orderTable["ConsigneePost"].ToString());
                ShowOrderNum.Text = orderTable["OrderNum"].ToString();
                // OrderNum keeps the number for CancelOrderBt_Click and for the goods query below.
                OrderNum.Text = orderTable["OrderNum"].ToString();
                // The status reads from global resources under keys built from the state numbers,
                // for example "BargainorState1" and "PurchaserState0", and shows them as
                // "seller[buyer]".
                State.Text = GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + orderTable["BargainorState"]).ToString() + "[" + GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + orderTable["PurchaserState"]).ToString() + "]";
                // The format gives a two-digit year and uses hh, a 12-hour clock.
                AddTime.Text = Convert.ToDateTime(orderTable["AddTime"]).ToString("yy/MM/dd hh:mm:ss");
                AddIP.Text = orderTable["AddIP"].ToString();
                TotalPrices.Text = orderTable["TotalPrices"].ToString();
                DeliveryName.Text = orderTable["DeliveryName"].ToString();
                // The delivery charge is parsed as a float and shown with two decimals, so 5
                // becomes "5.00".
                DeliveryMoney.Text = Convert.ToSingle(orderTable["DeliveryMoney"].ToString()).ToString("0.00");
                DeliveryContent.Text = orderTable["DeliveryContent"].ToString();
                PaymentName.Text = orderTable["PaymentName"].ToString();
                PaymentContent.Text = orderTable["PaymentContent"].ToString();

                string PurchaserState = orderTable["PurchaserState"].ToString();
                string BargainorState = orderTable["BargainorState"].ToString();

                DataTable goodsListTable = db.DataTable("*", "goodsList", "SiteLanguage=" + ManageSiteInfo.SiteLanguage() + " AND OrderNum='" + OrderNum.Text + "'", "GoodsId DESC");
                GoodsList.DataSource = goodsListTable;
                GoodsList.DataBind();

                ConfirmPaymentBt.Enabled = ConfirmShipmentBt.Enabled = CancelOrderBt.Visible = true; // 归档订单的按钮状态不带到下一张订单
                // Archived orders, state 3, cannot be paid, shipped or cancelled from this panel.
                if (BargainorState == "3")
                {
                    ConfirmPaymentBt.Enabled = false;
                    ConfirmShipmentBt.Enabled = false;
                    CancelOrderBt.Visible = false;
                }

                db.Close();
                break;
        }
        // The detail panel is refreshed even when the command is not "orderDisposal".
        OrderSaveUpdatePanel.Update();
    }
}
