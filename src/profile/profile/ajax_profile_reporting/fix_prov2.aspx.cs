/*
 * Fills province2 in hr_profiles from each staff member's address2 when Button1 is clicked. The
 * province is the text before the first 省, else the text before the first 市, else empty; for
 * example X省Y市 gives X and Z市W区 gives Z.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.profile.ajax_profile_reporting
{ 
    public class fix_prov2 : System.Web.UI.Page
    { 
        protected HtmlForm form1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void Button1_Click(object sender, EventArgs e)
        { 
               DataSet rds= DBHelper.Instance.ExeDataSet(" select  staffid, address2 from v_profile  ");
               string tsql = "";
               string add2 = "";
               foreach (DataRow dr in rds.Tables[0].Rows)
               {
                   add2 = dr["address2"].ToString();
                   if (add2.Contains("省"))
                       add2 = add2.Split('省')[0];
                   else if (add2.Contains("市"))
                       add2 = add2.Split('市')[0];
                       else
                       add2 = "";

                   // All updates are joined into one batch and run in a single call; staffid goes
                   // in unquoted, so it is expected to be numeric.
                   tsql = tsql + " update hr_profiles set province2='" + add2.Replace("'", "''") + "' where staffid=" + dr["staffid"] + "; ";
               }
                 // With no profile rows nothing runs and 操作成功 is not passed to Helper.Result.
                 if (tsql != "")
                 {
                     DBHelper.Instance.ExeNonquery(tsql);
                     Helper.Result(this, "操作成功");
                 }
        }
    }
}
