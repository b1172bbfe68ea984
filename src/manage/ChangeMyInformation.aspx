<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="ChangeMyInformation.aspx.cs" Inherits="manage_ChangeMyInformation" Title="修改我的资料" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>修改我的资料</h2>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p></ContentTemplate>
    </asp:UpdatePanel>
    <table>
        <tr><td>管理员：</td><td><asp:Label ID="ManagerName" runat="server" /></td></tr>
        <tr><td>笔名：</td><td><asp:TextBox ID="PenName" runat="server" MaxLength="32" />
            <asp:RequiredFieldValidator ID="PenNameRequired" runat="server" ControlToValidate="PenName" ErrorMessage="请输入笔名" Display="Dynamic" /></td></tr>
        <tr><td colspan="2">不修改密码请将以下三项留空。</td></tr>
        <tr><td>原密码：</td><td><asp:TextBox ID="OldPassword" runat="server" TextMode="Password" />
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="OldPassword" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="原密码错误" Display="Dynamic" /></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" /></td></tr>
        <tr><td>确认新密码：</td><td><asp:TextBox ID="AffirmPassword" runat="server" TextMode="Password" />
            <asp:CompareValidator ID="AffirmPasswordCompare" runat="server" ControlToValidate="AffirmPassword" ControlToCompare="Password" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></td></tr>
        <tr><td></td><td><asp:Button ID="Change" runat="server" Text="修改" OnClick="Change_Click" /></td></tr>
    </table>
</asp:Content>
