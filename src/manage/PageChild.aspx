<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="PageChild.aspx.cs" Inherits="manage_PageChild" Title="子页面" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="PageListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="PageList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="SinglePageId"
                OnPageIndexChanging="PageList_PageIndexChanging" OnRowCommand="PageList_RowCommand" OnRowDataBound="PageList_RowDataBound" OnRowDeleting="PageList_RowDeleting">
                <Columns>
                    <asp:BoundField DataField="TitleText" HeaderText="标题" />
                    <asp:BoundField DataField="FileName" HeaderText="文件名" />
                    <asp:BoundField DataField="OrderId" HeaderText="排序" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:HiddenField ID="ParentIdHiddenField" runat="server" Value='<%# Eval("ParentId") %>' />
                            <asp:Button ID="AddButton" runat="server" Text="添加子页" CommandName="addPage" CommandArgument='<%# Eval("SinglePageId") %>' CausesValidation="false" />
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="editPage" CommandArgument='<%# Eval("SinglePageId") %>' CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return confirm('删除此页及其子页？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MenuSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h3><asp:Literal ID="SaveType" runat="server" Text="添加" />子页面</h3>
            <asp:HiddenField ID="EditId" runat="server" />
            <p>上级页面：<asp:DropDownList ID="ParentIdList" runat="server" /></p>
            <p>标题：<asp:TextBox ID="PageTitle" runat="server" />
                <asp:RequiredFieldValidator ID="PageTitleRequired" runat="server" ControlToValidate="PageTitle" ErrorMessage="请填写标题" Display="Dynamic" /></p>
            <p>文件名：<asp:TextBox ID="FileName" runat="server" MaxLength="30" />
                <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ErrorMessage="请填写文件名" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="FileNameFormat" runat="server" ControlToValidate="FileName" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能由小写字母、数字和下划线组成" Display="Dynamic" />
                <asp:CustomValidator ID="PageAddCustomValidator" runat="server" ControlToValidate="FileName" OnServerValidate="PageAddCustomValidator_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" /></p>
            <p>排序：<asp:TextBox ID="OrderId" runat="server" Text="0" Width="60" />
                <asp:RegularExpressionValidator ID="OrderIdFormat" runat="server" ControlToValidate="OrderId" ValidationExpression="^[0-9]{1,9}$" ErrorMessage="排序须为数字" Display="Dynamic" /></p>
            <FCKeditorV2:FCKeditor ID="PageContent" runat="server" Width="100%" Height="300" />
            <asp:Button ID="Save" runat="server" Text="添加栏目" OnClick="Save_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
