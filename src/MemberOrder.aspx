<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MemberOrder.aspx.cs" Inherits="MemberOrder" %>
<%@ Import Namespace="PelsaVio.Web" %>
<%@ Register Src="~/Controls/MemberControlMenu.ascx" TagName="MemberControlMenu" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
        <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="LoginPanel" runat="server">
        <uc1:MemberControlMenu ID="MemberControlMenu1" runat="server" />
        <p><asp:Literal ID="SiteMapPath" runat="server" /></p>
        <asp:GridView ID="OrderList" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="OrderList_PageIndexChanging" EmptyDataText="您还没有订单">
            <Columns>
                <asp:TemplateField HeaderText="订单号"><ItemTemplate><a href='MemberOrderDetail.aspx?id=<%# Eval("OrderId") %>&amp;Language=<%# Website.GetLanguage() %>'><%# Eval("OrderNum") %></a></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="金额"><ItemTemplate><%# _moneyUnit + Eval("TotalPrices") %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + Eval("BargainorState")) %>[<%# GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + Eval("PurchaserState")) %>]</ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="AddTime" HeaderText="下单时间" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
</asp:Content>
