/*
 * Uploads one file for the staff member given by the staffid query value, storing its bytes and
 * metadata in hr_docs with the chosen document type, then sends the parent window back to that
 * member's file list. Page_Load does nothing; all the work happens in the button handler.
 */
using System;
using System.Web.UI;

namespace profile.profile
{

    public partial class staff_staff_file_add : System.Web.UI.Page
    {



        protected void Page_Load(object sender, EventArgs e)
        {


        }



        protected void btn_upload_Click(object sender, EventArgs e)
        {
            // Saved as hr_docs.staffid and reused in the redirect below.
            string staffid = Request.QueryString["staffid"];

            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
                return;
            }
            else
            {
                // Lowercased so that case variants of the listed extensions match.
                string ext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
                {
                    Helper.Result(this, "禁止上传此类型文件");
                    return;
                }
                else
                {

                    string samaccount = UserHelper.GetUserName;
                    // Per-document GUID saved in hr_docs.guid.
                    string guidid = System.Guid.NewGuid().ToString();

                    int length = FileUpload1.PostedFile.ContentLength;
                    string contentType = FileUpload1.PostedFile.ContentType;

                    string docname = "";
                    string fname = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                    // The display name falls back to the uploaded file's name when the name box is
                    // empty.
                    if (txt_name.Text == "")
                    {
                        docname = fname;
                    }
                    else
                    {
                        docname = txt_name.Text;
                    }



                    // Extension without the dot and in its original case.
                    string s_ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");
                    string creator = UserHelper.GetUserName;
                    byte[] history = new byte[length];
                    // Size in kilobytes, e.g. 2048 bytes gives 2.0.
                    float size = length / (float)1024;
                    // Reads the whole upload into memory for the @history image column.
                    FileUpload1.PostedFile.InputStream.Read(history, 0, length);
                    System.Data.SqlClient.SqlConnection Connection = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
                    System.Data.SqlClient.SqlCommand InsertCommand = new System.Data.SqlClient.SqlCommand();
                    InsertCommand.Connection = Connection;
                    // Unlike contract attachments, this row carries a doctype and a staffid; the
                    // staff file list filters on staffid.
                    InsertCommand.CommandText = @" insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid,staffid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid,@staffid);  select SCOPE_IDENTITY()";

                    System.Data.SqlClient.SqlParameter oParam = new System.Data.SqlClient.SqlParameter("@samaccount", System.Data.SqlDbType.NVarChar, 200);
                    oParam.Value = creator; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@history", System.Data.SqlDbType.Image); oParam.Value = history; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@filename", System.Data.SqlDbType.NVarChar, 200); oParam.Value = fname; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@ext", System.Data.SqlDbType.NVarChar, 200); oParam.Value = s_ext; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@length", System.Data.SqlDbType.Int); oParam.Value = length; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@contentType", System.Data.SqlDbType.NVarChar, 200); oParam.Value = contentType; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@size", System.Data.SqlDbType.Float); oParam.Value = size; InsertCommand.Parameters.Add(oParam);

                    InsertCommand.Parameters.AddWithValue("@guid", guidid);
                    // The document type is the selected radio item's value; SelectedItem is null
                    // when nothing is chosen.
                    InsertCommand.Parameters.AddWithValue("@doctype", rbl_types.SelectedItem.Value);
                    InsertCommand.Parameters.AddWithValue("@docname", docname);
                    InsertCommand.Parameters.AddWithValue("@docno", "");
                    InsertCommand.Parameters.AddWithValue("@staffid", staffid);


                    Connection.Open();
                    object d = InsertCommand.ExecuteScalar();
                    Connection.Close();

                    // Clears the name box for the next upload.
                    txt_name.Text = "";

                    // The parent window navigates to the staff file list for the same id, which is
                    // encoded for a URL and then for a JavaScript string.
                    Page.RegisterStartupScript("pop", "<script>parent.location.href='staff_file.aspx?staffid=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request.QueryString["staffid"])) + "';</script>");

                }
            }
        }


    }
}
