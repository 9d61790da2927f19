/*
 * Lists hr_data_leave rows, filtered by the isok dropdown, a keyword and a checklist of
 * departure-document flags, and formats dates, status and day counts per row. Bind rebuilds the
 * query and the total count on every search, filter change or page change.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class staff_leave : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Each item's value names an hr_data_leave column that Bind turns into a
                // "column=1" condition.
                cbl_types.Items.Add(new ListItem("辞职报告", "has_applyform"));
                cbl_types.Items.Add(new ListItem("工作交接", "has_handover"));
                cbl_types.Items.Add(new ListItem("物品归还", "has_goodsreturn"));
                cbl_types.Items.Add(new ListItem("退工单", "has_leaveform"));
  
                Bind();
            }
        }



        #region 定义 
        public string GetDate(object dt)
        {
            if (dt.ToString() == "")
            {
                return "";
            }
            return DateTime.Parse(dt.ToString()).ToString("yyyy-MM-dd");
        }


        /// <summary>
        /// isok 1 shows the confirmed label. Otherwise the day difference from today at midnight is
        /// shown: red with "+" for today or later (for example "+5天"), and green with its own minus
        /// sign for past dates.
        /// </summary>
        public string GetDay(object dt, object isok)
        {
            if (isok.ToString() == "1")
            {
                return " <span class='label label-warning give'>已确认</span>";
            }
            else
            {

                DateTime _dt = DateTime.Parse(dt.ToString());

                int day = (_dt - basicTime).Days;

                if (day >= 0)
                {
                    return "<span class=red>+" + day + "天</span>";
                }
                else if (day < 0)
                {
                    return "<span class=green>" + day + "天</span>";
                }

                return "";
            }
    
        }

        //基准
        DateTime basicTime = DateTime.Today;
        //数据绑定  public void Bind()
        public void Bind()
        {

            string sql = " select  * from hr_data_leave  where 1=1 ";

            if (ddl_types.SelectedItem.Value != "")
            {
                sql += " and isok=" + ddl_types.SelectedItem.Value;
            }

            if (txt_key.Text != "")
            {
                // Keys longer than 16 characters are shortened to their first 15, and the box
                // keeps the shortened text.
                if (txt_key.Text.Length > 16)
                {
                    txt_key.Text = txt_key.Text.Substring(0, 15);
                }
                sql += " and displayname+dept+title like '%" + txt_key.Text.Replace("'", "''") + "%' ";
            }


            int _count = 0;

            //计算选中个数
            foreach (ListItem _item in cbl_types.Items)
            {
                if (_item.Selected)
                {
                    _count++;
                }
            }
            if (_count != 0)
            {
                // Every selected flag must equal 1; for example, picking 辞职报告 and 退工单 adds " and
                // (1=1 and has_applyform=1 and has_leaveform=1 )".
                sql += " and (1=1 ";

                //生成sql
                foreach (ListItem _item in cbl_types.Items)
                {
                    if (_item.Selected)
                    {
                        string _item_value = _item.Value;
                        sql += "  and " + _item_value + "=1 ";
                    }
                }

                sql += " ) ";
            }


            sql += " order by id desc ";



            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // The total counts all matching rows, not just the current page.
            lbl_total.Text = ds.Tables[0].Rows.Count.ToString();

   
            lv_lists.DataSource = ds;
            lv_lists.DataBind();


        }
        public string GetStatus(object i)
        {
            string _i = i.ToString();
            if (_i == "1")
            {
                return "<img src=images/1.gif>";
            }
            return "";
        }
        #endregion

  

        protected void Search_Click(object sender, EventArgs e)
        {
            Bind();
        }
        protected void rbl_types_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
        //选择页码时执行加载
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // Passing false sets the pager's window without binding, and Bind then reloads the
            // rows for that page.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }
        protected void ddl_types_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
