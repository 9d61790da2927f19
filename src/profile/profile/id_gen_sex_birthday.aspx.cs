/*
 * Fills each staff profile's birthday and sex from its ID card number. Both buttons pass a query
 * to GenData, either for all profiles or only for those with an empty birthday or sex. GenData
 * reads the rows, updates each profile through one open connection and one reused command, and
 * then shows a message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class id_gen_sex_birthday : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
               
            }
        }

        protected void btn_gen_Click(object sender, EventArgs e)
        {

            string sql = "select staffid, idcard from hr_profiles";

            GenData(sql);
        }

        protected void btn_party_Click(object sender, EventArgs e)
        {
            string sql = "select staffid, idcard from hr_profiles where birthday='' or sex='' ";

            GenData(sql);

        }

        /// <summary>
        /// The query passed in must return staffid and idcard columns.
        /// </summary>
        public void GenData(string sql)
        {
            System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Connection = con;

            con.Open();
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {

                string idcard = dr["idcard"] + "";
                string staffid = dr["staffid"] + "";



                // Only 15- and 18-character values are handled; any other length, including an
                // empty card, is skipped and the profile is left unchanged.
                if (idcard.Length == 15 || idcard.Length == 18)
                {
                    string birthday = "";
                    string seqcode = "";
                    string sex = "";
                    if (idcard.Length == 18)
                    {
                        // In the 18-digit layout, characters 6–13 are yyyyMMdd and 14–16 the
                        // sequence code, e.g. a birth part of 19900512 gives 1990-05-12.
                        birthday = idcard.Substring(6, 4) + "-" + idcard.Substring(10, 2) + "-" + idcard.Substring(12, 2);
                        seqcode = idcard.Substring(14, 3);
                    }
                    if (idcard.Length == 15)
                    {
                        // The 15-digit layout has a two-digit year that is taken as 19xx, e.g. a
                        // birth part of 850312 gives 1985-03-12.
                        birthday = "19" + idcard.Substring(6, 2) + "-" + idcard.Substring(8, 2) + "-" + idcard.Substring(10, 2);
                        seqcode = idcard.Substring(12, 3);
                    }
                    // The parity of the three-digit sequence code chooses the sex value: even
                    // gives the first value below and odd the second.
                    if (int.Parse(seqcode) % 2 == 0)
                    {
                        sex = "女";
                    }
                    else
                    {
                        sex = "男";
                    }

                    // A failed update is swallowed so that the remaining profiles are still
                    // processed.
                    try
                    {
                        // Parameters are cleared because the same command object is reused for
                        // every row.
                        cmd.Parameters.Clear();
                        cmd.CommandText = " update hr_profiles set birthday=@birthday, sex=@sex where staffid=@staffid";
                        cmd.Parameters.AddWithValue("@birthday", birthday);
                        cmd.Parameters.AddWithValue("@sex", sex);
                        cmd.Parameters.AddWithValue("@staffid", staffid);
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {

                    }
                }

            }

            con.Close();

            Helper.Result(this,"操作成功");
           
        }


    }
}
