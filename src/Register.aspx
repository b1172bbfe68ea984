<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="Register" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <h2><asp:Label ID="SideRegTitle" runat="server" Text="会员注册" /></h2>
    <p><asp:Label ID="Step1" runat="server" Text="1.填写注册信息" /> <asp:Label ID="Step2" runat="server" Text="2.注册成功" /></p>
    <p><asp:Literal ID="SiteMapPath" runat="server" /></p>
    <asp:Panel ID="StepPanel1" runat="server">
        <p><asp:Label ID="RequiredLabel" runat="server" Text="带 * 的为必填项" /></p>
        <table>
            <tr><td><asp:Literal ID="MemberNameLiteral" runat="server" Text="用户名：" /></td><td><asp:TextBox ID="MemberName" runat="server" MaxLength="30" />
                <asp:Label ID="Label1" runat="server" Text="*" />
                <asp:RequiredFieldValidator ID="MemberNameRequired" runat="server" ControlToValidate="MemberName" ErrorMessage="请输入用户名" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="MemberNameRegularExpression" runat="server" ControlToValidate="MemberName" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="用户名只能由小写字母、数字和下划线组成" Display="Dynamic" />
                <asp:CustomValidator ID="MemberNameCustom" runat="server" ControlToValidate="MemberName" OnServerValidate="MemberNameCustom_ServerValidate" ErrorMessage="该用户名已被注册" Display="Dynamic" /></td></tr>
            <tr><td><asp:Literal ID="PasswordLiteral" runat="server" Text="密码：" /></td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="20" />
                <asp:Label ID="Label2" runat="server" Text="*" />
                <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="PasswordRegularExpression" runat="server" ControlToValidate="Password" ValidationExpression="^.{6,20}$" ErrorMessage="密码为6-20位" Display="Dynamic" /></td></tr>
            <tr><td><asp:Literal ID="RepeatPasswordLiteral" runat="server" Text="确认密码：" /></td><td><asp:TextBox ID="RepeatPassword" runat="server" TextMode="Password" MaxLength="20" />
                <asp:Label ID="Label3" runat="server" Text="*" />
                <asp:CompareValidator ID="PasswordCompare" runat="server" ControlToValidate="RepeatPassword" ControlToCompare="Password" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></td></tr>
            <tr><td><asp:Literal ID="FullNameLiteral" runat="server" Text="姓名：" /></td><td><asp:TextBox ID="FullName" runat="server" MaxLength="32" />
                <asp:Label ID="Label4" runat="server" Text="*" />
                <asp:RequiredFieldValidator ID="FullNameRequired" runat="server" ControlToValidate="FullName" ErrorMessage="请输入姓名" Display="Dynamic" /></td></tr>
            <tr><td><asp:Literal ID="SexLiteral" runat="server" Text="性别：" /></td><td><asp:RadioButtonList ID="SexList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></td></tr>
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
            <tr><td><asp:Literal ID="CodeLiteral" runat="server" Text="验证码：" /></td><td><asp:TextBox ID="Code" runat="server" MaxLength="4" Width="50" />
                <asp:Image ID="CodeImg" runat="server" ImageUrl="~/web/Code.aspx" AlternateText="验证码" />
                <asp:Label ID="Label7" runat="server" Text="*" />
                <asp:CustomValidator ID="CodeCustom" runat="server" ControlToValidate="Code" ValidateEmptyText="true" OnServerValidate="CodeCustom_ServerValidate" ErrorMessage="验证码错误" Display="Dynamic" /></td></tr>
        </table>
        <p><asp:Literal ID="AgreementLiteral" runat="server" Text="注册协议：" /></p>
        <div class="agreement"><asp:Label ID="Agreement" runat="server" /></div>
        <p><asp:Button ID="RegButton" runat="server" Text="同意协议并注册" OnClick="RegButton_Click" />
            <asp:Button ID="ExitButton" runat="server" Text="不同意" CausesValidation="false" OnClick="ExitButton_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="StepPanel2" runat="server">
        <asp:Label ID="Message" runat="server" Text="注册成功，您已登录。" />
    </asp:Panel>
</asp:Content>
