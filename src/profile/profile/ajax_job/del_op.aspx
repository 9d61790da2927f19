<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_job.del_op" %>
