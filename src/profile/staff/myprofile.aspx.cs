/*
 * Read-only profile page for the logged-in staff member, loaded on every request including
 * postbacks. RestoreDetail fills six history labels from hr_history. Each text is HTML-encoded,
 * but stored <br> tags and newlines still render as line breaks. RestoreUserInfo reads the
 * hr_profiles row, works out an age, and fills each control in pnl from the column whose name
 * matches the control ID without its dt_, ddl_ or rbl_ prefix. It also builds an avatar link from
 * the staff code.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace profile.staff
{
    public class myprofile : System.Web.UI.Page
    {
        protected Panel pnl;
        protected TextBox displayname;
        protected Label lbl_avtor;
        protected TextBox enname;
        protected TextBox staffcode;
        protected TextBox title;
        protected TextBox dept;
        protected TextBox username;
        protected TextBox sex;
        protected TextBox office;
        protected TextBox email;
        protected TextBox mobile;
        protected TextBox tel;
        protected TextBox idcardtype;
        protected TextBox idcard;
        protected TextBox status;
        protected TextBox prop;
        protected TextBox position;
        protected TextBox rank;
        protected TextBox politics;
        protected TextBox dt_birthday;
        protected TextBox dt_joinin;
        protected TextBox dt_leavedate;
        protected TextBox dt_shiyongstart;
        protected TextBox dt_shiyongend;
        protected TextBox dt_zzdate;
        protected TextBox dt_htstart;
        protected TextBox dt_htend;
        protected TextBox dt_firstworkdate;
        protected TextBox graduate;
        protected TextBox majorin;
        protected TextBox study;
        protected TextBox jianlisource;
        protected TextBox country;
        protected TextBox province2;
        protected TextBox nation;
        protected TextBox marry;
        protected TextBox haschild;
        protected TextBox blood;
        protected TextBox privatemobile;
        protected TextBox privateemail;
        protected TextBox qq;
        protected TextBox weixin;
        protected TextBox address;
        protected TextBox address2;
        protected TextBox urgentcontactpeople;
        protected TextBox urgentcontacttel;
        protected TextBox urgentcontactpeople2;
        protected TextBox urgentcontacttel2;
        protected TextBox prev1;
        protected TextBox prev2;
        protected TextBox shebaotype;
        protected TextBox shebaono;
        protected TextBox yibaono;
        protected TextBox gjjno;
        protected TextBox bankname;
        protected TextBox bankcardno;
        protected TextBox contractno;
        protected TextBox contractbelongto;
        protected TextBox profilecode;
        protected TextBox prev3;
        protected TextBox note;
        protected Label lbl_edu;
        protected Label lbl_works;
        protected Label lbl_tech;
        protected Label lbl_promote;
        protected Label lbl_jc;
        protected Label lbl_other;

        /// <summary>
        /// Public so the markup can render it; stays 0 when no birthday is stored.
        /// </summary>
        public int age = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            RestoreDetail();
            RestoreUserInfo();
        }

        public void RestoreDetail()
        {
           
            string staffid = ProfileHelper.GetStaffId();
            // Response.Redirect(url) ends the request, so nothing below runs for a non-positive
            // id.
            if (int.Parse(staffid) <=0)
            {
                Response.Redirect("../login.aspx");
            }

            string sql = " SELECT *  FROM  [hr_history] where uid=" + staffid + "; ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // With no history row the labels keep their markup text.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow r = ds.Tables[0].Rows[0];
                // Encoding then restoring line breaks turns "a<br>b\nc" into "a&lt;br&gt;b\nc" and
                // then into "a<br>b<br>c". Any other markup stays encoded.
                lbl_edu.Text = HttpUtility.HtmlEncode(r["edu"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                lbl_works.Text = HttpUtility.HtmlEncode(r["works"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                lbl_tech.Text = HttpUtility.HtmlEncode(r["tech"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>"); 
                lbl_promote.Text = HttpUtility.HtmlEncode(r["promote"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>"); 
                lbl_jc.Text = HttpUtility.HtmlEncode(r["jc"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>"); 
                lbl_other.Text = HttpUtility.HtmlEncode(r["other"].ToString()).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                
            }
        }
        public void RestoreUserInfo()
        {

            string typeName = "";
            string s = "";

            string staffid = ProfileHelper.GetStaffId();
            if (int.Parse(staffid) <= 0)
            {
                Response.Redirect("../login.aspx");
            }

            string sql = " select * from hr_profiles where staffid=" + staffid + "; ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            DataTable dt = ds.Tables[0];
            DataRow r = dt.Rows[0];
            if (r["birthday"].ToString() != "")
            {
                // Only the years are subtracted, so someone whose birthday is still ahead this
                // year is counted one year older.
                age = DateTime.Now.Year - DateTime.Parse(r["birthday"].ToString()).Year;
            }

            if (r != null)
            {
                // Only the direct children of pnl are visited. Controls nested deeper are not
                // filled.
                foreach (System.Web.UI.Control cc in this.pnl.Controls)
                {
                    typeName = cc.GetType().Name;
                    // Compares the exact runtime type name, so a control derived from TextBox
                    // falls through unfilled.
                    switch (typeName)
                    {
                        case "TextBox":
                            // The ID maps to a column name, for example dt_birthday reads the
                            // birthday column.
                            s = r[cc.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString(); 
                            if (cc.ID.StartsWith("dt_"))
                            {
                                // Date fields are shown as yyyy-MM-dd. An empty value leaves the
                                // box as it was.
                                if (s != "")
                                {
                                    ((TextBox)cc).Text = DateTime.Parse(s).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((TextBox)cc).Text = s;
                            }


                            break;
                        case "DropDownList":
                            ((DropDownList)cc).SelectedIndex = -1;
                            // The selection is cleared first. If FindByText finds no item it
                            // returns null, the catch swallows the failure, and nothing stays
                            // selected.
                            s = r[cc.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            try
                            {
                                ((DropDownList)cc).Items.FindByText(s).Selected = true;
                            }
                            catch
                            {
                            }
                            break;
                        case "RadioButtonList":
                            s = r[cc.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            ((RadioButtonList)cc).SelectedIndex = -1;
                            try
                            {
                                ((RadioButtonList)cc).Items.FindByText(s).Selected = true;
                            }
                            catch
                            { }
                            break;
                    }
                }

                string targetstaffcode = r["staffcode"].ToString(); ;
                // The avatar image and its link both point to ../uploads/staff/<staffcode>.jpg.
                lbl_avtor.Text = @"<a target=_blank href=../uploads/staff/" + targetstaffcode + ".jpg><img id=avtor  class='img-thumbnail' src=../uploads/staff/" + targetstaffcode + ".jpg></a>";
            }
        }
    }
}
