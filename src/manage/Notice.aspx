<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Notice.aspx.cs" Inherits="manage_Notice" Title="网站公告" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <h2>公告列表</h2>
    <asp:UpdatePanel ID="NoticeListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="IsSearch" runat="server" />
            标题或内容：<asp:TextBox ID="NoticeTitleKey" runat="server" />
            <asp:Button ID="Search" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            <asp:GridView ID="NoticeList" runat="server" AutoGenerateColumns="false" DataKeyNames="NoticeId" AllowPaging="true"
                OnPageIndexChanging="NoticeList_PageIndexChanging" OnRowCancelingEdit="NoticeList_RowCancelingEdit" OnRowDeleting="NoticeList_RowDeleting"
                OnRowEditing="NoticeList_RowEditing" OnRowUpdating="NoticeList_RowUpdating" OnRowDataBound="NoticeList_RowDataBound" OnRowCommand="NoticeList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="NoticeId" HeaderText="编号" />
                    <asp:BoundField DataField="Title" HeaderText="标题" />
                    <asp:BoundField DataField="AddTime" HeaderText="时间" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="AddBt" runat="server" CommandName="addNotice" Text="添加" CausesValidation="false" />
                            <asp:Button ID="EditBt" runat="server" CommandName="editNotice" CommandArgument='<%# Eval("NoticeId") %>' Text="编辑" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>没有公告。</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="NoticeSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Literal ID="SaveType" runat="server" Text="添加" />公告</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <p>标题：<asp:TextBox ID="NoticeTitle" runat="server" MaxLength="200" Width="400" />
                <asp:RequiredFieldValidator ID="NoticeTitleRequired" runat="server" ControlToValidate="NoticeTitle" ValidationGroup="NoticeSave" ErrorMessage="请填写标题" Display="Dynamic" /></p>
            <p>内容：</p>
            <FCKeditorV2:FCKeditor ID="NoticeContent" runat="server" Width="100%" Height="300" />
            <p>时间：<asp:TextBox ID="AddTime" runat="server" />
                <asp:CustomValidator ID="AddTimeCustomValidator" runat="server" ControlToValidate="AddTime" ValidateEmptyText="true" ValidationGroup="NoticeSave" OnServerValidate="AddTimeCustomValidator_ServerValidate" ErrorMessage="时间格式错误" Display="Dynamic" /></p>
            <p><asp:Button ID="Save" runat="server" Text="添加公告" ValidationGroup="NoticeSave" OnClick="Save_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
