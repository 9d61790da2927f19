using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DNHelper;

namespace profile.staff
{
    public partial class Contarct_Attach : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int cid;
            int.TryParse(Request.QueryString["cid"], out cid);
            string sql = @"select contractname, hr_docs.id, filename, hr_docs.guid  from hr_contracts inner join hr_contract_doc
on hr_contracts.id=hr_contract_doc.contractid
inner join hr_docs on hr_contract_doc.docid=hr_docs.id
 where hr_contracts.staffid=" + ProfileHelper.GetStaffId() + " and   contractid=" + cid + " order by hr_docs.id desc ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
    }
}
