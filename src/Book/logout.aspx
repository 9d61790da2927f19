<%@ Page Language="C#" AutoEventWireup="true" Inherits="Book.Logout" %>
