<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MessageList.aspx.cs" Inherits="MessageList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="side"><h2><asp:Label ID="SideMenuTitle" runat="server" /></h2>
        <ul><li><asp:HyperLink ID="AddMessageLink" runat="server" Text="发表留言" /></li>
            <li id="MessageListLi" runat="server"><asp:HyperLink ID="MessageListLink" runat="server" Text="留言列表" /></li></ul></div>
    <div class="content">
        <div class="siteMapPath"><asp:Literal ID="SiteMapPath" runat="server" /></div>
        <asp:Panel ID="NoLoginPanel" runat="server" Visible="false">
            <p><asp:Label ID="PleaseLogin" runat="server" /></p>
            <pelsaVio:MemberLogin ID="MemberLogin1" runat="server" />
        </asp:Panel>
        <asp:Panel ID="LoginPanel" runat="server">
            <h1><asp:Literal ID="PageMainContentTitle" runat="server" /></h1>
            <asp:Repeater ID="MessageListRepeater" runat="server" EnableViewState="false" OnItemCreated="MessageListRepeater_ItemCreated" OnItemDataBound="MessageListRepeater_ItemDataBound">
                <ItemTemplate>
                    <asp:Table ID="MessageTable" runat="server" CssClass="message">
                        <asp:TableRow><asp:TableCell CssClass="messageTitle"><%# Eval("Title") %></asp:TableCell><asp:TableCell CssClass="time"><%# Eval("AddTime") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field0"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field0") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field1"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field1") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field2"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field2") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field3"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field3") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field4"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field4") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field5"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field5") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field6"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field6") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field7"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field7") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field8"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field8") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field9"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field9") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field10"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field10") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field11"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field11") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field12"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field12") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field13"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field13") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell><%# myConfigDataRow["Field14"] %>：</asp:TableCell><asp:TableCell><%# Eval("Field14") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell>内容：</asp:TableCell><asp:TableCell><%# Eval("MessageContent") %></asp:TableCell></asp:TableRow>
                        <asp:TableRow><asp:TableCell>回复：</asp:TableCell><asp:TableCell CssClass="answer"><asp:Literal ID="Answer" runat="server" Text='<%# Eval("Answer") %>' /></asp:TableCell></asp:TableRow>
                    </asp:Table>
                </ItemTemplate>
            </asp:Repeater>
            <webdiyer:AspNetPager ID="MessageListPager" runat="server" UrlPaging="true" OnPageChanged="MessageListPager_PageChanged" OnPageChanging="MessageListPager_PageChanging" />
        </asp:Panel>
    </div>
</asp:Content>
