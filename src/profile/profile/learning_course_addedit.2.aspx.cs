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
        public string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
            int courseId;
            if (id != null && !int.TryParse(id, out courseId))
                id = null;
            if (!Page.IsPostBack)
            {
                SetTextBoxCss();
                if (id == null)
                {
                    hf_guid.Value = Guid.NewGuid().ToString();

                    btn_add.Visible = true;
                    btn_update.Visible = false;
                    btn_del.Visible = false;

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
                        docguid = DBHelper.Instance.ExeScalar("select guid from hr_course_doc where courseid=" + id);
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

        public void SetTextBoxCss()
        {
            foreach (Control ctr in pnl_part1.Controls)
            {
                if (ctr is TextBox)
                {
                    ((TextBox)ctr).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((TextBox)ctr).CssClass += " form-control";
                }
                if (ctr is DropDownList)
                {
                    ((DropDownList)ctr).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((DropDownList)ctr).CssClass = "form-control";
                }
            }
        }

        protected void btn_upload_Click(object sender, EventArgs e)
        {
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
            }
            else
            {
                string ext = System.IO.Path.GetExtension(this.FileUpload1.FileName).ToLower();
                if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
                {
                    Helper.Result(this, "禁止上传此类型文件");
                    return;
                }

                string samaccount = UserHelper.GetUserName;
                string guid = Guid.NewGuid().ToString();
                int length = FileUpload1.PostedFile.ContentLength;
                string contenttype = FileUpload1.PostedFile.ContentType;
                string filename = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                string extname = System.IO.Path.GetExtension(this.FileUpload1.PostedFile.FileName).Replace(".", "");

                string createby = samaccount;
                byte[] pic_bytes = new byte[length];
                float size = length / 1024.0f;

                FileUpload1.PostedFile.InputStream.Read(pic_bytes, 0, length);

                var conn = new System.Data.SqlClient.SqlConnection(Helper.GetCon());

                var cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = @" insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";

                SqlParameter p1 = new SqlParameter("@samaccount", System.Data.SqlDbType.NVarChar, 200);
                p1.Value = createby;
                cmd.Parameters.Add(p1);

                SqlParameter p2 = new SqlParameter("@history", System.Data.SqlDbType.Image);
                p2.Value = pic_bytes;
                cmd.Parameters.Add(p2);

                SqlParameter p3 = new SqlParameter("@filename", System.Data.SqlDbType.NVarChar, 200);
                p3.Value = filename;
                cmd.Parameters.Add(p3);

                SqlParameter p4 = new SqlParameter("@ext", System.Data.SqlDbType.NVarChar, 200);
                p4.Value = extname;
                cmd.Parameters.Add(p4);

                SqlParameter p5 = new SqlParameter("@length", System.Data.SqlDbType.Int);
                p5.Value = length;
                cmd.Parameters.Add(p5);

                SqlParameter p6 = new SqlParameter("@contentType", System.Data.SqlDbType.NVarChar, 200);
                p6.Value = contenttype;
                cmd.Parameters.Add(p6);

                SqlParameter p7 = new SqlParameter("@size", System.Data.SqlDbType.Float);
                p7.Value = size;
                cmd.Parameters.Add(p7);

                cmd.Parameters.AddWithValue("@guid", guid);
               
                cmd.Parameters.AddWithValue("@doctype", "");
                cmd.Parameters.AddWithValue("@docname", filename);
                cmd.Parameters.AddWithValue("@docno", "");

                conn.Open();
                Object result = cmd.ExecuteScalar();
                conn.Close();

                string sql = "  insert into hr_course_doc(docid,guid) values(" + result + ",'" + hf_guid.Value.Replace("'", "''") + "') ";
                if (id != null)
                    sql += " update hr_course_doc set courseid=" + id + " where guid='" + hf_guid.Value.Replace("'", "''") + "'";

                DBHelper.Instance.ExeNonquery(sql);
                BindC();
            }
        }

        public void BindC()
        {
            string sql = @"  select id, samaccount,filename,ext,size,createdate,guid from  hr_docs  where id in ( select docid from hr_course_doc where guid='" + hf_guid.Value.Replace("'", "''") + "') " +
" and isdelete=0 order by id asc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            this.gv_docs.DataSource = ds;
            gv_docs.DataBind();
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            Session["faceto"] = ddl_faceto.SelectedItem.Text;
            Session["coursetype"] = ddl_coursetype.SelectedItem.Text;
            Session["types"] = ddl_types.SelectedItem.Text;

            string sql = "";
            string typename = "";
            sql = " insert into  hr_courses ( opusername , ";
            foreach (var c in pnl_part1.Controls)
            {
                Control ctr = (Control)c;
                typename = ctr.GetType().Name;
                switch (typename)
                {
                    case "TextBox":
                        sql += ctr.ID.Replace("dt_", "") + ", ";
                        break;

                    case "DropDownList":
                        sql += ctr.ID.Replace("ddl_", "") + ", ";
                        break;

                    case "RadioButtonList":
                        sql += ctr.ID.Replace("rbl_", "") + ", ";
                        break;

                    default:
                        break;
                }
            }
            sql += " createdate )  values ( '" + UserHelper.GetUserName + "' , ";
            foreach (var c in pnl_part1.Controls)
            {
                Control ctr = (Control)c;
                typename = ctr.GetType().Name;
                switch (typename)
                {
                    case "TextBox":
                        sql += "'" + ((TextBox)ctr).Text.Replace("'", "''") + "', ";
                        break;

                    case "DropDownList":
                        sql += "'" + ((DropDownList)ctr).Text.Replace("'", "''") + "', ";
                        break;

                    case "RadioButtonList":
                        sql += "'" + ((RadioButtonList)ctr).Text.Replace("'", "''") + "', ";
                        break;

                    default:
                        break;
                }
            }
            sql += "getdate())   ; select SCOPE_IDENTITY() ;  ";
            object r = DBHelper.Instance.ExeScalar(sql);

            //添加同步课程资料数据
            sql = " update hr_course_doc set courseid=" + r + " where guid='" + hf_guid.Value.Replace("'", "''") + "' ";
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功", "learning_course_addedit.aspx");
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
            string sql = "";
            string typename = "";

            sql = " update hr_courses set    ";

            foreach (var c in pnl_part1.Controls)
            {
                Control ctr = (Control)c;
                typename = ctr.GetType().Name;
                switch (typename)
                {
                    case "TextBox":
                        sql += ctr.ID.Replace("dt_", "") + " ='" + ((TextBox)ctr).Text.Replace("'", "''") + "', ";
                        break;

                    case "DropDownList":
                        sql += ctr.ID.Replace("ddl_", "") + "='" + ((DropDownList)ctr).Text.Replace("'", "''") + "', ";
                        break;

                    case "RadioButtonList":
                        sql += ctr.ID.Replace("rbl_", "") + "='" + ((RadioButtonList)ctr).Text.Replace("'", "''") + "', ";
                        break;

                    default:
                        break;
                }
            }

            sql += "  lastupdate=getdate(), lastopusername='" + UserHelper.GetUserName + "'  where id=" + id;
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功");
        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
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
                string id = e.CommandArgument + "";
                string sql = "  delete from hr_docs  where id=" + id;

                DBHelper.Instance.ExeNonquery(sql);

                BindC();
            }

           
        }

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
                switch (typename)
                {
                    case "TextBox":
                     
                        break;

                    case "DropDownList":
                        value = row[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        ((DropDownList)ctr).SelectedIndex = -1;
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
                dt_coursedate.Text = "";
            }
        }

    }
}
