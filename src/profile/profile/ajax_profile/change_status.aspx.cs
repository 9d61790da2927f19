/*
 * Changes status in bulk. When saved with an option selected, every hr_profiles row whose staffid
 * appears in the id query list gets its status set to that option's text, and a success message
 * follows.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace profile.profile.ajax_profile
{
    public class change_status : System.Web.UI.Page
    {
        protected RadioButtonList rbl_status;
        protected RequiredFieldValidator requires;
        protected Button save;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void save_Click(object sender, EventArgs e)
        {
            if (rbl_status.SelectedItem != null)
            {
                string sql;
                string ids = Regex.Replace(Request.QueryString["id"] ?? "", @"[^\d,]", "");
                // The option's display text is stored, with quotes doubled. The reports match
                // status against literal text such as 在职 and 离职, so option texts must match those
                // exactly.
                sql = " update hr_profiles set status='" + rbl_status.SelectedItem.Text.Replace("'", "''") + "' where staffid in (" + ids + ");";
                DBHelper.Instance.ExeNonquery(sql);
                Helper.Result(this, "操作成功");
            }

        }
    }
}
