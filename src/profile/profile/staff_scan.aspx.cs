/*
 * Lists the scanned documents stored for one employee, newest first and excluding rows marked
 * deleted, and shows the employee's display name. The `staffid` query value is used only if it
 * parses as a long; otherwise it defaults to "0". One batched query returns the document list and
 * the name as two tables.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
 

namespace profile.profile
{
    public class staff_staff_scan : System.Web.UI.Page
    {
        protected Label lbl_name;
        protected Repeater rpt_scan;
        protected global::profile.UserControls.staff_bottom staff_bottom;

        public string staffid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["staffid"] != null)
            {
                long id;
                if (long.TryParse(Request.QueryString["staffid"], out id))
                    staffid = id.ToString();
            }
            
          
            string sql = " select doctype, id, samaccount,filename,docname,createdate,guid from  dbo.hr_docs where staffid=" + staffid + " and isdelete=0 order by id desc ;";
            sql += "  select displayname from hr_profiles where staffid=" + staffid;
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            rpt_scan.DataSource = ds.Tables[0];
            rpt_scan.DataBind();
            // With no matching profile, `Rows[0]` throws.
            lbl_name.Text = ds.Tables[1].Rows[0][0].ToString();
        }
    }
}
