/*
 * Department list editor over users_dept. Load runs before the button handlers, so every postback
 * first drops the cached deptstring and dept entries. Add, delete and reorder then change the
 * table. Each of them redirects to the same URL, so a browser refresh does not repeat the post;
 * the one exception is a reorder in which no row is valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using DNHelper;

namespace Dotnet.Admin
{
    public class Users_Dept : AdmBase
    {
        protected LinkButton lb_delete;
        protected LinkButton lb_update_order;
        protected TextBox txt_catname;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txt_orderid;
        protected Button btn_add;
        protected GridView GridView1;
        protected SqlDataSource SqlDataSource1;

        private string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // 通知其他缓存失效
            if (Page.IsPostBack)
            {
                Cache.Remove("deptstring");
                Cache.Remove("dept");
            }
        }
        protected void btn_add_Click(object sender, EventArgs e)
        {
            sql = " insert into users_dept (catname,orderid) values(@catname,@orderid) ";
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@catname", txt_catname.Text);
                // orderid is passed as the raw text box string and left to the database to
                // convert.
                cmd.Parameters.AddWithValue("@orderid", txt_orderid.Text);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            Response.Redirect(Request.Url.PathAndQuery);
        }
        protected void lb_delete_Click(object sender, EventArgs e)
        {
            // Keeps only non-empty, all-digit pieces, so only numbers reach the IN list. For
            // example, an hf_ids value of "3, 7,,x1" becomes "3,7".
            string deleteids = string.Join(",", (Request["hf_ids"] ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0 && s.All(char.IsDigit)));
            // An empty or fully filtered list skips the delete but still redirects.
            if (deleteids != "")
            {
                sql = " delete from users_dept where id in (" + deleteids + ")";
                DBHelper.Instance.ExeNonquery(sql);
            }
            Response.Redirect(Request.Url.PathAndQuery);
        }
        protected void lb_update_order_Click(object sender, EventArgs e)
        {
            sql = "";
            string dept_id = "";
            string dept_order = "";
            foreach (GridViewRow row in GridView1.Rows)
            {
                dept_id = ((HiddenField)row.FindControl("hf_id")).Value;
                dept_order = ((TextBox)row.FindControl("txt_orderid")).Text;
                int orderValue;
                int idValue;
                // Rows whose order box or hidden id is not an integer are skipped. For example, an
                // order box holding "2a" leaves that department unchanged.
                if (!int.TryParse(dept_order, out orderValue) || !int.TryParse(dept_id, out idValue))
                {
                    continue;
                }
                // All updates are joined into one statement string and sent in a single call.
                sql += " update users_dept set orderid=" + orderValue + " where id=" + idValue + "; ";
            }
            // If no row parsed, nothing is executed and the page is not redirected.
            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
                Response.Redirect(Request.Url.PathAndQuery);
            }
        }
    }
}
