<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_zz_ajax" %>
