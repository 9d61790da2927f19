/*
 * Marks the hr_docs row with the query-string id as deleted by setting isdelete to 1, keeps the
 * row in place, and writes no response body.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 
 

namespace profile.profile.ajax
{
    public class doc_del : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SqlParameter[] parms = { new SqlParameter("@id", Request.QueryString["id"]) };
            string strsql = "update  hr_docs set isdelete=1 where  id=@id";
            DBHelper.Instance.ExeNonquery(strsql, parms);
        }
    }
}
