/*
 * Returns JSON counts of current staff, meaning status 在职 (employed) or 返聘 (rehired), grouped by
 * the column named in types. The counts can be bounded by join date and are limited by the user's
 * department filter.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


namespace helpdesk.helpdesk.ajax
{
    public class staff_report : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string sql = "";
            string types = Request["types"];//属性名

            types = Server.UrlDecode(types);
            // Keeps only word characters, so types can be used as a column name in both SELECT and
            // GROUP BY.
            types = Regex.Replace(types ?? "", @"\W", "");
            string dt1 = Request["dt1"];
            string dt2 = Request["dt2"];
            DataSet ds = new DataSet();

            // The department filter is computed once per session and then reused. It is appended
            // verbatim just before GROUP BY, so it must read as a continuation of the WHERE
            // clause.
            string pro_Filter = Session["filter"] as string;

            if (string.IsNullOrEmpty(pro_Filter))
            {
                pro_Filter = ProfileHelper.GetMyDeptFilter();//部门过滤保存
                Session["filter"] = pro_Filter;
            }

            sql = " select " + types + " as name, count(*) as value  from v_profile " +
                " where  (status='在职' or status='返聘' )  ";

            // An empty dt1 or dt2 leaves that side of the join-date range open.
            if (dt1 != "")
            {
                sql += " and joinin>='" + (dt1 ?? "").Replace("'", "''") + "' ";
            }
            if (dt2 != "")
            {
                sql += " and joinin<='" + (dt2 ?? "").Replace("'", "''") + "'";
            }

            sql += pro_Filter;

            sql += " group by " + types + " ";

            ds = DBHelper.Instance.ExeDataSet(sql);

            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));

        }
    }
}
