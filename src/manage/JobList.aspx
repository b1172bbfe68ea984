<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="JobList.aspx.cs" Inherits="manage_JobList" Title="招聘职位" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="JobListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Label ID="SearchMenuName" runat="server" /> 职位列表</h2>
            <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
            关键字：<asp:TextBox ID="SearchKey" runat="server" />
            <asp:Button ID="SearchBt" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            <asp:GridView ID="JobList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="JobId"
                OnPageIndexChanging="JobList_PageIndexChanging" OnRowCancelingEdit="JobList_RowCancelingEdit"
                OnRowDeleting="JobList_RowDeleting" OnRowEditing="JobList_RowEditing" OnRowUpdating="JobList_RowUpdating"
                OnRowDataBound="JobList_RowDataBound" OnRowCommand="JobList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="JobId" HeaderText="编号" />
                    <asp:BoundField DataField="Title" HeaderText="职位" />
                    <asp:BoundField DataField="StartTime" HeaderText="开始时间" />
                    <asp:BoundField DataField="EndTime" HeaderText="结束时间" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="AddBt" runat="server" Text="添加" CausesValidation="false" CommandName="addJob" />
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CausesValidation="false" CommandName="editJob" CommandArgument='<%# Eval("JobId") %>' />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CausesValidation="false" CommandName="Delete" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>暂无职位</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="JobSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Label ID="MenuName" runat="server" /> <asp:Literal ID="SaveType" runat="server" Text="添加" />职位</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <table>
            <tr><td>职位名称：</td><td><asp:TextBox ID="JobTitle" runat="server" Width="300" />
                <asp:RequiredFieldValidator ID="JobTitleRequired" runat="server" ControlToValidate="JobTitle" ValidationGroup="JobSave" ErrorMessage="请填写职位名称" /></td></tr>
            <tr><td>开始时间：</td><td><asp:TextBox ID="StartTime" runat="server" />
                <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="StartTime" ValidateEmptyText="true" ValidationGroup="JobSave" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="日期格式不正确" /></td></tr>
            <tr><td>结束时间：</td><td><asp:TextBox ID="EndTime" runat="server" />
                <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="EndTime" ValidateEmptyText="true" ValidationGroup="JobSave" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="日期格式不正确" /></td></tr>
            <tr><td>职位内容：</td><td><FCKeditorV2:FCKeditor ID="JobContent" runat="server" /></td></tr>
            </table>
            <asp:Button ID="Save" runat="server" Text="添加职位" ValidationGroup="JobSave" OnClick="Save_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
