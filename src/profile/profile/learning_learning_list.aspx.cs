using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.UI.WebControls;


namespace profile.profile
{
    public partial class learning_learning_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        public void Bind()
        {

            string sql = " select * from  hr_courses     where isdelete=0 ";
            if (txt_coursename.Text != "")
            {
                sql = sql + " and coursename like '%" + txt_coursename.Text.Replace("'", "''") + "%' ";


            }
            if (ddl_faceto.Text != "")
            {
                sql = sql + " and faceto like '%" + ddl_faceto.Text.Replace("'", "''") + "%' ";
            }


            if (ddl_coursetype.Text != "")
            {
                sql = sql + " and  coursetype='" + ddl_coursetype.Text.Replace("'", "''") + "' ";
            }

            sql += " order by id desc ";

            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataBind();


        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();

        }

        protected void lv_lists_ItemDataBound(object sender, ListViewItemEventArgs e)
        {

        }

        protected void lv_lists_ItemCommand(object sender, ListViewCommandEventArgs e)
        {

        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_coursetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();

        }

        protected void ddl_faceto_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();

        }
    }
}
