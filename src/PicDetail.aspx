<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PicDetail.aspx.cs" Inherits="PicDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><pelsaVio:SideMenu ID="PageSideMenu" runat="server" /></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <h1><asp:Label ID="PicTitle" runat="server" /></h1>
            <p class="picInfo"><asp:Label ID="AddTime" runat="server" /></p>
            <div class="bigImage"><asp:Image ID="BigImage" runat="server" /></div>
            <div class="picContent"><asp:Literal ID="PicContent" runat="server" /></div>
        </asp:Panel>
    </div>
</asp:Content>
