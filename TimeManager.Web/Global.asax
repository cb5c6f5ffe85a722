<%@ Application Inherits="TimeManager.Web.MvcApplication" Language="C#" %>
