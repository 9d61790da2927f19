/*
 * Pop-up page that records a leave reason for one or more leave records. On first load it fills
 * two repeaters with choice words read from a text file. On save it writes the typed reason to
 * every hr_data_leave row whose id is in the uids query string, then closes the parent's layers
 * and sends the parent to staff_leave.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace profile.profile
{
    public partial class Pop_LeaveReason : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The file must have at least two lines: line one feeds rpt_zd and line two feeds
                // rpt_bd, each split on single spaces into one repeater item per word.
                string[] lines = File.ReadAllLines(Server.MapPath("~/app_data/leave_reason.txt"));
                string[] rpt_zd_txt = lines[0].Split(' ');
                string[] rpt_bd_txt = lines[1].Split(' ');
                rpt_zd.DataSource = rpt_zd_txt;
                rpt_zd.DataBind();

                rpt_bd.DataSource = rpt_bd_txt;
                rpt_bd.DataBind();
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            string reason = txt_reason.Text;
            // A null query value becomes empty through + "", and only entries that parse as
            // integers survive, so "12, x,7" becomes "12,7" for the IN list.
            string uids = string.Join(",", (Request.QueryString["uids"] + "").Split(',').Select(x => x.Trim()).Where(x => { int n; return int.TryParse(x, out n); }));
            // Doubling single quotes keeps the reason inside the SQL string literal.
            string sql = " update hr_data_leave set leavereason='" + reason.Replace("'", "''") + "' where id in (" + uids + "); ";
            DBHelper.Instance.ExeNonquery(sql);

            Page.RegisterClientScriptBlock("cls", "<script>parent.layer.closeAll();parent.window.location='staff_leave.aspx'; </script>");
        }
    }
}
