<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Vote.aspx.cs" Inherits="manage_Vote" Title="投票调查" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        // 票数的行数须与选项的行数相同
        function VoteNumValidate(source, args) {
            var lines = function (id) { return document.getElementById(id).value.replace(/^[\r\n]+|[\r\n]+$/g, "").split(/\r?\n/).length; };
            args.IsValid = lines("<%= ValueStr.ClientID %>") >= lines("<%= LabelStr.ClientID %>");
        }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <h2>投票调查</h2>
    <asp:UpdatePanel ID="VoteListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="VoteList" runat="server" AutoGenerateColumns="false" DataKeyNames="VoteId" AllowPaging="true"
                OnPageIndexChanging="VoteList_PageIndexChanging" OnRowCancelingEdit="VoteList_RowCancelingEdit" OnRowDeleting="VoteList_RowDeleting"
                OnRowEditing="VoteList_RowEditing" OnRowUpdating="VoteList_RowUpdating" OnRowDataBound="VoteList_RowDataBound" OnRowCommand="VoteList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="VoteId" HeaderText="编号" />
                    <asp:BoundField DataField="Title" HeaderText="标题" />
                    <asp:TemplateField HeaderText="类型">
                        <ItemTemplate><%# Convert.ToBoolean(Eval("Type")) ? "多选" : "单选" %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:CheckBoxField DataField="Locked" HeaderText="锁定" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="AddBt" runat="server" CommandName="addVote" Text="添加" CausesValidation="false" />
                            <asp:Button ID="EditBt" runat="server" CommandName="editVote" CommandArgument='<%# Eval("VoteId") %>' Text="编辑" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>没有投票。</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="VoteSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Literal ID="SaveType" runat="server" Text="添加" />投票</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <table>
                <tr><td>标题：</td><td><asp:TextBox ID="VoteTitle" runat="server" MaxLength="32" />
                    <asp:RequiredFieldValidator ID="VoteTitleRequired" runat="server" ControlToValidate="VoteTitle" ValidationGroup="VoteSave" ErrorMessage="请填写标题" Display="Dynamic" /></td></tr>
                <tr><td>类型：</td><td><asp:RadioButtonList ID="TypeList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="false">单选</asp:ListItem><asp:ListItem Value="true">多选</asp:ListItem></asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="TypeRequired" runat="server" ControlToValidate="TypeList" ValidationGroup="VoteSave" ErrorMessage="请选择类型" Display="Dynamic" /></td></tr>
                <tr><td>锁定：</td><td><asp:RadioButtonList ID="LockedList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="false">否</asp:ListItem><asp:ListItem Value="true">是</asp:ListItem></asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="LockedRequired" runat="server" ControlToValidate="LockedList" ValidationGroup="VoteSave" ErrorMessage="请选择是否锁定" Display="Dynamic" /></td></tr>
                <tr><td>选项：<br />（每行一项）</td><td><asp:TextBox ID="LabelStr" runat="server" TextMode="MultiLine" Rows="6" Columns="30" />
                    <asp:RequiredFieldValidator ID="LabelStrRequired" runat="server" ControlToValidate="LabelStr" ValidationGroup="VoteSave" ErrorMessage="请填写选项" Display="Dynamic" /></td></tr>
                <tr><td>票数：<br />（每行一项，与选项对应）</td><td><asp:TextBox ID="ValueStr" runat="server" TextMode="MultiLine" Rows="6" Columns="10" />
                    <asp:CustomValidator ID="ValueStrValidator" runat="server" ValidationGroup="VoteSave" ClientValidationFunction="VoteNumValidate" OnServerValidate="ValueStrValidator_ServerValidate" ErrorMessage="票数的行数须与选项相同" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:Button ID="Save" runat="server" Text="添加投票" ValidationGroup="VoteSave" OnClick="Save_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
