/*
 * Lists the rows of hr_contracts that are not deleted, with search boxes, a status drop-down,
 * column sorting, paging and an Excel export. Both the listing and the export append filter(),
 * which reads the inputs and the sort keys kept in ViewState, so the export matches what the
 * screen is filtered by. On the first request the status list is filled in Page_Load and the data
 * is bound in PreRender. Postbacks rebind from the search button, the drop-down, the pager and the
 * sort handler.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class contract_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {


            if (!IsPostBack)
            {

                // Statuses are the hr_config entries of type contractstatus, with name as both
                // value and text, so filter() compares contractstatus against the displayed name.
                DataView dv = Hrconfighelper.GetHrConfigByType("contractstatus");

                ddl_state.DataSource = dv;
                ddl_state.DataValueField = "name";
                ddl_state.DataTextField = "name";
                ddl_state.DataBind();

            }
        }



        /// <summary>
        /// Formats a bound date as yyyy-MM-dd. Empty values and dates in year 1900, which the
        /// import stores for blank cells, show as "--".
        /// </summary>
        public string FormatDate(object dt)
        {
            if (dt.ToString() == "") return "--";
            DateTime d = DateTime.Parse(dt.ToString());

            if (d.Year == 1900)
                return "--";
            else
                return d.ToString("yyyy-MM-dd");
        }



        /// <summary>
        /// Binding in PreRender on the first request runs after control events; on postbacks the
        /// event handlers do the binding.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void DataPager1_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // Stores the new start row and page size without rebinding, then Bind reloads the
            // whole result so the pager can show the right slice.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }


        public void Bind()
        {
            string sql = " select * from  hr_contracts     where isdelete=0 ";
            sql += filter();
           
           

            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataBind();
        }


        /// <summary>
        /// Returns text that starts with " and …" conditions and ends with ORDER BY, so callers
        /// must append it after a WHERE clause that already has a condition. The contract number is
        /// matched exactly, while names use LIKE with % on both sides. Quotes are doubled.
        /// </summary>
        public string filter()
        {
            //过滤条件
            string ss = "";

            if (txt_contractno.Text != "")
            {
                ss = ss + " and contractno='" + txt_contractno.Text.Replace("'", "''") + "' ";
            }

            if (txt_username.Text != "")
            {
                ss = ss + " and displayname like '%" + txt_username.Text.Replace("'", "''") + "%' ";
            }


            if (txt_contractname.Text != "")
            {
                ss = ss + " and contractname like '%" + txt_contractname.Text.Replace("'", "''") + "%' ";
            }


            if (txt_expireto.Text != "")
            {
                ss = ss + " and  ( endtime>='" + DateTime.Parse(txt_expireto.Text) + "' )";
            }

            if (txt_expireto2.Text != "")
            {
                // The upper bound is made inclusive by comparing against the next day: entering
                // day D keeps contracts ending at any time on D.
                ss = ss + " and  ( endtime<'" + DateTime.Parse(txt_expireto2.Text).AddDays(1) + "' )";
            }

            // An item with an empty value adds no status condition.
            if (ddl_state.SelectedItem.Value != "")
            {
                ss = ss + " and contractstatus='" + ddl_state.SelectedItem.Value.Replace("'", "''") + "' ";
            }


            // The sort key and direction are the ones ListView_Sorting stored. Without them, the
            // highest ids come first.
            if (ViewState["sort"] != null)
            {
                ss = ss + " order by  " + ViewState["sort"] + " " + ViewState["dir"];
            }
            else
            {
                ss += " order by id desc ";
            }
            return ss;
        }


        /// <summary>
        /// Returns a class attribute when the status is "有效" and the end date is earlier than today
        /// plus three days. A contract ending in two days is flagged, one ending in three is not,
        /// and unparsable values give no flag.
        /// </summary>
        public string Warning(object contractStatus,object endDate)
        {
            try
            {
                if (contractStatus.ToString() == "有效")
                {

                    if (DateTime.Today.AddDays(3) > DateTime.Parse(endDate.ToString()))
                    {
                        return " class='cwarning' ";
                    }

                }
                return "";
            }
            catch
            {
                

                return "";
            }
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }
        protected void ddl_state_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }



        /// <summary>
        /// Unlike the other lists, this toggles the direction stored in ViewState instead of using
        /// the event arguments. The first click sorts ascending, and the toggle is shared across
        /// columns, so switching columns continues from the last direction. The list is then
        /// rebound.
        /// </summary>
        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {

            string sort="";
            this.ViewState["sort"] = sort=e.SortExpression;
            (lv_lists.FindControl("lb_id") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_contractname") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_displayname") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_contracttype") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_contractstatus") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_begintime") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_endtime") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_contractno") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            LinkButton lb_sort = lv_lists.FindControl("lb_" + sort) as LinkButton;
            if (this.ViewState["dir"]+""=="asc")
            {

                lb_sort.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                this.ViewState["dir"] = "desc";

            }
            else
            {
                lb_sort.CssClass = "glyphicon glyphicon-sort-by-attributes";
                this.ViewState["dir"] = "asc";
            }

            Bind();
        }


        /// <summary>
        /// Runs the same filter and order with Chinese column aliases, writes the result to an
        /// .xlsx file under ../temp and redirects the browser to that file.
        /// </summary>
        protected void lb_export_Click(object sender, EventArgs e)
        {




            string sql = @"  select 
 id,
 contractname 合同名称,
  displayname 姓名,
  contracttype 合同类别,
  contractstatus 合同状态,
  CONVERT(varchar(100), begintime, 23)   开始日期,
  CONVERT(varchar(100), endtime, 23)  结束日期,
  contractno 合同编号,
  CONVERT(varchar(100), orderdate, 23) 签订日期,
opusername as 签订人 
from  hr_contracts  where isdelete=0  ";
            sql += filter();

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // A fresh GUID per export keeps exports from writing to the same file.
            string fileName = Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0],"../temp/" + fileName);
            Response.Redirect("../temp/" + fileName);

        }
    }
}
