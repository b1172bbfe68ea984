<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="CustomTag.aspx.cs" Inherits="manage_CustomTag" Title="自定义标签" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <h2>自定义标签</h2>
    <asp:UpdatePanel ID="CustomTagListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="IsSearch" runat="server" />
            标签名或内容：<asp:TextBox ID="CustomTagNameKey" runat="server" />
            <asp:Button ID="Search" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            <asp:GridView ID="CustomTagList" runat="server" AutoGenerateColumns="false" DataKeyNames="CustomTagId" AllowPaging="true"
                OnPageIndexChanging="CustomTagList_PageIndexChanging" OnRowCancelingEdit="CustomTagList_RowCancelingEdit" OnRowDeleting="CustomTagList_RowDeleting"
                OnRowEditing="CustomTagList_RowEditing" OnRowUpdating="CustomTagList_RowUpdating" OnRowDataBound="CustomTagList_RowDataBound" OnRowCommand="CustomTagList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="CustomTagId" HeaderText="编号" />
                    <asp:BoundField DataField="CustomTagName" HeaderText="标签名" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="AddBt" runat="server" CommandName="addCustomTag" Text="添加" CausesValidation="false" />
                            <asp:Button ID="EditBt" runat="server" CommandName="editCustomTag" CommandArgument='<%# Eval("CustomTagId") %>' Text="编辑" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>没有自定义标签。</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="CustomTagSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Literal ID="SaveType" runat="server" Text="添加" />标签</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <p>标签名：<asp:TextBox ID="CustomTagName" runat="server" MaxLength="50" />
                <asp:RequiredFieldValidator ID="CustomTagNameRequired" runat="server" ControlToValidate="CustomTagName" ValidationGroup="CustomTagSave" ErrorMessage="请填写标签名" Display="Dynamic" /></p>
            <p>内容：</p>
            <FCKeditorV2:FCKeditor ID="CustomTagContent" runat="server" Width="100%" Height="300" />
            <p>备注：<asp:TextBox ID="CustomTagRemark" runat="server" MaxLength="255" Width="400" /></p>
            <p><asp:Button ID="Save" runat="server" Text="添加标签" ValidationGroup="CustomTagSave" OnClick="Save_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
