/*
 * Adds or edits one row of hr_jl_database, with an optional attached file stored in hr_docs. On
 * first load Page_Load fills the salary, department and title lists from Hrconfighelper and the
 * category list from JobHelper. With no id in the query string the page is in add mode; with an id
 * it loads that row into the controls and switches to edit mode. btn_upload_Click first calls
 * Upload, which stores the file and returns its new hr_docs id, then inserts the record with that
 * id; btn_update_Click rewrites the editable columns of the row named by the id. Any postback also
 * clears the "jl_catcount" cache entry.
 */
using DNHelper.Impl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class jl_insert : System.Web.UI.Page
    {
        /// <summary>
        /// User name of the current request, refreshed in every Page_Load; the click handlers and
        /// Upload run after Page_Load and use it as opusername and samaccount.
        /// </summary>
        public string opname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            opname = UserHelper.GetUserName;
            // Lists are bound only on the first request; on postback they come back from view
            // state with the user's choices, which rebinding would reset.
            if (!Page.IsPostBack)
            {
                // Only DataTextField is set, so each item's value equals its name; this is why
                // setting or reading .Text on these lists selects or returns the stored name.
                ddl_wantsalary.DataSource = Hrconfighelper.GetHrConfigByType("wantsalary");
                ddl_wantsalary.DataTextField = "name";
                ddl_wantsalary.DataBind();

                ddl_wanttitle.DataSource = Hrconfighelper.GetHrConfigByType("wanttitle");
                ddl_wanttitle.DataTextField = "name";
                ddl_wanttitle.DataBind();
                ddl_wantdept.DataSource = Hrconfighelper.GetHrConfigByType("wantdept");
                ddl_wantdept.DataTextField = "name";
                ddl_wantdept.DataBind();

                // The category list carries the id as value and the name as text; the catid column
                // stores the id.
                DataSet catds = JobHelper.GetJlCat();
                ddl_cat.DataSource = catds;
                ddl_cat.DataTextField = "name";
                ddl_cat.DataValueField = "id";
                ddl_cat.DataBind();

                // Add mode: the first option of each of the three result lists starts selected.
                if (Request.QueryString["id"] == null)
                {
                    ms1result.SelectedIndex = 0;
                    ms2result.SelectedIndex = 0;
                    ms3result.SelectedIndex = 0;
                }
                else
                {
                    // Edit mode: the upload button and the ph_add block are hidden and the update
                    // button shown, so the attached file cannot be changed here.
                    btn_upload.Visible = false;
                    btn_update.Visible = true;
                    ph_add.Visible = false;
                    int rowid;
                    // A missing or non-numeric id leaves rowid at 0, so only an integer is
                    // concatenated into the query.
                    int.TryParse(Request.QueryString["id"], out rowid);
                    System.Data.DataSet ds = DBHelper.Instance.ExeDataSet("select * from hr_jl_database where id=" + rowid);
                    System.Data.DataRow dr = ds.Tables[0].Rows[0];
                    // Setting Text selects the list item whose value equals the stored name.
                    ddl_wantsalary.Text = dr["wantsalary"].ToString();
                    ddl_wantdept.Text = dr["wantdept"].ToString();
                    ddl_wanttitle.Text = dr["wanttitle"].ToString();
                    try
                    {
                        // FindByValue returns null when the stored catid is not in the list; the
                        // empty catch then leaves the first category selected.
                        ddl_cat.Items.FindByValue(dr["catid"].ToString()).Selected = true;
                    }
                    catch { }
                    string ms1datestr = DtHelper.FormatDt(dr["ms1date"]);
                    string ms2datestr = DtHelper.FormatDt(dr["ms2date"]);
                    string ms3datestr = DtHelper.FormatDt(dr["ms3date"]);
                    // A formatted value of "--" is shown as an empty date box.
                    ms1date.Text = ms1datestr == "--" ? "" : ms1datestr;
                    ms2date.Text = ms2datestr == "--" ? "" : ms2datestr;
                    ms3date.Text = ms3datestr == "--" ? "" : ms3datestr;
                    ms1people.Text = dr["ms1people"].ToString();
                    ms2people.Text = dr["ms2people"].ToString();
                    ms3people.Text = dr["ms3people"].ToString();
                    // RadioButtonList.Text selects the option whose value matches the stored
                    // result.
                    ms1result.Text = dr["ms1result"].ToString();
                    ms2result.Text = dr["ms2result"].ToString();
                    ms3result.Text = dr["ms3result"].ToString();
                }
            }
            else
            {
                // On any postback, which includes both save buttons, the category counts cached
                // under "jl_catcount" for the job list are dropped.
                Cache.Remove("jl_catcount");
            }

        }

        protected void btn_upload_Click(object sender, EventArgs e)
        {
            // Without an attached file the record is saved with docid "0" and an empty file name.
            string docid = "0";
            string filename = "";
            if (fu1.HasFile)
            {
                // GetFileName keeps only the name part of the client-supplied path.
                filename = System.IO.Path.GetFileName(fu1.PostedFile.FileName);
                docid = Upload(fu1);
            }
            // An empty date box is replaced with 1900-1-1 before saving; the default is written
            // back into the text box, so it also appears if the page is shown again.
            if (ms1date.Text == "")
                ms1date.Text = "1900-1-1";
            if (ms2date.Text == "")
                ms2date.Text = "1900-1-1";
            if (ms3date.Text == "")
                ms3date.Text = "1900-1-1";
            string sql = @"insert into hr_jl_database   (adddate,opusername,docid,filename,wantsalary,wantdept,wanttitle,ms1date,ms1people,ms1result,ms2date,ms2people,ms2result,ms3date,ms3people,ms3result,catid)
   values (@adddate,@opusername,@docid,@filename,@wantsalary,@wantdept,@wanttitle,@ms1date,@ms1people,@ms1result,@ms2date,@ms2people,@ms2result,@ms3date,@ms3people,@ms3result,@catid)";
            // adddate is today's date as a string; catid is the value, that is the id, of the
            // selected category.
            SqlParameter[] ps = {
                new SqlParameter("@adddate", System.DateTime.Today.ToString()),
                new SqlParameter("@opusername", opname),
                new SqlParameter("@docid", docid),
                new SqlParameter("@filename", filename),
                new SqlParameter("@wantsalary", ddl_wantsalary.Text),
                new SqlParameter("@wantdept", ddl_wantdept.Text),
                new SqlParameter("@wanttitle", ddl_wanttitle.Text),
                new SqlParameter("@ms1date", ms1date.Text),
                new SqlParameter("@ms1people", ms1people.Text),
                new SqlParameter("@ms1result", ms1result.Text),
                new SqlParameter("@ms2date", ms2date.Text),
                new SqlParameter("@ms2people", ms2people.Text),
                new SqlParameter("@ms2result", ms2result.Text),
                new SqlParameter("@ms3date", ms3date.Text),
                new SqlParameter("@ms3people", ms3people.Text),
                new SqlParameter("@ms3result", ms3result.Text),
                new SqlParameter("@catid", ddl_cat.SelectedItem.Value)
            };
            DBHelper.Instance.ExeNonquery(sql, ps);
            // The target is this page without an id, so the next request opens an empty add form.
            Helper.Result(this, "添加成功", "jl_insert.aspx");
        }
        /// <summary>
        /// 将上传的文件保存到数据库
        /// </summary>
        /// <param name="FileUpload1"></param>
        public string Upload(System.Web.UI.WebControls.FileUpload FileUpload1)
        {
            // Returns an empty string, after showing a message, when no file was posted.
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
                return "";
            }
            //保存 History
            string extension = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
            // The extension is lowercased first, so "setup.EXE" is refused like "setup.exe"; the
            // method then returns an empty string.
            if (extension == ".exe" || extension == ".bat" || extension == ".com" || extension == ".asp" || extension == ".aspx" || extension == ".js")
            {
                Helper.Result(this, "禁止上传此类型文件");
                return "";
            }
            // A fresh GUID is stored with each uploaded document.
            string guid = System.Guid.NewGuid().ToString();
            int usize = FileUpload1.PostedFile.ContentLength;
            string ucontenttype = FileUpload1.PostedFile.ContentType;
            string uname = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
            // Extension without its dot and with its case kept: "cv.PDF" gives "PDF".
            string uext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");
            string samaccount = opname;
            Byte[] history = new Byte[usize];
            // Size in kilobytes: 1536 bytes gives 1.5.
            float usizekb = (float)usize / 1024;
            // The buffer is sized to ContentLength, and the posted stream is read into it to go
            // into the image column.
            FileUpload1.PostedFile.InputStream.Read(history, 0, usize);
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // The batch inserts the row with isdelete fixed at 0, then selects SCOPE_IDENTITY(),
            // the identity value created by this insert in the same scope.
            cmd.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) " +
                                 "         values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid); " +
                                 "select SCOPE_IDENTITY()";
            SqlParameter p_user = new SqlParameter("@samaccount", System.Data.SqlDbType.NVarChar, 200);
            p_user.Value = samaccount;
            cmd.Parameters.Add(p_user);
            SqlParameter p_data = new SqlParameter("@history", System.Data.SqlDbType.Image);
            p_data.Value = history;
            cmd.Parameters.Add(p_data);
            SqlParameter p_name = new SqlParameter("@filename", System.Data.SqlDbType.NVarChar, 200);
            p_name.Value = uname;
            cmd.Parameters.Add(p_name);
            SqlParameter p_ext = new SqlParameter("@ext", System.Data.SqlDbType.NVarChar, 200);
            p_ext.Value = uext;
            cmd.Parameters.Add(p_ext);
            SqlParameter p_length = new SqlParameter("@length", System.Data.SqlDbType.Int);
            p_length.Value = usize;
            cmd.Parameters.Add(p_length);
            SqlParameter p_contentType = new SqlParameter("@contentType", System.Data.SqlDbType.NVarChar, 200);
            p_contentType.Value = ucontenttype;
            cmd.Parameters.Add(p_contentType);
            SqlParameter p_size = new SqlParameter("@size", System.Data.SqlDbType.Float);
            p_size.Value = usizekb;
            cmd.Parameters.Add(p_size);
            cmd.Parameters.AddWithValue("@guid", guid);
            cmd.Parameters.AddWithValue("@doctype", "");
            cmd.Parameters.AddWithValue("@docname", uname);
            cmd.Parameters.AddWithValue("@docno", "");
            conn.Open();
            // The INSERT returns no rows, so ExecuteScalar yields the first column of the SELECT,
            // the new row's id.
            object o = cmd.ExecuteScalar();
            conn.Close();
            // Appending "" turns the scalar into a string, such as "42", which btn_upload_Click
            // stores as docid.
            return o + "";
        }
        protected void btn_update_Click(object sender, EventArgs e)
        {
            // Same empty-date default as in btn_upload_Click.
            if (ms1date.Text == "")
                ms1date.Text = "1900-1-1";
            if (ms2date.Text == "")
                ms2date.Text = "1900-1-1";
            if (ms3date.Text == "")
                ms3date.Text = "1900-1-1";
            // docid, filename, adddate and opusername are left out, so an update keeps the
            // original file and creator.
            string sql = " update hr_jl_database set wantsalary=@wantsalary,wantdept=@wantdept,wanttitle=@wanttitle, ms1date=@ms1date,ms1people=@ms1people"
                + ",ms1result=@ms1result,ms2date=@ms2date,ms2people=@ms2people,ms2result=@ms2result,ms3date=@ms3date,ms3people=@ms3people,ms3result=@ms3result,catid=@catid where id=@id";
            // @id is passed as the raw query string text.
            SqlParameter[] ps = {
                new SqlParameter("@wantsalary", ddl_wantsalary.Text),
                new SqlParameter("@wantdept", ddl_wantdept.Text),
                new SqlParameter("@wanttitle", ddl_wanttitle.Text),
                new SqlParameter("@ms1date", ms1date.Text),
                new SqlParameter("@ms1people", ms1people.Text),
                new SqlParameter("@ms1result", ms1result.Text),
                new SqlParameter("@ms2date", ms2date.Text),
                new SqlParameter("@ms2people", ms2people.Text),
                new SqlParameter("@ms2result", ms2result.Text),
                new SqlParameter("@ms3date", ms3date.Text),
                new SqlParameter("@ms3people", ms3people.Text),
                new SqlParameter("@ms3result", ms3result.Text),
                new SqlParameter("@catid", ddl_cat.SelectedItem.Value),
                new SqlParameter("@id", Request.QueryString["id"])
            };
            DBHelper.Instance.ExeNonquery(sql, ps);
            // Returns to the edit view of the same record.
            Helper.Result(this, "更新成功", "jl_insert.aspx?id=" + Request.QueryString["id"]);

        }
    }
}
