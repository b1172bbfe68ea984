<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="MessageList.aspx.cs" Inherits="manage_MessageList" Title="留言管理" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        function fieldTrLabelShow() {
            var num = parseInt(document.getElementById('<%= FieldNum.ClientID %>').value, 10) || 0;
            for (var i = 0; i < 15; i++) document.getElementById('FieldTr' + i).style.display = i < num ? '' : 'none';
        }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MessageListUpdatePanel" runat="server" UpdateMode="Conditional" OnInit="MessageListUpdatePanel_Init">
        <ContentTemplate>
            <h2><asp:Label ID="MenuName" runat="server" /> 留言列表</h2>
            <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
            <asp:DropDownList ID="IsAnswerList" runat="server">
                <asp:ListItem Value="10">全部</asp:ListItem>
                <asp:ListItem Value="0">未回复</asp:ListItem>
                <asp:ListItem Value="1">已回复</asp:ListItem>
            </asp:DropDownList>
            关键字：<asp:TextBox ID="MessageTitleKey" runat="server" />
            <asp:Button ID="SearchBt" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            <asp:GridView ID="MessageList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="MessageId"
                OnPageIndexChanging="MessageList_PageIndexChanging" OnRowCancelingEdit="MessageList_RowCancelingEdit"
                OnRowDeleting="MessageList_RowDeleting" OnRowEditing="MessageList_RowEditing" OnRowUpdating="MessageList_RowUpdating"
                OnRowDataBound="MessageList_RowDataBound" OnRowCommand="MessageList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="MessageId" HeaderText="编号" />
                    <asp:BoundField DataField="Title" HeaderText="标题" />
                    <asp:BoundField DataField="AddIp" HeaderText="IP" />
                    <asp:BoundField DataField="AddTime" HeaderText="时间" />
                    <asp:TemplateField HeaderText="状态">
                        <ItemTemplate><%# Convert.ToBoolean(Eval("IsAnswer")) ? "已回复" : "未回复" %> <%# Convert.ToBoolean(Eval("IsAuditing")) ? "已审核" : "未审核" %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" Text="查看/回复" CausesValidation="false" CommandName="editMessage" CommandArgument='<%# Eval("MessageId") %>' />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CausesValidation="false" CommandName="Delete" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>暂无留言</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MessageSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:Panel ID="MessageEditPanel" runat="server" CssClass="hide">
            <h2><asp:Label ID="EditMenuName" runat="server" /> 查看留言</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <asp:HiddenField ID="FieldNum" runat="server" Value="0" />
            <table>
            <tr><td>编号：</td><td><asp:Label ID="ShowMessageId" runat="server" /></td></tr>
            <tr><td>状态：</td><td><asp:Label ID="IsAuditingLabel" runat="server" /> <asp:Label ID="IsAnswerLabel" runat="server" />
                <asp:LinkButton ID="AuditingLinkButton" runat="server" CausesValidation="false" OnClick="AuditingLinkButton_Click">审核通过</asp:LinkButton>
                <asp:LinkButton ID="NoAuditingLinkButton" runat="server" CausesValidation="false" OnClick="NoAuditingLinkButton_Click">取消审核</asp:LinkButton></td></tr>
            <tr><td>发信人：</td><td><asp:HyperLink ID="MemberHyperLink" runat="server" /></td></tr>
            <tr><td>标题：</td><td><asp:Label ID="MessageTitle" runat="server" /></td></tr>
            <tr><td>时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
            <tr><td>IP：</td><td><asp:Label ID="AddIp" runat="server" /></td></tr>
            <tr id="FieldTr0"><td><asp:Label ID="FieldName0" runat="server" />：</td><td><asp:Label ID="Field0" runat="server" /></td></tr>
            <tr id="FieldTr1"><td><asp:Label ID="FieldName1" runat="server" />：</td><td><asp:Label ID="Field1" runat="server" /></td></tr>
            <tr id="FieldTr2"><td><asp:Label ID="FieldName2" runat="server" />：</td><td><asp:Label ID="Field2" runat="server" /></td></tr>
            <tr id="FieldTr3"><td><asp:Label ID="FieldName3" runat="server" />：</td><td><asp:Label ID="Field3" runat="server" /></td></tr>
            <tr id="FieldTr4"><td><asp:Label ID="FieldName4" runat="server" />：</td><td><asp:Label ID="Field4" runat="server" /></td></tr>
            <tr id="FieldTr5"><td><asp:Label ID="FieldName5" runat="server" />：</td><td><asp:Label ID="Field5" runat="server" /></td></tr>
            <tr id="FieldTr6"><td><asp:Label ID="FieldName6" runat="server" />：</td><td><asp:Label ID="Field6" runat="server" /></td></tr>
            <tr id="FieldTr7"><td><asp:Label ID="FieldName7" runat="server" />：</td><td><asp:Label ID="Field7" runat="server" /></td></tr>
            <tr id="FieldTr8"><td><asp:Label ID="FieldName8" runat="server" />：</td><td><asp:Label ID="Field8" runat="server" /></td></tr>
            <tr id="FieldTr9"><td><asp:Label ID="FieldName9" runat="server" />：</td><td><asp:Label ID="Field9" runat="server" /></td></tr>
            <tr id="FieldTr10"><td><asp:Label ID="FieldName10" runat="server" />：</td><td><asp:Label ID="Field10" runat="server" /></td></tr>
            <tr id="FieldTr11"><td><asp:Label ID="FieldName11" runat="server" />：</td><td><asp:Label ID="Field11" runat="server" /></td></tr>
            <tr id="FieldTr12"><td><asp:Label ID="FieldName12" runat="server" />：</td><td><asp:Label ID="Field12" runat="server" /></td></tr>
            <tr id="FieldTr13"><td><asp:Label ID="FieldName13" runat="server" />：</td><td><asp:Label ID="Field13" runat="server" /></td></tr>
            <tr id="FieldTr14"><td><asp:Label ID="FieldName14" runat="server" />：</td><td><asp:Label ID="Field14" runat="server" /></td></tr>
            <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="MessageContent" runat="server" /></td></tr>
            <tr><td>回复：</td><td><FCKeditorV2:FCKeditor ID="Answer" runat="server" /></td></tr>
            </table>
            <asp:Button ID="Edit" runat="server" Text="回复" OnClick="Edit_Click" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
