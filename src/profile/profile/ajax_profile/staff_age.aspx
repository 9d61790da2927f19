<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_profile.staff_age" %>
