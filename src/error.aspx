<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="error.aspx.cs" Inherits="Error" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>错误</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
