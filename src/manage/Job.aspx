<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Job.aspx.cs" Inherits="manage_Job" Title="招聘设置" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <h2><asp:Label ID="MenuName" runat="server" /> 招聘设置</h2>
    <table>
    <tr><td>职位内容模板：</td><td><FCKeditorV2:FCKeditor ID="JobContentTemplate" runat="server" /></td></tr>
    <tr><td>简历模板：</td><td><FCKeditorV2:FCKeditor ID="ResumeContentTemplate" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Save" runat="server" Text="保存设置" OnClick="Save_Click" />
</asp:Content>
