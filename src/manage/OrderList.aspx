<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="OrderList.aspx.cs" Inherits="manage_OrderList" Title="订单管理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="OrderListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Label ID="MenuName" runat="server" /> - 订单管理</h2>
            <p>
                订单号：<asp:TextBox ID="OrderNumKey" runat="server" />
                买家状态：<asp:DropDownList ID="PurchaserStateList" runat="server">
                    <asp:ListItem Value="0,1,2" Text="全部" />
                    <asp:ListItem Value="0" Text="<%$ Resources:WebResourcesGlobal, PurchaserState0 %>" />
                    <asp:ListItem Value="1" Text="<%$ Resources:WebResourcesGlobal, PurchaserState1 %>" />
                    <asp:ListItem Value="2" Text="<%$ Resources:WebResourcesGlobal, PurchaserState2 %>" />
                </asp:DropDownList>
                卖家状态：<asp:DropDownList ID="BargainorStateList" runat="server">
                    <asp:ListItem Value="0,1,2,3" Text="全部" />
                    <asp:ListItem Value="0" Text="<%$ Resources:WebResourcesGlobal, BargainorState0 %>" />
                    <asp:ListItem Value="1" Text="<%$ Resources:WebResourcesGlobal, BargainorState1 %>" />
                    <asp:ListItem Value="2" Text="<%$ Resources:WebResourcesGlobal, BargainorState2 %>" />
                    <asp:ListItem Value="3" Text="<%$ Resources:WebResourcesGlobal, BargainorState3 %>" />
                </asp:DropDownList>
                <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
                <asp:Button ID="SearchBt" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            </p>
            <asp:GridView ID="OrderList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="OrderList_PageIndexChanging" OnRowCancelingEdit="OrderList_RowCancelingEdit" OnRowDeleting="OrderList_RowDeleting"
                OnRowEditing="OrderList_RowEditing" OnRowUpdating="OrderList_RowUpdating" OnRowCommand="OrderList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="OrderNum" HeaderText="订单号" />
                    <asp:BoundField DataField="TotalPrices" HeaderText="总价" />
                    <asp:TemplateField HeaderText="状态">
                        <ItemTemplate><%# GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + Eval("BargainorState")) %>[<%# GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + Eval("PurchaserState")) %>]</ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="AddTime" HeaderText="下单时间" />
                    <asp:BoundField DataField="AddIP" HeaderText="IP" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Button ID="DisposalBt" runat="server" Text="处理" CommandName="orderDisposal" CommandArgument='<%# Eval("OrderId") %>' CausesValidation="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>暂无订单。</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="OrderSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:Panel ID="OrderDisposalPanel" runat="server" CssClass="hide">
                <h2>订单处理</h2>
                <asp:HiddenField ID="EditId" runat="server" />
                <table>
                    <tr><td>编号：</td><td><asp:Label ID="OrderId" runat="server" /></td><td>订单号：</td><td><asp:Label ID="ShowOrderNum" runat="server" /></td></tr>
                    <tr><td>状态：</td><td><asp:Label ID="State" runat="server" /></td><td>下单时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
                    <tr><td>IP：</td><td><asp:Label ID="AddIP" runat="server" /></td><td>总价：</td><td><asp:Label ID="TotalPrices" runat="server" /></td></tr>
                    <tr><td>收货人：</td><td><asp:Label ID="ConsigneeName" runat="server" /></td><td>电子邮件：</td><td><asp:Label ID="ConsigneeEmail" runat="server" /></td></tr>
                    <tr><td>电话：</td><td><asp:Label ID="ConsigneeTel" runat="server" /></td><td>邮编：</td><td><asp:Label ID="ConsigneePost" runat="server" /></td></tr>
                    <tr><td>地址：</td><td colspan="3"><asp:Label ID="ConsigneeAddress" runat="server" /></td></tr>
                    <tr><td>备注：</td><td colspan="3"><asp:Label ID="ConsigneeRemark" runat="server" /></td></tr>
                    <tr><td>配送方式：</td><td><asp:Label ID="DeliveryName" runat="server" /></td><td>配送费用：</td><td><asp:Label ID="DeliveryMoney" runat="server" /></td></tr>
                    <tr><td>配送说明：</td><td colspan="3"><asp:Label ID="DeliveryContent" runat="server" /></td></tr>
                    <tr><td>支付方式：</td><td><asp:Label ID="PaymentName" runat="server" /></td><td>支付说明：</td><td><asp:Label ID="PaymentContent" runat="server" /></td></tr>
                </table>
                <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="ProductName" HeaderText="商品" />
                        <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
                        <asp:BoundField DataField="Price" HeaderText="单价" />
                        <asp:BoundField DataField="Num" HeaderText="数量" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="OrderNum" runat="server" CssClass="hide" />
                <asp:Button ID="ConfirmPaymentBt" runat="server" Text="确认到款" CausesValidation="false" OnClick="ConfirmPaymentBt_Click" />
                <asp:Button ID="ConfirmShipmentBt" runat="server" Text="确认发货" CausesValidation="false" OnClick="ConfirmShipmentBt_Click" />
                <asp:Button ID="ArchiveBt" runat="server" Text="订单归档" CausesValidation="false" OnClick="ArchiveBt_Click" />
                <asp:Button ID="CancelOrderBt" runat="server" Text="取消订单" CausesValidation="false" OnClick="CancelOrderBt_Click" OnClientClick="return confirm('确定取消该订单？');" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
