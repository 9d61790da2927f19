/*
 * Sets the prop field of several hr_profiles rows at once to the text of the selected radio
 * option, then shows a success message.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace profile.profile.ajax_profile
{
    public class change_prop : System.Web.UI.Page
    {
        protected RadioButtonList rbl_prop;
        protected RequiredFieldValidator requires;
        protected Button save;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void save_Click(object sender, EventArgs e)
        {
            // Nothing is written when no option is selected.
            if (rbl_prop.SelectedItem != null)
            {
                string sql;
                // id is a comma-separated staffid list such as 3,7,12; everything except digits
                // and commas is removed before it goes into the IN list.
                string ids = Regex.Replace(Request.QueryString["id"] ?? "", @"[^\d,]", "");
                sql = " update hr_profiles set prop='" + rbl_prop.SelectedItem.Text.Replace("'", "''") + "' where staffid in (" + ids + ");";
                DBHelper.Instance.ExeNonquery(sql);
                Helper.Result(this, "操作成功");
            }
        }
    }
}
