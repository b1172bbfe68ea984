<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="PicClass.aspx.cs" Inherits="manage_PicClass" Title="图片分类" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="PicClassListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="PicClassList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PicClassId"
                OnPageIndexChanging="PicClassList_PageIndexChanging" OnRowCancelingEdit="PicClassList_RowCancelingEdit" OnRowDeleting="PicClassList_RowDeleting"
                OnRowEditing="PicClassList_RowEditing" OnRowUpdating="PicClassList_RowUpdating" OnRowDataBound="PicClassList_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="分类名称">
                        <ItemTemplate><%# Eval("ClassNameText") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:TextBox ID="ClassName" runat="server" Text='<%# Eval("ClassName") %>' />
                            <asp:RequiredFieldValidator ID="ClassNameRequired" runat="server" ControlToValidate="ClassName" ErrorMessage="请填写分类名称" Display="Dynamic" ValidationGroup="Edit" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="OrderId" HeaderText="排序" />
                    <asp:TemplateField HeaderText="文件名">
                        <ItemTemplate><%# Eval("FileName") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:TextBox ID="FileName" runat="server" Text='<%# Eval("FileName") %>' MaxLength="30" />
                            <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ErrorMessage="请填写文件名" Display="Dynamic" ValidationGroup="Edit" />
                            <asp:RegularExpressionValidator ID="FileNameFormat" runat="server" ControlToValidate="FileName" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能由小写字母、数字和下划线组成" Display="Dynamic" ValidationGroup="Edit" />
                            <asp:CustomValidator ID="PicClassListCustomValidator" runat="server" ControlToValidate="FileName" OnServerValidate="PicClassListCustomValidator_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" ValidationGroup="Edit" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:HiddenField ID="ParentIdHiddenField" runat="server" Value='<%# Eval("ParentId") %>' />
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="Edit" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return confirm('删除此分类、其子分类及其中的图片？');" />
                        </ItemTemplate>
                        <EditItemTemplate>
                            <asp:Button ID="UpdateBt" runat="server" Text="更新" CommandName="Update" ValidationGroup="Edit" />
                            <asp:Button ID="CancelBt" runat="server" Text="取消" CommandName="Cancel" CausesValidation="false" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="AddPicClassUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h3>添加分类</h3>
            <p>上级分类：<asp:DropDownList ID="ClassList" runat="server" /></p>
            <p>分类名称：<asp:TextBox ID="ClassName" runat="server" />
                <asp:RequiredFieldValidator ID="ClassNameRequired" runat="server" ControlToValidate="ClassName" ErrorMessage="请填写分类名称" Display="Dynamic" ValidationGroup="Add" /></p>
            <p>文件名：<asp:TextBox ID="FileName" runat="server" MaxLength="30" />
                <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ErrorMessage="请填写文件名" Display="Dynamic" ValidationGroup="Add" />
                <asp:RegularExpressionValidator ID="FileNameFormat" runat="server" ControlToValidate="FileName" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能由小写字母、数字和下划线组成" Display="Dynamic" ValidationGroup="Add" />
                <asp:CustomValidator ID="FileNameCustomValidator" runat="server" ControlToValidate="FileName" OnServerValidate="FileNameCustomValidator_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" ValidationGroup="Add" /></p>
            <p>排序：<asp:TextBox ID="OrderId" runat="server" Text="0" Width="60" />
                <asp:RegularExpressionValidator ID="OrderIdFormat" runat="server" ControlToValidate="OrderId" ValidationExpression="^[0-9]{1,9}$" ErrorMessage="排序须为数字" Display="Dynamic" ValidationGroup="Add" /></p>
            <asp:Button ID="AddClass" runat="server" Text="添加分类" OnClick="AddClass_Click" ValidationGroup="Add" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
