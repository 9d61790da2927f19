<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_join_ajax" %>
