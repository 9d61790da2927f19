/*
 * Shows one staff member's contracts as HTML table rows with their attached files, for the staffid
 * in the query string ("0" when absent). One batch of three SELECTs returns the contracts (newest
 * endtime first), their linked non-deleted documents, and the display name. Each contract row is
 * built by filling a text template, and its attachments are looked up in the second table by
 * contract id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace profile.profile
{
    public class staff_staff_contract : System.Web.UI.Page
    {
        protected Label lbl_name;
        protected Literal lt_contract;
        protected global::profile.UserControls.staff_bottom staff_bottom;

        public string staffid ="0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["staffid"] != null)
            {
                staffid = Request.QueryString["staffid"];
            }

            string sql = "";
            sql += " select  staffid, displayname, id as contrID, contractname, contractstatus, contractno,contracttype,endtime from hr_contracts where staffid=@staffid order by endtime desc ";


            sql += "  select hr_contract_doc.*,filename from hr_contract_doc  inner join hr_contracts on hr_contracts.id=hr_contract_doc.contractid  inner join hr_docs on hr_contract_doc.docid=hr_docs.id where  hr_docs.isdelete=0 and  hr_contracts.staffid=@staffid";
            sql += "  select displayname from hr_profiles where staffid=@staffid";

            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
            {
                // One parameter serves all three statements because they run as a single batch on
                // the same command.
                da.SelectCommand.Parameters.AddWithValue("@staffid", staffid);
                da.Fill(ds);
            }

            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Each $name$ token is replaced once per row, and text values are HTML-encoded
                // before they are inserted.
                string mystr = "\r\n<tr>\r\n<td>$contracttype$</td>\r\n<td>$contractno$</td>\r\n<td>$contractname$</td>\r\n<td>$contractstatus$</td>\r\n<td>$endtime$</td>\r\n<td>$atta$</td>\r\n<td>$action$</td>\r\n</tr>\r\n";
                mystr = mystr.Replace("$contracttype$", HttpUtility.HtmlEncode(dr["contracttype"].ToString()));
                mystr = mystr.Replace("$contractno$", HttpUtility.HtmlEncode(dr["contractno"].ToString()));
                mystr = mystr.Replace("$contractname$", HttpUtility.HtmlEncode(dr["contractname"].ToString()));
                mystr = mystr.Replace("$contractstatus$", HttpUtility.HtmlEncode(dr["contractstatus"].ToString()));
                mystr = mystr.Replace("$endtime$", FormatDate(dr["endtime"]));
                // contrid reads the contrID alias; DataRow column lookup falls back to
                // case-insensitive matching when there is no exact match.
                mystr = mystr.Replace("$action$", "<a href=###   onclick=\"Pop('staff_staff_contract_addedit.aspx?id=" + dr["contrid"].ToString() + "',1000,580,'修改合同'); return false;\" > 更新删除</a>");

                string att = "";

                // Filters the document table in memory; the id is numeric, so the filter
                // expression needs no quotes.
                DataRow[] drs = ds.Tables[1].Select("contractid=" + dr["contrid"]);
                foreach (DataRow drd in drs)
                {
                    // docid and guid are URL-encoded and then attribute-encoded for the href; the
                    // file name is HTML-encoded as the link text.
                    att += "<a href=\"Binn.ashx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(drd["docid"].ToString())) + "&amp;guid=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(drd["guid"].ToString())) + "\" target=_blank>" + HttpUtility.HtmlEncode(drd["filename"].ToString()) + "</a>&nbsp;&nbsp;";
                }

                mystr = mystr.Replace("$atta$", att);

                sb.Append(mystr);
            }
            this.lt_contract.Text = sb.ToString();
            // Needs a hr_profiles row for the staffid; if there is none, Rows[0] throws.
            this.lbl_name.Text = HttpUtility.HtmlEncode(ds.Tables[2].Rows[0][0].ToString());
        }


        /// <summary>
        /// Same conversion as the list page: empty or DBNull gives "--", year 1900 gives "--", and
        /// any other date gives yyyy-MM-dd.
        /// </summary>
        public string FormatDate(object dt)
        {
            if (dt.ToString() == "")
                return "--";
            else
            {
                DateTime d = DateTime.Parse(dt.ToString());
                if (d.Year == 1900)
                    return "--";
                else
                    return d.ToString("yyyy-MM-dd");
            }
        }
    }
}
