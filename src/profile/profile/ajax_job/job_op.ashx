<%@ WebHandler Language="C#" Class="profile.profile.ajax_job.job_op" %>
