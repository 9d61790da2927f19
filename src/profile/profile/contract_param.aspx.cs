/*
 * Adds a contract type entry to hr_config and refreshes the grid that shows those entries.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data.SqlClient;

using Trirand.Web.Mvc;

namespace profile.profile
{
    public partial class contract_param : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Stores the form as one hr_config row with types fixed to "contracttype". txt_filename
        /// goes to pname, txt_year to pvalue, and txt_shiyongmonth to pid. int.Parse throws on
        /// empty or non-numeric text before anything is written. The grid is rebound afterwards so
        /// the new entry shows.
        /// </summary>
        protected void btn_add_Click(object sender, EventArgs e)
        {

            string name=txt_name.Text;
            string types="contracttype";
            string pname = txt_filename.Text;
            string pvalue=txt_year.Text;

            string orderid = txt_orderid.Text;


            int pid= int.Parse(txt_shiyongmonth.Text);
            string sql = @"
             insert into hr_config (name,types,pname,pvalue,pid,orderid) values 
(@name,@types,@pname,@pvalue,@pid,@orderid);
            ";

            SqlParameter[] parms = new SqlParameter[]{
            
                new SqlParameter("@name",name),
                  new SqlParameter("@types",types),
                    new SqlParameter("@pname",pname),
                      new SqlParameter("@pvalue",pvalue),
                        new SqlParameter("@pid",pid),
                        new SqlParameter("@orderid",orderid),
            };

            DBHelper.Instance.ExeNonquery(sql, parms);
            this.GridView1.DataBind();
        }
    }
}
