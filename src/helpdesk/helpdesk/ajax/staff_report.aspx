<%@ Page Language="C#" AutoEventWireup="true" Inherits="helpdesk.helpdesk.ajax.staff_report" %>
