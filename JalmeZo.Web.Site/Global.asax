<%@ Application Codebehind="Global.asax.cs" Inherits="JalmeZo.Web.Site.MvcApplication" Language="C#" %>
