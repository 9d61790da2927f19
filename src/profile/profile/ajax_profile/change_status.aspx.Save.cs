/*
 * Sets the status of the staff profiles whose ids arrive as a comma-separated query string, then
 * closes the parent dialog and sends the parent to the staff list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax_profile
{
    public partial class change_status : System.Web.UI.Page
    {
        protected void save_Click(object sender, EventArgs e)
        {
            // Nothing is saved or closed unless a status is selected.
            if (rbl_status.SelectedItem != null)
            {
                // The status is the selected item's text, with each quote doubled for the SQL
                // literal.
                string strSql =" update hr_profiles set status='" + rbl_status.SelectedItem.Text.Replace("'", "''") + "' where staffid in (" + SqlIdList(Request.QueryString["id"]) + ");";
                DBHelper.Instance.ExeNonquery(strSql);
                this.Page.RegisterClientScriptBlock("cls", "<script>parent.layer.closeAll();parent.window.location='../staff_list.aspx'; </script>");
            }
        }

        private static string SqlIdList(string ids)
        {
            // Only the parts that parse as long are kept. For example, "3,x,5" becomes "3,5", and
            // a null query string yields an empty list.
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }
    }
}
