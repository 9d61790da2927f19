/*
 * Builds the recruiter's applicant list. On first load it fills a department tree, where each node
 * shows its applicant count and has one child per hiring stage with that stage's count, and it
 * fills the work-year and desired-title filters. Bind turns every filter control and the selected
 * tree node into one SQL query, then binds the rows to the paged ListView and shows the total.
 * Each filter change, tree selection and page change runs Bind again, while the first render binds
 * from Page_PreRender after Page_Load has filled the lists. Batch delete removes the ids posted in
 * hf_ids and reloads the page.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace profile.profile
{
    public partial class job_list : System.Web.UI.Page
    {
        
        /// <summary>
        /// Holds two result tables from one batch: table 0 has each configured department with its
        /// applicant count, and table 1 has counts per department and stage.
        /// </summary>
        DataSet dsdept = new DataSet();
        
        protected void Page_Load(object sender, EventArgs e)
        {
           


            string dept = "";
            string jianlistatus = "";
            string cnt = "";
            if (!this.Page.IsPostBack)
            {
                

                // The left join keeps every configured department even when it has no applicants;
                // those rows return a null count, which ToString turns into "". Both queries count
                // only rows with isdelete=0 and iszz=0.
                string sql = @"

select  A.name, COUNT from
 (
SELECT  name  FROM  [hr_config] where types='dept'
) A 
left join ( select COUNT(*) count, dept  from hr_jobs where isdelete=0 and iszz=0 group by dept ) B
on A.name=B.dept ; 

select  COUNT(*) count, dept, jianlistatus from hr_jobs  where isdelete=0 and iszz=0  group by  dept, jianlistatus ";
                dsdept=DBHelper.Instance.ExeDataSet(sql);
                foreach (DataRow dr in dsdept.Tables[0].Rows)
                {

                    TreeNode tn = new TreeNode();
                    dept = dr["name"].ToString();
                    cnt = dr["count"].ToString();
                    tn.ImageUrl = "images/star.png";
                    // Example: a count of 3 for department X gives the text "X(3)", and a
                    // department with no applicants gives just "X".
                    if (cnt == "")
                    {
                        tn.Text = dept;
                        tn.Value = dept;
                    }
                    else
                    {
                        tn.Text = dept + "(" + cnt + ")";
                        tn.Value = dept;
                    }

                    // Each department gets its own view over table 1, and RowFilter is replaced
                    // for each stage in the loop below.
                    DataView dv = new DataView(dsdept.Tables[1]);

                    cnt = "";
                    // The order of this array sets index i, and i picks the label style in the
                    // switch, so reordering the stages changes their colours.
                    string[] stages = { "待安排", "初筛有意向", "第一轮面试","第二轮面试","第三轮面试", "淘汰", "录用"  };
                    int i = 0;
                    foreach (string stage in stages)
                    {

                        TreeNode stageNode = new TreeNode();

                        stageNode.Text = stage;
                        // The '$' separator lets Bind tell a stage node from a department node and
                        // split the value into department and stage.
                        stageNode.Value = dept+"$"+stage;
                        dv.RowFilter = "dept='" + dept.Replace("'", "''") + "' and jianlistatus='" + stage + "'";
                        // A stage with no applicants keeps its plain name. Because table 1 is
                        // grouped by dept and jianlistatus, at most one row can match, so dv[0] is
                        // that row.
                        if (dv.Count > 0)
                        {
                            cnt = dv[0]["count"].ToString();

                            switch(i)
                            {
                                case 0: 
                                    stageNode.Text = stage + "(<span class='label label-warning'>" + cnt + "</span>)";
                                    break;
                                case 1:
                                    stageNode.Text = stage + "(<span class='label label-danger'>" + cnt + "</span>)";
                                    break;
                                case 2:
                                    stageNode.Text = stage + "(<span class='label label-success'>" + cnt + "</span>)";
                                    break;
                                case 3:
                                    stageNode.Text = stage + "(<span class='label label-info'>" + cnt + "</span>)";
                                    break;
                                case 4:
                                    stageNode.Text = stage + "(<span class='label label-primary'>" + cnt + "</span>)";
                                    break;
                                case 5:
                                    stageNode.Text = stage + "(<span class='label label-default'>" + cnt + "</span>)";
                                    break;
                                case 6:
                                    stageNode.Text = stage + "(" + cnt + ")";
                                    break;
                            }

                            
                        }
                        // i advances for every stage, matched or not, so it always equals the
                        // stage's index in stages.
                        i++;
                        tn.ChildNodes.Add(stageNode);
                    }
                    // Departments are added under the first root node, which must already exist in
                    // the tree's markup.
                    tv_dept.Nodes[0].ChildNodes.Add(tn);

                }

                ddl_workyear.DataSource = Hrconfighelper.GetHrConfigByType("workyear");
                ddl_workyear.DataTextField = "name";
                ddl_workyear.DataBind();

                ddl_hopetitle.DataSource = Hrconfighelper.GetHrConfigByType("hopetitle");
                ddl_hopetitle.DataTextField = "name";
                ddl_hopetitle.DataBind();
               
            }
        }

        /// <summary>
        /// Returns "--" for an empty value or a year-1900 date, because the page treats that year
        /// as "no date". Any other value is shown as yyyy-MM-dd, and text that does not parse
        /// throws.
        /// </summary>
        public string FormatDate(object dt)
        {
            if (dt.ToString() == "")
                return "--";
            DateTime dttm = DateTime.Parse(dt.ToString());
            if (dttm.Year == 1900)
                return "--";
            return dttm.ToString("yyyy-MM-dd");
        }


        protected void Page_PreRender(object sender, EventArgs e)
        {

             
            // On the first request this runs after Page_Load has filled the dropdowns, so their
            // default selections are part of the filter. Postbacks bind from their own event
            // handlers.
            if (!this.Page.IsPostBack)
            {
              
                Bind();
            }
        }

        public void Bind()
        {
            string sql = "  select id, majorin,username, msr, sex, age, study, mobile,marry,dept, hopetitle, workyear,wantsalary,jianlistatus,mssj from hr_jobs    where isdelete=0 ";


            // Each filter adds an AND clause only when it has a value, and single quotes in the
            // text are doubled.
            if (txt_username.Text != "")
            {
                sql = sql + " and  username like '%" + txt_username.Text.Replace("'", "''") + "%' ";
            }
            if (ddl_jianlistatus.Text != "")
            {
                sql = sql + " and  jianlistatus='" + ddl_jianlistatus.Text.Replace("'", "''") + "' ";
            }

            // The checkbox switches between the iszz=1 and iszz=0 sets. The tree counts always
            // describe iszz=0 only.
            if (cb_iszz.Checked)
            {
                sql = sql + " and iszz=1 ";
            }
            else {
                sql = sql + " and iszz=0 ";
            }


            // A value containing '$' comes from a stage node and filters on both department and
            // stage; any other value filters on the department only.
            if (tv_dept.SelectedValue != "")

                if (tv_dept.SelectedValue.Contains('$'))
                {
                    string[] parts = tv_dept.SelectedValue.Split('$');
                    sql = sql + " and  dept='" + parts[0].Replace("'", "''") + "' and jianlistatus='" + parts[1].Replace("'", "''") + "'";
                
                }else{

                    sql = sql + " and  dept='" + tv_dept.SelectedValue.Replace("'", "''") + "' ";
                }
            if (ddl_workyear.Text != "")
            {
                sql = sql + " and  workyear='" + ddl_workyear.Text.Replace("'", "''") + "' ";
            }

            if (ddl_hopetitle.Text != "")
            {
                sql = sql + " and  hopetitle='" + ddl_hopetitle.Text.Replace("'", "''") + "' ";
            }


            sql = sql + " order by id desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // The total counts all matching rows, not only the rows on the current page.
            lbl_total.Text = ds.Tables[0].Rows.Count.ToString();
            lv_lists.DataSource = ds;
            lv_lists.DataBind();
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager position is set before rebinding, so the ListView shows the requested
            // slice of the full result.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            this.Bind();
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

        protected void btnDel_Click(object sender, EventArgs e)
        {
            //批量删除
            string strIds = Request["hf_ids"];
            // Ids are trimmed and anything that is not a whole number is dropped, so "3, 7,x"
            // becomes "3,7". If nothing is left, no delete runs, but the page still redirects.
            if (!string.IsNullOrEmpty(strIds))
            {
                long n;
                strIds = string.Join(",", strIds.Split(',').Select(s => s.Trim()).Where(s => long.TryParse(s, out n)));
                if (strIds != "")
                {
                    DBHelper.Instance.ExeNonquery(" delete from hr_jobs where id in ( " + strIds + " ); ");
                }
                // Redirecting rebuilds the page from scratch, so the tree counts reflect the
                // deletion.
                Response.Redirect("job_list.aspx");
            }

        }

        /// <summary>
        /// Every filter handler just rebinds with the current state of all filters.
        /// </summary>
        protected void tv_dept_SelectedNodeChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void cb_iszz_CheckedChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_jianlistatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
       }

        protected void ddl_workyear_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_hopetitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        
    }
}
