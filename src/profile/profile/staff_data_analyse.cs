/*
 * Computes headcount figures for an analysis page. One batched query returns the number of staff
 * with status 在职 and the number who left or joined in the current calendar year. It also returns
 * per-department and per-education breakdowns of current staff. Page_Load runs Bind only on the
 * first request. Bind copies the three counts into labels and binds the two breakdowns to data
 * lists.
 */
namespace profile.profile
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;

    /// <summary>
    /// 数据查询
    /// </summary>
    public class staff_data_analyse : System.Web.UI.Page
    {
        protected Label lbl_total;
        protected Label lbl_joinin;
        protected Label lbl_leave;
        protected DataList dl_people;
        protected DataList ddl_study;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        public void Bind()
        {

            // The statements run as one batch and each result becomes a table in the DataSet in
            // statement order, so the Tables[n] indexes below depend on this sequence.
            string sql = " select count(*) c from v_profile where  status='在职' ; ";
            // DATEDIFF(year, getdate(), date) = 0 keeps dates in the same calendar year as today,
            // whatever the month.
            sql += " select count(*) c from v_profile where  status='离职' and DATEDIFF(year,getdate(),leavedate)=0 ; ";
            sql += "  select count(*) c from v_profile where  status='在职' and DATEDIFF(year,getdate(),joinin)=0 ;";
            sql += " select dept as name, count(*) c from v_profile where  status='在职' group by dept order by count(*) desc";
            sql += " select study as name, count(*) c from v_profile where  status='在职' group by study order by count(*) desc";
            sql += " select sex, count(*) c from v_profile where  status='在职'  group by sex order by  COUNT(*) desc; ";

            
           
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // count(*) without GROUP BY always yields one row, so Rows[0][0] holds 0 rather than
            // being missing when nobody matches. The join label reads Tables[2] and the leave
            // label reads Tables[1], not the other way round.
            this.lbl_total.Text = ds.Tables[0].Rows[0][0].ToString();
            this.lbl_joinin.Text = ds.Tables[2].Rows[0][0].ToString();
            this.lbl_leave.Text = ds.Tables[1].Rows[0][0].ToString();

            this.dl_people.DataSource = ds.Tables[3];
            this.dl_people.DataBind();

            this.ddl_study.DataSource = ds.Tables[4];
            this.ddl_study.DataBind();
        }


        
       
    }
}
