<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_course.addcourse" %>
