<%@ Application Inherits="ASP.Global" Language="C#" %>
