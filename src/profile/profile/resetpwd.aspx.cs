/*
 * Sets the password of each staff id listed in the query string to the value Helper.Encrypt
 * returns for the entered text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class resetpwd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_submit_Click(object sender, EventArgs e)
        {
            string enpwd = Helper.Encrypt(txt_pwd.Text);

            // The encrypted text has its single quotes doubled before it goes into the SQL
            // literal.
            DBHelper.Instance.ExeNonquery(" update hr_profiles set pwd='" + (enpwd ?? "").Replace("'", "''") + "' where staffid in (" + SqlIdList(Request.QueryString["id"]) + ");");
            // Then closes the parent's layer dialog and sends the parent page back to
            // staff_list.aspx.
            this.Page.RegisterClientScriptBlock("cls", "<script>parent.layer.closeAll();parent.window.location='staff_list.aspx'; </script>");
        }

        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }
  
    }
}
