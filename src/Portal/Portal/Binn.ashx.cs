/*
 * Sends one stored document from hr_docs back as the HTTP response body. ProcessRequest takes the
 * id and guid from the query string and passes them to ProcessDoc. The two-argument overload
 * always opens the file inline. The four-argument form checks that the token may read that
 * document row, then writes the stored bytes under the row's content type and file name.
 */
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Text;

namespace Portal.Portal
{
    /// <summary>
    /// Keeps no fields, and IsReusable returns false, so ASP.NET does not reuse an instance across
    /// requests.
    /// </summary>
    public class Binn : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ClearContent();
            string guid = context.Request.QueryString["guid"];
           
            string id = context.Request.QueryString["id"];

            context.Response.ClearContent();
            this.ProcessDoc(context, id, guid);
        }

        public void ProcessDoc(HttpContext context, string id, string guid)
        {
            this.ProcessDoc(context, id, guid, true);
        }

        public void ProcessDoc(HttpContext context, string id, string guid, bool isOpenInBrowser)
        {

            // A missing guid parameter ends the request with an empty body. An empty string still
            // goes on to the permission query.
            if (guid == null)
            {
                return;
            }

            // A token longer than 100 characters is cut to its first 80 before it becomes a query
            // parameter.
            if (guid.Length > 100)
            {
                guid = guid.Substring(0, 80);
            }

            //令牌是文件自己的guid，或合同附件关系(hr_contract_doc)的guid；简历列表的链接不带令牌(guid为空)，只认简历库(hr_jl_database)里的文件
            if (DBHelper.Instance.ExeScalar(" select id from hr_docs where id=@id and (guid=@guid or id in (select docid from hr_contract_doc where guid=@guid) or (@guid='' and id in (select docid from hr_jl_database)))", new SqlParameter("@id", int.Parse(id)), new SqlParameter("@guid", guid)) == null)
            {
                return;
            }

            // The permission query has already found this id, so Read is expected to land on the
            // row.
            SqlDataReader dr1 = DBHelper.Instance.ExeDataReader(" select * from hr_docs where id=" + int.Parse(id));
            dr1.Read();

            string contentType = dr1["contenttype"].ToString();
            int length = int.Parse(dr1["length"].ToString());
            byte[] fileBytes = (byte[])dr1["history"];
            context.Response.ContentType = contentType;
            if (isOpenInBrowser)
            {
                // The file name is encoded as UTF-8 bytes and then URL-encoded, so non-ASCII names
                // fit in the header.
                context.Response.AddHeader("Content-Disposition", "inline;filename=" + System.Web.HttpUtility.UrlEncode(Encoding.UTF8.GetBytes(dr1["filename"].ToString())));
            }
            else
            {
                context.Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(Encoding.UTF8.GetBytes(dr1["filename"].ToString())));

            }
            dr1.Close();
            context.Response.BinaryWrite(fileBytes);
            // End stops the request right after the bytes, so nothing more is appended to the
            // file.
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
