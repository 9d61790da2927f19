<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_leave_ajax" %>
