<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_course.del_coursebyuid" %>
