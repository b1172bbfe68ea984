<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Template.aspx.cs" Inherits="manage_Template" Title="模板管理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:GridView ID="TemplateList" runat="server" AutoGenerateColumns="false" AllowPaging="true"
        OnPageIndexChanging="TemplateList_PageIndexChanging" OnRowDataBound="TemplateList_RowDataBound" OnRowCommand="TemplateList_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="模板">
                <ItemTemplate><asp:Label ID="TemplateFolderLabel" runat="server" Text='<%# Eval("Key") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="当前模板">
                <ItemTemplate><asp:CheckBox ID="TemplateCheckBox" runat="server" Enabled="false" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:Button ID="EnabledBt" runat="server" Text="启用" CommandName="TemplateEnabled" CommandArgument='<%# Eval("Key") %>' CausesValidation="false" />
                    <asp:Button ID="UpdateBt" runat="server" Text="更新" CommandName="UpdateTemplate" CommandArgument='<%# Eval("Key") %>' CausesValidation="false" />
                    <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="DeleteTemplate" CommandArgument='<%# Eval("Key") %>' CausesValidation="false" OnClientClick="return confirm('确定删除此模板？');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
