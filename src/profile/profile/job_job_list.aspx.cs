/*
 * Lists candidate records from hr_jobs, filtered by name, status, the iszz flag, work years,
 * wanted title and a department tree. On the first load, Page_Load builds the tree from
 * per-department and per-status counts and fills two drop-downs, and Page_PreRender then binds the
 * list. On later postbacks each search or filter change calls Bind, which rebuilds the whole query
 * from every filter's current value. btnDel removes rows whose ids arrive in a hidden form field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace profile.profile
{
    public partial class job_job_list : System.Web.UI.Page
    {
        /// <summary>
        /// Filled only during the first request's Page_Load; on postbacks it stays an empty
        /// DataSet.
        /// </summary>
        private DataSet dsdept = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {




            string sql = "";
            string title = "";
            string count = "";
            if (!Page.IsPostBack)
            {
                //绑定树
                 sql = @"

select  A.name, COUNT from
 (
SELECT  name  FROM  [hr_config] where types='dept'
) A 
left join ( select COUNT(*) count, dept  from hr_jobs where isdelete=0 and iszz=0 group by dept ) B
on A.name=B.dept ; 

select  COUNT(*) count, dept, jianlistatus from hr_jobs  where isdelete=0 and iszz=0  group by  dept, jianlistatus ";

                // The first result set gives each department from hr_config with its count of
                // non-deleted rows where iszz is 0; the left join yields a null count for
                // departments with none. The second result set counts the same rows per department
                // and status.
                dsdept = DBHelper.Instance.ExeDataSet(sql);




                foreach (DataRow dr in dsdept.Tables[0].Rows)
                {
                    var tn = new TreeNode();

                    title = dr["name"].ToString();
                    count = dr["count"].ToString();



                    tn.ImageUrl = "images/star.png";
                    // A null count reads as an empty string, so a department without jobs shows
                    // only its name.
                    if (count == "")
                    {
                        tn.Text = title;
                        tn.Value = title;
                    }
                    else
                    {
                        tn.Text = title + "(" + count + ")";
                        tn.Value = title;
                    }



                    // Each department gets one child node per fixed status name. Its value is
                    // "department$status", which Bind splits on $ to filter by both.
                    DataView dv = new DataView(dsdept.Tables[1]);

                    count = "";
                    int i = 0;

                    string[] names = { "待安排", "初筛有意向", "第一轮面试", "第二轮面试", "第三轮面试", "淘汰", "录用" };
                    foreach (string name in names)
                    {
                        TreeNode stn = new TreeNode();
                        stn.Text = name;
                        stn.Value = title + "$" + name;
                        // Single quotes in the department name are doubled to fit the RowFilter
                        // expression; the status names are fixed strings.
                        dv.RowFilter = "dept='" + title.Replace("'", "''") + "' and jianlistatus='" + name + "'";
                        if (dv.Count > 0)
                        {
                            count = dv[0]["count"].ToString();

                            // i is the status position and picks the label colour. The status at
                            // position 6 shows its count without a label, and a status with no
                            // rows keeps just its name.
                            switch (i)
                            {
                                case 0:
                                    stn.Text = name + "(<span class='label label-warning'>" + count + "</span>)";
                                    break;
                                case 1:
                                    stn.Text = name + "(<span class='label label-danger'>" + count + "</span>)";
                                    break;
                                case 2:
                                    stn.Text = name + "(<span class='label label-success'>" + count + "</span>)";
                                    break;
                                case 3:
                                    stn.Text = name + "(<span class='label label-info'>" + count + "</span>)";
                                    break;
                                case 4:
                                    stn.Text = name + "(<span class='label label-primary'>" + count + "</span>)";
                                    break;
                                case 5:
                                    stn.Text = name + "(<span class='label label-default'>" + count + "</span>)";
                                    break;
                                case 6:
                                    stn.Text = name + "(" + count + ")";
                                    break;
                            }



                        }
                        i++;
                        tn.ChildNodes.Add(stn);
                    }

                    // Department nodes are added under the tree's first root node.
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
        /// Returns "--" for an empty value or any date in 1900; otherwise it keeps only the day,
        /// formatted as yyyy-MM-dd.
        /// </summary>
        public string FormatDate(object dt)
        {
            if (dt.ToString() == "") return "--";
            DateTime mydt = DateTime.Parse(dt.ToString());

            if (mydt.Year == 1900) return "--";

            return mydt.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// On the first request, binding here runs after Page_Load has filled the tree and the
        /// drop-downs, so Bind reads them in their bound state. Postbacks bind from the event
        /// handlers instead.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                Bind();
            }



        }

        /// <summary>
        /// Starts from all non-deleted rows and adds one parameterized condition for each filter
        /// that has a value. iszz is always filtered: to 1 when the box is ticked and to 0
        /// otherwise. Results are ordered newest id first.
        /// </summary>
        public void Bind()
        {

            string sql = " " +
                "  select id, majorin,username, msr, sex, age, study, mobile,marry,dept, hopetitle, workyear,wantsalary,jianlistatus,mssj from hr_jobs   " +
                " where isdelete=0 ";
            SqlCommand cmd = new SqlCommand();

            if (txt_username.Text != "")
            {

                sql = sql + " and  username like @username ";
                cmd.Parameters.AddWithValue("@username", "%" + txt_username.Text + "%");
            }


            if (ddl_jianlistatus.Text != "")
            {
                sql = sql + " and  jianlistatus=@jianlistatus ";
                cmd.Parameters.AddWithValue("@jianlistatus", ddl_jianlistatus.Text);
            }

            //自荐
            if (cb_iszz.Checked)
            {
                sql = sql + " and iszz=1 ";
            }
            else
            {
                sql = sql + " and iszz=0 ";
            }
            //树查询
            if (tv_dept.SelectedValue != "")
            {
                // A status node's value holds "department$status"; a department node's value is
                // the name alone.
                if (tv_dept.SelectedValue.Contains('$'))
                {
                    string[] vals = tv_dept.SelectedValue.Split('$');
                    sql = sql + " and  dept=@dept and jianlistatus=@treestatus";
                    cmd.Parameters.AddWithValue("@dept", vals[0]);
                    cmd.Parameters.AddWithValue("@treestatus", vals[1]);
                }
                else
                {
                    sql = sql + " and  dept=@dept ";
                    cmd.Parameters.AddWithValue("@dept", tv_dept.SelectedValue);
                }
            }

            if (ddl_workyear.Text != "")
            {
                sql = sql + " and  workyear=@workyear ";
                cmd.Parameters.AddWithValue("@workyear", ddl_workyear.Text);
            }

            if (ddl_hopetitle.Text != "")
            {
                sql = sql + " and  hopetitle=@hopetitle ";
                cmd.Parameters.AddWithValue("@hopetitle", ddl_hopetitle.Text);
            }

            sql += " order by id desc ";
            cmd.CommandText = sql;

            DataSet ds = new DataSet();
            // Fill opens and closes the connection; the using block disposes it afterwards.
            using (SqlConnection con = new SqlConnection(Helper.GetCon()))
            {
                cmd.Connection = con;
                new SqlDataAdapter(cmd).Fill(ds);
            }

            lv_lists.DataSource = ds;

            lv_lists.DataBind();

        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {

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

        /// <summary>
        /// hf_ids holds comma-separated ids from the form, and each part is kept only if it parses
        /// as an int. For example, "3, x,7" becomes "3,7", so the IN list holds numbers alone.
        /// Unlike the edit page's isdelete flag, this removes the rows outright.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];

            if (!string.IsNullOrEmpty(ids))
            {
                List<string> safeIds = new List<string>();
                foreach (string part in ids.Split(','))
                {
                    int n;
                    if (int.TryParse(part.Trim(), out n))
                    {
                        safeIds.Add(n.ToString());
                    }
                }
                if (safeIds.Count > 0)
                {
                    DBHelper.Instance.ExeNonquery(" delete from hr_jobs where id in ( " + string.Join(",", safeIds) + " ); ");
                }
                // The redirect happens whenever hf_ids is non-empty, even when no part parsed.
                Response.Redirect("job_list.aspx");
            }
        }

        /// <summary>
        /// Tree, checkbox and drop-down changes each rebind the list using all the current filters.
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
