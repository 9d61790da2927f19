/*
 * Staff picker page. On first load it binds department names from hr_config to one repeater and
 * every v_profile row, sorted by department and then display name, to another. The dept column is
 * also returned as keys. Changing the type radio list rebinds both.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
namespace purchase.purchase
{
    public partial class Pop_Staff : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindCat();
            }
        }

        private DataView dv = new DataView();

        string sql = "";

        string users = "";

        /// <summary>
        /// Both queries run in full on every call, so each rebind re-reads all departments and all
        /// staff.
        /// </summary>
        public void BindCat()
        {

            sql = " SELECT  name  as name  FROM  [hr_config] where types='dept' order by name asc   ";
            users = " select staffcode, staffid  , dept as keys ,displayname ,username, email,tel,  dept  from v_profile      order by dept  asc ,displayname asc  ";
            rpt_cat.DataSource = DBHelper.Instance.ExeDataSet(sql);

            rpt_cat.DataBind();

            rpt_lists.DataSource = DBHelper.Instance.ExeDataSet(users);
            rpt_lists.DataBind();
        }



        protected void btnFilter(object sender, EventArgs e)
        {
            object dep = ((LinkButton)sender).CommandArgument;

        }

        protected void rbl_types_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindCat();
        }

    }
}
