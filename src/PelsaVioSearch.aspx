<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PelsaVioSearch.aspx.cs" Inherits="PelsaVioSearch" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><h2><asp:Label ID="SideMenuTitle" runat="server" Text="站内搜索" /></h2></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <p><asp:TextBox ID="KeyTextBox" runat="server" MaxLength="50" />
            <asp:Button ID="SearchButton" runat="server" Text="<%$ Resources:WebResourcesGlobal, SearchModule_SearchButton %>" CausesValidation="false" /></p>
        <h1><asp:Literal ID="SearchListTitle" runat="server" Text="搜索结果" /></h1>
        <asp:Repeater ID="SearchList" runat="server">
            <HeaderTemplate><ul class="searchList"></HeaderTemplate>
            <ItemTemplate>
                <li><a href='<%# Eval("url") %>'><%# Eval("Title") %></a> <span class="class"><%# Eval("ClassName") %></span></li>
            </ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
        <webdiyer:AspNetPager ID="SearchListPager" runat="server" OnPageChanged="SearchListPager_PageChanged" OnPageChanging="SearchListPager_PageChanging" />
    </div>
</asp:Content>
