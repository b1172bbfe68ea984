<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MemberControlMenu.ascx.cs" Inherits="Controls_MemberControlMenu" %>
<div class="memberControlMenu">
    <asp:HyperLink ID="EditLink" runat="server">修改资料</asp:HyperLink>
    <asp:HyperLink ID="OrderLink" runat="server">我的订单</asp:HyperLink>
    <asp:HyperLink ID="MessageLink" runat="server">我的留言</asp:HyperLink>
    <asp:LinkButton ID="OutLinkButton" runat="server" CausesValidation="false" OnClick="OutLinkButton_Click">退出登录</asp:LinkButton>
</div>
