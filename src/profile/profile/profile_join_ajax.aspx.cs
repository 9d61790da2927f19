/*
 * Handles edits to the hr_data_joinin onboarding records, chosen by the t request value. It can
 * delete rows, set a boolean column, mark rows as handled, change the join date or staff code, or
 * insert a new record. Each branch tests t on its own and builds its own statement. Id lists pass
 * through SqlIdList, free text has single quotes doubled, and the insert uses SqlParameters.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile
{
    public partial class staff_join_ajax : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Request["id"];
            string strSql = "";

            int uid = UserHelper.GetUserId;
            string username = UserHelper.GetUserName;

            //删除记录
            if (Request["t"] == "delete_join")
            {
                string idss = SqlIdList(Server.UrlDecode(Request["id"]));
                 strSql = " delete from hr_data_joinin where  id in (" + idss + ") ";
                DBHelper.Instance.ExeNonquery(strSql);
            }


            //单元格编辑 值状况
            if (Request["t"] == "status")
            {
                // Any value other than the exact string "true" stores 0.
                string value = Request["value"];
                string field = Request["field"];
                string setval = (value == "true") ? "1" : "0";
                // The column name is spliced into the SQL because it cannot be a parameter, so it
                // must look like a plain identifier such as has_idcard. Any other name skips the
                // update.
                if (System.Text.RegularExpressions.Regex.IsMatch(field ?? "", "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    // This branch uses id as given, without the URL decoding the other branches
                    // apply.
                    strSql = "update hr_data_joinin set " + field + "=" + setval + " where id=" + SqlIdList(ids);
                    DBHelper.Instance.ExeNonquery(strSql);
                }
            }

            //办理信息
            if (Request["t"] == "isjoin")
            {
                string idss = SqlIdList(Server.UrlDecode(Request["id"]));
                // Marks the rows as handled, recording the database server's current time and the
                // logged-in user's name.
                strSql = "update hr_data_joinin set isok=1, okdate=getdate(),okname='" + (username ?? "").Replace("'", "''") + "'   where  id in (" + idss + ") ";
                DBHelper.Instance.ExeNonquery(strSql);
            }

          //入职日期变更
            if (Request["t"] == "chane_date")
            {
                 // The new date is written as a quoted string literal after its single quotes are
                 // doubled.
                 string joindate = (Request["value"] ?? "").Replace("'", "''");
                string idss = SqlIdList(Server.UrlDecode(Request["id"]));
                strSql = "update hr_data_joinin set joindate='" + joindate + "'   where  id in (" + idss + ") ";
                DBHelper.Instance.ExeNonquery(strSql);

            }
            if (Request["t"] == "chane_staffcode")
            {
                // The staff code is stored as text on every listed row.
                string staffcode = (Request["value"] ?? "").Replace("'", "''");
                string idss = SqlIdList(Server.UrlDecode(Request["id"]));
                strSql = "update hr_data_joinin set staffcode='" + staffcode + "'   where  id in (" + idss + ") ";
                DBHelper.Instance.ExeNonquery(strSql);

            }
            //新增办理
            if (Request["t"] == "new")
            {
                string displayname = Server.UrlDecode( Request["displayname"]);
                string dept =Server.UrlDecode( Request["dept"]);
                string title = Server.UrlDecode(Request["title"]);
                string joindate = Server.UrlDecode(Request["joindate"]);
                string staffcode = Server.UrlDecode(Request["staffcode"]); 

                // In this branch has_offier and has_labguide are always stored as empty strings;
                // the other has_ flags are taken from the request as sent.
                string has_offier = "";
                string has_idcard = Request["has_idcard"];
                string has_leaveform = Request["has_leaveform"];
                string has_healthform = Request["has_healthform"];
                string has_gradcert = Request["has_gradcert"];
                string has_procert = Request["has_procert"];
                string has_bankcard = Request["has_bankcard"];
               string has_labguide = "";
                string has_contract = Request["has_contract"];

                // Every value is passed as a parameter, so names and dates need no quoting.
                // opdate, opuid and opname come from the server clock and the current user.
                SqlParameter[] p = {
               new SqlParameter("@displayname",displayname),
               new SqlParameter("@dept",dept),
               new SqlParameter("@title",title),
               new SqlParameter("@joindate",joindate),
               new SqlParameter("@has_offier",has_offier),
               new SqlParameter("@has_idcard",has_idcard),
               new SqlParameter("@has_leaveform",has_leaveform),
               new SqlParameter("@has_healthform",has_healthform),
               new SqlParameter("@has_gradcert",has_gradcert),
               new SqlParameter("@has_procert",has_procert),
               new SqlParameter("@has_bankcard",has_bankcard),
               new SqlParameter("@has_labguide",has_labguide),
               new SqlParameter("@has_contract",has_contract),
               new SqlParameter("@opdate",DateTime.Now),
               new SqlParameter("@opuid",UserHelper.GetUserId),
               new SqlParameter("@opname",UserHelper.GetUserName),
               new SqlParameter("@staffcode",staffcode)
                                   };


                strSql = @"INSERT INTO  hr_data_joinin (
                 displayname, dept , title , joindate
                ,has_offier ,has_idcard ,has_leaveform
                ,has_healthform ,has_gradcert,has_procert
                ,has_bankcard   ,has_labguide ,has_contract
               ,opdate ,opuid , opname, staffcode)
   
VALUES  (


                 @displayname, @dept , @title , @joindate
                ,@has_offier ,@has_idcard ,@has_leaveform
                ,@has_healthform ,@has_gradcert,@has_procert
                ,@has_bankcard   ,@has_labguide ,@has_contract
               ,@opdate ,@opuid , @opname,@staffcode
)
 


";
                DBHelper.Instance.ExeNonquery(strSql, p);
            
            }
 

        }

        /// <summary>
        /// Keeps only the parts that parse as long, so "1,abc,2" becomes "1,2".
        /// </summary>
        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }
    }
}
