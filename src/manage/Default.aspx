<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="manage_Default" Title="管理首页" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>管理员信息</h2>
    <table>
        <tr><td>管理员：</td><td><asp:Label ID="ManagerName" runat="server" /></td><td>笔名：</td><td><asp:Label ID="PenName" runat="server" /></td></tr>
        <tr><td>登录次数：</td><td><asp:Label ID="LoginCount" runat="server" /></td><td>添加时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
        <tr><td>更新时间：</td><td><asp:Label ID="UpTime" runat="server" /></td><td>上次登录时间：</td><td><asp:Label ID="LastLoginTime" runat="server" /></td></tr>
        <tr><td>本次登录时间：</td><td><asp:Label ID="LoginTime" runat="server" /></td><td>上次登录IP：</td><td><asp:Label ID="LastLoginIP" runat="server" /></td></tr>
        <tr><td>本次登录IP：</td><td><asp:Label ID="LoginIP" runat="server" /></td><td></td><td></td></tr>
    </table>
    <h2>系统信息</h2>
    <p>域名：<asp:Label ID="DomainNameLabel" runat="server" /></p>
    <p>序列号：<asp:TextBox ID="SNBox" runat="server" ReadOnly="true" Width="300" /></p>
    <p>授权状态：<asp:Label ID="IsOkLabel" runat="server" /></p>
</asp:Content>
