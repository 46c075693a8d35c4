<%@ Application Inherits="hallal.MvcApplication" Language="C#" %>
