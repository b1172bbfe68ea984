<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Job.aspx.cs" Inherits="Job" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><h2><asp:Label ID="SideMenuTitle" runat="server" /></h2></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <h1><%= jobListTitle %></h1>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <asp:Repeater ID="JobList" runat="server">
                <HeaderTemplate><ul class="jobList"></HeaderTemplate>
                <ItemTemplate>
                    <li><a href='JobDetail.aspx?FileName=<%# Eval("FileName") %>&amp;Id=<%# Eval("JobId") %>&amp;Language=<%# PelsaVio.Web.Website.GetLanguage() %>'><%# Eval("Title") %></a>
                        <span class="time"><%# Eval("StartTime", "{0:" + dateTimeFormat + "}") %> 至 <%# Eval("EndTime", "{0:" + dateTimeFormat + "}") %></span></li>
                </ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
            <webdiyer:AspNetPager ID="JobListPager" runat="server" UrlPaging="true" OnPageChanged="JobListPager_PageChanged" OnPageChanging="JobListPager_PageChanging" />
        </asp:Panel>
    </div>
</asp:Content>
