<%@ WebHandler Language="C#" Class="Portal.Portal.Binn" %>
