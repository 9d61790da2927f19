/*
 * Recomputes the pinyin column of every user from the display name through Pinyin.GetFirst,
 * sending all updates as one batch.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace Dotnet.Admin
{
    public partial class Users_Xfpinyin : AdmBase
    {
        protected void btn_fix_pin_Click(object sender, EventArgs e)
        {

            string sql = " select uid, displayname, pinyin from users_users   ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            sql = "";
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A null from GetFirst is stored as an empty string, and single quotes are doubled
                // before the value is quoted.
                sql = sql + " update users_users set pinyin='" +  (Pinyin.GetFirst(dr["displayname"].ToString()) ?? "").Replace("'", "''")  + "' where uid=" + dr["uid"] + " ; ";
            }
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }


    }
}
