/*
 * Uploads an image for the staff member named in the query string. It checks the file extension,
 * saves the file through AppHelper, and records the returned URL in staff_images along with a note
 * and the current operator. It then reloads the parent window on that staff member's image page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DNHelper;

namespace profile.profile
{
    public partial class add_image : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_upload_Click(object sender, EventArgs e)
        {
            // The staff id comes only from the query string and is stored as given.
            string staffid = Request.QueryString["staffid"];
            // The types column is always written as an empty string.
            string types = "";
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
            }
            else
            {
                // The extension is lowercased, so ".JPG" passes the same check as ".jpg".
                string ext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                // Only these six image extensions continue; any other extension returns with a
                // message before anything is saved.
                if (ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp" || ext == ".tif")
                {
                }
                else
                {
                    Helper.Result(this, "禁止上传此类型文件");
                    return;
                }
                // The saved file's URL is what the row stores as imgurl.
                string url = AppHelper.SaveFile(FileUpload1);

                string opusername = UserHelper.GetUserName;
                int uid = UserHelper.GetUserId;
                string sql = " insert into staff_images(imgurl,types,note,staffid,opusername,opuid,opdate) values (@imgurl,@types,@note,@staffid,@opusername,@opuid,@opdate);  select SCOPE_IDENTITY()";
                SqlParameter[] _pms ={ new SqlParameter("@imgurl",url),
                                          new SqlParameter("@types", types), 
                                          new SqlParameter("@note", txt_note.Text),  
                                          new SqlParameter("@staffid", staffid ) , 
                                          new SqlParameter("@opusername", opusername),
                                          new SqlParameter("@opuid", uid ) , 
                                          new SqlParameter("@opdate", DateTime.Now) };

                DBHelper.Instance.ExeNonquery(sql, _pms);
                // The staff id is encoded for use inside a JavaScript string before it goes into
                // the parent-window redirect.
                this.Page.RegisterStartupScript("pop", "<script>parent.location.href='staff_image.aspx?staffid="+HttpUtility.JavaScriptStringEncode(staffid)+"';</script>");
            }
        }
    }
}
