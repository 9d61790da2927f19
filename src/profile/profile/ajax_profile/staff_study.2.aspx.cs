using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace profile.profile.ajax_profile
{
    public partial class staff_study : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string sql = "";
            string t = Request["t"];
            DataSet ds = new DataSet();

            switch(t)
            {
                case "study":
                    sql = " select " + t + " as name, count(*) as value  from v_profile group by " + t + " order by count(*) desc  ";
                    break;

                case "position":
                    sql = " select " + t + " as name, count(*) as value  from v_profile group by " + t + " order by count(*) desc  ";
                    break;

                case "benke1":
                    sql = "select dept as name, COUNT(*) as value from v_profile where study in ('学士' , '硕士' , '博士')  group by dept  order by count(*) desc";
                    break;

                case "benke2":
                    sql = "select dept as name, COUNT(*) as value from v_profile where   study not in ('学士' , '硕士' , '博士')  group by dept  order by count(*) desc";
                    break;
            }
            ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));
        }
    }
}
