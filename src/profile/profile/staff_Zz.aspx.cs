/*
 * Backs a paged list of hr_data_zz records that is filled by the sds data source. It keeps the
 * chosen sort column and direction in ViewState and swaps the header icons to match. It rebinds
 * the list when a filter list changes, shows the row count the data source reports, and exports
 * the filtered records to an Excel file. GetDate, GetDay and GetDayDiff are public helpers that
 * turn raw field values into display text.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using DNHelper.Database;

namespace profile.profile
{
    public partial class staff_zz : System.Web.UI.Page
    {
        /// <summary>
        /// Set to midnight of the current day when the page instance is created, so GetDay counts
        /// whole days from the start of today.
        /// </summary>
        DateTime basicTime = System.DateTime.Today;
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resets all six sortable header buttons to the neutral icon, then marks the button named
        /// "lb_" plus the sort expression. The expression must match one of those suffixes;
        /// otherwise lb is null and setting its class throws.
        /// </summary>
        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {

            string sortField = "";
            // The field and, below, the direction are stored in ViewState so they survive
            // postbacks.
            this.ViewState["sort"] = sortField = e.SortExpression;

            ((LinkButton)lv_lists.FindControl("lb_displayname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_dept")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_title")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_ozzdate")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_zzdate")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_note")).CssClass = "glyphicon glyphicon-sort";


            LinkButton lb = lv_lists.FindControl("lb_" + sortField) as LinkButton;

            if (e.SortDirection == SortDirection.Ascending)
            {

                lb.CssClass = "glyphicon glyphicon-sort-by-attributes";
                this.ViewState["dir"] = "asc";
            }
            else
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";

                this.ViewState["dir"] = "desc";
            }
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Builds a query over hr_data_zz with Chinese column headings and adds one condition for
        /// each non-empty filter box. It then writes the result to a new .xlsx file under ../temp/
        /// and redirects the browser to that file.
        /// </summary>
        protected void Export(object sender, EventArgs e)
        {
            string sql = " select staffcode 员工号, \r\ndisplayname as 姓名,\r\ndept 部门,\r\ntitle 职务 ,\r\nconvert(nvarchar(20),ozzdate,23) 原计划转正,\r\nconvert(nvarchar(20),zzdate,23) 实际转正,\r\nmonthchange [日期变化(月)],\r\nzzreason  离职原因,\r\nnote 备注,\r\nconvert(nvarchar(20),createdate,23) 录入日期, \r\nopname 录入人员\r\nfrom hr_data_zz where 1=1";

            if (txt_key.Text != "")
            {
                // Joining displayname, dept and title lets one keyword match any of the three;
                // "Li" becomes displayname+dept+title like '%Li%'. Single quotes are doubled so
                // the text stays inside the SQL literal.
                sql = sql + " and displayname+dept+title like '%" + txt_key.Text.Replace("'", "''") + "%'";
            }

            if (txt_zzreason.Text != "")
            {
                sql = sql + " and  zzreason like '%" + txt_zzreason.Text.Replace("'", "''") + "%'";
            }
            if (txt_from.Text != "")
            {
                // The date bounds are passed as text for SQL Server to convert, and both the from
                // and the to bound are inclusive.
                sql = sql + " and  zzdate>='" + txt_from.Text.Replace("'", "''") + "'";
            }
            if (txt_to.Text != "")
            {
                sql = sql + " and  zzdate<='" + txt_to.Text.Replace("'", "''") + "'";
            }

            sql += " order by id desc ";


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // A GUID name keeps exports that run at the same time from writing to the same file.
            string fileName = System.Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], "../temp/" + fileName);

            Response.Redirect("../temp/" + fileName);
        }

        protected void rbl_types_SelectedIndexChanged(object sender, EventArgs e)
        {
            lv_lists.DataBind();
        }
        protected void ddl_types_SelectedIndexChanged(object sender, EventArgs e)
        {
            lv_lists.DataBind();
        }

        /// <summary>
        /// The Selected event reports how many rows the data source query returned, and that number
        /// is shown as the total.
        /// </summary>
        protected void sds_Selected(object sender, SqlDataSourceStatusEventArgs e)
        {
            lbl_total.Text = e.AffectedRows.ToString();
        }



        /// <summary>
        /// Returns "" for an empty value; otherwise the value is reparsed and formatted as
        /// yyyy-MM-dd. A DBNull value converts to an empty string and so gives "", while a null
        /// argument throws.
        /// </summary>
        public string GetDate(object dt)
        {
            if (dt.ToString() == "")
            {
                return "";
            }
            return DateTime.Parse(dt.ToString()).ToString("yyyy-MM-dd");

        }

        /// <summary>
        /// When isok is "1" a confirmed badge is returned. Otherwise the date is parsed and
        /// compared with basicTime. A date five days ahead gives 5 and a red "+5天", and yesterday
        /// gives -1 and a green "-1天". Today gives 0, which takes the red branch.
        /// </summary>
        public string GetDay(object dt, object isok)
        {


            //转正时间在今日之前，则距离转正多少天
            //转正时间在今日之后，则超期多少天
            //已确认显示已确认

            if (isok.ToString() == "1")
            {
                return " <span class='label label-warning give'>已确认</span>";



            }
            else
            {
                DateTime dt2 = DateTime.Parse(dt.ToString());
                int day = (dt2 - basicTime).Days;

                if (day >= 0)
                {
                    return "<span class=red>+" + day + "天</span>";
                }
                else if (day < 0)
                {
                    return "<span class=green>" + day + "天</span>";
                }
                else
                {
                    return "";
                }


            }

        }

        /// <summary>
        /// Returns dt1 minus dt2 in whole days followed by 天, or "" when either value is empty or
        /// falls in year 1900. For example, dates ten days apart with the later one first give
        /// "10天", and with the earlier one first give "-10天".
        /// </summary>
        public string GetDayDiff(object _dt1, object _dt2)
        {
            string dt1 = _dt1.ToString();
            string dt2 = _dt2.ToString();

            if (dt1.ToString() == "")
            {
                return "";

            }
            if (dt2.ToString() == "")
            {
                return "";

            }


            // A year of 1900 in either value is handled the same way as an empty value.
            if (DateTime.Parse(dt1).Year == 1900)
            {
                return "";
            }


            if (DateTime.Parse(dt2).Year == 1900)
            {
                return "";
            }





            int r = (DateTime.Parse(dt1) - DateTime.Parse(dt2)).Days;

            return r.ToString() + "天";



        }
    }
}
