/*
 * Loads the course add/edit form. A query-string id that is not an integer is treated as absent.
 * Without an id, a courseno redirects to that course's id, and otherwise a blank form gets a new
 * document guid and session defaults. With an id, the stored course fills the panel's lists and
 * date boxes, and "t=copy" turns the page into an add of a copy with a fresh guid. Delete removes
 * the course with the documents linked by its guid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class learning_course_addedit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
            int courseId;
            // Checking that id is an integer here lets later queries append id directly to their
            // SQL.
            if (id != null && !int.TryParse(id, out courseId))
                id = null;
            if (!Page.IsPostBack)
            {
                SetTextBoxCss();
                if (id == null)
                {
                    if (Request.QueryString["courseno"] != null)
                    {
                        // If the lookup yields null, id becomes empty. After the redirect, the
                        // empty id fails int.TryParse and the page opens as a new course.
                        id = DBHelper.Instance.ExeScalar("select id from hr_courses where courseno='" + Request.QueryString["courseno"].Replace("'", "''") + "'") + "";
                        Response.Redirect("learning_course_addedit.aspx?id=" + id);
                        return;
                    }
                    // The new guid links any documents added with this course.
                    hf_guid.Value = Guid.NewGuid().ToString();

                    btn_add.Visible = true;
                    btn_update.Visible = false;
                    btn_del.Visible = false;

                    // The last chosen face-to, course type and types values from the session
                    // preselect the new course's lists.
                    if (Session["faceto"] != null)
                        ddl_faceto.Text = Session["faceto"].ToString();
                    if (Session["coursetype"] != null)
                        ddl_coursetype.Text = Session["coursetype"].ToString();
                    if (Session["types"] != null)
                        ddl_types.Text = Session["types"].ToString();
                }
                else
                {
                    btn_add.Visible = false;
                    btn_update.Visible = true;
                    btn_del.Visible = true;

                    object docguid = "";
                    // A copy gets its own guid, so deleting either course does not delete the
                    // other's documents. The copy is saved with Add, not Update.
                    if (Request.QueryString["t"] == "copy")
                    {
                        //如果是复制，就将guid复位防止同步删除  20171019
                        docguid = Guid.NewGuid().ToString();
                        hf_guid.Value = docguid.ToString();
                        btn_add.Visible = true;
                        btn_update.Visible = false;
                        btn_del.Visible = false;
                    }
                    else
                    {
                        courseno.Enabled = false;
                        // Editing reuses the guid that hr_course_doc has for this course, and the
                        // course number is locked.
                        docguid = DBHelper.Instance.ExeScalar("select guid from hr_course_doc where courseid=" + id);
                        // With no linked document row, a new guid is used from here on.
                        if (docguid == null)
                        {
                            //如被删除了课程资料，关联的doc会置空，但课程资料没有关联的guid了，这时用新产生的guid进行查找关联的课程base64数据并保存
                            //20171019
                            hf_guid.Value = Guid.NewGuid().ToString();
                        }
                        else
                            hf_guid.Value = docguid.ToString();
                    }

                    RestoreCourse();

                    BindC();
                }
            }
        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
            // The hr_docs rows are found through hr_course_doc, so they must be deleted before the
            // hr_course_doc rows themselves are removed.
            string sql = " delete from hr_courses where id=" + id;
            sql += " delete from hr_docs where id in ( select docid from hr_course_doc where guid='" + hf_guid.Value.Replace("'", "''") + "')    ";
            DBHelper.Instance.ExeNonquery(sql);

            sql = " delete from hr_course_doc where guid='" + hf_guid.Value.Replace("'", "''") + "' ";
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }

        protected void gv_docs_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "del")
            {
                // This local id is the document id from the grid row, not the page's course id.
                string id = e.CommandArgument + "";
                string sql = "  delete from hr_docs  where id=" + id;

                DBHelper.Instance.ExeNonquery(sql);

                BindC();
            }

           
        }

        /// <summary>
        /// This requires a row for id, since Rows[0] throws when the query returns none. Each
        /// control directly in pnl_part1 takes the column named by its ID with dt_, ddl_ or rbl_
        /// removed. For example, ddl_types reads "types" and dt_coursedate reads "coursedate".
        /// </summary>
        public void RestoreCourse()
        {
            string sql = " select * from hr_courses where id=" + id + "; ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            DataTable dt = ds.Tables[0];

            string typename = "";
            string value = "";

            DataRow row = dt.Rows[0];

            foreach (var c in pnl_part1.Controls)
            {
                Control ctr = (Control)c;
                typename = ctr.GetType().Name;
                // Controls are matched on their exact runtime type name, so any other type goes to
                // default and is skipped.
                switch (typename)
                {
                    // Only TextBox breaks out of the switch to reach the text-filling code below.
                    // Every other case continues to the next control.
                    case "TextBox":
                     
                        break;

                    case "DropDownList":
                        value = row[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        ((DropDownList)ctr).SelectedIndex = -1;
                        // If no item has that text, FindByText returns null. The exception is
                        // swallowed and the list keeps no selection.
                        try
                        {
                            ((DropDownList)ctr).Items.FindByText(value).Selected = true;
                            
                        }
                        catch
                        { }

                        continue;
                    case "RadioButtonList":
                        value = row[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        ((RadioButtonList)ctr).SelectedIndex = -1;
                        try
                        {
                            ((RadioButtonList)ctr).Items.FindByText(value).Selected = true;
                        }
                        catch
                        { }
                        continue;

                    default:
                        continue;
                }

                //如果为datetimebox则转化为短日期，因为页面仅支持的这种格式，edit 2015-06-10
                value = row[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();

                // Date boxes show the stored date as yyyy-MM-dd. An empty value leaves the box as
                // it was.
                if (ctr.ID.StartsWith("dt_"))
                {
                    if (value != "")
                        ((TextBox)ctr).Text = DateTime.Parse(value).ToString("yyyy-MM-dd");
                }
                else
                {
                    ((TextBox)ctr).Text = value;
                }
            }

            //20171019复制时清空培训时间
            if (Request.QueryString["t"] == "copy")
            {
                // A copied course starts without a course date.
                dt_coursedate.Text = "";
            }
        }

    }
}
