<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="LogList.aspx.cs" Inherits="manage_LogList" Title="系统日志" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>系统日志</h2>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><p><asp:Label ID="Msg" runat="server" /></p></ContentTemplate>
    </asp:UpdatePanel>
    <asp:GridView ID="LogList" runat="server" AutoGenerateColumns="false" DataKeyNames="LogId" AllowPaging="true"
        OnPageIndexChanging="LogList_PageIndexChanging" OnRowDeleting="LogList_RowDeleting" OnRowDataBound="LogList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="LogId" HeaderText="编号" />
            <asp:BoundField DataField="ManagerName" HeaderText="管理员" />
            <asp:BoundField DataField="Url" HeaderText="地址" />
            <asp:BoundField DataField="Info" HeaderText="操作" />
            <asp:BoundField DataField="AddTime" HeaderText="时间" />
            <asp:BoundField DataField="AddIp" HeaderText="IP" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return confirm('确定删除这条日志吗？');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>暂无日志</EmptyDataTemplate>
    </asp:GridView>
</asp:Content>
