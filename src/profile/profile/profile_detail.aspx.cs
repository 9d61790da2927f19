/*
 * Shows one employee's profile, found by staffid. Every Label directly inside pnl_contents is
 * filled from the column named after the middle part of its ID, and labels whose ID starts with
 * dt_ are shown as dates. Each Literal met in the loop triggers setting the photo and the age.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI.HtmlControls;



namespace profile.profile
{
    public partial class profile_detail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {



            string staffid = Request.QueryString["staffid"];
            int staffidNum;
            // A missing or non-numeric staffid leaves 0, and if no row matches the page keeps its
            // markup text.
            int.TryParse(staffid, out staffidNum);
            string sql = " select * from hr_profiles where staffid=" + staffidNum + ";";

           
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];

                //绑定所有文本框

                foreach (Control ci in pnl_contents.Controls)
                {
                    if (ci is Label)
                    {
                        Label txt = ci as Label;

                        // The column name is the second underscore-separated part of the ID:
                        // "lbl_email" reads column email and "dt_birthday" reads birthday. Every
                        // such column must exist in hr_profiles.
                        if (txt.ID.StartsWith("dt_"))
                        {

                            try
                            {
                                // A parse failure is swallowed, and year 1900 means "no date"; in
                                // both cases the label keeps its markup text.
                                DateTime mydt = DateTime.Parse(dr[txt.ID.Split('_')[1]].ToString());

                                if (mydt.Year != 1900)
                                {
                                    txt.Text = mydt.ToString("yyyy-MM-dd");
                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            txt.Text = HttpUtility.HtmlEncode(dr[txt.ID.Split('_')[1]].ToString());
                        }





                    }

                    
                    // This runs for every Literal child, whichever it is, and always writes to
                    // avtor and age.
                    if (ci is System.Web.UI.WebControls.Literal)
                    {
                        string staffcode = dr["staffcode"].ToString();
                        // The photo path is built from staffcode; when no such file exists,
                        // nopic.jpg is shown instead.
                        string imgurl = "../uploads/staff/" + staffcode + ".jpg";

                        if (System.IO.File.Exists(Server.MapPath(imgurl)))
                        {
                            imgurl = HttpUtility.HtmlAttributeEncode("../uploads/staff/" + Uri.EscapeDataString(staffcode) + ".jpg");
                            avtor.Text = "<a target=_blank href=\"" + imgurl + "\"><img id=avtor  class='img-thumbnail' src=\"" + imgurl + "\"></a>";
                        }
                        else
                        {
                            imgurl = "../uploads/staff/nopic.jpg";
                            avtor.Text = "<a target=_blank href=" + imgurl + "><img id=avtor  class='img-thumbnail' src=" + imgurl + "></a>";
                        }
                        //更新年龄


                        string mybirthday = dr["birthday"].ToString();

                        try
                        {
                            if (mybirthday != "")
                            {
                                DateTime mydt = DateTime.Parse(mybirthday);

                                if (mydt.Year != 1900)
                                {
                                    // Age counts calendar years only: someone born in year Y is
                                    // shown as the current year minus Y, whatever the month and
                                    // day.
                                    age.Text = (DateTime.Now.Year - DateTime.Parse(mybirthday).Year) + "岁";
                                }
                            }
                        }
                        catch
                        { 
                        
                        }
                    }
                    
                }
                
                
                
            }


        }
    }
}
