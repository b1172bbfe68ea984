<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="MenuConfig.aspx.cs" Inherits="manage_MenuConfig" Title="栏目显示设置" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <h2>栏目显示设置</h2>
    <p><asp:Label ID="Msg" runat="server" CssClass="msg" /></p>
    <table>
        <tr><th colspan="2">文章</th></tr>
        <tr><td>每页文章数：</td><td><asp:TextBox ID="ArticlePageSize" runat="server" Text="20" /></td></tr>
        <tr><td>日期格式：</td><td><asp:TextBox ID="ArticleDateTimeFormat" runat="server" Text="yyyy-MM-dd" /></td></tr>
        <tr><th colspan="2">图片</th></tr>
        <tr><td>每页行数：</td><td><asp:TextBox ID="PicRowNum" runat="server" Text="3" /></td></tr>
        <tr><td>每行列数：</td><td><asp:TextBox ID="PicColumnsNum" runat="server" Text="4" /></td></tr>
        <tr><td>列表图片宽：</td><td><asp:TextBox ID="PicListWidth" runat="server" Text="120" /></td></tr>
        <tr><td>列表图片高：</td><td><asp:TextBox ID="PicListHeight" runat="server" Text="90" /></td></tr>
        <tr><td>列表标题长度：</td><td><asp:TextBox ID="PicListTitleLength" runat="server" Text="12" /></td></tr>
        <tr><td>列表简介长度：</td><td><asp:TextBox ID="PicListShortContentLength" runat="server" Text="30" /></td></tr>
        <tr><td>详细页图片宽：</td><td><asp:TextBox ID="PicDetailWidth" runat="server" Text="500" /></td></tr>
        <tr><td>详细页图片高：</td><td><asp:TextBox ID="PicDetailHeight" runat="server" Text="400" /></td></tr>
        <tr><th colspan="2">产品</th></tr>
        <tr><td>每页行数：</td><td><asp:TextBox ID="ProductRowNum" runat="server" Text="3" /></td></tr>
        <tr><td>每行列数：</td><td><asp:TextBox ID="ProductColumnsNum" runat="server" Text="4" /></td></tr>
        <tr><td>列表图片宽：</td><td><asp:TextBox ID="ProductListWidth" runat="server" Text="120" /></td></tr>
        <tr><td>列表图片高：</td><td><asp:TextBox ID="ProductListHeight" runat="server" Text="90" /></td></tr>
        <tr><td>列表标题长度：</td><td><asp:TextBox ID="ProductListTitleLength" runat="server" Text="12" /></td></tr>
        <tr><td>列表简介长度：</td><td><asp:TextBox ID="ProductListShortContentLength" runat="server" Text="30" /></td></tr>
        <tr><td>详细页图片宽：</td><td><asp:TextBox ID="ProductDetailWidth" runat="server" Text="300" /></td></tr>
        <tr><td>详细页图片高：</td><td><asp:TextBox ID="ProductDetailHeight" runat="server" Text="300" /></td></tr>
        <tr><td>货币单位：</td><td><asp:TextBox ID="MoneyUnit" runat="server" Text="￥" /></td></tr>
        <tr><th colspan="2">留言</th></tr>
        <tr><td>每页留言数：</td><td><asp:TextBox ID="MessageRowNum" runat="server" Text="10" /></td></tr>
        <tr><th colspan="2">招聘</th></tr>
        <tr><td>每页职位数：</td><td><asp:TextBox ID="JobRowNum" runat="server" Text="10" /></td></tr>
        <tr><td>日期格式：</td><td><asp:TextBox ID="JobDateTimeFormat" runat="server" Text="yyyy-MM-dd" /></td></tr>
        <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" OnClick="Save_Click" /></td></tr>
    </table>
</asp:Content>
