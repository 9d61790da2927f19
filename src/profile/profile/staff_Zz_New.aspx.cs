/*
 * Edits one hr_data_zz record in a form. With an id in the query string the page loads that record
 * and offers update and delete; without one it offers only add. Add and update both check that the
 * month-change field is an integer, then write every form field through parameterized SQL, and
 * Helper.Result reports the outcome. Restore, delete and update each read the id from the query
 * string again, so it has to stay in the URL across postbacks.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DNHelper.Database;

namespace profile.profile
{
    public partial class staff_zz_new : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Stored values are loaded only on the first request, so the user's edits are not
            // overwritten before a button handler reads them.
            if (!Page.IsPostBack)
            {
                // The default actual date is 30 days ahead; for an existing record, restore
                // overwrites it.
                zzdate.Text = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");
                if (Request.QueryString["id"] != null)
                {
                    btn_add.Visible = false;
                    btn_delete.Visible = true;
                    btn_update.Visible = true;
                    restore();
                }
                else
                {
                    btn_add.Visible = true;
                    btn_delete.Visible = false;
                    btn_update.Visible = false;

                }

            }
        }




        /// <summary>
        /// int.Parse throws on a non-numeric id before the query runs, and Rows[0] throws if no
        /// record has that id. Dates are reparsed and reformatted as yyyy-MM-dd for the text boxes,
        /// so an empty date field makes DateTime.Parse throw.
        /// </summary>
        public void restore()
        {
            string sql = " select * from hr_data_zz where id=" + int.Parse(Request.QueryString["id"]);
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            DataRow dr = ds.Tables[0].Rows[0];
            staffcode.Text = dr["staffcode"].ToString();
            displayname.Text = dr["displayname"].ToString();
            dept.Text = dr["dept"].ToString();
            title.Text = dr["title"].ToString();
            zzdate.Text = DateTime.Parse(dr["zzdate"].ToString()).ToString("yyyy-MM-dd");
            ozzdate.Text = DateTime.Parse(dr["ozzdate"].ToString()).ToString("yyyy-MM-dd");
            monthchange.Text = dr["monthchange"].ToString();
            zzreason.Text = dr["zzreason"].ToString();
            // updateprofile is stored as the text "1" or "0", and only "1" checks the box.
            cb_update.Checked = dr["updateprofile"].ToString() == "1" ? true : false;
            txt_filename.Text = dr["attach"].ToString();
            txt_note.Text = dr["note"].ToString();
        }



        protected void btn_delete_Click(object sender, EventArgs e)
        {
     
            // The id goes through int.Parse, so only a number reaches the statement, and a
            // non-numeric id throws.
            DBHelper.Instance.ExeNonquery(" delete from hr_data_zz where id=" + int.Parse(Request.QueryString["id"]));
            Helper.Result(this, "操作成功");
        }


        protected void btn_add_Click(object sender, EventArgs e)
        {

            // The parse only validates the input: "" or "1.5" is rejected and "-2" passes. The
            // original text is what gets stored.
            try
            {
                int months = int.Parse(monthchange.Text);
            }
            catch
            {
                Helper.Result(this, "日期变化必须是数字");
                return;
            }

            // The current user's name is stored as opname, and createdate is filled by GETDATE()
            // on the database server.
            string opname = UserHelper.GetUserName;
            string sql = @"
insert into hr_data_zz(
staffcode,displayname,zzdate,zzreason,note,updateprofile,attach,opname,createdate,ozzdate,dept,title,monthchange)
values (
@staffcode,@displayname,@zzdate,@zzreason,@note,@updateprofile,@attach,@opname,GETDATE(),@ozzdate,@dept,@title,@monthchange)
";

            // Dates are sent as the raw text from the boxes for SQL Server to convert.
            // updateprofile is sent as "1" or "0", matching what restore reads.
            SqlParameter[] pms = new SqlParameter[] {  
                        new SqlParameter("@staffcode",staffcode.Text),
                        new SqlParameter("@displayname",displayname.Text),
                        new SqlParameter("@zzdate",zzdate.Text),
                        new SqlParameter("@zzreason",zzreason.Text),
                        new SqlParameter("@note",txt_note.Text),
                        new SqlParameter("@attach",txt_filename.Text),
                        new SqlParameter("@dept",dept.Text),
                        new SqlParameter("@title",title.Text),
                        new SqlParameter("@ozzdate",ozzdate.Text),
                        new SqlParameter("@updateprofile",cb_update.Checked?"1":"0"),
                        new SqlParameter("@opname",opname),
                        new SqlParameter("@monthchange",monthchange.Text)
            };

          int r =   DBHelper.Instance.ExeNonquery(sql, pms);



            // The blank form page is passed along with the message, which says more records can be
            // added.
            Helper.Result(this, "添加成功，您可以继续添加", "staff_Zz_New.aspx");
        }


        protected void btn_update_Click(object sender, EventArgs e)
        {
            try
            {
                int months = int.Parse(monthchange.Text);
            }
            catch
            {
                Helper.Result(this, "日期变化必须是数字");
                return;
            }

            string sql = @"
update hr_data_zz set 
staffcode=@staffcode,
displayname=@displayname,
zzdate=@zzdate,
zzreason=@zzreason,
note=@note,
updateprofile=@updateprofile,
attach=@attach,
ozzdate=@ozzdate,
dept=@dept,
title=@title,
monthchange=@monthchange where id=@id
";

            // Unlike restore and delete, @id is passed as the raw query-string text rather than
            // parsed first.
            SqlParameter[] pms = new SqlParameter[] {  
                        new SqlParameter("@staffcode",staffcode.Text),
                        new SqlParameter("@displayname",displayname.Text),
                        new SqlParameter("@zzdate",zzdate.Text),
                        new SqlParameter("@zzreason",zzreason.Text),
                        new SqlParameter("@note",txt_note.Text),
                        new SqlParameter("@attach",txt_filename.Text),
                        new SqlParameter("@dept",dept.Text),
                        new SqlParameter("@title",title.Text),
                        new SqlParameter("@ozzdate",ozzdate.Text),
                        new SqlParameter("@updateprofile",cb_update.Checked?"1":"0"),
                         new SqlParameter("@id",Request.QueryString["id"]),
                         new SqlParameter("@monthchange",monthchange.Text)
            };

            DBHelper.Instance.ExeNonquery(sql, pms);
            Helper.Result(this, "操作成功");
        }



    }
}
