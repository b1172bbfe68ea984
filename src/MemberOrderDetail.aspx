<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MemberOrderDetail.aspx.cs" Inherits="MemberOrderDetail" %>
<%@ Register Src="~/Controls/MemberControlMenu.ascx" TagName="MemberControlMenu" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
        <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="LoginPanel" runat="server">
        <uc1:MemberControlMenu ID="MemberControlMenu1" runat="server" />
        <p><asp:Literal ID="SiteMapPath" runat="server" /></p>
        <p><asp:Label ID="Message" runat="server" CssClass="msg" /></p>
        <asp:HiddenField ID="OrderId" runat="server" />
        <table>
            <tr><td>订单号：</td><td><asp:Label ID="OrderNum" runat="server" /></td><td>状态：</td><td><asp:Label ID="State" runat="server" /></td></tr>
            <tr><td>下单时间：</td><td><asp:Label ID="AddTime" runat="server" /></td><td>总金额：</td><td><asp:Label ID="TotalPrices" runat="server" /></td></tr>
            <tr><td>收货人：</td><td><asp:Label ID="ConsigneeName" runat="server" /></td><td>电子邮件：</td><td><asp:Label ID="ConsigneeEmail" runat="server" /></td></tr>
            <tr><td>电话：</td><td><asp:Label ID="ConsigneeTel" runat="server" /></td><td>邮编：</td><td><asp:Label ID="ConsigneePost" runat="server" /></td></tr>
            <tr><td>地址：</td><td colspan="3"><asp:Label ID="ConsigneeAddress" runat="server" /></td></tr>
            <tr><td>备注：</td><td colspan="3"><asp:Label ID="ConsigneeRemark" runat="server" /></td></tr>
            <tr><td>配送方式：</td><td><asp:Label ID="DeliveryName" runat="server" />（<asp:Label ID="DeliveryMoney" runat="server" />）</td><td colspan="2"><asp:Label ID="DeliveryContent" runat="server" /></td></tr>
            <tr><td>支付方式：</td><td><asp:Label ID="PaymentName" runat="server" /></td><td colspan="2"><asp:Label ID="PaymentContent" runat="server" /></td></tr>
        </table>
        <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
                <asp:TemplateField HeaderText="单价"><ItemTemplate><%# _moneyUnit + Convert.ToSingle(Eval("Price")).ToString("0.00") %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Num" HeaderText="数量" />
            </Columns>
        </asp:GridView>
        <p>
            <asp:Button ID="ControlButton1" runat="server" Text="我已付款" OnClick="ControlButton1_Click" />
            <asp:Button ID="ControlButton2" runat="server" Text="确认收货" OnClick="ControlButton2_Click" />
            <asp:Button ID="ControlButton0" runat="server" Text="删除订单" OnClick="ControlButton0_Click" OnClientClick="return confirm('确定删除此订单吗？');" />
        </p>
    </asp:Panel>
</asp:Content>
