<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Message.aspx.cs" Inherits="Message" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><h2><asp:Label ID="SideMenuTitle" runat="server" /></h2>
        <ul><li><asp:HyperLink ID="AddMessage" runat="server" Text="发表留言" /></li>
            <li id="MessageListLi" runat="server"><asp:HyperLink ID="MessageList" runat="server" Text="留言列表" /></li></ul></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <h1><asp:Literal ID="PageMainContentTitle" runat="server" /></h1>
            <asp:Table ID="MessageTable" runat="server" EnableViewState="false">
                <asp:TableRow><asp:TableCell ColumnSpan="2">带 <span class="requiredLabel">*</span> 的为必填项</asp:TableCell></asp:TableRow>
                <asp:TableRow>
                    <asp:TableCell><asp:Label ID="RequiredLabel1" runat="server" CssClass="requiredLabel" Text="*" /><asp:Literal ID="MessageTitleLiteral" runat="server" Text="标题：" /></asp:TableCell>
                    <asp:TableCell><asp:TextBox ID="MessageTitle" runat="server" MaxLength="100" />
                        <asp:RequiredFieldValidator ID="MessageTitleRequired" runat="server" ControlToValidate="MessageTitle" ErrorMessage="请输入标题" Display="Dynamic" /></asp:TableCell>
                </asp:TableRow>
                <asp:TableRow>
                    <asp:TableCell><asp:Label ID="RequiredLabel2" runat="server" CssClass="requiredLabel" Text="*" /><asp:Literal ID="MessageContentLiteral" runat="server" Text="内容：" /></asp:TableCell>
                    <asp:TableCell><asp:TextBox ID="MessageContent" runat="server" TextMode="MultiLine" Rows="8" Columns="50" />
                        <asp:RequiredFieldValidator ID="MessageContentRequired" runat="server" ControlToValidate="MessageContent" ErrorMessage="请输入内容" Display="Dynamic" /></asp:TableCell>
                </asp:TableRow>
                <asp:TableRow>
                    <asp:TableCell />
                    <asp:TableCell><asp:HiddenField ID="FieldNum" runat="server" /><asp:HiddenField ID="MenuId" runat="server" /><asp:HiddenField ID="IsMessageSubmit" runat="server" />
                        <asp:Button ID="SubmitButton" runat="server" Text="提交留言" OnClick="SubmitButton_Click" /></asp:TableCell>
                </asp:TableRow>
            </asp:Table>
        </asp:Panel>
        <asp:Panel ID="MessageSendPanel" runat="server" Visible="false">
            <p><asp:Literal ID="SendMsgLiteral" runat="server" Text="留言已提交，谢谢！" /></p>
        </asp:Panel>
    </div>
</asp:Content>
