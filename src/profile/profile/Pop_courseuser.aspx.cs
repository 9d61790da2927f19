/*
 * Lets a user pick staff in a popup and enrol them in a course session. On first load, the course
 * number is looked up from the session id in the lid query value and kept in a hidden field. The
 * department list is then filled, and active staff are listed in the mover control's left list;
 * the filter controls and the search button rebuild that list. Adding writes each right-hand entry
 * into hr_learning_users with that session id and course number, skipping staff already enrolled.
 * It then reloads the opener page and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class Pop_courseuser : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The hidden field carries the course number across postbacks, where Add_Click and
                // the hide-enrolled filter both read it.
                courseno.Value = DBHelper.Instance.ExeScalar(" select courseno from hr_courses_detail where id='" + Request.QueryString["lid"].Replace("'", "''") + "'").ToString();

                BhMover1.LeftItems.Clear();
                InitDept();

                SearchUser();


            }
        }


        protected void Add_Click(object sender, EventArgs e)
        {
            int lid = int.Parse(Request.QueryString["lid"]);

            BhMover1.LeftItems.Clear();
            string sql2 = "";
            string sql = "";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@cno", courseno.Value));
            int n = 0;

            foreach (ListItem li in BhMover1.RightItems)
            {

                // One IF NOT EXISTS/INSERT block is added per selected person, numbered by n:
                // three people give @uid0, @uid1 and @uid2 sharing one @cno, so the whole batch
                // runs in a single call. lid was parsed to an int above, so it goes into the text
                // directly.
                sql = sql + "\r\n        \r\nif (not exists(select * from hr_learning_users where uid=@uid" + n + " and lid=" + lid + "))\r\nbegin\r\n  insert into hr_learning_users(uid,lid,cno)values(@uid" + n + "," + lid + ",@cno)\r\nend\r\n            ";
                parameters.Add(new SqlParameter("@uid" + n, li.Value));
                n++;
            }

            // With nothing on the right the batch stays empty and no database call is made.
            if (sql != "")
            {

                DBHelper.Instance.ExeNonquery(sql, parameters.ToArray());
            }


           
            // Points the opening window at the user list for the same lid, then closes this popup.
            Page.RegisterClientScriptBlock("op", "<script>window.opener.location='learning_detail_userbylid.aspx?lid=" + lid + "';window.close();</script>");
           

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


            // The base query keeps staff in either of two status values; the clauses below narrow
            // it further.
            string sql = " select staffid as id,staffcode,displayname,dept,enname,title  from hr_profiles  where (status='在职' or status='返聘') ";


            

            // An empty department value means no department filter; an empty name likewise skips
            // the substring match.
            if (dept != "")
            {
                sql = sql + " and dept=N'" + dept.Replace("'", "''") + "' ";
            }
            if (displayname != "")
            {
                sql = sql + " and displayname like N'%" + displayname.Replace("'", "''") + "%' ";
            }
            

            // When checked, staff already enrolled in any session with this course number are left
            // out.
            if (cb_hidecourse.Checked)
            {
                sql = sql + " and staffid not in ( select distinct(uid) from hr_learning_users where cno='"+ courseno.Value.Replace("'", "''") + "') ";
            }

            sql = sql + "   order by dept asc ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);



            // The left list shows display names and posts back staffid, aliased id, as the value
            // that Add_Click stores as uid.
            BhMover1.LeftListDataSource = ds;
            BhMover1.LeftListDataValueField = "id";
            BhMover1.LeftListDataTextField = "displayname";
             BhMover1.DataBind();
            

        }



        public void InitDept()
        {
            string sql = " select dept, COUNT(*) c  from hr_profiles group by dept order by dept asc ";
            string v = "";
               string t = "";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            foreach(DataRow r in ds.Tables[0].Rows)
            {
                // The text shows the department with its head count, so a department with 12
                // profiles reads X(12), while the value stays the bare name that SearchUser
                // matches on.
                t = r["dept"].ToString() + "(" + r["c"].ToString() + ")";
                v = r["dept"].ToString();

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
