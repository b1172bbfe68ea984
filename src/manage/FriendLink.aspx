<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="FriendLink.aspx.cs" Inherits="manage_FriendLink" Title="友情链接" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        function logoChosen() {
            var inputs = document.getElementById("<%= TypeList.ClientID %>").getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++) if (inputs[i].checked) return inputs[i].value == "true";
            return false;
        }
        // 图片链接才显示图片行；编辑时不上传新图片则“无”，保留原图片
        function radioFriendLinkLoad() {
            document.getElementById("PicLogoRow").style.display = logoChosen() ? "" : "none";
            var logo = document.getElementById("<%= PicLogo.ClientID %>");
            if (document.getElementById("<%= PicLogoEditSpan.ClientID %>") && logo.value == "") logo.value = "无";
        }
        function PicLogoValidate(source, args) {
            args.IsValid = !logoChosen() || document.getElementById("<%= PicLogo.ClientID %>").value != "";
        }
        function PicLogoUpLoad() {
            window.open("UpLoad.aspx?type=PicLogo&thisPath=FriendLink", "UpLoad", "width=420,height=200");
        }
        // 上传窗口上传成功后调用
        function UpLoadOk(type, path) {
            document.getElementById("<%= PicLogo.ClientID %>").value = path;
            document.getElementById("PicLogoView").innerHTML = path;
        }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <h2>友情链接</h2>
    <asp:UpdatePanel ID="FriendLinkListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="FriendLinkList" runat="server" AutoGenerateColumns="false" DataKeyNames="FriendLinkId" AllowPaging="true"
                OnPageIndexChanging="FriendLinkList_PageIndexChanging" OnRowCancelingEdit="FriendLinkList_RowCancelingEdit" OnRowDeleting="FriendLinkList_RowDeleting"
                OnRowEditing="FriendLinkList_RowEditing" OnRowUpdating="FriendLinkList_RowUpdating" OnRowDataBound="FriendLinkList_RowDataBound" OnRowCommand="FriendLinkList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="FriendLinkId" HeaderText="编号" />
                    <asp:BoundField DataField="Title" HeaderText="标题" />
                    <asp:TemplateField HeaderText="类型">
                        <ItemTemplate><%# Convert.ToBoolean(Eval("Type")) ? "图片链接" : "文字链接" %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Url" HeaderText="网址" />
                    <asp:BoundField DataField="LogoPath" HeaderText="图片" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="AddBt" runat="server" CommandName="addFriendLink" Text="添加" CausesValidation="false" />
                            <asp:Button ID="EditBt" runat="server" CommandName="editFriendLink" CommandArgument='<%# Eval("FriendLinkId") %>' Text="编辑" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>没有友情链接。</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="FriendLinkSaveUpdatePanel" runat="server" UpdateMode="Conditional" OnInit="FriendLinkSaveUpdatePanel_Init">
        <ContentTemplate>
            <h2><asp:Literal ID="SaveType" runat="server" Text="添加" />链接</h2>
            <asp:HiddenField ID="EditId" runat="server" />
            <table>
                <tr><td>类型：</td><td><asp:RadioButtonList ID="TypeList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" onclick="radioFriendLinkLoad()">
                    <asp:ListItem Value="false" Selected="True">文字链接</asp:ListItem><asp:ListItem Value="true">图片链接</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>标题：</td><td><asp:TextBox ID="FriendLinkTitle" runat="server" MaxLength="32" />
                    <asp:CustomValidator ID="CustomValidator1" runat="server" ValidationGroup="FriendLinkSave" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="文字链接请填写标题" Display="Dynamic" /></td></tr>
                <tr><td>网址：</td><td><asp:TextBox ID="Url" runat="server" Text="http://" MaxLength="100" Width="300" /></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="friendLinkDescribe" runat="server" MaxLength="100" Width="300" /></td></tr>
                <tr id="PicLogoRow"><td>图片：</td><td>
                    <asp:HiddenField ID="PicLogo" runat="server" />
                    <span id="PicLogoView"></span>
                    <asp:HyperLink ID="PicLogoHyperLink" runat="server" Target="_blank" Visible="false">当前图片</asp:HyperLink>
                    <span id="PicLogoEditSpan" runat="server" visible="false">（不上传则保留当前图片）</span>
                    <a href="javascript:PicLogoUpLoad()">上传图片</a>
                    <asp:CustomValidator ID="PicLogoCustomValidator" runat="server" ValidationGroup="FriendLinkSave" ClientValidationFunction="PicLogoValidate" ErrorMessage="图片链接请上传图片" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:Button ID="Save" runat="server" Text="添加链接" ValidationGroup="FriendLinkSave" OnClick="Save_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
