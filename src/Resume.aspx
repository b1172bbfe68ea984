<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Resume.aspx.cs" Inherits="Resume" ValidateRequest="false" %>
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
            <p><asp:Label ID="ResumeClew" runat="server" /></p>
            <p>姓名：<asp:TextBox ID="FullName" runat="server" MaxLength="32" />
                <asp:RequiredFieldValidator ID="FullNameRequired" runat="server" ControlToValidate="FullName" ErrorMessage="请输入姓名" Display="Dynamic" /></p>
            <FCKeditorV2:FCKeditor ID="ResumeContent" runat="server" Height="400" />
            <p><asp:Button ID="ResumeSave" runat="server" Text="提交简历" OnClick="ResumeSave_Click" /></p>
        </asp:Panel>
        <asp:Panel ID="ResumeSendPanel" runat="server" Visible="false">
            <p>简历已提交，谢谢！</p>
        </asp:Panel>
    </div>
</asp:Content>
