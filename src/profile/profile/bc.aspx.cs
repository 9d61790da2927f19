/*
 * Adds a shift type: it requires a background colour, inserts the name, both values and the colour
 * into hr_bc with single quotes doubled, then redirects to the same URL so a browser refresh does
 * not post the form again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class bc : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            if(ddl_color.SelectedItem.Value=="")
            {
                Helper.Result(this, "请选择背景颜色");
                return;
            }


            string sql = @" insert into hr_bc (name,value1,value2,color) values(N'" + txt_name.Text.Replace("'", "''") + "','" + txt_value1.Text.Replace("'", "''") +"','" + txt_value2.Text.Replace("'", "''") + "','"+ ddl_color.SelectedItem.Value.Replace("'", "''") + @"') ";
            DBHelper.Instance.ExeNonquery(sql);
         
            Response.Redirect(Request.Url.PathAndQuery);
        }
    }
}
