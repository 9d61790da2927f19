<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax.course_op" %>
