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
        string filesa = System.IO.Path.GetFileName(this.f.PostedFile.FileName);
        string ext = System.IO.Path.GetExtension(this.f.FileName).ToLower();
        string extsa = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext").ToString();
        if (!extsa.Contains(ext))
        {
           

            Helper.Result(this, "禁止上传" + ext + "类型的文件");
            return;
        }

        string files = AppHelper.SaveFile(f);
        string files2 = this.TextBox1.Text;
 
        string uploadPath = files;
        string fileName = "";

        if (files2 == "")
        {
            fileName = " <a href=\"" + uploadPath + "\">" + HttpUtility.HtmlEncode(filesa) + "</a>";
        }
        else
        {
            fileName = " <a href=\"" + uploadPath + "\">" + HttpUtility.HtmlEncode(files2) + "</a>";
        }
        #region
        string js="<script>"
        +"window.opener."+"tinyMCE"+".execCommand('mceReplaceContent',false,'"+HttpUtility.JavaScriptStringEncode(fileName)+"'   )  ;"
        +"self.close(); "
        +"</script>";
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
            fileName = " <a target=_blank href=\"" + uploadPath + "\">" + HttpUtility.HtmlEncode(files2 == "" ? filesa : files2) + "</a>";
            RegisterClientScriptBlock("uploads", "<script>parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(cid1) + "').value='"+HttpUtility.JavaScriptStringEncode(fileName)+"'; parent.layer.closeAll();</script>");
        }
        else if(Request.QueryString["t"]=="insertimg"){fileName = " <a target=_blank href=\"" + uploadPath + "\"> <img src=" + uploadPath + " style=\"max-width:700px;\" /></a>";
string js1="<script>"
+"window.opener."+"tinyMCE"+".execCommand('mceReplaceContent',false,'"+fileName+"'   )  ;"
+"self.close(); "
+"</script>";
        this.Page.RegisterClientScriptBlock("uploads", js1);
        }
        else if (Request.QueryString["t"] == "customlist")
        {

        

             string datenum=System.DateTime.Now.ToString("yyMMddHHmmss");
        string divid="div_"+datenum;
        string cid=Request.QueryString["cid"];
        string js2="window.opener.AddAttach('" + HttpUtility.JavaScriptStringEncode(cid) + "','" + divid + "','" + uploadPath + "','" + HttpUtility.JavaScriptStringEncode(filesa) + "'); self.close();";
        this.Page.RegisterStartupScript("uploads", "<script>" + js2 + "</script>");}

        else
            this.Page.RegisterClientScriptBlock("uploads", js);
        #endregion
    }
} 
