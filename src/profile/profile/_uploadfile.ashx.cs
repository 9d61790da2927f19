/*
 * Accepts an HTTP upload, stores the first posted file under ~/uploads/staff/ with a generated
 * .jpg name, and writes a JSON-RPC style reply whose id field carries that name so the client can
 * refer to the stored file. ProcessRequest sets a UTF-8 plain-text response before SaveFile writes
 * into it.
 */
using System;
using System.Text;
using System.Web;
using System.IO;

namespace profile.profile
{
    public class _uploadfile : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.ContentEncoding = Encoding.UTF8;

            SaveFile("~/uploads/staff/");

        }

        private void SaveFile(string vPath = "~/uploads/staff/")
        {

            //上传文件名称要保证唯一，比如说加时间戳等等。这里我取的是绝对时间加GUID（同一秒内的上传不互相覆盖）
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss")+Guid.NewGuid().ToString("N")+".jpg";

            //给上传文件目录参数Value,并创建文件夹
            string vSavePath = HttpContext.Current.Server.MapPath(vPath);
            if (!Directory.Exists(vSavePath))
                Directory.CreateDirectory(vSavePath);

            //定义变量
            HttpFileCollection files = HttpContext.Current.Request.Files;
            // Only the first posted file is written, at this combined path. If the request holds
            // no file, the files[0] lookup below throws before any reply is written.
            string vFilePost = vSavePath + fileName;

            //上传图片到服务器文件夹
            files[0].SaveAs(vFilePost);

            //返回结果
            string callBack = "{\"jsonrpc\" : \"2.0\", \"result\" : null, \"id\" : \"" + fileName + "\"}";
            HttpContext.Current.Response.Write(callBack);
        }
        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
