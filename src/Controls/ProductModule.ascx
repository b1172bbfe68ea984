<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProductModule.ascx.cs" Inherits="Controls_ProductModule" %>
<div class="productModule">
    <asp:DataList ID="ProductList" runat="server" RepeatColumns="3" RepeatDirection="Horizontal">
        <ItemTemplate>
            <a href='ProductDetail.aspx?FileName=<%# Eval("FileName") %>&amp;Id=<%# Eval("ProductId") %>&amp;Language=<%# PelsaVio.Web.Website.GetLanguage() %>'><img src='<%# Eval("PicPathSmall") %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("ProductName") %>' /><br /><%# PelsaVio.Web.Strings.Left(Eval("ProductName"), _titleLength) %></a>
            <asp:PlaceHolder runat="server" Visible="<%# _showClassName %>"><p class="className"><%# Eval("ClassName") %></p></asp:PlaceHolder>
            <asp:PlaceHolder runat="server" Visible="<%# _showProductNumber %>"><p class="productNumber"><%# Eval("ProductNumber") %></p></asp:PlaceHolder>
            <asp:PlaceHolder runat="server" Visible="<%# _showPrice %>"><p class="price"><%# _moneyUnit %><%# Eval("Price", "{0:0.00}") %></p></asp:PlaceHolder>
            <asp:PlaceHolder runat="server" Visible="<%# _showShortContent %>"><p class="shortContent"><%# PelsaVio.Web.Strings.Left(Eval("ProductShortContent"), _shortContentLength) %></p></asp:PlaceHolder>
        </ItemTemplate>
    </asp:DataList>
</div>
