#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;

#endregion

namespace Dotnet.Admin
{
    /// <summary>
    /// 修复拼音
    /// </summary>
    public partial class Users_Xfpinyin : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
           
        
        }

        protected void btn_fix_pin_Click(object sender, EventArgs e)
        {
            string sql = " select uid, displayname, pinyin from users_users   ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            sql = "";
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                sql += " update users_users set pinyin='" + Pinyin.GetFirst(r["displayname"].ToString()) + "' where uid=" +
                       r["uid"] + " ; ";

            }
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }
    }
}
