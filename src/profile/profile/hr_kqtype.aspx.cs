/*
 * Adds attendance types, each with a full name, short name, note and background color, to
 * hr_kqtype, the table hr_kqlist reads for its color legend.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq;
using System.Data.SqlClient;
 

namespace profile.profile
{
    public class hr_kqtype : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txt_fullname;
        protected System.Web.UI.WebControls.TextBox txt_name;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.DropDownList ddl_color;
        protected System.Web.UI.WebControls.TextBox txt_note;
        protected System.Web.UI.WebControls.Button btn_add;
        protected System.Web.UI.WebControls.GridView GridView1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1; 
     
        
        protected void Page_Load(object sender, EventArgs e)
        {
           
         
        }

        protected void btn_add_Click(object sender,EventArgs e)
        {
            // A color must be chosen. An empty selection passes a message to Helper.Result and
            // returns before anything is written.
            if(ddl_color .SelectedItem .Value=="")
            {
                Helper.Result(this, "请选择背景颜色");
                return;
            }
            SqlParameter[] parms = {
                new SqlParameter("@fullname", txt_fullname.Text),
                new SqlParameter("@name", txt_name.Text),
                new SqlParameter("@note", txt_note.Text),
                new SqlParameter("@color", ddl_color.SelectedItem.Value)
            };
            // Values go in as parameters, so the text fields are stored as typed. Name and full
            // name are not checked for duplicates here.
            string strsql = " insert into hr_kqtype (fullname,name,note,color) values(@fullname,@name,@note,@color) ";
            DBHelper.Instance.ExeNonquery(strsql, parms);
            // Redirecting to the same path and query turns the post into a fresh GET, so the page
            // reloads with the new type and a browser refresh does not insert it again.
            Response.Redirect(Request.Url.PathAndQuery);
        }
 
    }
}
