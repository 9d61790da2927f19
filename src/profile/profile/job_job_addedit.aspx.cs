/*
 * Adds, edits and soft-deletes candidate records in hr_jobs, each with uploaded attachments stored
 * in hr_docs. Column names come from the IDs of the controls in pnl_part1 with any dt_, ddl_ or
 * rbl_ prefix removed, so every ID there must match a column. Add, update and restore all walk
 * that panel the same way. Attachments are grouped by the GUID in hf_guid through hr_job_doc: an
 * upload links the file to that GUID at once, and the job id is attached at upload time when
 * editing, or by btn_add_Click once the new row exists. AddValue, ExeSql and ExeDataSet keep the
 * field values in SQL parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.IO;

namespace profile.profile
{
    public partial class job_job_addedit : System.Web.UI.Page
    {

        public string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {



            // Read again on every request, postbacks included, because the field is not kept
            // between requests. A null value means the page is adding a new job.
            id = Request.QueryString["id"];

            if (!Page.IsPostBack)
            {

                // The four lists are filled only on the first request and keep their items across
                // postbacks through view state. With no value field set, each item's value is its
                // name as well.
                ddl_workyear.DataSource = Hrconfighelper.GetHrConfigByType("workyear");
                ddl_workyear.DataTextField = "name";
                ddl_workyear.DataBind();


                ddl_study.DataSource = Hrconfighelper.GetHrConfigByType("study");
                ddl_study.DataTextField = "name";
                ddl_study.DataBind();


                ddl_hopetitle.DataSource = Hrconfighelper.GetHrConfigByType("hopetitle");
                ddl_hopetitle.DataTextField = "name";
                ddl_hopetitle.DataBind();


                ddl_dept.DataSource = Hrconfighelper.GetHrConfigByType("dept");
                ddl_dept.DataTextField = "name";
                ddl_dept.DataBind();





                if (id == null)
                {


                    hf_guid.Value = Guid.NewGuid().ToString(); //基本信息暂时还没有和照片等建立关联，新增时候需要先创建唯一标识

                    btnadd.Visible = true; //新增按钮
                    btn_update.Visible = false;
                    btn_del.Visible = false;
                    lbl_avtor.Text = "<a target=_blank href=../uploads/staff/nopic.jpg><img id=avtor class='img-thumbnail' src=../uploads/staff/nopic.jpg></a>";



                }
                else
                {
                    btnadd.Visible = false;
                    btn_update.Visible = true;
                    btn_del.Visible = true;
                    //还原上传附件
                    object guidtext = ExeSql("select guid from hr_job_doc where jobid=@id", true, new SqlParameter("@id", id));
                    // ExecuteScalar gives null when the job has no linked document yet, so a new
                    // GUID starts the group. Otherwise the GUID of the first matching link row is
                    // reused, so BindC finds the job's files.
                    if (guidtext == null)
                    {
                        hf_guid.Value = Guid.NewGuid().ToString();
                    }
                    else
                    {
                        hf_guid.Value = guidtext.ToString();
                    }

                    // RestoreJob runs after the lists are bound, so it can select their items by
                    // text.
                    RestoreJob();
                    BindC();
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

                string ext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();

                // The extension is lower-cased first, so ".EXE" is blocked too; every extension
                // outside this list is accepted.
                if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
                {
                    Helper.Result(this, "禁止上传此类型文件");
                }
                else
                {



                    string samaccount = UserHelper.GetUserName;
                    String guid = Guid.NewGuid().ToString();
                    int FileLen = FileUpload1.PostedFile.ContentLength;
                    string FileContentType = FileUpload1.PostedFile.ContentType;
                    string FileName = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                    string FileExt = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");
                    string FileUploader = samaccount;
                    // The upload is read into a byte array of ContentLength bytes and stored in
                    // the history column. FileSize is in kilobytes; for example, 2048 bytes gives
                    // 2.0.
                    byte[] FileData = new byte[FileLen];
                    float FileSize = FileLen / (1024.0f);
                    FileUpload1.PostedFile.InputStream.Read(FileData, 0, FileLen);

                    //写入文件
                    System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
                    System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                    myCommand.Connection = myConnection;

                    myCommand.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";
                    SqlParameter para1 = new SqlParameter("@samaccount", System.Data.SqlDbType.NVarChar, 200);
                    para1.Value = FileUploader;
                    myCommand.Parameters.Add(para1);
                    SqlParameter para2 = new SqlParameter("@history", System.Data.SqlDbType.Image);
                    para2.Value = FileData;
                    myCommand.Parameters.Add(para2);

                    SqlParameter para3 = new SqlParameter("@filename", System.Data.SqlDbType.NVarChar, 200);
                    para3.Value = FileName;
                    myCommand.Parameters.Add(para3);
                    SqlParameter para4 = new SqlParameter("@ext", System.Data.SqlDbType.NVarChar, 200);
                    para4.Value = FileExt;
                    myCommand.Parameters.Add(para4);
                    SqlParameter para5 = new SqlParameter("@length", System.Data.SqlDbType.Int);
                    para5.Value = FileLen;
                    myCommand.Parameters.Add(para5);
                    SqlParameter para6 = new SqlParameter("@contentType", System.Data.SqlDbType.NVarChar, 200);
                    para6.Value = FileContentType;
                    myCommand.Parameters.Add(para6);

                    SqlParameter para7 = new SqlParameter("@size", System.Data.SqlDbType.Float);
                    para7.Value = FileSize;
                    myCommand.Parameters.Add(para7);
                    myCommand.Parameters.AddWithValue("@guid", guid);
                    myCommand.Parameters.AddWithValue("@doctype", "");
                    myCommand.Parameters.AddWithValue("@docname", FileName);
                    myCommand.Parameters.AddWithValue("@docno", "");

                    myConnection.Open();
                    // SCOPE_IDENTITY returns the id of the new hr_docs row, which is used as docid
                    // below.
                    object docid = myCommand.ExecuteScalar();
                    myConnection.Close();

                    // The link row ties the document to the page's attachment GUID. In edit mode
                    // the same batch also sets jobid on every link row with that GUID. In add mode
                    // @jobid is DBNull and unused, and jobid stays empty until btn_add_Click.
                    string sql = "  insert into hr_job_doc(docid,guid) values(@docid,@guid) ";
                    if (id != null)
                    {
                        sql = sql + " update hr_job_doc set jobid=@jobid where guid=@guid";
                    }


                    ExeSql(sql, false,
                        new SqlParameter("@docid", docid),
                        new SqlParameter("@guid", hf_guid.Value),
                        new SqlParameter("@jobid", (object)id ?? DBNull.Value));




                    BindC();
                }
            }






        }

        public void SetTextBoxCss()
        {



        }

        /// <summary>
        /// Lists the non-deleted documents linked to the current hf_guid, oldest first. It is
        /// called after load, after upload and after a row delete.
        /// </summary>
        public void BindC()
        {
            //文件列表
            string sql = "  select id, samaccount,filename,ext,size,createdate,guid from  hr_docs  where id in ( select docid from hr_job_doc where guid=@guid)  and isdelete=0 order by id asc ";
            DataSet ds = ExeDataSet(sql, new SqlParameter("@guid", hf_guid.Value));
            gv_docs.DataSource = ds;
            gv_docs.DataBind();
        }



        /// <summary>
        /// Builds the INSERT in two passes over pnl_part1 in the same control order: first the
        /// column names, then the parameter names, so the n-th column lines up with the n-th value.
        /// opusername always comes first and opdatetime last.
        /// </summary>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            string ctl;
            string sql = " insert into  hr_jobs ( opusername , ";
            List<SqlParameter> paras = new List<SqlParameter>();
            foreach (Control G in pnl_part1.Controls)
            {
                // Controls are matched by their exact type name, so literal markup and any other
                // control type in the panel are skipped.
                ctl = G.GetType().Name;
                switch (ctl)
                {
                    case "TextBox":
                        sql = sql + G.ID.Replace("dt_", "") + ", ";
                        break;

                    case "DropDownList":
                        sql = sql + G.ID.Replace("ddl_", "") + ", ";
                        break;

                    case "RadioButtonList":
                        sql = sql + G.ID.Replace("rbl_", "") + ", ";
                        break;

                }


            }

            // opusername takes @p0, so the panel's first field becomes @p1. For example, controls
            // username and rbl_sex give "insert into hr_jobs (opusername, username, sex,
            // opdatetime) values (@p0, @p1, @p2, getdate())".
            sql = sql + " opdatetime )  values ( " + AddValue(paras, UserHelper.GetUserName) + " , ";
            //取值

            foreach (Control G in pnl_part1.Controls)
            {
                ctl = G.GetType().Name;
                switch (ctl)
                {
                    case "TextBox":
                        sql = sql + AddValue(paras, ((TextBox)G).Text) + ", ";
                        break;

                    case "DropDownList":
                        sql = sql + AddValue(paras, ((DropDownList)G).Text) + ", ";
                        break;

                    case "RadioButtonList":
                        sql = sql + AddValue(paras, ((RadioButtonList)G).Text) + ", ";
                        break;

                }
            }
            sql = sql + "getdate())   ; select SCOPE_IDENTITY() ;  ";



            // recid is the new job id returned by SCOPE_IDENTITY; it keys the avatar update and
            // the attachment registration below.
            object recid = ExeSql(sql, true, paras.ToArray());

            //回填图片路劲
            string avtor = Request["hf_avtor"];
            // hf_avtor is read from the posted form, not from a server control. A missing field
            // gives null, which passes this test and stores an empty string.
            if (avtor != "")
            {
                sql = " update hr_jobs set avtor=@avtor where id=@id";
                ExeSql(sql, false, new SqlParameter("@avtor", (object)avtor ?? ""), new SqlParameter("@id", recid));
            }

            sql = " update hr_job_doc set jobid=@jobid where guid=@guid "; //注册附件
            ExeSql(sql, false, new SqlParameter("@jobid", recid), new SqlParameter("@guid", hf_guid.Value));


            Helper.Result(this, "操作成功", "job_job_addedit.aspx");




        }

        protected void btn_update_Click(object sender, EventArgs e)
        {

            string sql = "";
            string ctl = "";
            List<SqlParameter> paras = new List<SqlParameter>();

            sql = " update hr_jobs set    ";

            foreach (Control G in pnl_part1.Controls)
            {
                ctl = G.GetType().Name;
                switch (ctl)
                {
                    case "TextBox":
                        sql = sql + G.ID.Replace("dt_", "") + " =" + AddValue(paras, ((TextBox)G).Text) + ", ";
                        break;

                    case "DropDownList":
                        sql = sql + G.ID.Replace("ddl_", "") + "=" + AddValue(paras, ((DropDownList)G).Text) + ", ";
                        break;

                    case "RadioButtonList":
                        sql = sql + G.ID.Replace("rbl_", "") + "=" + AddValue(paras, ((RadioButtonList)G).Text) + ", ";
                        break;
                }

            }
            // The id parameter is always numbered last. For example, with two panel fields,
            // lastopusername is @p2 and the clause ends "where id=@p3".
            sql = sql + "  lastupdate=getdate(), lastopusername=" + AddValue(paras, UserHelper.GetUserName) + "  where id=" + AddValue(paras, id);
            ExeSql(sql, false, paras.ToArray());



            //回填图片路劲
            string avtor = Request["hf_avtor"];
            if (avtor != "")
            {
                sql = " update hr_jobs set avtor=@avtor where id=@id";
                // The same avatar update as in add mode, keyed by the query-string id.
                ExeSql(sql, false, new SqlParameter("@avtor", (object)avtor ?? ""), new SqlParameter("@id", (object)id ?? ""));

            }

            Helper.Result(this, "操作成功", "job_job_addedit.aspx?id=" + id);
        }

        /// <summary>
        /// Soft delete: one batch sets isdelete on the job and on every document linked through
        /// hf_guid, using both parameters. The rows themselves stay in the tables.
        /// </summary>
        protected void btn_del_Click(object sender, EventArgs e)
        {
            string sql = "  update hr_jobs set isdelete=1 where id=@id";

            sql = sql + "  update  hr_docs set isdelete=1 where id in ( select docid from hr_job_doc where guid=@guid)    ";


            ExeSql(sql, false, new SqlParameter("@id", (object)id ?? ""), new SqlParameter("@guid", hf_guid.Value));

            Helper.Result(this, "操作成功", "job_job_list.aspx");




        }




        /// <summary>
        /// Each del row carries its hr_docs id as CommandArgument. Only that document is flagged;
        /// its hr_job_doc link remains, but BindC shows only rows with isdelete=0.
        /// </summary>
        protected void gv_docs_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "del")
            {


                //更改状态
                ExeSql("  update hr_docs set isdelete=1 where id=@id", false, new SqlParameter("@id", e.CommandArgument ?? ""));

                BindC();
            }
        }




        /// <summary>
        /// Loads the job row and copies each column back into the pnl_part1 control whose ID, with
        /// its prefix stripped, names that column. Rows[0] is read without a check, so a row must
        /// exist for id.
        /// </summary>
        public void RestoreJob()
        {

            string sql = " select * from hr_jobs where id=@id; ";

            DataSet ds = ExeDataSet(sql, new SqlParameter("@id", (object)id ?? ""));

            lbl_avtor.Text = "<a target=_blank href='" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["avtor"].ToString()) + "' ><img id=avtor  class='img-thumbnail' src='" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["avtor"].ToString()) + "'></a>";
            DataTable dt = ds.Tables[0];

            string ctl = "";
            string val = "";
            DataRow dr = dt.Rows[0];
            string date;
            foreach (Control G in pnl_part1.Controls)
            {
                ctl = G.GetType().Name;
                switch (ctl)
                {
                    case "TextBox":
                        val = dr[G.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        // TextBoxes whose ID starts with dt_ are shown as yyyy-MM-dd. An empty
                        // value, or any date in the year 1900, leaves the box empty.
                        if (G.ID.StartsWith("dt_"))
                        {
                            if (val != "")
                            {
                                date = DateTime.Parse(val).ToString("yyyy-MM-dd");
                                if (!date.StartsWith("1900"))
                                {
                                    ((TextBox)G).Text = date;
                                }

                            }

                        }
                        else
                        {
                            ((TextBox)G).Text = val;
                        }

                        break;

                    case "DropDownList":
                        // Clearing the selection first stops a previously selected item from
                        // staying selected. When the stored text is not in the list, FindByText
                        // returns null, the catch swallows the resulting exception, and nothing
                        // ends up selected.
                        val = dr[G.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();

                        ((DropDownList)G).SelectedIndex = -1;
                        try
                        {
                            ((DropDownList)G).Items.FindByText(val).Selected = true;
                        }
                        catch
                        { }
                        break;

                    case "RadioButtonList":
                        val = dr[G.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        ((RadioButtonList)G).SelectedIndex = -1;
                        // The same clear-then-select step as for drop-downs, with the same outcome
                        // when the text is absent.
                        try
                        {
                            ((RadioButtonList)G).Items.FindByText(val).Selected = true;
                        }
                        catch
                        { }
                        break;
                }
            }
        }

        private static string AddValue(List<SqlParameter> paras, string value)
        {
            string name = "@p" + paras.Count;
            paras.Add(new SqlParameter(name, value ?? ""));
            return name;
        }

        /// <summary>
        /// Runs one command batch on its own connection, which the using blocks close on exit. When
        /// scalar is true it returns the first column of the first row, or null when there is no
        /// row; otherwise it executes the batch and returns null.
        /// </summary>
        private static object ExeSql(string sql, bool scalar, params SqlParameter[] paras)
        {
            using (SqlConnection con = new SqlConnection(Helper.GetCon()))
            using (SqlCommand cmd = new SqlCommand(sql, con))
            {
                cmd.Parameters.AddRange(paras);
                con.Open();
                if (scalar)
                {
                    return cmd.ExecuteScalar();
                }
                cmd.ExecuteNonQuery();
                return null;
            }
        }

        /// <summary>
        /// Fill opens and closes the connection itself, so no Open call is needed. Each result set
        /// of the batch becomes one table in the DataSet.
        /// </summary>
        private static DataSet ExeDataSet(string sql, params SqlParameter[] paras)
        {
            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(Helper.GetCon()))
            using (SqlCommand cmd = new SqlCommand(sql, con))
            {
                cmd.Parameters.AddRange(paras);
                new SqlDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }
    }
}
