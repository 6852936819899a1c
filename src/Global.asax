<%@ Application Codebehind="Global.asax.cs" Inherits="Project_Website.MvcApplication" Language="C#" %>
