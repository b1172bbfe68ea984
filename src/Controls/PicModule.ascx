<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PicModule.ascx.cs" Inherits="Controls_PicModule" %>
<div class="picModule">
    <asp:DataList ID="PicList" runat="server" RepeatColumns="3" RepeatDirection="Horizontal">
        <ItemTemplate>
            <a href='PicDetail.aspx?FileName=<%# Eval("FileName") %>&amp;Id=<%# Eval("PicId") %>&amp;Language=<%# PelsaVio.Web.Website.GetLanguage() %>'><img src='<%# Eval("PicPathSmall") %>' width="<%# _width %>" height="<%# _height %>" alt='<%# Eval("Title") %>' /><br /><%# PelsaVio.Web.Strings.Left(Eval("Title"), _titleLength) %></a>
            <asp:PlaceHolder runat="server" Visible="<%# _showClassName %>"><p class="className"><%# Eval("ClassName") %></p></asp:PlaceHolder>
            <asp:PlaceHolder runat="server" Visible="<%# _showShortContent %>"><p class="shortContent"><%# PelsaVio.Web.Strings.Left(Eval("PicShortContent"), _shortContentLength) %></p></asp:PlaceHolder>
        </ItemTemplate>
    </asp:DataList>
</div>
