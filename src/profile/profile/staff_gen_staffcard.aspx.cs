/*
 * On first load, shows the display name, department and staff code of the staff member whose id
 * comes from the query string, reduced to digits.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;//正则使用的库

namespace profile.profile
{
    public class staff_gen_staffcard : System.Web.UI.Page
    {
        protected Label lbl_displayname;
        protected Label lbl_dept;
        protected Label lbl_staffcode;

        /// <summary>
        /// Public so page markup can read the staff code too. It stays empty on postbacks because
        /// it is set only on first load.
        /// </summary>
        public string staffcode = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)//首次加载
            {
                string staffid = Regex.Replace(Request.QueryString["id"] ?? "", @"[^\d]", "");
                // Expects a matching hr_profiles row; with no match, Rows[0] throws.
                DataSet ds = DBHelper.Instance.ExeDataSet(" select displayname,dept, staffcode from hr_profiles where staffid=" + staffid);

                lbl_displayname.Text = ds.Tables[0].Rows[0]["displayname"].ToString();
                staffcode = lbl_staffcode.Text = ds.Tables[0].Rows[0]["staffcode"].ToString();
                lbl_dept.Text = ds.Tables[0].Rows[0]["dept"].ToString();

            }

        }

    }
}
