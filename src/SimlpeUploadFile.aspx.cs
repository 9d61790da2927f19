/*
 * Handles a file posted from a popup or dialog upload page. The file's extension is checked
 * against a configured list, the file is saved through a helper, and the page then emits a script
 * that hands the saved URL or a link back to the page that opened it. The `f` and `t` query-string
 * values decide where the result goes: a form field, a contract field in the parent frame, an
 * image or a link inserted into the opener's TinyMCE editor, or an attachment row added by the
 * opener's `AddAttach` function.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.SqlClient;

public partial class SimlpeUploadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
 


    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string postedFileName = System.IO.Path.GetFileName(this.f.PostedFile.FileName);
        string ext = System.IO.Path.GetExtension(this.f.FileName).ToLower();
        // The allowed extensions are read as one config string, so the test below is a substring
        // search over that whole text rather than a comparison against list items.
        string allowedExts = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext").ToString();
        if (!allowedExts.Contains(ext))
        {
           

            // Returning here means a rejected file is never saved.
            Helper.Result(this, "禁止上传" + ext + "类型的文件");
            return;
        }

        string savedUrl = AppHelper.SaveFile(f);
        string displayName = this.TextBox1.Text;
 
        string uploadPath = savedUrl;
        string fileName = "";

        // An empty display name falls back to the uploaded file's own name. Either text is
        // HTML-encoded before it is placed inside the anchor.
        if (displayName == "")
        {
            fileName = " <a href=\"" + uploadPath + "\">" + HttpUtility.HtmlEncode(postedFileName) + "</a>";
        }
        else
        {
            fileName = " <a href=\"" + uploadPath + "\">" + HttpUtility.HtmlEncode(displayName) + "</a>";
        }
        #region
        // This is the default result: the anchor HTML is JavaScript-string-encoded so that its
        // double quotes and any apostrophes cannot end the single-quoted argument to
        // `mceReplaceContent`.
        string js="<script>"
        +"window.opener."+"tinyMCE"+".execCommand('mceReplaceContent',false,'"+HttpUtility.JavaScriptStringEncode(fileName)+"'   )  ;"
        +"self.close(); "
        +"</script>";
        // `f` is tested before `t`, so a request that carries both follows the `f` branch. The
        // `pageform` and `news` branches write only the saved URL into the opener's input whose id
        // is `cid`.
        if(Request.QueryString["f"]=="pageform"){
        string cid=Request.QueryString["cid"];
        this.Page.RegisterClientScriptBlock("uploads", "<script>window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(cid) + "').value='" + uploadPath + "'; self.close();</script>");}
        else if(Request.QueryString["f"]=="news"){
         string cid=Request.QueryString["cid"];
        this.Page.RegisterClientScriptBlock("uploads", "<script>window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(cid) + "').value='" + uploadPath + "'; self.close();</script>");}
        //合同添加附件
        else if (Request.QueryString["f"] == "contract")
        {
            string cid1 = Request.QueryString["cid"];
            fileName = " <a target=_blank href=\"" + uploadPath + "\">" + HttpUtility.HtmlEncode(displayName == "" ? postedFileName : displayName) + "</a>";
            // The contract dialog runs inside a frame, so the script writes to `parent` instead of
            // `window.opener` and closes every layer dialog rather than the window.
            RegisterClientScriptBlock("uploads", "<script>parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(cid1) + "').value='"+HttpUtility.JavaScriptStringEncode(fileName)+"'; parent.layer.closeAll();</script>");
        }
        else if(Request.QueryString["t"]=="insertimg"){fileName = " <a target=_blank href=\"" + uploadPath + "\"> <img src=" + uploadPath + " style=\"max-width:700px;\" /></a>";
// Inserts a linked image into the editor, with its width capped at 700px.
string js1="<script>"
+"window.opener."+"tinyMCE"+".execCommand('mceReplaceContent',false,'"+fileName+"'   )  ;"
+"self.close(); "
+"</script>";
        this.Page.RegisterClientScriptBlock("uploads", js1);
        }
        else if (Request.QueryString["t"] == "customlist")
        {

        

             string datenum=System.DateTime.Now.ToString("yyMMddHHmmss");
        // The id is built from a 12-digit timestamp with second precision, so two uploads within
        // the same second produce the same div id.
        string divid="div_"+datenum;
        string cid=Request.QueryString["cid"];
        string js2="window.opener.AddAttach('" + HttpUtility.JavaScriptStringEncode(cid) + "','" + divid + "','" + uploadPath + "','" + HttpUtility.JavaScriptStringEncode(postedFileName) + "'); self.close();";
        // A startup script is emitted after the form's controls, while the other branches use a
        // client script block, which is emitted before them.
        this.Page.RegisterStartupScript("uploads", "<script>" + js2 + "</script>");}

        else
            this.Page.RegisterClientScriptBlock("uploads", js);
        #endregion
    }
} 
