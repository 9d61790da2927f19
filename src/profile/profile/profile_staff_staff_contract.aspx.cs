/*
 * Renders a staff member's contracts as HTML table rows. One batch query returns three result
 * tables: the contracts, their attached documents that are not deleted, and the staff display
 * name. Each contract fills a text template, and its attachments are picked from the second table
 * in memory by contract id and rendered as download links. The rows go into a Literal and the name
 * into a label.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;

namespace profile.profile
{
    public class profile_staff_staff_contract : System.Web.UI.Page
    {
        protected Label lbl_name;
        protected Literal lt_contract;

        public string staffid="0";
        protected void Page_Load(object sender, EventArgs e)
        {

            if(Request.QueryString["staffid"]!=null)
            {
                 // Parsing to int and back keeps only a number in the SQL text. Non-numeric input
                 // throws.
                 staffid = int.Parse(Request.QueryString["staffid"]).ToString();
            }
            string sqlSelect = "";
            sqlSelect += " select  staffid, displayname, id as contrID, contractname, contractstatus, contractno,contracttype,begintime, endtime from hr_contracts where staffid=" + staffid + " order by endtime desc ";
            sqlSelect += "  select hr_contract_doc.*,filename from hr_contract_doc  inner join hr_contracts on hr_contracts.id=hr_contract_doc.contractid  inner join hr_docs on hr_contract_doc.docid=hr_docs.id where  hr_docs.isdelete=0 and  hr_contracts.staffid=" + staffid;
            sqlSelect += "  select displayname from hr_profiles where staffid=" + staffid;
            DataSet ds = DBHelper.Instance.ExeDataSet(sqlSelect);
            StringBuilder sb = new StringBuilder();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Each $name$ placeholder is replaced once per contract row. Text columns are
                // HTML-encoded, dates go through FormatDate, and $atta$ is filled last with the
                // attachment links.
                string str ="\r\n<tr>\r\n<td>$contracttype$</td>\r\n<td>$contractno$</td>\r\n<td>$contractname$</td>\r\n<td>$contractstatus$</td>\r\n<td>$begintime$</td>\r\n<td>$endtime$</td>\r\n<td>$atta$</td>\r\n<td>$action$</td>\r\n</tr>\r\n";
                str = str.Replace("$contracttype$",HttpUtility.HtmlEncode(dr["contracttype"].ToString()));
                str = str.Replace("$contractno$",HttpUtility.HtmlEncode(dr["contractno"].ToString()));
                str = str.Replace("$contractname$",HttpUtility.HtmlEncode(dr["contractname"].ToString()));
                str = str.Replace("$contractstatus$",HttpUtility.HtmlEncode(dr["contractstatus"].ToString()));
                str = str.Replace("$begintime$",FormatDate(dr["begintime"]));
                str = str.Replace("$endtime$",FormatDate(dr["endtime"]));
                str = str.Replace("$action$", "<a href=###   onclick=\"Pop('staff_contract_addedit.aspx?staffid=" + dr["staffid"] + "&id=" + dr["contrID"].ToString() + "',1000,620,'修改合同'); return false;\" > 更新删除</a>");






                string str_atta = "";

                // DataTable.Select filters the attachments table already loaded, instead of
                // running one query per contract.
                DataRow[] drArray = ds.Tables[1].Select("contractid=" + dr["contrID"]);

                foreach (DataRow _dr in drArray)
                {
                    str_atta += "<a href=Binn.ashx?id=" + _dr["docid"] + "&guid=" + _dr["guid"] + " target=_blank>"+ HttpUtility.HtmlEncode(_dr["filename"].ToString())+"</a>&nbsp;&nbsp;";
                }


                str = str.Replace("$atta$", str_atta);

                sb.Append(str);


            }

            lt_contract.Text = sb.ToString();


            // The third table must have a row. For a staffid with no profile, including the
            // default "0" if no such row exists, Rows[0] throws.
            lbl_name.Text = HttpUtility.HtmlEncode(ds.Tables[2].Rows[0][0].ToString());
        }

        /// <summary>
        /// 处理空日期问题
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string FormatDate(object dt)
        {
            // DBNull prints as empty text, so missing dates and year-1900 dates both render as
            // "--"; other values are formatted as yyyy-MM-dd.
            if (dt.ToString() == "")
                return "--";
            DateTime dttime = DateTime.Parse(dt.ToString());
            if (dttime.Year == 1900)
                return "--";
            return dttime.ToString("yyyy-MM-dd");
        }


    
    }
}
