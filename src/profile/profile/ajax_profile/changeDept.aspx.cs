/*
 * Lets a user move one or more staff members to a department chosen from a dropdown of full
 * department names. On first load it fills the list. It shows the single-staff panel when the
 * query string has a staffid and the batch panel otherwise. Each panel's button posts back to its
 * own handler.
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
    public partial class changeDept : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string strSql = " select fulldeptname from hr_dept where fulldeptname<>''  order by fulldeptname asc  ";
                DataSet ds = DBHelper.Instance.ExeDataSet(strSql);
                // AppendDataBoundItems keeps the placeholder item added next, whose empty value
                // means no department was chosen. The bound items carry fulldeptname as both their
                // text and their value.
                ddl_dept.AppendDataBoundItems = true;
                ddl_dept.Items.Add(new ListItem("==所有部门==", ""));
                ddl_dept.DataSource = ds;
                ddl_dept.DataTextField = "fulldeptname";
                ddl_dept.DataBind();
                if (Request.QueryString["staffid"] != null)
                {
                    pnl_single.Visible = true;
                    pnl_batch.Visible = false;
                }
                else
                {
                    pnl_single.Visible = false;
                    pnl_batch.Visible = true;
                }
            }
       
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Choosing the placeholder skips the update, and the dialog stays open.
            if (ddl_dept.SelectedItem.Value != "")
            {
                string strdeptname = ddl_dept.SelectedItem.Text;
                // In batch mode the staff ids come from the URL-encoded id query value.
                string strSql = " update hr_profiles set  dept='" + strdeptname.Replace("'", "''") + "'  where staffid in (" + SqlIdList(Server.UrlDecode(Request.QueryString["id"])) + ");";
                DBHelper.Instance.ExeNonquery(strSql);
                // After saving, the parent page closes its layer dialog and reloads the staff
                // list.
                this.Page.RegisterClientScriptBlock("cls", "<script>parent.layer.closeAll();parent.window.location='../staff_list.aspx'; </script>");
            }
        }

        protected void btn_single_Click(object sender, EventArgs e)
        {
            string strdeptname = ddl_dept.SelectedItem.Text;
            if (Request.QueryString["staffid"] != "")
            {
                string strSql = " update hr_profiles set  dept='" + strdeptname.Replace("'", "''") + "'  where staffid=" + int.Parse(Request.QueryString["staffid"]);
                DBHelper.Instance.ExeNonquery(strSql);
            }

            // This script is registered whether or not the update ran, and it passes the chosen
            // name to parent.setdept. JavaScriptStringEncode keeps quotes in the name from
            // breaking the script string.
            this.Page.RegisterClientScriptBlock("cls", "<script>parent.layer.closeAll();parent.setdept('" + HttpUtility.JavaScriptStringEncode(strdeptname) + "'); </script>");
        }

        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }
    }
}
