<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Member.aspx.cs" Inherits="manage_Member" Title="会员管理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>会员管理</h2>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MemberListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="IsSearch" runat="server" />
            <p>关键字：<asp:TextBox ID="MemberNameKey" runat="server" /> <asp:Button ID="SearchBt" runat="server" Text="搜索" OnClick="Search_Click" CausesValidation="false" />（登录名、姓名、邮箱、电话）</p>
            <asp:GridView ID="MemberList" runat="server" AutoGenerateColumns="false" DataKeyNames="MemberId" AllowPaging="true"
                OnPageIndexChanging="MemberList_PageIndexChanging" OnRowCancelingEdit="MemberList_RowCancelingEdit"
                OnRowDeleting="MemberList_RowDeleting" OnRowEditing="MemberList_RowEditing" OnRowUpdating="MemberList_RowUpdating"
                OnRowDataBound="MemberList_RowDataBound" OnRowCommand="MemberList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="MemberId" HeaderText="ID" />
                    <asp:BoundField DataField="MemberName" HeaderText="登录名" />
                    <asp:BoundField DataField="FullName" HeaderText="姓名" />
                    <asp:BoundField DataField="Email" HeaderText="邮箱" />
                    <asp:BoundField DataField="Tel" HeaderText="电话" />
                    <asp:BoundField DataField="RegTime" HeaderText="注册时间" />
                    <asp:BoundField DataField="RegIp" HeaderText="注册IP" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" CommandName="editMember" CommandArgument='<%# Eval("MemberId") %>' Text="修改" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除此会员吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MemberSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:Panel ID="MemberEditPanel" runat="server" CssClass="hide">
                <asp:HiddenField ID="EditId" runat="server" />
                <asp:HiddenField ID="TempPassword" runat="server" />
                <table>
                    <tr><td>会员ID：</td><td><asp:Label ID="ShowMemberId" runat="server" /></td></tr>
                    <tr><td>登录名：</td><td><asp:TextBox ID="MemberName" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>新密码：</td><td><asp:TextBox ID="PassWord" runat="server" TextMode="Password" MaxLength="32" /> 不改请留空</td></tr>
                    <tr><td>会员组：</td><td><asp:DropDownList ID="RoleList" runat="server" /></td></tr>
                    <tr><td>姓名：</td><td><asp:TextBox ID="FullName" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>性别：</td><td><asp:RadioButtonList ID="Sex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                        <asp:ListItem Value="true">男</asp:ListItem><asp:ListItem Value="false">女</asp:ListItem></asp:RadioButtonList></td></tr>
                    <tr><td>邮箱：</td><td><asp:TextBox ID="Email" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>电话：</td><td><asp:TextBox ID="Tel" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>传真：</td><td><asp:TextBox ID="Fax" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>地址：</td><td><asp:TextBox ID="Address" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>QQ：</td><td><asp:TextBox ID="QQ" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>MSN：</td><td><asp:TextBox ID="Msn" runat="server" MaxLength="32" /></td></tr>
                    <tr><td>注册时间：</td><td><asp:Label ID="RegTime" runat="server" /></td></tr>
                    <tr><td>注册IP：</td><td><asp:Label ID="RegIp" runat="server" /></td></tr>
                    <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></td></tr>
                </table>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
