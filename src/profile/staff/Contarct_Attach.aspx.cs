/*
 * Lists the documents attached to one contract of the current staff member in GridView1, newest
 * document id first. The contract id comes from cid; TryParse leaves 0 when it is missing or not
 * numeric, so the query then looks for contract 0. The join also requires the contract's staffid
 * to equal ProfileHelper.GetStaffId(), so a contract that belongs to another staff member returns
 * no rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace profile.staff
{
 public class Contarct_Attach : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            int cid;
            int.TryParse(Request.QueryString["cid"], out cid);
            string sql = "select contractname, hr_docs.id, filename, hr_docs.guid  from hr_contracts inner join hr_contract_doc\r\n" +
                        "on hr_contracts.id=hr_contract_doc.contractid\r\n" +
                        "inner join hr_docs on hr_contract_doc.docid=hr_docs.id\r\n" +
                        " where hr_contracts.staffid=" + ProfileHelper.GetStaffId() + " and   contractid=" + cid + " order by hr_docs.id desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
    }
}
