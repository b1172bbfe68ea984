<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Menu.aspx.cs" Inherits="manage_Menu" Title="栏目管理" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        // 外部链接（901）填写链接地址；其它类型由文件名生成前台地址
        function radioAttributer(el) {
            var input = el.tagName == "INPUT" ? el : el.getElementsByTagName("input")[0];
            document.getElementById("HrefRow").style.display = input.value == "901" ? "" : "none";
            var lang = document.getElementById("<%= MenuHrefLanguage.ClientID %>").innerHTML;
            var pages = { "0": "Page", "1": "Article", "2": "Pic", "3": "Product", "4": "Message", "5": "Job" };
            var file = document.getElementById("<%= FileName.ClientID %>").value;
            document.getElementById("MenuHrefView").innerHTML = pages[input.value] ? pages[input.value] + ".aspx?FileName=" + file + "&amp;Language=" + lang : "";
        }
        function MenuAddHrefSet() {
            var list = document.getElementById("<%= AttributerList.ClientID %>");
            var inputs = list ? list.getElementsByTagName("input") : [];
            for (var i = 0; i < inputs.length; i++) if (inputs[i].checked) radioAttributer(inputs[i]);
        }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <h2>栏目列表</h2>
    <asp:UpdatePanel ID="MenuListUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="MenuList" runat="server" AutoGenerateColumns="false" DataKeyNames="MenuId" AllowPaging="true" PageSize="20"
                OnPageIndexChanging="MenuList_PageIndexChanging" OnRowCancelingEdit="MenuList_RowCancelingEdit" OnRowDeleting="MenuList_RowDeleting"
                OnRowEditing="MenuList_RowEditing" OnRowUpdating="MenuList_RowUpdating" OnRowDataBound="MenuList_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="OrderId" HeaderText="排序" ControlStyle-Width="40" />
                    <asp:BoundField DataField="MenuName" HeaderText="栏目名称" />
                    <asp:TemplateField HeaderText="文件名">
                        <ItemTemplate><%# Eval("FileName") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:TextBox ID="FileName" runat="server" Text='<%# Eval("FileName") %>' Width="80" />
                            <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ValidationGroup="MenuEdit" ErrorMessage="请填写文件名" Display="Dynamic" />
                            <asp:RegularExpressionValidator ID="FileNameFormat" runat="server" ControlToValidate="FileName" ValidationGroup="MenuEdit" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能由小写字母、数字和下划线组成" Display="Dynamic" />
                            <asp:CustomValidator ID="MenuListCustomValidator" runat="server" ControlToValidate="FileName" ValidationGroup="MenuEdit" OnServerValidate="MenuListCustomValidator_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="类型">
                        <ItemTemplate>
                            <%# new PelsaVio.Web.MenuProvider().Attributer[Eval("Attributer").ToString()] %>
                            <asp:HiddenField ID="AttributerHiddenField" runat="server" Value='<%# Eval("Attributer") %>' />
                        </ItemTemplate>
                        <EditItemTemplate>
                            <%# new PelsaVio.Web.MenuProvider().Attributer[Eval("Attributer").ToString()] %>
                            <asp:HiddenField ID="AttributerHiddenField" runat="server" Value='<%# Eval("Attributer") %>' />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="位置">
                        <ItemTemplate><%# new PelsaVio.Web.MenuProvider().Location[Eval("Location").ToString()] %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:DropDownList ID="LocationList" runat="server" />
                            <asp:HiddenField ID="LocationHiddenField" runat="server" Value='<%# Eval("Location") %>' />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:CheckBoxField DataField="Encrypt" HeaderText="会员可见" />
                    <asp:CheckBoxField DataField="Show" HeaderText="显示" />
                    <asp:TemplateField HeaderText="打开方式">
                        <ItemTemplate><%# new PelsaVio.Web.MenuProvider().Target[Eval("Target").ToString()] %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:DropDownList ID="TargetList" runat="server" />
                            <asp:HiddenField ID="TargetHiddenField" runat="server" Value='<%# Eval("Target") %>' />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Href" HeaderText="链接地址" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:Button ID="EditBt" runat="server" CommandName="Edit" Text="编辑" CausesValidation="false" />
                            <asp:Button ID="DelBt" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('删除栏目将同时删除栏目下的内容，确定删除吗？');" />
                        </ItemTemplate>
                        <EditItemTemplate>
                            <asp:Button ID="UpdateBt" runat="server" CommandName="Update" Text="保存" ValidationGroup="MenuEdit" />
                            <asp:Button ID="CancelBt" runat="server" CommandName="Cancel" Text="取消" CausesValidation="false" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>当前语言还没有栏目。</EmptyDataTemplate>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <h2>添加栏目</h2>
    <asp:UpdatePanel ID="MenuAddUpdatePanel" runat="server" OnInit="MenuAddUpdatePanel_Init">
        <ContentTemplate>
            <table>
                <tr><td>栏目名称：</td><td><asp:TextBox ID="MenuName" runat="server" MaxLength="50" />
                    <asp:RequiredFieldValidator ID="MenuNameRequired" runat="server" ControlToValidate="MenuName" ValidationGroup="MenuAdd" ErrorMessage="请填写栏目名称" Display="Dynamic" /></td></tr>
                <tr><td>文件名：</td><td><asp:TextBox ID="FileName" runat="server" MaxLength="30" onkeyup="MenuAddHrefSet()" />
                    <asp:RequiredFieldValidator ID="FileNameRequired" runat="server" ControlToValidate="FileName" ValidationGroup="MenuAdd" ErrorMessage="请填写文件名" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="FileNameFormat" runat="server" ControlToValidate="FileName" ValidationGroup="MenuAdd" ValidationExpression="^[a-z0-9_]{1,30}$" ErrorMessage="文件名只能由小写字母、数字和下划线组成" Display="Dynamic" />
                    <asp:CustomValidator ID="FileNameCustomValidator" runat="server" ControlToValidate="FileName" ValidationGroup="MenuAdd" OnServerValidate="FileNameCustomValidator_ServerValidate" ErrorMessage="文件名已存在" Display="Dynamic" /></td></tr>
                <tr><td>栏目类型：</td><td><asp:RadioButtonList ID="AttributerList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
                    <asp:RequiredFieldValidator ID="AttributerRequired" runat="server" ControlToValidate="AttributerList" ValidationGroup="MenuAdd" ErrorMessage="请选择栏目类型" Display="Dynamic" /></td></tr>
                <tr id="HrefRow" style="display:none"><td>链接地址：</td><td><asp:TextBox ID="Href" runat="server" Width="300" /></td></tr>
                <tr><td>前台地址：</td><td><span id="MenuHrefView"></span>（语言：<asp:Label ID="MenuHrefLanguage" runat="server" />）</td></tr>
                <tr><td>显示位置：</td><td><asp:DropDownList ID="LocationList" runat="server" /></td></tr>
                <tr><td>会员可见：</td><td><asp:RadioButtonList ID="Encrypt" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0" Selected="True">所有人</asp:ListItem><asp:ListItem Value="1">仅登录会员</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>是否显示：</td><td><asp:RadioButtonList ID="Show" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="1" Selected="True">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>打开方式：</td><td><asp:DropDownList ID="TargetList" runat="server" /></td></tr>
                <tr><td>排序：</td><td><asp:TextBox ID="OrderId" runat="server" Text="0" Width="40" />
                    <asp:CompareValidator ID="OrderIdType" runat="server" ControlToValidate="OrderId" ValidationGroup="MenuAdd" Operator="DataTypeCheck" Type="Integer" ErrorMessage="排序须为整数" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:Button ID="Add" runat="server" Text="添加栏目" ValidationGroup="MenuAdd" OnClick="Add_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
