/*
 * Admin page class built on AdmBase whose own Page_Load handler is empty, so loading it runs no
 * code here.
 */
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
    }
}
