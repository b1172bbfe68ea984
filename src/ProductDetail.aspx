<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductDetail.aspx.cs" Inherits="ProductDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <script type="text/javascript">
        function CartOpen(id, language) {
            window.open("Cart.aspx?id=" + id + "&Language=" + language, "cart", "width=700,height=500,scrollbars=yes,resizable=yes");
            return false;
        }
    </script>
    <div class="side"><pelsaVio:SideMenu ID="PageSideMenu" runat="server" /></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <h1><asp:Label ID="ProductTitle" runat="server" /></h1>
            <div class="bigImage"><asp:Image ID="BigImage" runat="server" /></div>
            <div class="productInfo">
                <div>分类：<asp:Label ID="ClassName" runat="server" /></div>
                <div>编号：<asp:Label ID="ProductNumber" runat="server" /></div>
                <div>价格：<asp:Label ID="Price" runat="server" CssClass="price" /></div>
                <asp:Literal ID="AttributeLiteral" runat="server" />
                <div><asp:Label ID="ProductShortContent" runat="server" /></div>
                <asp:Button ID="CartButton" runat="server" Text="放入购物车" />
            </div>
            <div class="productContent"><asp:Literal ID="ProductContent" runat="server" /></div>
        </asp:Panel>
    </div>
</asp:Content>
