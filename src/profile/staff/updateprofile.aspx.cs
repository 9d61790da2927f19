/*
 * Lets a staff member edit their mobile number, address and two emergency contacts in hr_profiles.
 * Page_Load resolves the staff id on every request. On the first load it redirects when no id is
 * found, or fills the form from the profile row. The update button writes all ten fields back to
 * the row for that same id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DNHelper;

namespace profile.staff
{
    public partial class Update : System.Web.UI.Page
    {
        /// <summary>
        /// A new page object is built for each request, so this starts at "0" and Page_Load must
        /// set it before the click handler runs.
        /// </summary>
        public string staffid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            staffid = ProfileHelper.GetStaffId();
            if (!Page.IsPostBack)
            {
                // int.Parse throws when the id text is not a number; zero or less means no staff
                // member is signed in.
                if (int.Parse(staffid) <= 0)
                {
                    Response.Redirect("../login.aspx");
                }

                string sql = " select  * from hr_profiles where staffid=" + staffid + "; ";

                DataSet ds = DBHelper.Instance.ExeDataSet(sql);


              
                // Only the first row is read, so the id must match an existing profile.
                mobile.Text = ds.Tables[0].Rows[0]["mobile"].ToString();
                address.Text = ds.Tables[0].Rows[0]["address"].ToString();
               
               
                ugtname1.Text = ds.Tables[0].Rows[0]["ugtname1"].ToString();
                // A stored relation missing from the list is added as an item first, because
                // setting Text to a value the list lacks throws.
                if (ddl_ugtrelation1.Items.FindByValue(ds.Tables[0].Rows[0]["ugtrelation1"].ToString()) == null) ddl_ugtrelation1.Items.Add(ds.Tables[0].Rows[0]["ugtrelation1"].ToString());
                ddl_ugtrelation1.Text = ds.Tables[0].Rows[0]["ugtrelation1"].ToString();
                ugttel1.Text = ds.Tables[0].Rows[0]["ugttel1"].ToString();
                ugtcompany1.Text = ds.Tables[0].Rows[0]["ugtcompany1"].ToString();


                //2
                ugtname2.Text = ds.Tables[0].Rows[0]["ugtname2"].ToString();
                // Same handling as for the first contact, so any stored relation text can be
                // shown.
                if (ddl_ugtrelation2.Items.FindByValue(ds.Tables[0].Rows[0]["ugtrelation2"].ToString()) == null) ddl_ugtrelation2.Items.Add(ds.Tables[0].Rows[0]["ugtrelation2"].ToString());
                ddl_ugtrelation2.Text = ds.Tables[0].Rows[0]["ugtrelation2"].ToString();
                ugttel2.Text = ds.Tables[0].Rows[0]["ugttel2"].ToString();
                ugtcompany2.Text = ds.Tables[0].Rows[0]["ugtcompany2"].ToString();
            }
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
           
      
     
            SqlParameter[] pms ={
                                   new SqlParameter("@mobile",mobile.Text),
                                   new SqlParameter("@address",address.Text),
                                   new SqlParameter("@ugtname1",ugtname1.Text),
                                   new SqlParameter("@ugtrelation1",ddl_ugtrelation1.Text),
                                   new SqlParameter("@ugttel1",ugttel1.Text),
                                   new SqlParameter("@ugtcompany1",ugtcompany1.Text),
                                   new SqlParameter("@ugtname2",ugtname2.Text),
                                   new SqlParameter("@ugtrelation2",ddl_ugtrelation2.Text),
                                   new SqlParameter("@ugttel2",ugttel2.Text),
                                   new SqlParameter("@ugtcompany2",ugtcompany2.Text)
                               };
            // The row is chosen by the staffid field, which Page_Load has already set for this
            // postback because page load runs before the click event.
            DBHelper.Instance.ExeNonquery(" update hr_profiles set mobile=@mobile, address=@address, ugtname1=@ugtname1, ugtrelation1=@ugtrelation1, ugttel1=@ugttel1, ugtcompany1=@ugtcompany1, ugtname2=@ugtname2, ugtrelation2=@ugtrelation2, ugttel2=@ugttel2, ugtcompany2=@ugtcompany2 where staffid="+staffid, pms);
            Helper.Result(this, "更新成功");
        }
    }
}
