/*
 * Pop-up for enrolling staff in a course session identified by the lid query string. On first load
 * it stores the session's course number in a hidden field, fills the department list and binds
 * matching staff into the left side of a mover control. The department, name and hide-enrolled
 * filters all rebuild that list through SearchUser. Add_Click inserts each person moved to the
 * right side into hr_course_users, skipping anyone already linked to that session, then reloads
 * the opener's member list and closes the window.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dotnetcms.Controls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class Pop_courseuser2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int lid;
                // A missing or non-numeric lid leaves lid at 0.
                int.TryParse(Request.QueryString["lid"], out lid);
                // The course number is kept in a hidden field so later postbacks, such as the
                // hide-enrolled filter, can read it without querying again.
                courseno.Value = DBHelper.Instance.ExeScalar(" select courseno from hr_courses where id=" + lid).ToString();
                BhMover1.LeftItems.Clear();

                InitDept();
                SearchUser();

            }
        }

        protected void Add_Click(object sender, EventArgs e)
        {

            // Unlike Page_Load, int.Parse here throws if lid is missing or not numeric.
            int lid = int.Parse(Request.QueryString["lid"]);

            BhMover1.LeftItems.Clear();
            string ck = "";
            string sql = "";

            // One connection and one command are reused for every selected person; the parameters
            // are cleared on each pass so the previous person's values do not carry over.
            SqlConnection conn1 = new SqlConnection(Helper.GetCon());
            SqlCommand myCmd1 = new SqlCommand();
            myCmd1.Connection = conn1;
            conn1.Open();

            foreach (ListItem li in BhMover1.RightItems)
            {
                // Guarded insert: a person already linked to this lid is skipped. Otherwise the
                // name, department, title and staff code are copied from hr_profiles for that
                // staffid.
                sql = @"
        
if (not exists(select * from hr_course_users where uid=@uid and lid=@lid))
begin
 insert into hr_course_users(lid,uid,cno,username,displayname,dept,title,staffcode)
   select @lid lid,@uid uid,@cno cno, enname, displayname, dept,title,staffcode from hr_profiles where staffid=@uid
   
   
end
            ";
                myCmd1.CommandText = sql;
                myCmd1.Parameters.Clear();
                myCmd1.Parameters.AddWithValue("@uid", li.Value);
                myCmd1.Parameters.AddWithValue("@lid", lid);
                myCmd1.Parameters.AddWithValue("@cno", courseno.Value);
                myCmd1.ExecuteNonQuery();


            }

            conn1.Close();


            // Points the opening window at the member list for this session, then closes the
            // pop-up.
            Page.RegisterClientScriptBlock("op", "<script>window.opener.location='learning_learning_users.aspx?lid=" + lid + "';window.close();</script>");

        }


        protected void Search_Click(object sender, EventArgs e)
        {

            BhMover1.LeftItems.Clear();


            SearchUser();

        }

        private void SearchUser()
        {

            string dept = ddl_dept.SelectedItem.Value;
            string displayname = txt_username.Text;




            string sql1 = " select staffid as id,staffcode,displayname,dept,enname,title  from v_profile where 1=1 ";

            // An empty selected value applies no department filter.
            if (dept != "")
            {
                sql1 = sql1 + " and dept=N'" + dept.Replace("'", "''") + "' ";
            }
            if (displayname != "")
            {
                // Substring match on display name; the N prefix keeps non-ASCII text as Unicode.
                sql1 = sql1 + " and displayname like N'%" + displayname.Replace("'", "''") + "%' ";

            }
            if (cb_hidecourse.Checked)
            {
                // Excludes anyone in hr_course_users with the same course number, which covers
                // every session sharing that number, not just this lid.
                sql1 = sql1 + " and staffid not in ( select distinct(uid) from hr_course_users  where cno='" + courseno.Value.Replace("'", "''") + "') ";
            }
            sql1 += "   order by dept asc ";
            var ds = DBHelper.Instance.ExeDataSet(sql1);

            // Rows bind with staffid (aliased as id) as the value and the display name as the
            // text.
            BhMover1.LeftListDataSource = ds;
            BhMover1.LeftListDataValueField = "id";
            BhMover1.LeftListDataTextField = "displayname";
            BhMover1.DataBind();



        }

        /// <summary>
        /// Appends one item per department that shows its head count: a department Sales with 12
        /// profiles gives the text "Sales(12)" and the value "Sales". Items are only appended, so
        /// Page_Load calls this once, on first load.
        /// </summary>
        public void InitDept()
        {
            string sql = " select dept, COUNT(*) c  from hr_profiles group by dept order by dept asc ";
            string v = "";
            string t = "";
            var ds = DBHelper.Instance.ExeDataSet(sql);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                t = dr["dept"].ToString() + "(" + dr["c"].ToString() + ")";
                v = dr["dept"].ToString();
                ddl_dept.Items.Add(new ListItem(t, v));
            }
        }

        protected void ddl_dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            SearchUser();
        }
        protected void cb_hidecourse_CheckedChanged(object sender, EventArgs e)
        {
            SearchUser();
        }
    }
}
