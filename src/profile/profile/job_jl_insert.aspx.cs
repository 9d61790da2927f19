/*
 * Uploads up to two résumé files. Upload first stores each chosen file as a binary row in hr_docs
 * and returns the new row's identity. That id is then recorded in hr_jl_database with the file
 * name, note, uploader and chosen source. The uploader's name is read into opname on every load,
 * and the last chosen source is kept in Session so the next visit preselects it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class job_jl_insert : System.Web.UI.Page
    {
      /// <summary>
      /// Set on each Page_Load from the current user and used as the uploader in both tables.
      /// </summary>
      public  string opname = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            opname = UserHelper.GetUserName;

            if (!Page.IsPostBack)
            {
                txt_opname.Text = opname;

                ddl_jlsource.DataSource = Hrconfighelper.GetHrConfigByType("jianlisource");
                ddl_jlsource.DataTextField = "name";
                // Only the text field is set, so each item's value is the same as its name.
                ddl_jlsource.DataBind();

                // Setting Text selects the item with that value, which restores the source
                // remembered by the last upload.
                if (Session["lj"] != null)
                {
                    ddl_jlsource.Text = Session["lj"] + "";
                }
            }
        }

        /// <summary>
        /// The two file slots are handled independently, so one, both or neither may be stored; the
        /// message and redirect follow in every case.
        /// </summary>
        protected void btn_upload_Click(object sender, EventArgs e)
        {
            string uploadby = ddl_jlsource.SelectedItem.Value;
            string sql = "";
            if (fu1.HasFile)
            {
                string filename = System.IO.Path.GetFileName(fu1.PostedFile.FileName);
                // docid is the hr_docs identity as a string and goes into the SQL quoted; a refused
                // file gives '' and records no résumé.
                string docid = Upload(fu1);
                if (docid != "")
                {
                    sql = "insert into hr_jl_database (adddate,opusername,docid,note,filename,jianlisource) values (getdate(),'" + opname.Replace("'", "''") + "','" + docid+"','"+ txt_filename1.Text.Replace("'", "''")+"','"+ filename.Replace("'", "''")+ "','"+ ddl_jlsource.SelectedItem.Text.Replace("'", "''")+"');";
                    DBHelper.Instance.ExeNonquery(sql);
                }
            }

            if (fu2.HasFile)
            {
                string filename = System.IO.Path.GetFileName(fu2.PostedFile.FileName);
                string docid = Upload(fu2);
                if (docid != "")
                {
                    sql = "insert into hr_jl_database (adddate,opusername,docid,note,filename,jianlisource) values (getdate(),'" + opname.Replace("'", "''") + "','" + docid + "','" + txt_filename2.Text.Replace("'", "''") + "','" + filename.Replace("'", "''") + "','" + ddl_jlsource.SelectedItem.Text.Replace("'", "''") + "');";
                    DBHelper.Instance.ExeNonquery(sql);
                }
            }

            Session["lj"] = ddl_jlsource.SelectedItem.Text;

            Helper.Result(this, "添加成功","job_jl_insert.aspx");
        }
        /// <summary>
        /// Stores the whole file in hr_docs and returns the identity from SCOPE_IDENTITY as a
        /// string. If no file is present or the extension is blocked, it shows a message and
        /// returns an empty string.
        /// </summary>
        public string Upload(FileUpload FileUpload1)
        {
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
                return "";
            }

            // ToLower makes the check case-insensitive, so Report.ASPX is caught as .aspx.
            string ext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();

            if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
            {
                Helper.Result(this, "禁止上传此类型文件");
                return "";

            }
            string samaccount = opname;

            string guid = Guid.NewGuid().ToString();//文件32位唯一标识
            int length = FileUpload1.PostedFile.ContentLength;//文件大小
            string contentType = FileUpload1.PostedFile.ContentType;//文件类型
            string filename = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);//文件名
            string fileExt = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");//文件后缀，不带点
            string uploadby = samaccount;//上传人 
            // The whole file is buffered in memory; size is the length in kilobytes, e.g. 2560
            // bytes gives 2.5.
            Byte[] history = new Byte[length];
            float size = length / 1024.0f;
            FileUpload1.PostedFile.InputStream.Read(history, 0, length);

            System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
            System.Data.SqlClient.SqlCommand comm = new System.Data.SqlClient.SqlCommand();
            comm.Connection = con;
            // The batch inserts the document and then selects SCOPE_IDENTITY, so ExecuteScalar
            // returns the id generated by this insert; isdelete is fixed at 0 and doctype and
            // docno are empty.
            comm.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";

            System.Data.SqlClient.SqlParameter p = new System.Data.SqlClient.SqlParameter("@samaccount", System.Data.SqlDbType.NVarChar, 200);
            p.Value = uploadby;
            comm.Parameters.Add(p);

            // The file bytes are sent as an Image-typed parameter.
            System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@history", System.Data.SqlDbType.Image);
            p1.Value = history;
            comm.Parameters.Add(p1);

            System.Data.SqlClient.SqlParameter p2 = new System.Data.SqlClient.SqlParameter("@filename", System.Data.SqlDbType.NVarChar, 200);
            p2.Value = filename;
            comm.Parameters.Add(p2);

            System.Data.SqlClient.SqlParameter p3 = new System.Data.SqlClient.SqlParameter("@ext", System.Data.SqlDbType.NVarChar, 200);
            p3.Value = fileExt;
            comm.Parameters.Add(p3);

            System.Data.SqlClient.SqlParameter p4 = new System.Data.SqlClient.SqlParameter("@length", System.Data.SqlDbType.Int);
            p4.Value = length;
            comm.Parameters.Add(p4);

            System.Data.SqlClient.SqlParameter p5 = new System.Data.SqlClient.SqlParameter("@contentType", System.Data.SqlDbType.NVarChar, 200);
            p5.Value = contentType;
            comm.Parameters.Add(p5);

            System.Data.SqlClient.SqlParameter p6 = new System.Data.SqlClient.SqlParameter("@size", System.Data.SqlDbType.Float);
            p6.Value = size;
            comm.Parameters.Add(p6);

            comm.Parameters.AddWithValue("@guid", guid);
            comm.Parameters.AddWithValue("@doctype", "");
            comm.Parameters.AddWithValue("@docname", filename);
            comm.Parameters.AddWithValue("@docno","");
            con.Open();
            // ExecuteScalar returns the identity as a decimal, which is turned into text by
            // concatenating it with an empty string.
            object result = comm.ExecuteScalar();
            con.Close();
            return result + "";
        }
       
    }
}
