using System;
using System.Linq;
using System.IO;
using System.Data.SqlClient;

public partial class SimlpeUploadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
  
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string filename = Path.GetFileName(f.PostedFile.FileName);

        TextBox1.Text = filename;
        //后缀检查
        string ext = Path.GetExtension(f.FileName).ToLower();
        string allowext = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml")  , "allow_ext").ToString();
        if (!allowext.Contains(ext))
        {
            Helper.Result(this, "禁止上传" + ext + "类型的文件");
            return;
        }

        string f1 = AppHelper.SaveFile(f);

        string fname = TextBox1.Text;
        string l = "";
        if (fname == "")
        {
            l = " <a href=\"" + f1 + "\">" + filename + "</a>";
        }
        else
        {
            l = " <a href=\"" + f1 + "\">" + fname + "</a>";
        }
        string str = "<script>window.opener.tinyMCE.execCommand('mceReplaceContent',false,'" + l + "'   )  ;self.close(); </script>";


        //附件添加到表单中
        if (Request.QueryString["f"] == "pageform")
        {
            string cid1 = Request.QueryString["cid"];
            RegisterClientScriptBlock("uploads", "<script>window.opener.document.getElementById('" + cid1 + "').value='" + f1 + "'; self.close();</script>");
        }
        //合同添加附件
        else if (Request.QueryString["f"] == "contract")
        {
            string cid1 = Request.QueryString["cid"];
            l = " <a target=_blank href=\"" + f1 + "\">" + TextBox1.Text + "</a>";
            RegisterClientScriptBlock("uploads", "<script>parent.document.getElementById('" + cid1 + "').value='"+l+"'; parent.layer.closeAll();</script>");
        }
        else if (Request.QueryString["t"] == "insertimg")
        {

            l = " <a target=_blank href=\"" + f1 + "\"> <img src=" + f1 + " style=\"max-width:700px;\" /></a>";
            str = "<script>window.opener.tinyMCE.execCommand('mceReplaceContent',false,'" + l + "'   )  ;self.close(); </script>";
            Page.RegisterClientScriptBlock("uploads", str);
        }
        else if (Request.QueryString["t"] == "customlist")
        {

            //签呈列表中上传附件

            string _timeid = DateTime.Now.ToString("yyMMddHHmmss");
            string divid = "div_" + _timeid;
            string ahid = "a_" + _timeid;
            string linkid = "r_" + _timeid;
            string cid1 = Request.QueryString["cid"];

            string strx = "window.opener.AddAttach('"+cid1+ "','" + divid + "','" + f1 + "','" + filename + "'); self.close();";

            Page.RegisterStartupScript("uploads", "<script>" + strx + "</script>");



        }
        else Page.RegisterClientScriptBlock("uploads", str);



    }
}
