<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Pic.aspx.cs" Inherits="manage_Pic" Title="图片管理" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        // PicSmallCustomValidator / PicBigCustomValidator: a picture must have been uploaded (its field no longer holds 无).
        function PicUpLoaded(source, args) { args.IsValid = document.getElementById(source.id.replace('CustomValidator', '')).value != '无'; }
        function PicUpLoad(type) { window.open('UpLoad.aspx?type=' + type, 'UpLoad', 'width=420,height=160'); }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="PicListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <p>搜索 <asp:Label ID="SearchMenuName" runat="server" />：<asp:DropDownList ID="SearchClassList" runat="server" />
                <asp:TextBox ID="SearchKey" runat="server" />
                <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
                <asp:Button ID="SearchBt" runat="server" Text="搜索" OnClick="Search_Click" CausesValidation="false" /></p>
            <asp:GridView ID="PicList" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyNames="PicId,PicClassId"
                OnPageIndexChanging="PicList_PageIndexChanging" OnRowCancelingEdit="PicList_RowCancelingEdit" OnRowDeleting="PicList_RowDeleting"
                OnRowEditing="PicList_RowEditing" OnRowUpdating="PicList_RowUpdating" OnRowDataBound="PicList_RowDataBound" OnRowCommand="PicList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="ClassName" HeaderText="分类" />
                    <asp:HyperLinkField DataTextField="Title" DataNavigateUrlFields="PicPathBig" Target="_blank" HeaderText="标题" />
                    <asp:ImageField DataImageUrlField="PicPathSmall" HeaderText="小图" ControlStyle-Height="40" />
                    <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
                    <asp:TemplateField>
                        <HeaderTemplate>
                            <asp:Button ID="AddBt" runat="server" Text="添加图片" CommandName="addPic" CausesValidation="false" />
                        </HeaderTemplate>
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="editPic" CommandArgument='<%# Eval("PicId") %>' CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return confirm('删除此图片？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="PicSaveUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h3><asp:Label ID="MenuName" runat="server" />：<asp:Literal ID="SaveType" runat="server" Text="添加" />图片</h3>
            <asp:HiddenField ID="EditId" runat="server" />
            <p>分类：<asp:DropDownList ID="PicClassList" runat="server" /></p>
            <p>标题：<asp:TextBox ID="PicTitle" runat="server" Width="400" />
                <asp:RequiredFieldValidator ID="PicTitleRequired" runat="server" ControlToValidate="PicTitle" ErrorMessage="请填写标题" Display="Dynamic" /></p>
            <p>小图：<asp:HyperLink ID="PicSmallHyperLink" runat="server" Target="_blank" Visible="false">查看</asp:HyperLink>
                <span id="PicSmallEditSpan" runat="server" visible="false">（不更换则无需上传）</span>
                <asp:HiddenField ID="PicSmall" runat="server" Value="无" />
                <a href="javascript:PicUpLoad('PicSmall')">上传小图</a>
                <asp:CustomValidator ID="PicSmallCustomValidator" runat="server" ClientValidationFunction="PicUpLoaded" ErrorMessage="请上传小图" Display="Dynamic" /></p>
            <p>大图：<asp:HyperLink ID="PicBigHyperLink" runat="server" Target="_blank" Visible="false">查看</asp:HyperLink>
                <span id="PicBigEditSpan" runat="server" visible="false">（不更换则无需上传）</span>
                <asp:HiddenField ID="PicBig" runat="server" Value="无" />
                <a href="javascript:PicUpLoad('PicBig')">上传大图</a>
                <asp:CustomValidator ID="PicBigCustomValidator" runat="server" ClientValidationFunction="PicUpLoaded" ErrorMessage="请上传大图" Display="Dynamic" /></p>
            <p>添加时间：<asp:TextBox ID="AddTime" runat="server" />
                <asp:RequiredFieldValidator ID="AddTimeRequired" runat="server" ControlToValidate="AddTime" ErrorMessage="请填写添加时间" Display="Dynamic" />
                <asp:CustomValidator ID="AddTimeCustomValidator" runat="server" ControlToValidate="AddTime" OnServerValidate="AddTimeCustomValidator_ServerValidate" ErrorMessage="时间格式不正确" Display="Dynamic" /></p>
            <p>简介：<asp:TextBox ID="PicShortContent" runat="server" TextMode="MultiLine" Rows="3" Width="400" /></p>
            <FCKeditorV2:FCKeditor ID="PicContent" runat="server" Width="100%" Height="300" />
            <asp:Button ID="Save" runat="server" Text="添加图片" OnClick="Save_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
