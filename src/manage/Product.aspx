<%@ Page Language="C#" MasterPageFile="~/manage/Main.master" AutoEventWireup="true" CodeBehind="Product.aspx.cs" Inherits="manage_Product" Title="产品属性" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MidContent" runat="server">
    <script type="text/javascript">
        // 按所选属性个数显示属性名称行
        function attributeTrShow(list) {
            var num = parseInt(list.value, 10) || 0;
            for (var i = 0; i < 15; i++) document.getElementById('attributeTr' + i).style.display = i < num ? '' : 'none';
        }
        function attributeTrLoad() { attributeTrShow(document.querySelector('[id$="AttributeNum"]')); }
    </script>
    <asp:UpdatePanel ID="MsgUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate><asp:Label ID="Msg" runat="server" CssClass="msg" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="AttributeUpdatePanel" runat="server" UpdateMode="Conditional" OnInit="AttributeUpdatePanel_Init">
        <ContentTemplate>
            <h2><asp:Label ID="MenuName" runat="server" /> - 产品属性</h2>
            <asp:HiddenField ID="ProductConfigId" runat="server" />
            <table>
                <tr><td>属性个数：</td><td><asp:DropDownList ID="AttributeNum" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem></asp:DropDownList></td></tr>
                <tr id="attributeTr0"><td>属性1：</td><td><asp:TextBox ID="Attribute0" runat="server" /></td></tr>
                <tr id="attributeTr1"><td>属性2：</td><td><asp:TextBox ID="Attribute1" runat="server" /></td></tr>
                <tr id="attributeTr2"><td>属性3：</td><td><asp:TextBox ID="Attribute2" runat="server" /></td></tr>
                <tr id="attributeTr3"><td>属性4：</td><td><asp:TextBox ID="Attribute3" runat="server" /></td></tr>
                <tr id="attributeTr4"><td>属性5：</td><td><asp:TextBox ID="Attribute4" runat="server" /></td></tr>
                <tr id="attributeTr5"><td>属性6：</td><td><asp:TextBox ID="Attribute5" runat="server" /></td></tr>
                <tr id="attributeTr6"><td>属性7：</td><td><asp:TextBox ID="Attribute6" runat="server" /></td></tr>
                <tr id="attributeTr7"><td>属性8：</td><td><asp:TextBox ID="Attribute7" runat="server" /></td></tr>
                <tr id="attributeTr8"><td>属性9：</td><td><asp:TextBox ID="Attribute8" runat="server" /></td></tr>
                <tr id="attributeTr9"><td>属性10：</td><td><asp:TextBox ID="Attribute9" runat="server" /></td></tr>
                <tr id="attributeTr10"><td>属性11：</td><td><asp:TextBox ID="Attribute10" runat="server" /></td></tr>
                <tr id="attributeTr11"><td>属性12：</td><td><asp:TextBox ID="Attribute11" runat="server" /></td></tr>
                <tr id="attributeTr12"><td>属性13：</td><td><asp:TextBox ID="Attribute12" runat="server" /></td></tr>
                <tr id="attributeTr13"><td>属性14：</td><td><asp:TextBox ID="Attribute13" runat="server" /></td></tr>
                <tr id="attributeTr14"><td>属性15：</td><td><asp:TextBox ID="Attribute14" runat="server" /></td></tr>
                <tr><td></td><td><asp:CustomValidator ID="AttributeValidator" runat="server" OnServerValidate="AttributeValidator_ServerValidate" ErrorMessage="请填写全部属性名称" /></td></tr>
                <tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存设置" OnClick="Save_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
