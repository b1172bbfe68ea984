<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="ProductList.aspx.cs" Inherits="manage_ProductList" Title="产品管理" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        function field(id) { return document.querySelector('[id$="' + id + '"]'); }
        // 只显示本栏目设置的属性行
        function attributeTrLabelShow() {
            var num = parseInt(field('AttributeNum').value, 10) || 0;
            for (var i = 0; i < 15; i++) document.getElementById('attributeTr' + i).style.display = i < num ? '' : 'none';
        }
        // 上传窗口 UpLoad.aspx?type=PicSmall|PicBig 上传成功后回调
        function UpLoadOk(type, path) {
            field(type).value = path;
            var link = field(type + 'HyperLink');
            if (link) { link.href = path; link.style.display = ''; }
        }
        function upLoadOpen(type) { window.open('UpLoad.aspx?type=' + type, 'upload', 'width=420,height=200'); return false; }
        function picCheck(type, args) { args.IsValid = field(type).value != '无' && field(type).value != ''; }
        function PicSmallCheck(source, args) { picCheck('PicSmall', args); }
        function PicBigCheck(source, args) { picCheck('PicBig', args); }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ProductListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <h2><asp:Label ID="SearchMenuName" runat="server" /> - 产品列表</h2>
            <p>
                分类：<asp:DropDownList ID="SearchClassList" runat="server" />
                关键字：<asp:TextBox ID="SearchKey" runat="server" />
                <asp:HiddenField ID="IsSearch" runat="server" Value="0" />
                <asp:Button ID="SearchBt" runat="server" Text="搜索" CausesValidation="false" OnClick="Search_Click" />
            </p>
            <asp:GridView ID="ProductList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
                DataKeyNames="ProductId,ProductClassId" OnPageIndexChanging="ProductList_PageIndexChanging"
                OnRowCancelingEdit="ProductList_RowCancelingEdit" OnRowDeleting="ProductList_RowDeleting" OnRowEditing="ProductList_RowEditing" OnRowUpdating="ProductList_RowUpdating" OnRowDataBound="ProductList_RowDataBound" OnRowCommand="ProductList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="ClassName" HeaderText="分类" />
                    <asp:BoundField DataField="ProductName" HeaderText="产品名称" />
                    <asp:HyperLinkField DataNavigateUrlFields="PicPathSmall" Text="小图" Target="_blank" HeaderText="图片" />
                    <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
                    <asp:TemplateField>
                        <HeaderTemplate>
                            <asp:Button ID="AddBt" runat="server" Text="添加产品" CommandName="addProduct" CausesValidation="false" />
                        </HeaderTemplate>
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" Text="编辑" CommandName="editProduct" CommandArgument='<%# Eval("ProductId") %>' CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" Text="删除" CommandName="Delete" CausesValidation="false" OnClientClick="return confirm('确定删除该产品？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>
                    暂无产品。<asp:Button ID="AddBt" runat="server" Text="添加产品" CommandName="addProduct" CausesValidation="false" />
                </EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="ProductSaveUpdatePanel" runat="server" UpdateMode="Conditional" OnInit="ProductSaveUpdatePanel_Init">
        <ContentTemplate>
            <h2><asp:Label ID="MenuName" runat="server" /> - <asp:Literal ID="SaveType" runat="server" Text="添加" />产品</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <asp:HiddenField ID="AttributeNum" runat="server" Value="0" />
            <table>
                <tr><td>分类：</td><td><asp:DropDownList ID="ProductClassList" runat="server" /></td></tr>
                <tr><td>产品名称：</td><td><asp:TextBox ID="ProductName" runat="server" Width="300" />
                    <asp:RequiredFieldValidator ID="ProductNameRequired" runat="server" ControlToValidate="ProductName" ErrorMessage="请填写产品名称" ValidationGroup="Save" /></td></tr>
                <tr><td>产品编号：</td><td><asp:TextBox ID="ProductNumber" runat="server" MaxLength="32" /></td></tr>
                <tr><td>价格：</td><td><asp:TextBox ID="Price" runat="server" />
                    <asp:CompareValidator ID="PriceCompare" runat="server" ControlToValidate="Price" Operator="DataTypeCheck" Type="Double" ErrorMessage="价格须为数字" ValidationGroup="Save" /></td></tr>
                <tr><td>小图：</td><td>
                    <span id="PicSmallEditSpan" runat="server" visible="false">当前：</span><asp:HyperLink ID="PicSmallHyperLink" runat="server" Target="_blank" Visible="false">查看小图</asp:HyperLink>
                    <asp:HiddenField ID="PicSmall" runat="server" Value="无" />
                    <a href="#" onclick="return upLoadOpen('PicSmall');">上传小图</a>
                    <asp:CustomValidator ID="PicSmallCustomValidator" runat="server" ClientValidationFunction="PicSmallCheck" ErrorMessage="请上传小图" ValidationGroup="Save" /></td></tr>
                <tr><td>大图：</td><td>
                    <span id="PicBigEditSpan" runat="server" visible="false">当前：</span><asp:HyperLink ID="PicBigHyperLink" runat="server" Target="_blank" Visible="false">查看大图</asp:HyperLink>
                    <asp:HiddenField ID="PicBig" runat="server" Value="无" />
                    <a href="#" onclick="return upLoadOpen('PicBig');">上传大图</a>
                    <asp:CustomValidator ID="PicBigCustomValidator" runat="server" ClientValidationFunction="PicBigCheck" ErrorMessage="请上传大图" ValidationGroup="Save" /></td></tr>
                <tr id="attributeTr0"><td><asp:Label ID="AttributeName0" runat="server" />：</td><td><asp:TextBox ID="Attribute0" runat="server" /></td></tr>
                <tr id="attributeTr1"><td><asp:Label ID="AttributeName1" runat="server" />：</td><td><asp:TextBox ID="Attribute1" runat="server" /></td></tr>
                <tr id="attributeTr2"><td><asp:Label ID="AttributeName2" runat="server" />：</td><td><asp:TextBox ID="Attribute2" runat="server" /></td></tr>
                <tr id="attributeTr3"><td><asp:Label ID="AttributeName3" runat="server" />：</td><td><asp:TextBox ID="Attribute3" runat="server" /></td></tr>
                <tr id="attributeTr4"><td><asp:Label ID="AttributeName4" runat="server" />：</td><td><asp:TextBox ID="Attribute4" runat="server" /></td></tr>
                <tr id="attributeTr5"><td><asp:Label ID="AttributeName5" runat="server" />：</td><td><asp:TextBox ID="Attribute5" runat="server" /></td></tr>
                <tr id="attributeTr6"><td><asp:Label ID="AttributeName6" runat="server" />：</td><td><asp:TextBox ID="Attribute6" runat="server" /></td></tr>
                <tr id="attributeTr7"><td><asp:Label ID="AttributeName7" runat="server" />：</td><td><asp:TextBox ID="Attribute7" runat="server" /></td></tr>
                <tr id="attributeTr8"><td><asp:Label ID="AttributeName8" runat="server" />：</td><td><asp:TextBox ID="Attribute8" runat="server" /></td></tr>
                <tr id="attributeTr9"><td><asp:Label ID="AttributeName9" runat="server" />：</td><td><asp:TextBox ID="Attribute9" runat="server" /></td></tr>
                <tr id="attributeTr10"><td><asp:Label ID="AttributeName10" runat="server" />：</td><td><asp:TextBox ID="Attribute10" runat="server" /></td></tr>
                <tr id="attributeTr11"><td><asp:Label ID="AttributeName11" runat="server" />：</td><td><asp:TextBox ID="Attribute11" runat="server" /></td></tr>
                <tr id="attributeTr12"><td><asp:Label ID="AttributeName12" runat="server" />：</td><td><asp:TextBox ID="Attribute12" runat="server" /></td></tr>
                <tr id="attributeTr13"><td><asp:Label ID="AttributeName13" runat="server" />：</td><td><asp:TextBox ID="Attribute13" runat="server" /></td></tr>
                <tr id="attributeTr14"><td><asp:Label ID="AttributeName14" runat="server" />：</td><td><asp:TextBox ID="Attribute14" runat="server" /></td></tr>
                <tr><td></td><td><asp:CustomValidator ID="AttributeValidator" runat="server" OnServerValidate="AttributeValidator_ServerValidate" ValidationGroup="Save" /></td></tr>
                <tr><td>添加时间：</td><td><asp:TextBox ID="AddTime" runat="server" />
                    <asp:CustomValidator ID="TimeCustomValidator" runat="server" ControlToValidate="AddTime" OnServerValidate="TimeCustomValidator_ServerValidate" ErrorMessage="时间格式不正确" ValidationGroup="Save" /></td></tr>
                <tr><td>简介：</td><td><asp:TextBox ID="ProductShortContent" runat="server" TextMode="MultiLine" Rows="3" Width="400" /></td></tr>
                <tr><td>详细介绍：</td><td><FCKeditorV2:FCKeditor ID="ProductContent" runat="server" Width="600" Height="300" /></td></tr>
                <tr><td></td><td><asp:Button ID="Save" runat="server" Text="添加产品" ValidationGroup="Save" OnClick="Save_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
