<%@ Application Inherits="MvcJqGridTest.MvcApplication" Language="C#" %>
