/*
 * Lists stored résumés with optional filters on file name and date range, and deletes selected
 * entries. Bind runs in PreRender on every request, after any click handler, so the list shows
 * changes made in the same postback. Id lists from the request go through SafeIds, which keeps
 * only integers, before they enter SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

namespace profile.profile
{
    public partial class job_jl_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// Marks the posted ids as deleted instead of removing the rows; nothing happens when no
        /// valid id remains.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = SafeIds(Request["hf_ids"]);

            if (!(string.IsNullOrEmpty(ids)))
            {
                DBHelper.Instance.ExeNonquery(@" update hr_jl_database set isdeleted=1  where id in ( " + ids + @" ); ");
                Bind();
            }

        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {

            string sql = @" select docid,  id,opusername,jianlisource, adddate, filename, note from  hr_jl_database  where isdeleted=0 ";

            if (txt_title.Text != "")
            {
                sql = sql + @" and filename like'%" + txt_title.Text.Replace("'", "''") + @"%' ";
            }
            DateTime from, to;
            if (DateTime.TryParse(txt_from.Text, out from))
            {
                sql = sql + @" and adddate>='"+ txt_from.Text.Replace("'", "''") +"'";
            }
            if (DateTime.TryParse(txt_to.Text, out to))
            {
                // The end date is inclusive: one day is added and compared with <, so a to-date of
                // 2024-03-10 keeps entries added at any time on the 10th. A box that holds no date
                // sets no bound.
                sql = sql + @"  and adddate<'"+ to.AddDays(1)+"'";
            }

            sql = sql + " order by id desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            ListView1.DataSource = ds;
            ListView1.DataBind();
        }
        protected void btn_del_Click(object sender, EventArgs e)
        {
            string ids = Request["theids"];
            // Appending -1 keeps the IN list non-empty: with theids of "5,7," it becomes "5,7,-1",
            // and with nothing posted it becomes "-1".
            ids += "-1";
            ids = SafeIds(ids);
            DBHelper.Instance.ExeNonquery(@"delete from hr_jl_database where id in (" + ids + ");");

            ListView1.DataBind();
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as int and joins them again, e.g. " 3,
        /// x,4" becomes "3,4"; null, or no valid part, gives an empty string.
        /// </summary>
        private static string SafeIds(string ids)
        {
            List<string> list = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    list.Add(id.ToString());
                }
            }
            return string.Join(",", list);
        }

    }
}
