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
    public partial class staff_sex : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string sql = "";
            string t = Request["t"];
            DataSet ds = new DataSet();

            switch (t)
            {
                case "sex":
                    sql = " select " + t + " as name, count(*) as value  from v_profile group by " + t + " order by count(*) desc  ";
                    break;
                case "pro2":
                    sql = @"
 select * from
 (
 select top 8 province2 as name,COUNT(*) as value, '男' as [group]   from v_profile where   sex='男' and province2 
in (

select top 8 province2 as name  from v_profile where  sex='男' or sex='女'  group by province2 order by count(*) desc
)
group by province2 order by count(*) desc
) A

union  all  

select * from
(
 select top 8 province2 as name,COUNT(*) as value, '女' as [group]   from v_profile where   sex='女' and province2 
in (

select top 8 province2 as name  from v_profile where  sex='男' or sex='女'  group by province2 order by count(*) desc
)
group by province2 order by count(*) desc
) B
";
                    break;
                case "deptman":
                    sql = " select dept as name,COUNT(*) as value  from v_profile where sex=N'男' group by dept order by count(*) desc  ";
                    break;
                case "deptwoman":
                    sql = " select dept as name,COUNT(*) as value  from v_profile where sex=N'女' group by dept order by count(*) desc  ";
                    break;
                case "studyman":
                    sql = " select study as name,COUNT(*) as value  from v_profile where sex=N'男' group by study order by count(*) desc  ";
                    break;
                case "studywoman":
                    sql = " select study as name,COUNT(*) as value  from v_profile where sex=N'女' group by study order by count(*) desc  ";
                    break;
            }
            ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));
        }
    }
}
