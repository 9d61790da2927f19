/*
 * Returns education and position chart data as JSON for the t request value. It gives either a
 * count per study or position value, or per-department counts of staff in one of two education
 * bands.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


namespace profile.profile.ajax_profile
{
    public class staff_study : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string sql = "";
            string t = Request["t"];

            DataSet ds = new DataSet();

            switch (t)
            {
                case "study": //学历
                case "position": //职位
                    // t can only be one of these two case labels here, so the spliced column name
                    // is always study or position.
                    sql = " select " + t + " as name, count(*) as value  from v_profile group by " + t + " order by count(*) desc  ";
                    break;
                case "benke1":
                    // benke1 counts 本科, 硕士 and 博士 (bachelor, master, doctorate); benke2 counts 大专,
                    // 高中, 初中 and 技校 (junior college, senior high, junior high, technical school).
                    sql = "select dept as name, COUNT(*) as value from v_profile where study='本科' or study='硕士' or study='博士' group by dept  order by count(*) desc";
                    break;
                case "benke2":
                    sql = "select dept as name, COUNT(*) as value from v_profile where  study='大专' or study='高中' or study='初中' or study='技校'  group by dept  order by count(*) desc";
                    break;
                default:
                    break;
            }

            ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));

        }
    }
}
