/*
 * Fills the department drop-down on the first request only, so postbacks do not add the items a
 * second time.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace profile.profile
{
    public partial class learning_detail_userbylid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitDept();

            }
        }

        /// <summary>
        /// Each hr_dept name becomes both the text and the value of an item, listed in ascending
        /// path order.
        /// </summary>
        public void InitDept()
        {

            string ssql = " select deptname  from hr_dept   order by path asc ";
            string bindvalue = "";
            string bindname = "";

            DataSet ds = DBHelper.Instance.ExeDataSet(ssql);
            foreach (DataRow r in ds.Tables[0].Rows)
            {

                bindname = r["deptname"] + "";
                bindvalue = r["deptname"].ToString();
                ddl_dept.Items.Add(new ListItem(bindname, bindvalue));

            }
        }
    }
}
