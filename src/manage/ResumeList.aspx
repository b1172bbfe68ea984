<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="ResumeList.aspx.cs" Inherits="manage_ResumeList" Title="简历管理" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ResumeListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Label ID="MenuName" runat="server" /> 简历列表</h2>
            <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
            关键字：<asp:TextBox ID="ResumeTitleKey" runat="server" />
            <asp:Button ID="SearchBt" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            <asp:GridView ID="ResumeList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="ResumeID"
                OnPageIndexChanging="ResumeList_PageIndexChanging" OnRowCancelingEdit="ResumeList_RowCancelingEdit"
                OnRowDeleting="ResumeList_RowDeleting" OnRowEditing="ResumeList_RowEditing" OnRowUpdating="ResumeList_RowUpdating"
                OnRowDataBound="ResumeList_RowDataBound" OnRowCommand="ResumeList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="ResumeID" HeaderText="编号" />
                    <asp:BoundField DataField="JobTitle" HeaderText="应聘职位" />
                    <asp:BoundField DataField="FullName" HeaderText="姓名" />
                    <asp:BoundField DataField="AddTime" HeaderText="时间" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" Text="查看/备注" CausesValidation="false" CommandName="editResume" CommandArgument='<%# Eval("ResumeID") %>' />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CausesValidation="false" CommandName="Delete" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>暂无简历</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ResumeSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:Panel ID="ResumeEditPanel" runat="server" CssClass="hide">
            <h2><asp:Label ID="EditMenuName" runat="server" /> 查看简历</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <table>
            <tr><td>编号：</td><td><asp:Label ID="ShowResumeId" runat="server" /></td></tr>
            <tr><td>应聘职位：</td><td><asp:Label ID="JobTitle" runat="server" /></td></tr>
            <tr><td>姓名：</td><td><asp:Label ID="FullName" runat="server" /></td></tr>
            <tr><td>时间：</td><td><asp:Label ID="AddTime" runat="server" /></td></tr>
            <tr><td>简历：</td><td><FCKeditorV2:FCKeditor ID="ResumeContent" runat="server" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="Remark" runat="server" Width="300" /></td></tr>
            </table>
            <asp:Button ID="Edit" runat="server" Text="保存备注" OnClick="Edit_Click" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
