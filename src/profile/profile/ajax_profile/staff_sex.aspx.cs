/*
 * Returns gender-related chart data as JSON, chosen by the t request value. The options are the
 * overall sex split, male and female counts for the top provinces, and male or female counts per
 * department or education level. Each result has name and value columns, and pro2 adds a group
 * column.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


namespace profile.profile.ajax_profile
{
    public class staff_sex : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string sql = "";
            string t = Request["t"];

            DataSet ds = new DataSet();

            switch (t)
            {
                case "sex": //性别占比
                    sql = " select " + t + " as name, count(*) as value  from v_profile group by " + t + " order by count(*) desc  ";
                    break;

                case "pro2": // 籍贯占比 额外处理
                    
                    // First finds the eight provinces with the most staff, counting both sexes. It
                    // then counts men and women in those provinces separately and stacks the two
                    // sets with UNION ALL, tagging each row 男 or 女 in group. A province with no
                    // staff of one sex has no row in that half, so either half can have fewer than
                    // eight rows.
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

                case "deptman": // 部门男比例
                    // The N prefix makes the literal Unicode, so the Chinese value compares
                    // correctly.
                    sql = " select dept as name,COUNT(*) as value  from v_profile where sex=N'男' group by dept order by count(*) desc  ";

                    break;
                case "deptwoman": //部门女比例
                    sql = " select dept as name,COUNT(*) as value  from v_profile where sex=N'女' group by dept order by count(*) desc  ";
                    break;
                case "studyman": //学历 男比例
                    sql = " select study as name,COUNT(*) as value  from v_profile where sex=N'男' group by study order by count(*) desc  ";
                    break;

                case "studywoman": //学历 女比例
                    sql = " select study as name,COUNT(*) as value  from v_profile where sex=N'女' group by study order by count(*) desc  ";
                    break;
                default:
                    break;
            }

            ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));

        }
    }
}
