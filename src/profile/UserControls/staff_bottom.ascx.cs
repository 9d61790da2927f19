/*
 * Shows previous/next navigation between staff profiles. On the first load, a positive staffid
 * from the query string goes to SetPreNext, which loads the profiles passing the department
 * filter. These are numbered from 1 by staffid descending. SetPreNext finds the current profile,
 * then fills both links and a position counter. Each link points to the same page path with the
 * neighbour's staffid, so following it reloads this control with the new id. An empty list or an
 * id missing from it hides the whole navigation placeholder.
 */
using System;
using System.Data;

namespace profile.UserControls
{
    public class staff_bottom : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.PlaceHolder pl_nextprev;
        protected System.Web.UI.WebControls.HyperLink hl_prev;
        protected System.Web.UI.WebControls.Literal lt_current;
        protected System.Web.UI.WebControls.Literal lt_total;
        protected System.Web.UI.WebControls.HyperLink hl_next;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Links are only computed on the first request, not on postbacks.
            if (!Page.IsPostBack)
            {
                int staffid = 0;
                if (Request.QueryString["staffid"] != null)
                {
                    staffid = int.Parse(Request.QueryString["staffid"]);
                    // Zero or negative ids skip the lookup entirely, leaving the links as declared
                    // in the markup.
                    if (staffid > 0)
                    {
                        SetPreNext(staffid);
                    }
                }
            }
        }
        #region 上一筆、下一筆
        /// <summary>
        /// 設置上一筆下一筆
        /// </summary>
        /// <param name="staffid"></param>
        public void SetPreNext(int staffid)
        {
            string phref = Request.Url.AbsolutePath;
            string q = "";
            // ROW_NUMBER numbers rows from 1 in the same staffid-descending order, so Indexs is
            // the position shown in the counter and the next record is the next lower staffid.
            q = @" select ROW_NUMBER()OVER(ORDER BY staffid desc ) AS Indexs, 
               staffid ,displayname from hr_profiles where  1=1  " + ProfileHelper.GetMyDeptFilter() + " order by staffid desc ";
            //查詢
            DataSet dsNext = DBHelper.Instance.ExeDataSet(q);
            int preindex = 0;
            int nextindex = 0;
            int currentindex = 0;
            int totalrecord = 0;
            string preStaffName = "";
            string preStaffId = "0";
            string nextStaffName = "";
            string nextStaffId = "0";
            //總記錄數
            totalrecord = dsNext.Tables[0].Rows.Count;
            if (totalrecord == 0)
            {
                pl_nextprev.Visible = false;
                return;
            }
            System.Data.DataView dv = new System.Data.DataView(dsNext.Tables[0]);
            // Locates the current staff row; an id outside the filtered list hides the navigation.
            dv.RowFilter = "staffid=" + staffid;
            if (dv.Count == 0)
            {
                pl_nextprev.Visible = false;
                return;
            }

            //當前所在記錄，求出當前ID的索引序號
            currentindex = int.Parse(dv[0]["Indexs"].ToString());

            //算出下一筆的索引，並判斷下一筆
            nextindex = currentindex + 1;
            //是否超出總記錄條數【代表下一筆已經沒有了】
            if (nextindex > totalrecord)
            {
                // Example: with 5 rows and the current row at Indexs 5, nextindex 6 exceeds 5, so
                // there is no next record.
                nextStaffName = "";
                nextStaffId = "0";
            }
            else
            {
                //取出下一筆的記錄
                dv.RowFilter = "indexs=" + nextindex;
                nextStaffName = dv[0]["displayname"].ToString();
                nextStaffId = dv[0]["staffid"].ToString();
            }

            //算出上一筆的資訊
            preindex = currentindex - 1;
            // At Indexs 1, preindex is 0 and there is no previous record, because numbering starts
            // at 1.
            if (preindex > 0)
            {
                //當前記錄向前移動一條，即為上一條資訊
                dv.RowFilter = "indexs=" + preindex;
                preStaffName = dv[0]["displayname"].ToString();
                preStaffId = dv[0]["staffid"].ToString();
            }
            else
            {
                //說明上一條沒有資訊了
                preStaffName = "";
                preStaffId = "0";
            }
            //設置上一條
            hl_prev.Text = preStaffName;
            // An empty name marks a missing neighbour; the link is then disabled and shows fixed
            // text instead of a URL.
            if (preStaffName == "")
            {
                //如果為空代表上一條沒有了
                this.hl_prev.Text = "没有了";
                this.hl_prev.Enabled = false;
            }
            else
            {
                this.hl_prev.Enabled = true;
                // Reuses only the current path, so any other query parameters are dropped.
                this.hl_prev.NavigateUrl = phref + "?staffid=" + preStaffId;
            }
            hl_next.Text = nextStaffName;
            if (nextStaffName == "")
            {
                //如果為空代表下一條沒有了
                this.hl_next.Text = "没有了";
                this.hl_next.Enabled = false;
            }
            else
            {
                this.hl_next.Enabled = true;
                this.hl_next.NavigateUrl = phref + "?staffid=" + nextStaffId;
            }
            // The counter shows the position and the total, for example 3 and 5.
            lt_current.Text = currentindex.ToString();
            lt_total.Text = totalrecord.ToString();
        }
        #endregion

    }
}
