/*
 * Staff search page. On first load it fills the position and study dropdowns and lists profiles.
 * After that, every filter change, search click, sort click and page change calls Bind, which
 * rebuilds a SQL query from the filter controls, runs it and binds the whole result to the
 * ListView. Bind keeps the built WHERE clause in ViewState["filter"], and the export button reads
 * it back so the spreadsheet holds the rows of the last listing, with its own wider column list.
 * The sort column and direction persist across postbacks in ViewState["sort"] and
 * ViewState["dir"], and Bind appends them as the ORDER BY.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace profile.profile
{
    public class profile_staff_list : System.Web.UI.Page
    {
        protected TextBox txt_dept;
        protected TextBox txt_displayname;
        protected DropDownList ddl_sex;
        protected DropDownList ddl_position;
        protected DropDownList ddl_status;
        protected Button search;
        protected DropDownList ddl_study;
        protected DropDownList ddl_marry;
        protected DropDownList ddl_haschild;
        protected TextBox txt_joinin1;
        protected TextBox txt_joinin2;
        protected TextBox txt_leavedate1;
        protected TextBox txt_leavedate2;
        protected TextBox txt_htend1;
        protected TextBox txt_htend2;
        protected TextBox txt_age1;
        protected TextBox txt_age2;
        protected TextBox txt_workyear1;
        protected TextBox txt_workyear2;
        protected TextBox txt_workcity;
        protected Button btn_export;
        protected Label lbl_count;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Dropdown items and the first listing are only built on the initial request. On
            // postbacks, view state keeps the user's selections, and rebinding the dropdowns here
            // would recreate their items and lose those selections before the handlers run.
            if (!Page.IsPostBack)
            {
                ddl_position.DataSource = Hrconfighelper.GetHrConfigByType("position");
                // Only the text field is set, so each item's Value equals its name. Bind compares
                // that Value against the position and study columns.
                ddl_position.DataTextField = "name";
                ddl_position.DataBind();


                ddl_study.DataSource = Hrconfighelper.GetHrConfigByType("study");
                ddl_study.DataTextField = "name";
                ddl_study.DataBind();

      


                Bind();
            }
        }


     
        /// <summary>
        /// Runs when a sort header is clicked. It stores the column, resets every header icon to
        /// the neutral one, marks the clicked header with the new direction, flips the direction
        /// and rebinds.
        /// </summary>
        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {
            string sortExpression = "";
            ViewState["sort"] = sortExpression = e.SortExpression;
           
            ((LinkButton)lv_lists.FindControl("lb_staffcode")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_displayname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_sex")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_enname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_fulldeptname")).CssClass = "glyphicon glyphicon-sort";

            ((LinkButton)lv_lists.FindControl("lb_title")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_position")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_study")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_joinin")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_status")).CssClass = "glyphicon glyphicon-sort";

         

            // The header control is found by prefixing the sort expression with "lb_". For
            // example, SortExpression "joinin" finds lb_joinin, so sort expressions must match
            // these control IDs.
            LinkButton lb = lv_lists.FindControl("lb_" +sortExpression) as LinkButton;
            // Direction flips on every sort event, whichever column was clicked. An empty or
            // "desc" value gives asc, and "asc" gives desc. So two clicks on the same column sort
            // it ascending, then descending.
            if (ViewState["dir"] + "" == "asc")
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                ViewState["dir"] = "desc";
            }
            else
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes";
                ViewState["dir"] = "asc";
            }

            Bind();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlSafe(string value)
        {
            // Doubles single quotes so the value stays inside its quoted SQL literal; for example,
            // O'Neil becomes O''Neil. Null becomes an empty string.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 数字条件只接受整数
        /// </summary>
        private static string SqlInt(string value)
        {
            // Parses and re-renders the number, so only an integer reaches the query; for example,
            // " 30 " becomes "30". Non-integer or overflowing text makes int.Parse throw.
            return int.Parse(value.Trim()).ToString();
        }

        /// <summary>
        /// Builds the filtered query, runs it and binds the full result set. The DataPager then
        /// shows a slice of the bound rows, so lbl_count holds the total number of matches, not the
        /// page size.
        /// </summary>
        public void Bind()
        {
            //获取员工信息
            string sqlSelect = @" select  staffid, staffcode, displayname,position,enname, sex,dept ,title,mobile,study,joinin , status,birthday from hr_profiles ";
            // The 1=1 lets every filter below begin with "and", whichever filters are active.
            string sqlWhere = "   where 1=1  ";

            if (txt_dept.Text != "")
            {
                // Department is a contains-match: the text may appear anywhere in dept.
                sqlWhere += " and dept like '%" + SqlSafe(txt_dept.Text) + "%' ";
            }
            if (txt_displayname.Text != "")
            {
                // Prefix match on the concatenation of display name, English name and mobile, with
                // nulls treated as empty. For displayname "Ann" and enname "ann01", "An" matches
                // but "ann01" does not, because the concatenated text starts with the display
                // name.
                sqlWhere += " and  isnull(displayname,'')+isnull(enname,'')+isnull(mobile,'')  like '" + SqlSafe(txt_displayname.Text) + "%' ";
            }
            // For these dropdowns, index 0 means no filter. The marry and haschild dropdowns below
            // are instead skipped when their value is empty.
            if (ddl_sex.SelectedIndex != 0)
            {
                sqlWhere += " and  sex='" + SqlSafe(ddl_sex.SelectedItem.Value) + "'";
            }
            if (ddl_status.SelectedIndex != 0)
            {
                // This option is not matched literally; it expands to two status values.
                if (ddl_status.SelectedItem.Value == "全职与兼职")
                {
                    sqlWhere += " and  (status='全职' or status='兼职') ";
                    
                }
                else
                {
                    sqlWhere += " and  status='" + SqlSafe(ddl_status.SelectedItem.Value) + "'";
                }
            }
            if (ddl_study.SelectedIndex != 0)
            {
                sqlWhere += " and  study='" + SqlSafe(ddl_study.SelectedItem.Value) + "'";
            }
            if (ddl_position.SelectedIndex != 0)
            {
                sqlWhere += " and  position='" + SqlSafe(ddl_position.SelectedItem.Value) + "'";
            }
            if (ddl_marry.SelectedItem.Value != "")
            {
                sqlWhere += " and marry='" + SqlSafe(ddl_marry.SelectedItem.Value)+"' ";
            }
            if (ddl_haschild.SelectedItem.Value != "")
            {
                sqlWhere += " and haschild='" + SqlSafe(ddl_haschild.SelectedItem.Value)+"' ";
            }
            // Date bounds are inclusive and are inserted as quoted text for the database to
            // convert. Each bound is optional, so giving only one makes an open-ended range.
            if (txt_joinin1.Text != "")
            {
                sqlWhere += " and  joinin>='" + SqlSafe(txt_joinin1.Text) + "' ";
            }
            if (txt_joinin2.Text != "")
            {
                sqlWhere += " and  ( joinin<='" + SqlSafe(txt_joinin2.Text) + "' )";
            }
            if (txt_leavedate1.Text != "")
            {
                sqlWhere += " and  leavedate>='" + SqlSafe(txt_leavedate1.Text) + "' ";
            }

            if (txt_leavedate2.Text != "")
            {
                sqlWhere += " and  ( leavedate<='" + SqlSafe(txt_leavedate2.Text) + "' )";
            }
            if (txt_htend1.Text != "")
            {
                sqlWhere += " and  htend>='" + SqlSafe(txt_htend1.Text) + "' ";
            }
            if (txt_htend2.Text != "")
            {
                sqlWhere += " and  ( htend<='" + SqlSafe(txt_htend2.Text) + "' )";
            }
            //年龄
            if (txt_age1.Text != "")
            {
                // datediff(YEAR, ...) counts calendar-year boundaries, not completed years.
                // Someone born in December is counted one year older in January of the next year.
                sqlWhere += " and datediff(YEAR, birthday,getdate())>=" + SqlInt(txt_age1.Text);
            }
            if (txt_age2.Text != "")
            {
                sqlWhere += " and datediff(YEAR, birthday,getdate())<=" + SqlInt(txt_age2.Text);
            }

            if (txt_workyear1.Text != "")
            {
                // Years of service uses the same year-boundary count, measured from joinin.
                sqlWhere += " and datediff(YEAR, joinin,getdate())>=" + SqlInt(txt_workyear1.Text);
            }
            if (txt_workyear2.Text != "")
            {
                sqlWhere += " and datediff(YEAR, joinin,getdate())<=" + SqlInt(txt_workyear2.Text);
            }

            if (txt_workcity.Text != "")
            {
                sqlWhere += " and workcity='" + SqlSafe(txt_workcity.Text) + "' ";
            }




            string sqlExecute = sqlSelect + sqlWhere ;

       
            // A stored sort column replaces the default order, which is newest staffid first.
            if (ViewState["sort"] != null)
            {
                sqlExecute += " order by  " + ViewState["sort"] +" "+ViewState["dir"];

            }
            else
            {
                sqlExecute += " order by staffid desc ";
            }
            // Saved for btn_export_Click, so the export applies exactly the filters of the last
            // listing.
            ViewState["filter"] = sqlWhere;
            DataSet ds = DBHelper.Instance.ExeDataSet(sqlExecute);
            lbl_count.Text = ds.Tables[0].Rows.Count.ToString();
            lv_lists.DataSource = ds;
            lv_lists.DataBind();
          
        }

        protected void search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// 处理空日期问题
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string FormatDate(object dt)
        {
            // DBNull prints as empty text, so null dates show "--". A year-1900 value also shows
            // "--", and any other value is formatted as yyyy-MM-dd. Text that DateTime.Parse
            // cannot read throws.
            if (dt.ToString() == "")
                return "--";
            DateTime dttime = DateTime.Parse(dt.ToString());
            if (dttime.Year == 1900)
                return "--";
            return dttime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// This handler and ddl_sex_SelectedIndexChanged only rerun the search, so a dropdown
        /// change applies at once.
        /// </summary>
        protected void Ddl_Bind(object sender, EventArgs e)
        {
            Bind();
        }


        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The ListView gets its data in code, so it holds no rows after a postback. The pager
            // has to be moved and Bind rerun for the new page to show.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void ddl_sex_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void btn_export_Click(object sender, EventArgs e)
        {
            string sqlexport = @"
 select StaffID,
 displayname 姓名,
 enname 域账户, 
 title 职位,
 staffcode 员工号,
 dept 部门,

 sex 性别,
 position 职称,
 email 公司邮箱,
 mobile 手机,
politics 政治面貌,
 idcardtype 证件类型,
 idcard 证件号,
 workcity 工作城市,
 CONVERT(varchar(100),birthday, 111) as 出生日期, 
address2 户口所在地址, 
 country 国籍, 
 
 address 目前居住地址 , 
 CONVERT(varchar(100),joinin, 111) as 入职日期, 
 
 status 员工状态,
 

 bankname 工资开户行,
 bankcardno 工资卡号,
 ocompany 原公司及职务,

 CONVERT(varchar(100),shiyongstart, 111)   as 试用开始日期,
 CONVERT(varchar(100),shiyongend, 111)  as 试用结束日期,
 CONVERT(varchar(100),zzdate, 111) as 转正日期,
 CONVERT(varchar(100),htstart, 111) as 合同开始日期,
 CONVERT(varchar(100),htend, 111) as  合同结束日期,
 CONVERT(varchar(100),firstworkdate, 111) as  首次参加工作日期,
 
 
 
 graduate 毕业院校,
 study [学历/学历],
 majorin 专业,


marry 婚姻,
haschild 子女信息,
 privateemail 私人邮件,

 ugtname1 紧急联系人1姓名,
 ugtrelation1 紧急联系人1关系,
 ugtcompany1 紧急联系人1工作单位,
 ugttel1 紧急联系人1电话,


 ugtname2 紧急联系人2姓名,
 ugtrelation2 紧急联系人2关系,
 ugtcompany2 紧急联系人2工作单位,
 ugttel2 紧急联系人2电话,


  datediff(YEAR, birthday,getdate()) 年龄,
  datediff(YEAR, joinin,getdate()) 本公司年限,
 note 备注,
 

 CONVERT(varchar(100),leavedate, 111) as 离职日期,  
leavereason 离职原因,
leaveto 离职去向
 from hr_profiles
 
";


            // ViewState["filter"] comes from the last Bind; appending "" turns a missing value
            // into an empty clause. The list's sort order is not used here: the export always
            // orders by staffid descending.
            string strWhere = ViewState["filter"] + "";

            sqlexport = sqlexport + strWhere + " order by staffid desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sqlexport);

            // The folder is resolved relative to this page and created on first use, so
            // TableToExcel has somewhere to write.
            string tempPath = Server.MapPath("../temp/");
            if (!System.IO.Directory.Exists(tempPath))
            {
                System.IO.Directory.CreateDirectory(tempPath);
            }
            // A new GUID name per export keeps simultaneous exports from writing to the same file.
            string filename = Guid.NewGuid() + ".xlsx";

            ExcelHelper.TableToExcel(ds.Tables[0], "../temp/" + filename);

            // Redirecting to the generated file sends the browser to download it.
            Response.Redirect("../temp/" + filename);
        }
    }
}
