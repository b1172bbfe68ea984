<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pic.aspx.cs" Inherits="Pic" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><pelsaVio:SideMenu ID="PageSideMenu" runat="server" /></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <h1><asp:Literal ID="PageMainContentTitle" runat="server" /></h1>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <asp:DataList ID="PicList" runat="server" RepeatDirection="Horizontal" CssClass="picList">
                <ItemTemplate>
                    <a href='PicDetail.aspx?FileName=<%# Eval("FileName") %>&amp;Id=<%# Eval("PicId") %>&amp;Language=<%# PelsaVio.Web.Website.GetLanguage() %>'><img src='<%# Eval("PicPathSmall") %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("Title") %>' /><br /><%# PelsaVio.Web.Strings.Left(Eval("Title"), _titleLength) %></a>
                    <p class="shortContent"><%# PelsaVio.Web.Strings.Left(Eval("PicShortContent"), _shortContentLength) %></p>
                </ItemTemplate>
            </asp:DataList>
            <webdiyer:AspNetPager ID="PicListPager" runat="server" UrlPaging="true" OnPageChanged="PicListPager_PageChanged" OnPageChanging="PicListPager_PageChanging" />
        </asp:Panel>
    </div>
</asp:Content>
