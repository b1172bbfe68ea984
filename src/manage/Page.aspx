<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Page.aspx.cs" Inherits="manage_Page" Title="单页内容" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2><asp:Label ID="MenuName" runat="server" /> 单页内容</h2>
    <asp:Label ID="Msg" runat="server" CssClass="msg" />
    <FCKeditorV2:FCKeditor ID="PageContent" runat="server" Width="100%" Height="400" />
    <asp:Button ID="UpDate" runat="server" Text="更新内容" OnClick="UpDate_Click" />
</asp:Content>
