<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Cart.aspx.cs" Inherits="Cart" %>
<%@ Import Namespace="PelsaVio.Web" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>购物车</title>
</head>
<body>
    <form id="form1" runat="server">
    <h2><asp:Literal ID="CartTitle" runat="server" Text="我的购物车" /></h2>
    <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId"
        OnRowUpdating="GoodsList_RowUpdating" OnRowDeleting="GoodsList_RowDeleting" OnRowCommand="GoodsList_RowCommand" EmptyDataText="购物车中没有商品">
        <Columns>
            <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
            <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
            <asp:TemplateField HeaderText="单价"><ItemTemplate><%# _moneyUnit + Convert.ToSingle(Eval("Price")).ToString("0.00") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="数量">
                <ItemTemplate>
                    <asp:TextBox ID="GoodsNum" runat="server" Width="40" Text='<%# CartObj.GetGoodsNum(Eval("ProductId").ToString()) %>' />
                    <asp:Button ID="UpdateBt" runat="server" CommandName="Update" Text="修改" />
                    <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:Label ID="Gross" runat="server" /></p>
    <p>
        <asp:Button ID="ExitButton" runat="server" Text="继续购物" OnClientClick="window.close();return false;" />
        <asp:Button ID="ClearButton" runat="server" Text="清空购物车" OnClick="ClearButton_Click" />
        <asp:Button ID="NextButton" runat="server" Text="去结算" />
    </p>
    </form>
</body>
</html>
