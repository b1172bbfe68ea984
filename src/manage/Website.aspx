<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Website.aspx.cs" Inherits="manage_Website" Title="网站信息" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>网站信息</h2>
    <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
    <table>
        <tr><td>网站名称：</td><td><asp:TextBox ID="WebsiteName" runat="server" Width="400" /></td></tr>
        <tr><td>网站标题：</td><td><asp:TextBox ID="WebsiteTitle" runat="server" Width="400" /></td></tr>
        <tr><td>关键字：</td><td><asp:TextBox ID="KeyWords" runat="server" Width="400" /></td></tr>
        <tr><td>网站描述：</td><td><asp:TextBox ID="Description" runat="server" TextMode="MultiLine" Rows="4" Width="400" /></td></tr>
        <tr><td>版权信息：</td><td><asp:TextBox ID="CopyRight" runat="server" TextMode="MultiLine" Rows="4" Width="400" /></td></tr>
        <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></td></tr>
    </table>
</asp:Content>
