/*
 * Lists hr_6 history rows of one category, joined to hr_profiles for name, department and status,
 * with filters, sortable columns, paging and Excel export. The category comes from the types query
 * value, and Page_Load forces promote when it is absent. Bind and Export build the same WHERE
 * clause from the filter boxes. Bind orders by the column and direction that ListView_Sorting
 * keeps in ViewState, while Export always orders by id descending and renames the generic columns
 * to the category's headings.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class staff_history_list : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without types, the browser is sent to the promote list. Response.Redirect ends the
            // current response, so Bind never runs with a missing category.
            if (Request.QueryString["types"] == null)
            {
                //重定向URL来执行新URL时，当前页面URL变化，表单内容相当于新页面的表单
                Response.Redirect("staff_history_list.aspx?types=promote");
            }
            // Binding happens here only on the first load. On postbacks, the search, sort and
            // pager handlers call Bind themselves, after the filter boxes hold the posted values.
            if (!this.Page.IsPostBack)
            {
                Bind();
            }
         
        }


        /// <summary>
        /// With ?types=edu, GetActive("edu") returns "active" and every other name returns "". A
        /// missing or empty types counts as promote.
        /// </summary>
        public string GetActive(string _types)
        {
            string types = Request.QueryString["types"] ?? "";
            if (types == "")
            {
                types = "promote";
            }
            if (types == _types)
            {
                return "active";
            }
            return "";
        }

        #region 排序 public void ListView_Sorting(object sender, System.Web.UI.WebControls.ListViewSortEventArgs e)
        public void ListView_Sorting(object sender, System.Web.UI.WebControls.ListViewSortEventArgs e)
        {
            string key = "";

            // Stored in ViewState so later Bind calls, including pager postbacks, keep ordering by
            // this column. The value also names the header control: "from1" sorts by from1 and
            // marks lb_from1.
            ViewState["sort"] = key = e.SortExpression; //排序


            ((LinkButton)lv_lists.FindControl("lb_displayname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_dept")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_status")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_from1")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_to1")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_school")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_company")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_degree")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_majorin")).CssClass = "glyphicon glyphicon-sort";

            LinkButton lb = (lv_lists.FindControl("lb_" + key) as LinkButton);
            // The direction flips on every click, whichever column is clicked. Bind starts it at
            // desc, so the first click gives asc and the next gives desc; the icon shows the
            // direction just chosen.
            if (ViewState["dir"] + "" == "asc")
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                ViewState["dir"] = "desc"; //一下次相反
            }
            else
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes";
                ViewState["dir"] = "asc"; //一下次相反
            }

            Bind();
        }
        #endregion
        //数据绑定  public void Bind()
        public void Bind()
        {
            string sql = @" 
         select  displayname,dept, status,title,
         hr_6.id, hr_6.staffid,from1,to1,school,company,degree,hr_6.majorin, hr_6.note ,types from hr_6 inner  
         join hr_profiles on hr_6.staffid=hr_profiles.staffid ";
            // Each quote in the category is doubled before it goes into the literal, and a missing
            // types becomes types=''.
            sql += " where   types='" + (Request.QueryString["types"] + "").Replace("'", "''") + "' ";

            if (txt_displayname.Text != "")
            {
                sql += " and  displayname like '%" + txt_displayname.Text.Replace("'", "''") + "%'";
            }
            if (txt_dept.Text != "")
            {
                sql += "  and dept like '%" + txt_dept.Text.Replace("'", "''") + "%'";
            }
            if (txt_key.Text != "")
            {
                // The keyword is matched against the four generic columns joined end to end, so a
                // term found in any one of them, or spanning two adjacent ones, matches.
                sql += " and  company+school+degree+hr_6.majorin like '%" + txt_key.Text.Replace("'", "''") + "%'";
            }
            if (txt_dt1.Text != "")
            {
                // Both date bounds apply to from1 only and include the boundary value; to1 is not
                // filtered.
                sql += " and from1>='" + txt_dt1.Text.Replace("'", "''") + "' ";
            }
            if (txt_dt2.Text != "")
            {
                sql += " and from1<='" + txt_dt2.Text.Replace("'", "''") + "' ";
            }


            // The first bind sorts by id descending, the same newest-first order Export uses.
            if (ViewState["sort"] == null) //排序
            {
                ViewState["sort"] = "id"; 
                
                
            }
            if (ViewState["dir"] == null) //升降
            {
                ViewState["dir"] = "desc"; //首次任意值都可 目前为desc
            }


            DataSet ds;
            sql += "  order by  " + ViewState["sort"] + " " + ViewState["dir"] + "";


            ds = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataSource = ds;
            lv_lists.DataBind();


        }





        //选择页码时执行加载
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // Passing false sets the pager's window without binding. Bind then reloads the data,
            // because the list's data source is not kept across postbacks.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }




        /// <summary>
        /// Column aliases follow each category's sheet headings, and CONVERT style 23 renders from1
        /// and to1 as yyyy-mm-dd.
        /// </summary>
        public void Export(object sender, EventArgs e)
        {
            string sql = "  ";
            string types = Request.QueryString["types"];
            switch (types)
            {
                case "edu":
                    sql = @" select displayname as 姓名,dept 部门, status 状态,CONVERT(varchar(100), from1, 23) 开始时间,CONVERT(varchar(100), to1, 23) 结束时间,school 所在学校,company 院系,degree 学历,hr_6.majorin 专业, hr_6.note 备注  from hr_6 inner  join hr_profiles
on hr_6.staffid=hr_profiles.staffid  ";
                    break;
                case "works":
                    sql = @" select displayname as 姓名,dept 部门, status 状态,CONVERT(varchar(100), from1, 23) 开始时间,CONVERT(varchar(100), to1, 23) 结束时间,school 所在公司,company 原部门,degree 上级领导,hr_6.majorin 职务, hr_6.note 备注  from hr_6 inner  join hr_profiles
on hr_6.staffid=hr_profiles.staffid  ";
                    break;
                case "tech":
                    sql = @" select displayname as 姓名,dept 部门, status 状态,CONVERT(varchar(100), from1, 23) 开始时间,CONVERT(varchar(100), to1, 23) 结束时间,school 技术职称,company 职称类型,degree 专业方向,hr_6.majorin 证书等级, hr_6.note 备注  from hr_6 inner  join hr_profiles
on hr_6.staffid=hr_profiles.staffid  ";
                    break;
                case "promote":
                    sql = @"select displayname as 姓名,dept 部门, status 状态,CONVERT(varchar(100), from1, 23) 开始时间,CONVERT(varchar(100), to1, 23) 结束时间,school 原部门,company 新部门,degree 原职务,hr_6.majorin 新职务, hr_6.note 备注  from hr_6 inner  join hr_profiles
on hr_6.staffid=hr_profiles.staffid  ";
                    break;
                case "jc":
                    sql = @"select displayname as 姓名,dept 部门, status 状态,CONVERT(varchar(100), from1, 23) 开始时间,CONVERT(varchar(100), to1, 23) 结束时间,school 奖惩原因,company 奖惩类别,degree 其他,hr_6.majorin 奖惩金额, hr_6.note 备注  from hr_6 inner  join hr_profiles
on hr_6.staffid=hr_profiles.staffid  ";
                    break;
                case "other":
                    sql = @"select displayname as 姓名,dept 部门, status 状态,CONVERT(varchar(100), from1, 23) 开始时间,CONVERT(varchar(100), to1, 23) 结束时间,school 体检结果,company 体检医院,degree 其他,hr_6.majorin 体检说明, hr_6.note 备注  from hr_6 inner  join hr_profiles
on hr_6.staffid=hr_profiles.staffid  ";
                    break;
            }

            sql += " where   types='" + (types + "").Replace("'", "''") + "' ";

            if (txt_displayname.Text != "")
            {
                sql += " and  displayname like '%" + txt_displayname.Text.Replace("'", "''") + "%'";
            }
            if (txt_dept.Text != "")
            {
                sql += "  and dept like '%" + txt_dept.Text.Replace("'", "''") + "%'";
            }
            if (txt_key.Text != "")
            {
                sql += " and  company+school+degree+hr_6.majorin like '%" + txt_key.Text.Replace("'", "''") + "%'";
            }
            if (txt_dt1.Text != "")
            {
                sql += " and from1>='" + txt_dt1.Text.Replace("'", "''") + "' ";
            }
            if (txt_dt2.Text != "")
            {
                sql += " and from1<='" + txt_dt2.Text.Replace("'", "''") + "' ";
            }
            sql += " order by id desc";

            // The result is written as a new GUID-named workbook in ../temp, and the browser is
            // redirected to it to download. The grid's current sort is not applied.
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            string fileName = Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], "../temp/" + fileName);
            Response.Redirect("../temp/" + fileName);
        }


        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
