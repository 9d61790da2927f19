/*
 * Shows a staff member's history in six groups, each made of an UpdatePanel, a GridView and a
 * SqlDataSource. After a row is deleted through any of the six data sources, it calls the matching
 * HistoryHelper reset method for the current staffid. The staffid comes from the query string on
 * every request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace profile.profile
{
    public class Staff_staff_history : System.Web.UI.Page
    {
        protected ScriptManager ScriptManager1;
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
        protected global::profile.UserControls.staff_bottom staff_bottom;

        public string staffid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Overwrites the "0" default on every request, so it is null when the query string has
            // no staffid; the Deleted handlers pass this value on.
            staffid = Request.QueryString["staffid"];

            if (!this.Page.IsPostBack)
            {
                Bind();
               
            }
        }

        protected void Bind()
        {

        }

      

        /// <summary>
        /// Returns the text after the last '/', so "docs/2/a.pdf" gives "a.pdf". With no '/',
        /// LastIndexOf gives -1, the start becomes 0 and the whole string is returned; null becomes
        /// "" through the concatenation.
        /// </summary>
        public string GetName(object _name)
        {
            string name = _name + "";

            int i = name.LastIndexOf("/") + 1;
            return name.Substring(i);
        }

     
        protected void btnSave_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deleted fires once sds_edu's delete command has run, and the five handlers below follow
        /// the same pattern for their own data source.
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
