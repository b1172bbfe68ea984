<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="manage_Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>后台管理登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <div class="login">
        <h1>后台管理登录</h1>
        <p><asp:Label ID="ShowErr" runat="server" ForeColor="Red" /></p>
        <p>用户名：<asp:TextBox ID="UserName" runat="server" MaxLength="50" />
            <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="UserName" ErrorMessage="请输入用户名" Display="Dynamic" /></p>
        <p>密　码：<asp:TextBox ID="Password" runat="server" TextMode="Password" MaxLength="50" />
            <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码" Display="Dynamic" /></p>
        <p>验证码：<asp:TextBox ID="Code" runat="server" MaxLength="4" Width="50" />
            <img src="Code.aspx" alt="验证码" onclick="this.src='Code.aspx?'+Math.random()" />
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="Code" ValidateEmptyText="true" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="验证码错误" Display="Dynamic" /></p>
        <p><asp:Button ID="LoginBt" runat="server" Text="登录" OnClick="LoginBt_Click" /></p>
        <asp:Literal ID="Aeseeecch" runat="server" />
    </div>
    </form>
</body>
</html>
