<%@ WebService Language="C#" CodeBehind="WS_GoodCountBox.asmx.cs" Class="WS_GoodCountBox" %>
