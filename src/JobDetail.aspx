<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JobDetail.aspx.cs" Inherits="JobDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><h2><asp:Label ID="SideMenuTitle" runat="server" /></h2></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <h1><asp:Literal ID="JobTitle" runat="server" /></h1>
            <div class="jobContent"><asp:Literal ID="JobContent" runat="server" /></div>
            <p><asp:Button ID="ResumeBt" runat="server" Text="应聘此职位" /></p>
        </asp:Panel>
    </div>
</asp:Content>
