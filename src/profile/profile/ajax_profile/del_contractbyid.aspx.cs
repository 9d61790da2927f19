/*
 * Deletes contracts together with their linked documents, for each id in the URL-encoded,
 * comma-separated id value.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax_profile
{
    public partial class del_contractbyid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Server.UrlDecode(Request["id"]);
            string strsql = "";
            string[] idlist = ids.Split(',');
            foreach (string s in idlist)
            {
                long n;
                // Parts that are empty, equal to -1 or not numeric are skipped.
                if (s != "" && s != "-1" && long.TryParse(s, out n))
                {
                    strsql += "  delete from hr_contracts where id=" + s + ";";
                    // Documents are deleted before the link rows, because this subquery finds them
                    // through hr_contract_doc.
                    strsql += " delete from  hr_docs  where id in ( select docid from hr_contract_doc where contractid='" + s + "');";
                    strsql += "  delete from hr_contract_doc where contractid=" + s + ";";
                
                }
            }
            // All the statements run as one batch, and nothing runs when no id survives the
            // checks.
            if (strsql!="")
            {
                DBHelper.Instance.ExeNonquery(strsql);
            }
        }
    }
}
