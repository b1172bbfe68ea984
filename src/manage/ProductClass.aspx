<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="ProductClass.aspx.cs" Inherits="manage_ProductClass" Title="产品分类" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        // 删除前的确认框 MpePanel：先记下按钮，确定后再提交
        var mpeButton = null;
        function mpePanel() { return document.querySelector('[id$="MpePanel"]'); }
        function mpeShow(bt) { if (mpeButton == bt) { mpeButton = null; return true; } mpeButton = bt; mpePanel().className = ''; return false; }
        function mpeOk() { mpePanel().className = 'hide'; mpeButton.click(); return false; }
        function mpeCancel() { mpePanel().className = 'hide'; mpeButton = null; return false; }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ProductClassListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2>产品分类</h2>
            <asp:Panel ID="MpePanel" runat="server" CssClass="hide">
                <asp:Panel ID="TitlePanel" runat="server"><b>提示</b></asp:Panel>
                删除分类将同时删除其子分类及其中的产品，确定删除吗？
                <asp:Button ID="OkBt" runat="server" Text="确定" CausesValidation="false" OnClientClick="return mpeOk();" />
                <asp:Button ID="CancelBt" runat="server" Text="取消" CausesValidation="false" OnClientClick="return mpeCancel();" />
            </asp:Panel>
            <asp:GridView ID="ProductClassList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
                DataKeyNames="ProductClassId" OnPageIndexChanging="ProductClassList_PageIndexChanging"
                OnRowCancelingEdit="ProductClassList_RowCancelingEdit" OnRowDeleting="ProductClassList_RowDeleting"
                OnRowEditing="ProductClassList_RowEditing" OnRowUpdating="ProductClassList_RowUpdating" OnRowDataBound="ProductClassList_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="分类名称">
                        <ItemTemplate><%# Eval("ClassNameText") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:TextBox ID="ClassName" runat="server" Text='<%# Eval("ClassName") %>' />
                            <asp:RequiredFieldValidator ID="ClassNameRequired" runat="server" ControlToValidate="ClassName" ErrorMessage="请填写分类名称" ValidationGroup="Edit" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="OrderId" HeaderText="排序" />
                    <asp:TemplateField HeaderText="文件名">
                        <ItemTemplate><%# Eval("FileName") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:TextBox ID="FileName" runat="server" Text='<%# Eval("FileName") %>' />
                            <asp:RegularExpressionValidator ID="FileNameRegular" runat="server" ControlToValidate="FileName" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能是小写字母、数字或下划线" ValidationGroup="Edit" />
                            <asp:CustomValidator ID="ProductClassListCustomValidator" runat="server" ControlToValidate="FileName" OnServerValidate="ProductClassListCustomValidator_ServerValidate" ErrorMessage="文件名已存在" ValidationGroup="Edit" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:HiddenField ID="ParentIdHiddenField" runat="server" Value='<%# Eval("ParentId") %>' />
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="Edit" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return mpeShow(this);" />
                        </ItemTemplate>
                        <EditItemTemplate>
                            <asp:Button ID="UpdateBt" runat="server" Text="保存" CommandName="Update" ValidationGroup="Edit" />
                            <asp:Button ID="CancelEditBt" runat="server" Text="取消" CommandName="Cancel" CausesValidation="false" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="AddProductClassUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2>添加分类</h2>
            <table>
                <tr><td>上级分类：</td><td><asp:DropDownList ID="ClassList" runat="server" /></td></tr>
                <tr><td>排序：</td><td><asp:TextBox ID="OrderId" runat="server" Text="0" />
                    <asp:RequiredFieldValidator ID="OrderIdRequired" runat="server" ControlToValidate="OrderId" ErrorMessage="请填写排序" ValidationGroup="Add" />
                    <asp:RegularExpressionValidator ID="OrderIdFormat" runat="server" ControlToValidate="OrderId" ValidationExpression="^[0-9]{1,9}$" ErrorMessage="排序须为数字" ValidationGroup="Add" /></td></tr>
                <tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" />
                    <asp:RequiredFieldValidator ID="ClassNameRequired" runat="server" ControlToValidate="ClassName" ErrorMessage="请填写分类名称" ValidationGroup="Add" /></td></tr>
                <tr><td>文件名：</td><td><asp:TextBox ID="FileName" runat="server" MaxLength="30" />
                    <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ErrorMessage="请填写文件名" ValidationGroup="Add" />
                    <asp:RegularExpressionValidator ID="FileNameFormat" runat="server" ControlToValidate="FileName" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能是小写字母、数字或下划线" ValidationGroup="Add" />
                    <asp:CustomValidator ID="FileNameCustomValidator" runat="server" ControlToValidate="FileName" OnServerValidate="FileNameCustomValidator_ServerValidate" ErrorMessage="文件名已存在" ValidationGroup="Add" /></td></tr>
                <tr><td></td><td><asp:Button ID="AddClass" runat="server" Text="添加分类" ValidationGroup="Add" OnClick="AddClass_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
