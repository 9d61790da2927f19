/*
 * Shows a read-only staff record chosen by the staffid query value. Page_Load sends four SELECTs
 * in one batch and passes each result table on in order. The v_profile row goes to
 * RestoreUserInfo, which fills the panel's controls by matching control IDs to column names. The
 * hr_history row goes to RestoreDetail for the multi-line sections. The contracts and their
 * document links go to RestoreContr, which renders table rows into a literal. Only the order of
 * statements in the batch ties each DataTable to its method, so reordering the SQL hands the wrong
 * table to each.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data;
using System.Text;
using NPOI.HSSF.UserModel;

namespace profile.profile
{
    public class Staff_View : System.Web.UI.Page
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// pnl is the container RestoreUserInfo walks; only its direct child controls are visited.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnl;
        /// <summary>
        /// A label inside pnl is filled from the v_profile column named by its ID with any dt_,
        /// ddl_ or rbl_ prefix removed. For example, ddl_dept reads column dept and dt_joinin reads
        /// joinin.
        /// </summary>
        protected System.Web.UI.WebControls.Label displayname;
        /// <summary>
        /// lbl_avtor receives raw HTML for the photo link, built at the end of RestoreUserInfo.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lbl_avtor;

        protected System.Web.UI.WebControls.Label staffcode;
        protected System.Web.UI.WebControls.Label enname;
        protected System.Web.UI.WebControls.Label title;
        protected System.Web.UI.WebControls.Label ddl_dept;
        protected System.Web.UI.WebControls.Label username;
       
        protected System.Web.UI.WebControls.Label office;

        protected System.Web.UI.WebControls.Label email;
        protected System.Web.UI.WebControls.Label tel;
        protected System.Web.UI.WebControls.Label fax;
        protected System.Web.UI.WebControls.Label sex;
        protected System.Web.UI.WebControls.Label mobile;
        protected System.Web.UI.WebControls.Label idcardtype;
        protected System.Web.UI.WebControls.Label idcard;
        protected System.Web.UI.WebControls.Label dt_joinin;
        protected System.Web.UI.WebControls.Label dt_expireto;
        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.WebControls.Label supermgr;
        protected System.Web.UI.WebControls.Label country;
        protected System.Web.UI.WebControls.Label province2;
        protected System.Web.UI.WebControls.Label nation;
        protected System.Web.UI.WebControls.Label dt_birthday;
        protected System.Web.UI.WebControls.Label blood;
        protected System.Web.UI.WebControls.Label privatemobile;

        protected System.Web.UI.WebControls.Label privateemail;
        protected System.Web.UI.WebControls.Label politics;
        protected System.Web.UI.WebControls.Label qq;
        protected System.Web.UI.WebControls.Label weixin;
        protected System.Web.UI.WebControls.Label graduate;
        protected System.Web.UI.WebControls.Label majorin;
        protected System.Web.UI.WebControls.Label study;
        protected System.Web.UI.WebControls.Label rbl_marry;
        protected System.Web.UI.WebControls.Label address;
        protected System.Web.UI.WebControls.Label address2;
        protected System.Web.UI.WebControls.Label prev1;
        protected System.Web.UI.WebControls.Label prev2;
        protected System.Web.UI.WebControls.Label prev3;
        protected System.Web.UI.WebControls.Label prev4;
        protected System.Web.UI.WebControls.Label rbl_shebaotype;
        protected System.Web.UI.WebControls.Label shebaono;

        protected System.Web.UI.WebControls.Label yibaono;
        protected System.Web.UI.WebControls.Label gjjno;
        protected System.Web.UI.WebControls.Label bankname;
        protected System.Web.UI.WebControls.Label bankcardno;
        protected System.Web.UI.WebControls.Label contractno;
        protected System.Web.UI.WebControls.Label contractbelongto;
        protected System.Web.UI.WebControls.Label worktype;
        protected System.Web.UI.WebControls.Label ddl_rank;
        protected System.Web.UI.WebControls.Label urgentcontactpeople;
        protected System.Web.UI.WebControls.Label urgentcontacttel;
        protected System.Web.UI.WebControls.Label prev5;
        protected System.Web.UI.WebControls.Label prev6;
        protected System.Web.UI.WebControls.Label prev7;
        protected System.Web.UI.WebControls.Label prev8;
        protected System.Web.UI.WebControls.Label attachlists;
        protected System.Web.UI.WebControls.Label note;
        /// <summary>
        /// edu, works, spec, promote, jc and prev are set by RestoreDetail from the hr_history row.
        /// </summary>
        protected System.Web.UI.WebControls.Label edu;
        protected System.Web.UI.WebControls.Label works;
        protected System.Web.UI.WebControls.Label spec;
        protected System.Web.UI.WebControls.Label promote;
        protected System.Web.UI.WebControls.Label jc;
        protected System.Web.UI.WebControls.Label prev;


        /// <summary>
        /// lt_ht receives the contract rows as an HTML string.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lt_ht;

        protected void Page_Load(object sender, EventArgs e)
        {

            // int.Parse throws if staffid is absent or not an integer, so the page does not render
            // without a numeric staffid.
            int id = int.Parse(Request.QueryString["staffid"]);

            string sqlUserInfo = " select * from v_profile where staffid=" + id + "; ";
            string sqlHistory = " SELECT *  FROM  [hr_history] where uid=" + id + "; ";
            string sqlContr = " select id as contrID, contractname, contractstatus, contractno,contracttype,endtime from hr_contracts where staffid=" + id + ";";
            string sqlDoc = "  select contractid, docid,guid from hr_contract_doc where  contractid in ( select id from hr_contracts where staffid=" + id + ")";
            // The four statements run as one batch, so the DataSet holds four tables in this
            // order; the indexes below rely on it.
            String sql = sqlUserInfo + " " + sqlHistory + " " + sqlContr + " " + sqlDoc;
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            RestoreUserInfo(ds.Tables[0]);
            RestoreDetail(ds.Tables[1]);
            // Table 3 holds document links for every contract of this staff member, and
            // RestoreContr filters it per contract from table 2.
            RestoreContr(ds.Tables[2], ds.Tables[3]);
        }

        /// <summary>
        /// Copies the first v_profile row into the controls of pnl, choosing the handling by each
        /// control's runtime type name. With no row, nothing is filled, including the photo.
        /// </summary>
        public void RestoreUserInfo(DataTable dt_user)
        {
            //desp 加载员工档案资料
            string ctrlType = "";
            string fieldValue = "";
            DataRow row = dt_user.Rows.Count > 0 ? dt_user.Rows[0] : null;
            if (row != null)
            {
                foreach (Control ctrl in pnl.Controls)
                {
                    ctrlType = ctrl.GetType().Name;
                    switch (ctrlType)
                    {
                        case "TextBox":

                            // The column name is the control ID with the dt_, ddl_ and rbl_
                            // prefixes stripped. If the stripped ID is not a column, the DataRow
                            // indexer throws.
                            fieldValue = row[ctrl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            // dt_ controls show only the date part, as yyyy-MM-dd. An empty value
                            // leaves the text unchanged, and a non-empty value that DateTime.Parse
                            // can't read throws.
                            if (ctrl.ID.StartsWith("dt_"))
                            {
                                if (fieldValue != "")
                                {
                                    ((TextBox)ctrl).Text = DateTime.Parse(fieldValue).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((TextBox)ctrl).Text = fieldValue;
                            }
                            break;
                        // Labels get the same mapping as text boxes, but non-date values are
                        // HTML-encoded because Label.Text is rendered as markup.
                        case "Label":

                            fieldValue = row[ctrl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            if (ctrl.ID.StartsWith("dt_"))
                            {
                                if (fieldValue != "")
                                {
                                    ((Label)ctrl).Text = DateTime.Parse(fieldValue).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((Label)ctrl).Text = HttpUtility.HtmlEncode(fieldValue);
                            }
                            break;
                        // The selection is cleared first, then the item whose text equals the
                        // value is selected. FindByText returns null when no item matches, and the
                        // empty catch absorbs the resulting exception, leaving nothing selected.
                        case "DropDownList":
                            ((DropDownList)ctrl).SelectedIndex = -1;
                            fieldValue = row[ctrl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            try
                            {
                                ((DropDownList)ctrl).Items.FindByText(fieldValue).Selected = true;

                            }
                            catch
                            {
                            }
                            break;
                        // This follows the drop-down case. The value is read before the selection
                        // is cleared, with the same outcome.
                        case "RadioButtonList":
                            fieldValue = row[ctrl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            ((RadioButtonList)ctrl).SelectedIndex = -1;
                            try
                            {
                                ((RadioButtonList)ctrl).Items.FindByText(fieldValue).Selected = true;
                            }
                            catch
                            {
                            }
                            break;
                        default:
                            break;
                    }
                }
                // The photo path comes from staffcode, escaped for a URL and then for an HTML
                // attribute; for example, staffcode "A 01" gives ../uploads/staff/A%2001.jpg in
                // both the link and the image.
                string staffcode1 = row["staffcode"].ToString();
                this.lbl_avtor.Text = string.Format("<a target=_blank href=\"../uploads/staff/{0}.jpg\">" + "<img id=avtor  class='img-thumbnail' src=\"../uploads/staff/{0}.jpg\"></a>", HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(staffcode1)));

            }


        }

        /// <summary>
        /// Fills the six text sections from the first hr_history row; with no row, they keep
        /// whatever the markup gave them.
        /// </summary>
        public void RestoreDetail(DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                // Each value is HTML-encoded, then encoded <br> tags and newlines are turned back
                // into real <br>. Stored line breaks survive, but any other markup shows as text;
                // both "a<br>b" and "a\nb" render as two lines.
                edu.Text = HttpUtility.HtmlEncode(row["edu"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                works.Text = HttpUtility.HtmlEncode(row["works"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>"); ;
                // The spec label reads the tech column.
                spec.Text = HttpUtility.HtmlEncode(row["tech"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>"); ;
                promote.Text = HttpUtility.HtmlEncode(row["promote"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                jc.Text = HttpUtility.HtmlEncode(row["jc"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                // The prev label reads the other column.
                prev.Text = HttpUtility.HtmlEncode(row["other"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");


            }
        }

        /// <summary>
        /// Builds one &lt;tr&gt; per contract with type, number, name, status, end date and a cell
        /// of numbered attachment links, then writes all rows to lt_ht at once. With no contracts,
        /// lt_ht gets an empty string.
        /// </summary>
        public void RestoreContr(DataTable cont, DataTable docs)
        {

            //display contract list
            StringBuilder build = new StringBuilder();
            DataView dv = new DataView();
            string attachs = "";
            string contrID = "";
            foreach (DataRow trow in cont.Rows)
            {
                contrID = trow["contrID"].ToString();
                attachs = "";
                build.Append("<tr>");
                build.Append("<td>" + HttpUtility.HtmlEncode(trow["contracttype"].ToString()) + "</td>");
                build.Append("<td>" + HttpUtility.HtmlEncode(trow["contractno"].ToString()) + "</td>");
                build.Append("<td>" + HttpUtility.HtmlEncode(trow["contractname"].ToString()) + "</td>");
                build.Append("<td>" + HttpUtility.HtmlEncode(trow["contractstatus"].ToString()) + "</td>");
                // An empty endtime gives an empty cell; otherwise only the date part is shown.
                build.Append("<td>" + (trow["endtime"].ToString() == "" ? "" : DateTime.Parse(trow["endtime"].ToString()).ToString("yyyy-MM-dd")) + "</td>");
                // DataTable.Select filters the document rows in memory by this contract's id, e.g.
                // the expression "contractid=7".
                DataRow[] rows = docs.Select("contractid=" + contrID);
                int i = 1;
                foreach (DataRow row in rows)
                {
                    // Links are numbered from 1 within each contract, so two documents give 附件1
                    // and 附件2, separated by two non-breaking spaces.
                    attachs += "<a href=Binn.ashx?id=" + row["docid"] + "&guid=" + row["guid"] + " target=_blank>附件" + i + "</a>&nbsp;&nbsp;";
                    i++;
                }
                build.Append("<td>" + attachs + "</td>");
                build.Append("</tr>");
            }

            this.lt_ht.Text = build.ToString();
        }

        

    }
}
