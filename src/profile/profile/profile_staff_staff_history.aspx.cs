/*
 * Shows a staff member's history grids, each fed by its own SqlDataSource inside an UpdatePanel,
 * with the staff name in a label. After a SqlDataSource deletes a row, its Deleted handler passes
 * the staffid from the query string to the matching HistoryHelper reset method.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace profile.profile
{
    public class profile_staff_staff_history : System.Web.UI.Page
    {
        protected ScriptManager ScriptManager1;
        protected Label lbl_name;
        protected UpdatePanel up_edu;
        protected GridView gv_edu;
        protected SqlDataSource sds_edu;
        protected UpdatePanel up_works;
        protected GridView gv_works;
        protected SqlDataSource sds_works;
        protected UpdatePanel up_tech;
        protected GridView GridView1;
        protected SqlDataSource sds_tech;
        protected UpdatePanel up_promote;
        protected GridView GridView2;
        protected SqlDataSource sds_promote;
        protected UpdatePanel up_jc;
        protected GridView GridView3;
        protected SqlDataSource sds_jc;
        protected UpdatePanel up_other;
        protected GridView GridView4;
        protected SqlDataSource sds_other;

        public string staffid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so the Deleted handlers receive the
            // current staffid.
            staffid = Request.QueryString["staffid"];
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            // int.Parse throws if staffid is missing or not a number. For an unknown id no row
            // comes back, and Rows[0] throws.
            DataSet ds = DBHelper.Instance.ExeDataSet(" select displayname from hr_profiles where staffid=" + int.Parse(staffid));
            lbl_name.Text = ds.Tables[0].Rows[0][0].ToString();

        }


        /// <summary>
        /// Returns the text after the last '/'; for example, "files/2/a.pdf" gives "a.pdf". With no
        /// slash, LastIndexOf returns -1, so the whole text comes back, and null gives an empty
        /// string.
        /// </summary>
        public string GetName(object _name)
        {
            string _sname=_name+"";
            return _sname.Substring(_sname.LastIndexOf("/") + 1);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the education grid's delete command. Each handler below does the same for its
        /// own grid, with its own reset method.
        /// </summary>
        protected void sds_edu_Deleted(object sender, SqlDataSourceStatusEventArgs e)
        {
            HistoryHelper.ResetEdu(staffid);
        }

        protected void sds_works_Deleted(object sender, SqlDataSourceStatusEventArgs e)
        {
            HistoryHelper.ResetWorks(staffid);
        }

        protected void sds_tech_Deleted(object sender, SqlDataSourceStatusEventArgs e)
        {
            HistoryHelper.ResetTech(staffid);
        }

        protected void sds_promote_Deleted(object sender, SqlDataSourceStatusEventArgs e)
        {
            HistoryHelper.ResetPromote(staffid);
        }
        protected void sds_jc_Deleted(object sender, SqlDataSourceStatusEventArgs e)
        {
            HistoryHelper.ResetJc(staffid);
        }

        protected void sds_other_Deleted(object sender, SqlDataSourceStatusEventArgs e)
        {
            HistoryHelper.ResetOther(staffid);
        }
    }
}
