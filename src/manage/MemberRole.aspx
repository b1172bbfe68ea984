<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="MemberRole.aspx.cs" Inherits="manage_MemberRole" Title="会员组" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript" src="RoleTree.js"></script>
    <h2>会员组</h2>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MemberRoleListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="MemberRoleList" runat="server" AutoGenerateColumns="false" DataKeyNames="RoleId" AllowPaging="true"
                OnPageIndexChanging="MemberRoleList_PageIndexChanging" OnRowCancelingEdit="MemberRoleList_RowCancelingEdit"
                OnRowDeleting="MemberRoleList_RowDeleting" OnRowEditing="MemberRoleList_RowEditing"
                OnRowUpdating="MemberRoleList_RowUpdating" OnRowDataBound="MemberRoleList_RowDataBound" OnRowCommand="MemberRoleList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="RoleId" HeaderText="ID" ReadOnly="true" />
                    <asp:BoundField DataField="Title" HeaderText="组名" ReadOnly="true" />
                    <asp:BoundField DataField="AddTime" HeaderText="添加时间" ReadOnly="true" />
                    <asp:BoundField DataField="UpTime" HeaderText="更新时间" ReadOnly="true" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" CommandName="editMemberRole" CommandArgument='<%# Eval("RoleId") %>' Text="修改权限" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除此组吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <p>添加会员组：<asp:TextBox ID="AddRoleTitle" runat="server" MaxLength="32" />
        <asp:RequiredFieldValidator ID="AddRoleTitleRequired" runat="server" ControlToValidate="AddRoleTitle" ErrorMessage="请输入组名" Display="Dynamic" ValidationGroup="AddRole" />
        <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddRoleTitle" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="此组名已存在" Display="Dynamic" ValidationGroup="AddRole" />
        <asp:Button ID="AddRole" runat="server" Text="添加" OnClick="AddRole_Click" ValidationGroup="AddRole" /></p>
    <asp:UpdatePanel ID="MemberRoleEditUpdatePanel" runat="server" UpdateMode="Conditional" OnInit="MemberRoleEditUpdatePanel_Init">
        <ContentTemplate>
            <asp:Panel ID="MemberRoleEditPanel" runat="server" CssClass="hide">
                <asp:HiddenField ID="EditId" runat="server" />
                <table>
                    <tr><td>组ID：</td><td><asp:Label ID="RoleId" runat="server" /></td></tr>
                    <tr><td>组名：</td><td><asp:TextBox ID="RoleTitle" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>添加时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
                    <tr><td valign="top">会员栏目权限：</td><td><asp:TreeView ID="MemberTreeView" runat="server" ShowCheckBoxes="All" /></td></tr>
                    <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存权限" OnClick="Save_Click" /></td></tr>
                </table>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
