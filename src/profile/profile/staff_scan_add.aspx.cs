/*
 * Uploads a document for the employee named by the `staffid` query value and stores the file's
 * bytes in the database. After checking that a file is present and that its extension is not on a
 * short list of executable or script types, the handler reads the whole upload into memory. It
 * inserts one `hr_docs` row holding the bytes, the original file name, the extension, the length,
 * the content type, the size in KB, the chosen document type, a display name and a new GUID. The
 * uploading user's account name is recorded with the row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.SqlClient;

namespace profile.profile
{
    public class staff_staff_scan_add : System.Web.UI.Page
    {
        protected RadioButtonList rbl_types;
        protected RequiredFieldValidator rf;
        protected FileUpload FileUpload1;
        protected TextBox txt_name;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_upload_Click(object sender, EventArgs e)
        {

            // The raw query value is passed to the insert only as a parameter.
            string staffid = Request.QueryString["staffid"];
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");

            }
            else
            {
                string ext = Path.GetExtension(FileUpload1.FileName).ToLower();
                // The extension has been lower-cased, so `.EXE` is blocked the same way as `.exe`.
                if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
                {
                    Helper.Result(this, "禁止上传此类型文件");
                    return;
                }


                string samaccount = UserHelper.GetUserName;  


                string guid = System.Guid.NewGuid().ToString();
                int filesize = FileUpload1.PostedFile.ContentLength;
                string contenttype = FileUpload1.PostedFile.ContentType;

                // The display name falls back to the uploaded file's name when the name box is
                // empty.
                string docname = "";
                string filenameonly = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                if (txt_name.Text == "")
                {
                    docname = filenameonly;
                }
                else
                {
                    docname = txt_name.Text;
                }
                string filename = filenameonly;
                // The stored extension has no dot and keeps its original case; for example,
                // `report.PDF` gives `PDF`.
                string ext1 = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");
                string creatuser = samaccount;

                // The buffer is sized from the declared content length, and the whole file is held
                // in memory before the insert.
                byte[] history = new byte[filesize];
                // The size is stored in kilobytes; for example, 2048 bytes gives 2.0.
                float fsize = filesize / 1024.0f;
                FileUpload1.PostedFile.InputStream.Read(history, 0, filesize);


                SqlConnection conn = new SqlConnection(Helper.GetCon());
                SqlCommand cmd_his = new SqlCommand();
                cmd_his.Connection = conn;
                cmd_his.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid,staffid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid,@staffid);  select SCOPE_IDENTITY()";
                SqlParameter userid = new SqlParameter("@samaccount", SqlDbType.NVarChar, 200);
                userid.Value = creatuser;
                cmd_his.Parameters.Add(userid);

                // `SqlDbType.Image` carries the raw byte array as a binary column value.
                SqlParameter parHistory = new SqlParameter("@history", SqlDbType.Image);
                parHistory.Value = history;
                cmd_his.Parameters.Add(parHistory);

                SqlParameter name = new SqlParameter("@filename", SqlDbType.NVarChar, 200);
                name.Value = filename;
                cmd_his.Parameters.Add(name);
                SqlParameter ext2 = new SqlParameter("@ext", SqlDbType.NVarChar, 200);
                ext2.Value = ext1;
                cmd_his.Parameters.Add(ext2);
                SqlParameter len = new SqlParameter("@length", SqlDbType.Int);
                len.Value = filesize;
                cmd_his.Parameters.Add(len);
                SqlParameter type = new SqlParameter("@contentType", SqlDbType.NVarChar, 200);
                type.Value = contenttype;
                cmd_his.Parameters.Add(type);

                SqlParameter size = new SqlParameter("@size", SqlDbType.Float);
                size.Value = fsize;
                cmd_his.Parameters.Add(size);


                cmd_his.Parameters.AddWithValue("@guid", guid);
                // Throws if no document type is selected, because `SelectedItem` is then null.
                cmd_his.Parameters.AddWithValue("@doctype", rbl_types.SelectedItem.Value);
                cmd_his.Parameters.AddWithValue("@docname", docname);
                cmd_his.Parameters.AddWithValue("@docno", "");
                cmd_his.Parameters.AddWithValue("@staffid", staffid);

                // The connection is opened only around this one insert.
                conn.Open();
                object his_id = cmd_his.ExecuteScalar();
                conn.Close();

                // Clears the name box so that the next upload does not reuse the previous display
                // name.
                txt_name.Text = "";
                Helper.Result(this, "添加成功");
            }
           
        }
    }
}
