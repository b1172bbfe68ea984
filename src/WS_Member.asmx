<%@ WebService Language="C#" CodeBehind="WS_Member.asmx.cs" Class="WS_Member" %>
