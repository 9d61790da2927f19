/*
 * Edits or deletes one course session row of hr_courses_detail, chosen by the id query value.
 * First load fills the date, duration, place and teacher boxes from that row. The edit button
 * writes the boxes back, and the delete button removes the row; both report through Helper.Result.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class learning_detail_edit : System.Web.UI.Page
    {

        public string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // This is read on every request, not just the first, because the update and delete
            // handlers need it on postback.
            id = Request.QueryString["id"];
            if (!Page.IsPostBack)
            {
               

                string sql = " select datetime,during,place,teacher from hr_courses_detail where id='" + id.Replace("'", "''") + "'";

                DataSet  ds = DBHelper.Instance.ExeDataSet(sql);
                // The id must match a row; with none, Rows[0] throws.
                DataRow d = ds.Tables[0].Rows[0];

                // The stored value is reparsed and shown as a date only, so any time of day is
                // absent from the box and from the next save.
                datetime.Text = DateTime.Parse(d["datetime"].ToString()).ToString("yyyy-MM-dd");
                place.Text = d["place"].ToString();
                during.Text = d["during"].ToString();
                teacher.Text = d["teacher"].ToString();





            }


        }




        protected void edit_Click(object sender, EventArgs e)
        {
            string sql = " update  hr_courses_detail set datetime=@datetime, during=@during, place=@place,teacher=@teacher where id=@id";

            SqlParameter[] parameters = {
                                            new SqlParameter("@datetime", datetime.Text),
                                            new SqlParameter("@during", during.Text),
                                            new SqlParameter("@place", place.Text),
                                            new SqlParameter("@teacher", teacher.Text),
                                            new SqlParameter("@id", id)
                                        };

            DBHelper.Instance.ExeNonquery(sql, parameters);

            Helper.Result(this, "更新成功");
        }

        protected void del_Click(object sender, EventArgs e)
        {
            string sql = "delete from hr_courses_detail where id=@id";

            DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@id", id) });

            Helper.Result(this, "删除成功");

        }
    }
}
