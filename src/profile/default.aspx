<%@ Page Language="C#" AutoEventWireup="true" Inherits="learning._default" %>
