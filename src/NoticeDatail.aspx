<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeDatail.aspx.cs" Inherits="NoticeDatail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><h2><asp:Label ID="SideMenuTitle" runat="server" /></h2></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <h1><asp:Label ID="NoticeTitle" runat="server" /></h1>
        <div class="noticeContent"><asp:Label ID="NoticeContent" runat="server" /></div>
    </div>
</asp:Content>
