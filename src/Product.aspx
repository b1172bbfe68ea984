<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Product.aspx.cs" Inherits="Product" %>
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
            <asp:DataList ID="ProductList" runat="server" RepeatDirection="Horizontal" CssClass="productList">
                <ItemTemplate>
                    <a href='ProductDetail.aspx?FileName=<%# Eval("FileName") %>&amp;Id=<%# Eval("ProductId") %>&amp;Language=<%# PelsaVio.Web.Website.GetLanguage() %>'><img src='<%# Eval("PicPathSmall") %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("ProductName") %>' /><br /><%# PelsaVio.Web.Strings.Left(Eval("ProductName"), _titleLength) %></a>
                    <p class="productNumber"><%# Eval("ProductNumber") %></p>
                    <p class="price"><%# _moneyUnit %><%# Eval("Price", "{0:0.00}") %></p>
                    <p class="shortContent"><%# PelsaVio.Web.Strings.Left(Eval("ProductShortContent"), _shortContentLength) %></p>
                </ItemTemplate>
            </asp:DataList>
            <webdiyer:AspNetPager ID="ProductListPager" runat="server" UrlPaging="true" OnPageChanged="ProductListPager_PageChanged" OnPageChanging="ProductListPager_PageChanging" />
        </asp:Panel>
    </div>
</asp:Content>
