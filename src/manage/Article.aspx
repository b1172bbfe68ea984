<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Article.aspx.cs" Inherits="manage_Article" Title="文章管理" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ArticleListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <p>搜索 <asp:Label ID="SearchMenuName" runat="server" />：<asp:DropDownList ID="SearchClassList" runat="server" />
                <asp:TextBox ID="SearchKey" runat="server" />
                <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
                <asp:Button ID="SearchBt" runat="server" Text="搜索" OnClick="Search_Click" CausesValidation="false" /></p>
            <asp:GridView ID="ArticleList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="ArticleId,ArticleClassId"
                OnPageIndexChanging="ArticleList_PageIndexChanging" OnRowCancelingEdit="ArticleList_RowCancelingEdit" OnRowDeleting="ArticleList_RowDeleting"
                OnRowEditing="ArticleList_RowEditing" OnRowUpdating="ArticleList_RowUpdating" OnRowDataBound="ArticleList_RowDataBound" OnRowCommand="ArticleList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="ClassName" HeaderText="分类" />
                    <asp:BoundField DataField="Title" HeaderText="标题" />
                    <asp:BoundField DataField="Author" HeaderText="作者" />
                    <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
                    <asp:TemplateField>
                        <HeaderTemplate>
                            <asp:Button ID="AddBt" runat="server" Text="添加文章" CommandName="addArticle" CausesValidation="false" />
                        </HeaderTemplate>
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="editArticle" CommandArgument='<%# Eval("ArticleId") %>' CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return confirm('删除此文章？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ArticleSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h3><asp:Label ID="MenuName" runat="server" />：<asp:Literal ID="SaveType" runat="server" Text="添加" />文章</h3>
            <asp:HiddenField ID="EditId" runat="server" />
            <p>分类：<asp:DropDownList ID="ArticleClassList" runat="server" /></p>
            <p>标题：<asp:TextBox ID="ArticleTitle" runat="server" Width="400" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ArticleTitle" ErrorMessage="请填写标题" Display="Dynamic" /></p>
            <p>作者：<asp:TextBox ID="Author" runat="server" MaxLength="32" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Author" ErrorMessage="请填写作者" Display="Dynamic" /></p>
            <p>添加时间：<asp:TextBox ID="AddTime" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="AddTime" ErrorMessage="请填写添加时间" Display="Dynamic" />
                <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="AddTime" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="时间格式不正确" Display="Dynamic" /></p>
            <FCKeditorV2:FCKeditor ID="ArticleContent" runat="server" Width="100%" Height="400" />
            <asp:Button ID="Save" runat="server" Text="添加文章" OnClick="Save_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
