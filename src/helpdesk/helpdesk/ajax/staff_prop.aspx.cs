/*
 * Answers an AJAX request with head counts from hr_profiles, grouped by one column the caller
 * names and narrowed by optional filters. Filter values are taken from the query string,
 * URL-decoded and have single quotes doubled before they are joined into the SQL text. The grouped
 * table is written out as JSON, or as {} when no row matches.
 */
using System.Data;  
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;  

namespace helpdesk.helpdesk.ajax
{
    public class staff_prop : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
            string sql = ""; 

            string sType = Request["types"] ?? "";
            sType = Server.UrlDecode(sType).ToString();
            string sDept = Server.UrlDecode(Request["dept"] ?? "").ToString();
            string sTitle = Server.UrlDecode(Request["title"] ?? "").ToString(); 
            string sPosition = Server.UrlDecode(Request["position"] ?? "").ToString();
            string sStudy = Server.UrlDecode(Request["study"] ?? "").ToString();
            string sStatus = Server.UrlDecode(Request["status"] ?? "").ToString();
            string dt1 = Request["dt1"] ?? "";
            string dt2 = Request["dt2"] ?? ""; 
            DataSet ds = new DataSet();

            // The types value becomes a column name in both SELECT and GROUP BY, so anything other
            // than word characters ends the request with an empty object.
            if (!Regex.IsMatch(sType, @"^\w+$"))
            {
                Response.Write("{}");
                return;
            }

            string conditions = ""; 
            // Department matches by substring through LIKE, while the filters below need an exact
            // match; every appended clause begins with and, which the 1=1 in the query makes
            // valid.
            if (sDept != "")
            {
                conditions = conditions + " and dept like '%" + SqlText(sDept) + "%' ";
            }
            if (sTitle != "")
            {  
                conditions = conditions + " and title='" + SqlText(sTitle) + "'";
            }
            if (sPosition != "")
            {
                conditions = conditions + " and position='" + SqlText(sPosition) + "'";
            }
            if (sStudy != "")
            {
                conditions = conditions + " and study='" + SqlText(sStudy) + "'";
            }
            if (sStatus != "")
            {
                conditions = conditions + " and status='" + SqlText(sStatus) + "'";
            }
            // The date bounds are inclusive and, unlike the other fields, are used without URL
            // decoding.
            if (dt1 != "")
            {
                conditions = conditions + " and joinin>='" + SqlText(dt1) + "' ";
            }
            if (dt2 != "")
            {
                conditions = conditions + " and joinin<='" + SqlText(dt2) + "'";
            } 
             sql = " select " + sType + " as name, count(*) as value  from hr_profiles  where  1=1  ";
             sql = sql +  conditions;
             sql = sql + " group by " + sType + " ";  
            ds = DBHelper.Instance.ExeDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
                Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));
            else
                Response.Write("{}");
        } 

        /// <summary>
        /// Doubles each single quote so the value stays one SQL string literal, for example ab'c
        /// becomes ab''c; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
