<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ArticleDetail.aspx.cs" Inherits="ArticleDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><pelsaVio:SideMenu ID="PageSideMenu" runat="server" /></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <h1><asp:Label ID="ArticleTitle" runat="server" /></h1>
            <p class="articleInfo"><asp:Label ID="Author" runat="server" /> <asp:Label ID="AddTime" runat="server" /></p>
            <div class="articleContent"><asp:Literal ID="ArticleContent" runat="server" /></div>
        </asp:Panel>
    </div>
</asp:Content>
