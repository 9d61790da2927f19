using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax_profile
{
    public partial class leaveReason : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取离职原因

            string[] lines = System.IO.File.ReadAllLines(Server.MapPath("~/app_data/leave_reason.txt"));
            string[]    LSJ_LeaveReason_ZhuDong = lines[0].Split(' ');
           string[]  LSJ_LeaveReason_BeiDong = lines[1].Split(' ');
           rpt_zd.DataSource = LSJ_LeaveReason_ZhuDong;
           rpt_zd.DataBind();
           rpt_bd.DataSource = LSJ_LeaveReason_BeiDong;
           rpt_bd.DataBind();
        }


    }
}
