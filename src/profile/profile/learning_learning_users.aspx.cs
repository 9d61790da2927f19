/*
 * Fills the department drop-down with each distinct department from hr_profiles on first load;
 * this code does no other binding and handles no other events.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class learning_learning_users : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitDept();
            }
        }

        /// <summary>
        /// The department name serves as both the text and the value. Items are only appended, so
        /// this runs only on first load.
        /// </summary>
        public void InitDept()
        {
            string sql = " select dept from hr_profiles group by dept order by dept asc ";
            string v = "";
            string t = "";
            var ds = DBHelper.Instance.ExeDataSet(sql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                t = dr["dept"].ToString();
                v = dr["dept"].ToString();
                ddl_dept.Items.Add(new ListItem(t, v));
            }
        }


    }
}
