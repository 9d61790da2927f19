<%@ Page Language="C#" AutoEventWireup="true" Inherits="Book.Book.json_users" %>
