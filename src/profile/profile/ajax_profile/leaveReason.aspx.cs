/*
 * Fills two repeaters from the first two lines of app_data/leave_reason.txt, splitting each line
 * on single spaces. The file needs at least two lines, and consecutive spaces produce empty
 * entries.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.IO;

namespace profile.profile.ajax_profile
{
    public partial class leaveReason : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string[] lines =  File.ReadAllLines(Server.MapPath(@"~/app_data/leave_reason.txt"));//获取
            string[] zd = lines[0].Split(' ');//第一行
            string[] bd = lines[1].Split(' ');//第二行
            rpt_zd.DataSource = zd;
            rpt_zd.DataBind();
            rpt_bd.DataSource = bd;
            rpt_bd.DataBind();

        }
    }
}
