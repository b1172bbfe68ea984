<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="MemberAgreement.aspx.cs" Inherits="manage_MemberAgreement" Title="会员注册协议" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>会员注册协议</h2>
    <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
    <table>
        <tr><td>游客所属会员组：</td><td><asp:DropDownList ID="GuestRoleIdList" runat="server" /></td></tr>
        <tr><td>新注册会员所属组：</td><td><asp:DropDownList ID="RegMemberRoleIdList" runat="server" /></td></tr>
        <tr><td>注册协议：</td><td><FCKeditorV2:FCKeditor ID="AgreementContent" runat="server" Width="600" Height="300" /></td></tr>
        <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></td></tr>
    </table>
</asp:Content>
