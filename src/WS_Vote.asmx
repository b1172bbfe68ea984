<%@ WebService Language="C#" CodeBehind="WS_Vote.asmx.cs" Class="WS_Vote" %>
