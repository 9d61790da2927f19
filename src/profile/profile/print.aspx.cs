/*
 * Builds a print view of one staff profile. The staffid query value selects a profile row and its
 * history row in one batched query, and the two result tables fill the pnl controls and the detail
 * labels. Control IDs name the columns, and a dt_ prefix marks dates shown as yyyy-MM-dd. When
 * filetype=doc is in the request, a startup script calls the page's doc() function.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;




namespace profile.profile
{
    public partial class print : System.Web.UI.Page
    {


      
        protected void Page_Load(object sender, EventArgs e)
        {

            // int.Parse throws on a missing or non-numeric staffid, so the page fails before any
            // query. Only the parsed int is concatenated into the SQL.
            int staffid = int.Parse(Request.QueryString["staffid"]);
          

            string sql_profile = " select * from hr_profiles where staffid=" + staffid + "; ";

            string sql_hiss = " SELECT *  FROM  [hr_history] where uid=" + staffid + "; ";

            string sql = sql_profile + " " + sql_hiss;

            // Tables[0] holds profile rows and Tables[1] history rows, matching the order of the
            // two batched statements.
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);


            RestoreUserInfo(ds.Tables[0]);
            RestoreDetail(ds.Tables[1]);

            try
            {
                // Counts calendar years only, so a birthday late in 1990 gives 30 throughout 2020,
                // even before the birthday. A missing row or unparsable date leaves age unset.
                int age_num = DateTime.Now.Year - DateTime.Parse(ds.Tables[0].Rows[0]["birthday"].ToString()).Year;

                age.Text = age_num.ToString();
            }
            catch { }



            if (Request["filetype"] == "doc")
            {
                Page.RegisterStartupScript("doc", "<script>doc();</script>");

            }
        }





        /// <summary>
        /// Uses only the first row, and sets nothing when there is none. Each control's ID with its
        /// prefix stripped must name a column of the row, or the indexer throws.
        /// </summary>
        public void RestoreUserInfo(DataTable dt_user)
        {
            string ctrlType = "";
            string fieldValue = "";
            DataRow dr = dt_user.Rows.Count > 0 ? dt_user.Rows[0] : null;
            if (dr != null)
            {
                foreach (System.Web.UI.Control c in pnl.Controls)
                {
                    ctrlType = c.GetType().Name;
                    switch (ctrlType)
                    {
                        case "TextBox":
                            fieldValue = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            // dt_ values are parsed and reformatted as dates; an empty value
                            // leaves the box as it was.
                            if (c.ID.StartsWith("dt_"))
                            {
                                if (fieldValue != "")
                                {
                                    ((TextBox)c).Text = DateTime.Parse(fieldValue).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((TextBox)c).Text = fieldValue;

                            }


                            break;

                        case "Label":
                            fieldValue = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();



                            // Non-date label text is HTML-encoded because a Label writes its Text
                            // into the page as markup.
                            if (c.ID.StartsWith("dt_"))
                            {
                                if (fieldValue != "")
                                {
                                    ((Label)c).Text = DateTime.Parse(fieldValue).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((Label)c).Text = HttpUtility.HtmlEncode(fieldValue);

                            }



                            break;

                        // The selection is cleared first. FindByText returns null when no item
                        // text matches, and the resulting exception is swallowed, so nothing stays
                        // selected.
                        case "DropDownList":
                            ((DropDownList)c).SelectedIndex = -1;
                            fieldValue = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();

                            try
                            {
                                ((DropDownList)c).Items.FindByText(fieldValue).Selected = true;
                            }
                            catch { }


                            break;

                        // Same clearing and text match as the drop-down case, applied to the radio
                        // list.
                        case "RadioButtonList":

                            fieldValue = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            ((RadioButtonList)c).SelectedIndex = -1;
                            try
                            {
                                ((RadioButtonList)c).Items.FindByText(fieldValue).Selected = true;
                            }
                            catch { }


                            break;
                    }
                }//end for each



                // The staff code is URL-escaped, then attribute-encoded, before it goes into the
                // href and src of the photo link pointing at uploads/staff/<code>.jpg.
                string staffcode = HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(dr["staffcode"] + ""));
                lbl_avtor.Text = "<a target=_blank href=\"../uploads/staff/" + staffcode + ".jpg\"><img id=avtor  class='img-thumbnail' src=\"../uploads/staff/" + staffcode + ".jpg\"></a>";
            }
        }



        /// <summary>
        /// Takes the first history row only. Each field is HTML-encoded, then encoded &lt;br&gt;
        /// tags and newlines are turned back into real breaks. For example, a&lt;br&gt;b becomes
        /// a&amp;lt;br&amp;gt;b and then a&lt;br&gt;b again, while any other markup shows as text.
        /// </summary>
        public void RestoreDetail(DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                edu.Text = HttpUtility.HtmlEncode(dr["edu"] + "").Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                works.Text = HttpUtility.HtmlEncode(dr["works"] + "").Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                tech.Text = HttpUtility.HtmlEncode(dr["tech"] + "").Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                promote.Text = HttpUtility.HtmlEncode(dr["promote"] + "").Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                jc.Text = HttpUtility.HtmlEncode(dr["jc"] + "").Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
                other.Text = HttpUtility.HtmlEncode(dr["other"] + "").Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
            }

        }




    }
}
