/*
 * Lists active staff who have no hr_learning_users record for the course of the given lid, and
 * binds them to lv_member on every render.
 */
using System;
using DNHelper;
using System.Data;

namespace profile.profile
{
    public partial class notlearning_userbylid : System.Web.UI.Page
    {
        protected void Page_PreRender(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {
            int lid;
            // A missing or non-numeric lid returns early and leaves the list unbound.
            if (!int.TryParse(Request.QueryString["lid"], out lid))
                return;
            // lid is an int here, so the concatenation adds only digits.
            string cno = DBHelper.Instance.ExeScalar(" select courseno from hr_courses_detail where id="+lid).ToString();


            string sql;
            sql = " select staffid as id,staffcode,displayname,dept,enname, title, status  from hr_profiles  where status='在职' ";
            // cno comes from the database, and doubling its single quotes keeps it one SQL string
            // literal.
            sql += " and staffid not in ( select distinct(uid) from hr_learning_users where cno='"+cno.Replace("'", "''")+"') ";
            sql += "   order by dept asc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            lv_member.DataSource = ds;
            lv_member.DataBind();
        }
    }
}
