<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Order.aspx.cs" Inherits="Order" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>填写订单</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="OrderScriptManager" runat="server"><Services><asp:ServiceReference Path="~/WS_Member.asmx" /></Services></asp:ScriptManager>
    <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
        <p><asp:Label ID="PleaseLogin" runat="server" /></p>
        <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="LoginPanel" runat="server">
        <h2>商品清单</h2>
        <asp:GridView ID="GoodsList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="ProductNumber" HeaderText="编号" />
                <asp:TemplateField HeaderText="单价"><ItemTemplate><%# _moneyUnit + Convert.ToSingle(Eval("Price")).ToString("0.00") %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <h2>配送方式</h2>
        <asp:Repeater ID="DeliveryRepeater" runat="server">
            <ItemTemplate>
                <p><input type="radio" name="Delivery" value='<%# Eval("DeliveryId") + "|" + Eval("DeliveryMoney") %>' <%# (Eval("DeliveryId") + "|" + Eval("DeliveryMoney")).Equals(Request.Form["Delivery"]) ? "checked=\"checked\"" : "" %>
                    onclick="window.location='<%= _strCMD %>';" />
                    <%# Eval("DeliveryName") %>（<%# _moneyUnit + Convert.ToSingle(Eval("DeliveryMoney")).ToString("0.00") %>） <%# Eval("DeliveryContent") %></p>
            </ItemTemplate>
        </asp:Repeater>
        <asp:CustomValidator ID="DeliveryRepeaterCustom" runat="server" OnServerValidate="DeliveryRepeaterCustom_ServerValidate" ErrorMessage="请选择配送方式" Display="Dynamic" />
        <asp:Button ID="DeliverySubmitButton" runat="server" CausesValidation="false" OnClick="DeliverySubmitButton_Click" style="display:none" />
        <asp:HiddenField ID="DeliverySubmitHiddenField" runat="server" />
        <asp:HiddenField ID="OldDeliveryMoney" runat="server" Value="0" />
        <h2>支付方式</h2>
        <asp:Repeater ID="PaymentRepeater" runat="server">
            <ItemTemplate>
                <p><input type="radio" name="Payment" value='<%# Eval("PaymentId") %>' <%# Eval("PaymentId").ToString().Equals(Request.Form["Payment"]) ? "checked=\"checked\"" : "" %> />
                    <%# Eval("PaymentName") %> <%# Eval("PaymentContent") %></p>
            </ItemTemplate>
        </asp:Repeater>
        <asp:CustomValidator ID="PaymentRepeaterCustom" runat="server" OnServerValidate="PaymentRepeaterCustom_ServerValidate" ErrorMessage="请选择支付方式" Display="Dynamic" />
        <p>运费：<asp:Label ID="DeliveryMoney" runat="server" /> 合计：<asp:Label ID="Gross" runat="server" /></p>
        <h2>收货人信息</h2>
        <table>
            <tr><td>姓名：</td><td><asp:TextBox ID="ConsigneeName" runat="server" MaxLength="50" />
                <asp:RequiredFieldValidator ID="ConsigneeNameRequired" runat="server" ControlToValidate="ConsigneeName" ErrorMessage="请输入收货人姓名" Display="Dynamic" /></td></tr>
            <tr><td>电子邮件：</td><td><asp:TextBox ID="ConsigneeEmail" runat="server" MaxLength="50" /></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="ConsigneeTel" runat="server" MaxLength="50" />
                <asp:RequiredFieldValidator ID="ConsigneeTelRequired" runat="server" ControlToValidate="ConsigneeTel" ErrorMessage="请输入电话" Display="Dynamic" /></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="ConsigneeAddress" runat="server" MaxLength="50" />
                <asp:RequiredFieldValidator ID="ConsigneeAddressRequired" runat="server" ControlToValidate="ConsigneeAddress" ErrorMessage="请输入地址" Display="Dynamic" /></td></tr>
            <tr><td>邮编：</td><td><asp:TextBox ID="ConsigneePost" runat="server" MaxLength="50" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="ConsigneeRemark" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
        </table>
        <p><asp:Button ID="SubmitButton" runat="server" Text="提交订单" OnClick="SubmitButton_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="OrderSendPanel" runat="server" Visible="false">
        <p>订单已提交，感谢您的订购！</p>
    </asp:Panel>
    </form>
</body>
</html>
