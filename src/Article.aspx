<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Article.aspx.cs" Inherits="Article" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><pelsaVio:SideMenu ID="PageSideMenu" runat="server" /></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <h1><%= articleListTitle %></h1>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <asp:Repeater ID="ArticleList" runat="server">
                <HeaderTemplate><ul class="articleList"></HeaderTemplate>
                <ItemTemplate>
                    <li><a href='ArticleDetail.aspx?FileName=<%# Eval("FileName") %>&amp;Id=<%# Eval("ArticleId") %>&amp;Language=<%# PelsaVio.Web.Website.GetLanguage() %>'><%# Eval("Title") %></a>
                        <span class="class">[<%# Eval("ClassName") %>]</span> <span class="author"><%# Eval("Author") %></span> <span class="time"><%# Eval("AddTime", "{0:" + dateTimeFormat + "}") %></span></li>
                </ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
            <webdiyer:AspNetPager ID="ArticleListPager" runat="server" UrlPaging="true" OnPageChanged="ArticleListPager_PageChanged" OnPageChanging="ArticleListPager_PageChanging" />
        </asp:Panel>
    </div>
</asp:Content>
