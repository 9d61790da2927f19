/*
 * Edits one free-text column of an employee's hr_history row; the t query value picks the column
 * and id picks the employee. Page_Load cleans both values on every request so the save handler can
 * use them, and it loads the text only on first view. btn_save_Click inserts the row if it is
 * absent and otherwise updates that column. Line breaks are stored as <br> and turned back into
 * newlines for editing.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace profile.profile
{
    public class Staff_Jl : System.Web.UI.Page
    {
        protected Label lbl_name;
        protected PlaceHolder pl_other;
        protected TextBox txt_contents;
        protected Button btn_save;

        private string uid = "";
        private string t = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            this.uid = Regex.Replace(Request.QueryString["id"] ?? "", @"[^\d]", "");
            // Only word characters are kept, because t is spliced in as a column name and as a
            // parameter name.
            this.t = Regex.Replace(Request.QueryString["t"] ?? "", @"\W", "");

            if (!Page.IsPostBack)
            {
                DataSet ds;

                ds = DBHelper.Instance.ExeDataSet(" select " + this.t + " from hr_history where uid=" + this.uid + " ; select displayname from hr_profiles where staffid=" + this.uid);
                // promote shows the promotion/raise title. Any other column shows the
                // health/leave/other title and reveals pl_other.
                if (this.t == "promote")
                {
                    lbl_name.Text = ds.Tables[1].Rows[0][0] + " 本公司晋升/加薪经历";
                }
                else
                {
                    lbl_name.Text = ds.Tables[1].Rows[0][0] + " 健康状况/离职原因/其他记录";
                    this.pl_other.Visible = true;
                }
                //载入
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    this.txt_contents.Text = dr[0].ToString().Replace("<br>", "\n");
                }
            }


        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            //  当建立新的对象的时候。比如说不存在，或者存在的时候
            SqlParameter[] ps = new SqlParameter[]{
             new SqlParameter("@uid",this.uid),
             new SqlParameter("@"+t,this.txt_contents.Text.Replace("\n","<br>"))
            };

            // Upsert keyed on uid: it inserts a row holding only uid and the t column, or updates
            // just that column. The parameter name comes from t, so t=promote gives @promote.
            string sql =
"\r\n if(not exists( select * from hr_history where uid=@uid))\r\n" +
"   begin\r\n" +
" insert into  hr_history (uid,"+t+") values (@uid,@"+t+")\r\n" +
"  end\r\n" +
"else\r\n" +
"begin\r\n"+
"update hr_history set  "+t+"=@"+t+" where uid=@uid\r\n" +
"end\r\n\r\n";
               DBHelper.Instance.ExeNonquery(sql, ps);
        }
    }

}
