<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MemberEdit.aspx.cs" Inherits="MemberEdit" %>
<%@ Register Src="~/Controls/MemberControlMenu.ascx" TagName="MemberControlMenu" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <uc1:MemberControlMenu ID="MemberControlMenu1" runat="server" />
    <p><asp:Literal ID="SiteMapPath" runat="server" /></p>
    <p><asp:Label ID="Message" runat="server" Text="资料已保存。" CssClass="msg" /></p>
    <p><asp:Label ID="RequiredLabel" runat="server" Text="带 * 的为必填项" /></p>
    <table>
        <tr><td><asp:Literal ID="MemberNameLiteral" runat="server" Text="用户名：" /></td><td><asp:Literal ID="MemberName" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="PasswordLiteral" runat="server" Text="新密码：" /></td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="20" />
            <asp:Label ID="Label1" runat="server" Text="" />
            <asp:RegularExpressionValidator ID="PasswordRegularExpression" runat="server" ControlToValidate="Password" ValidationExpression="^.{6,20}$" ErrorMessage="密码为6-20位" Display="Dynamic" />
            <asp:Label ID="PasswordExplainLabel" runat="server" Text="不修改请留空" />
            <asp:HiddenField ID="TempPassword" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="FullNameLiteral" runat="server" Text="姓名：" /></td><td><asp:TextBox ID="FullName" runat="server" MaxLength="32" />
            <asp:Label ID="Label3" runat="server" Text="*" />
            <asp:RequiredFieldValidator ID="FullNameRequired" runat="server" ControlToValidate="FullName" ErrorMessage="请输入姓名" Display="Dynamic" /></td></tr>
        <tr><td><asp:Literal ID="SexLiteral" runat="server" Text="性别：" /></td><td><asp:RadioButtonList ID="SexList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
            <asp:Label ID="Label4" runat="server" Text="" /></td></tr>
        <tr><td><asp:Literal ID="EmailLiteral" runat="server" Text="电子邮件：" /></td><td><asp:TextBox ID="Email" runat="server" MaxLength="50" />
            <asp:Label ID="Label5" runat="server" Text="*" />
            <asp:RequiredFieldValidator ID="EmailRequired" runat="server" ControlToValidate="Email" ErrorMessage="请输入电子邮件" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="EmailRegularExpression" runat="server" ControlToValidate="Email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" Display="Dynamic" /></td></tr>
        <tr><td><asp:Literal ID="TelLiteral" runat="server" Text="电话：" /></td><td><asp:TextBox ID="Tel" runat="server" MaxLength="32" />
            <asp:Label ID="Label6" runat="server" Text="*" />
            <asp:RequiredFieldValidator ID="TelRequired" runat="server" ControlToValidate="Tel" ErrorMessage="请输入电话" Display="Dynamic" /></td></tr>
        <tr><td><asp:Literal ID="FaxLiteral" runat="server" Text="传真：" /></td><td><asp:TextBox ID="Fax" runat="server" MaxLength="32" /></td></tr>
        <tr><td><asp:Literal ID="AddressLiteral" runat="server" Text="地址：" /></td><td><asp:TextBox ID="Address" runat="server" MaxLength="100" />
            <asp:Label ID="Label8" runat="server" Text="*" />
            <asp:RequiredFieldValidator ID="AddressRequired" runat="server" ControlToValidate="Address" ErrorMessage="请输入地址" Display="Dynamic" /></td></tr>
        <tr><td><asp:Literal ID="QQLiteral" runat="server" Text="QQ：" /></td><td><asp:TextBox ID="QQ" runat="server" MaxLength="15" /></td></tr>
        <tr><td><asp:Literal ID="MsnLiteral" runat="server" Text="MSN：" /></td><td><asp:TextBox ID="Msn" runat="server" MaxLength="50" /></td></tr>
    </table>
    <p><asp:Button ID="SaveButton" runat="server" Text="保存" OnClick="SaveButton_Click" />
        <asp:Button ID="ExitButton" runat="server" Text="返回首页" CausesValidation="false" OnClick="ExitButton_Click" /></p>
</asp:Content>
