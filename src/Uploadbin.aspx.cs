/*
 * Takes a file posted from the upload control and stores it in hr_docs. It rejects an empty post
 * or a blocked extension, reads the whole file into memory, and inserts it with its name,
 * extension, length, content type and size, getting back the new row's identity. Button1_Click
 * does all the work; Page_Load is empty. When the query string carries t=customlist, it registers
 * a startup script that passes the new id, a download link and the file name to the opener
 * window's AddAttach function, then closes the popup.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


public class Uploadbin : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.FileUpload FileUpload1;
    protected System.Web.UI.WebControls.Button Button1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void Button1_Click(object sender, EventArgs e)
    {

        //desp判断是否有文件被上传
        if (!FileUpload1.HasFile)
        {
            Helper.Result(this, "请选择文件");
            return;
        }

        //desp禁止上传敏感的文件
        string ext = Path.GetExtension(FileUpload1.FileName).ToLower();
        // The extension is lower-cased before the comparison, so "FILE.EXE" is caught as ".exe"; a
        // name with no extension gives an empty string and passes.
        if(ext == ".exe" || ext ==".bat" || ext ==".com" || ext ==".asp" || ext ==".aspx" || ext ==".js")
        { Helper.Result(this, "禁止上传此类型文件"); return; }


        //desp获取数据
        string strReturn = "";
        string samaccount = UserHelper.GetUserName;
        string guid = Guid.NewGuid().ToString();
        int length = FileUpload1.PostedFile.ContentLength;
        string contentType = FileUpload1.PostedFile.ContentType;
        string filename = Path.GetFileName(FileUpload1.PostedFile.FileName);
        // Unlike ext above, this is stored without the dot and keeps its original case:
        // "Report.PDF" gives "PDF".
        string extension = Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".","");
        string creator = samaccount;
        byte[] image = new byte[length];
        // Size is in kilobytes as a float; for example, 3072 bytes gives 3.0.
        float size = length/1024f;
        // The buffer is sized from ContentLength and filled from the start of the posted stream in
        // one Read call.
        FileUpload1.PostedFile.InputStream.Read(image, 0, length);


        //desp保存到数据库
        SqlConnection con = new SqlConnection(Helper.GetCon());
        SqlCommand cmd = new SqlCommand();
        cmd.Connection = con;
        // The batch inserts the row with isdelete fixed to 0 and then selects SCOPE_IDENTITY(), so
        // ExecuteScalar returns the new id rather than a row count.
        cmd.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";

        SqlParameter account = new SqlParameter("@samaccount", SqlDbType.NVarChar, 200);
        account.Value = creator;
        cmd.Parameters.Add(account);

        SqlParameter history1 = new SqlParameter("@history", SqlDbType.Image);
        history1.Value = image;
        cmd.Parameters.Add(history1);

        SqlParameter name = new SqlParameter("@filename", SqlDbType.NVarChar, 200);
        name.Value = filename;
        cmd.Parameters.Add(name);

        SqlParameter ext1 = new SqlParameter("@ext", SqlDbType.NVarChar, 200);
        ext1.Value = extension;
        cmd.Parameters.Add(ext1);

        SqlParameter leng = new SqlParameter("@length", SqlDbType.Int);
        leng.Value = length;
        cmd.Parameters.Add(leng);

        SqlParameter tp = new SqlParameter("@contentType", SqlDbType.NVarChar, 200);
        tp.Value = contentType;
        cmd.Parameters.Add(tp);

        SqlParameter siz = new SqlParameter("@size", SqlDbType.Float);
        siz.Value = size;
        cmd.Parameters.Add(siz);

        // doctype and docno are stored as empty strings, and docname repeats the file name.
        cmd.Parameters.AddWithValue("@guid", guid);
        cmd.Parameters.AddWithValue("@doctype", "");
        cmd.Parameters.AddWithValue("@docname", filename);
        cmd.Parameters.AddWithValue("@docno", "");

        con.Open();
        object Lid = cmd.ExecuteScalar();
        con.Close();

        //返回结果
        if (Request.QueryString["t"] == "customlist")
        {
            // The link pairs the numeric identity with the random guid stored on the row, e.g.
            // binn.ashx?id=42&guid=<the guid>.
            string url1 = "binn.ashx?id=" + Lid + "&guid=" + guid;
            // The id suffix is the current time as yyMMddHHmmss, two digits per part. Of the names
            // built from it, only divID is passed to AddAttach.
            string id = DateTime.Now.ToString("yyMMddHHmmss");
            string divID = "div_" + id;
            string aID = "a_" + id;
            string img = "r_" + id;
            string fid = Lid.ToString();
            // The url and the file name are JavaScript-string-encoded because they sit inside
            // single-quoted literals; fid is the identity's text.
            strReturn = "window.opener.AddAttach('" + fid + "','" + divID + "','" + HttpUtility.JavaScriptStringEncode(url1) + "','" + HttpUtility.JavaScriptStringEncode(filename) + "');  self.close(); ";
            this.Page.RegisterStartupScript("uploads", "<script>" + strReturn + "</script>");
        }
    }
}
