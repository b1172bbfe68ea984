<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpLoad.aspx.cs" Inherits="Manage_UpLoad" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>上传图片</title>
    <script type="text/javascript">
        // Hands the uploaded path to the form that opened this window (or holds it in a frame): the field
        // whose id is the type or ends with "_" + type, and the link "{type}HyperLink", then closes a popup.
        function UpLoadOk(type, path) {
            var w = window.opener || (window.parent != window ? window.parent : null);
            if (!w) return;
            var items = w.document.getElementsByTagName("*");
            for (var i = 0; i < items.length; i++) {
                var id = items[i].id || "";
                if (id == type || id.slice(-type.length - 1) == "_" + type) items[i].value = path;
                if (id == type + "HyperLink" || id.slice(-type.length - 10) == "_" + type + "HyperLink") { items[i].href = path; items[i].style.display = ""; }
            }
            if (window.opener) window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <div>
        <asp:FileUpload ID="PicUpLoad" runat="server" />
        <asp:CustomValidator ID="PicCustomValidator" runat="server" OnServerValidate="PicCustomValidator_ServerValidate" Display="Dynamic" ForeColor="Red" />
        <asp:Button ID="UploadBt" runat="server" Text="上传" OnClick="UploadBt_Click" />
        <asp:Label ID="UpLoadMsg" runat="server" Visible="false" Text="图片上传成功！" />
    </div>
    </form>
</body>
</html>
