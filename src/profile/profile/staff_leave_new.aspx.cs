/*
 * Registers a staff departure or edits an existing one in hr_data_leave. On the first request, an
 * "id" in the query string puts the page in edit mode: Restore loads that row into the boxes and
 * emits a startup script that turns on the switch for each of the four checklist flags stored as
 * "1". Without an id the page is in add mode and proposes a leave date 30 days ahead. Both click
 * handlers require the work-years box to parse as an integer, take the four flags from posted
 * hf_has_* form fields, and write the row with named parameters. Each then clears some boxes and
 * passes a message and a next page to Helper.Result.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public class staff_leave_new : System.Web.UI.Page
    {
        /// <summary>
        /// Controls bound from the markup; the handlers read every one of them, and Restore fills
        /// them in edit mode.
        /// </summary>
        protected TextBox staffcode;
        protected TextBox displayname;
        protected TextBox dept;
        protected TextBox title;
        protected TextBox joindate;
        protected TextBox workyear;
        protected TextBox leavedate;
        protected TextBox leavereason;
        protected CheckBox cb_update;
        protected TextBox txt_filename;
        protected TextBox txt_note;
        protected Button btn_add;
        protected Button btn_update;

        /// <summary>
        /// Mode is set only on the first request; on postbacks the boxes keep what the user typed,
        /// which is what the click handlers read.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                // Only the presence of id picks edit mode; Restore then needs it to parse as an
                // integer.
                if (Request.QueryString["id"] != null)
                {
                    btn_update.Visible = true;
                    btn_add.Visible = false;
                    Restore();
                }
                else
                {
                    btn_add.Visible =true;
                    btn_update.Visible = false;
                    // Add mode proposes a date 30 days after today, in the same yyyy-MM-dd form
                    // that Restore writes.
                    leavedate.Text = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");
                }
               
            }
        }
        /// <summary>
        /// Expects the row to exist: with no match, Rows[0] throws instead of leaving the boxes
        /// empty.
        /// </summary>
        protected void Restore()
        {
            // int.Parse runs before concatenation, so only a number reaches the SQL text, and a
            // non-numeric id throws here.
            string sqlSelect = " select  * from hr_data_leave where id=" + int.Parse(Request.QueryString["id"]);
            DataSet ds = DBHelper.Instance.ExeDataSet(sqlSelect);
            DataRow dr = ds.Tables[0].Rows[0];
            staffcode.Text = dr["staffcode"].ToString();
            displayname.Text = dr["displayname"].ToString();
            dept.Text = dr["dept"].ToString();
            title.Text = dr["title"].ToString();
            // The stored date is read back through its string form and reformatted, so the box
            // holds a date with no time part. A null column gives an empty string, and
            // DateTime.Parse throws on it.
            joindate.Text = DateTime.Parse(dr["joindate"].ToString()).ToString("yyyy-MM-dd");
            workyear.Text = dr["workyear"].ToString();
            leavedate.Text = DateTime.Parse(dr["leavedate"].ToString()).ToString("yyyy-MM-dd");
            leavereason.Text =  dr["leavereason"].ToString();
            // The checkbox maps "1" to checked; any other value, including null, leaves it
            // unchecked. This matches the "1"/"0" the handlers write.
            cb_update.Checked = (dr["updateprofile"].ToString() == "1" ? true : false);
            txt_filename.Text = dr["attach"].ToString();
            txt_note.Text = dr["note"].ToString();
            // Only flags equal to "1" add a call, so every other switch keeps its state from the
            // markup.
            string jsScript = "<script>";
            if (dr["has_applyform"].ToString() == "1")
            {
                jsScript += " $('#has_applyform').bootstrapSwitch('state', true); ";
            }
            if (dr["has_handover"].ToString() == "1")
            {
                jsScript += " $('#has_handover').bootstrapSwitch('state', true); ";
            }
            if (dr["has_goodsreturn"].ToString() == "1")
            {
                jsScript += " $('#has_goodsreturn').bootstrapSwitch('state', true); ";
            }
            if (dr["has_leaveform"].ToString() == "1")
            {
                jsScript += " $('#has_leaveform').bootstrapSwitch('state', true); ";
            }
            jsScript += "</script>";
             // The script is registered under the key "ok", so a second registration with that key
             // on the same page is ignored.
             Page.RegisterStartupScript("ok", jsScript);
           
        }
        /// <summary>
        /// Edits the row named by the query-string id with the current values of every box and
        /// flag.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {
            try
            {
                // The parsed value is discarded; the parse only validates. Empty or non-integer
                // text lands in the catch, and nothing is written.
                int.Parse(workyear.Text);
            }
            catch
            {
                Helper.Result(this, "工作年限必须是数字");
                return;
            }

            // The flags come from the raw posted form, not from server controls, and each posted
            // string is passed on as it is.
            string has_applyform = Request["hf_has_applyform"];
            string has_handover = Request["hf_has_handover"];
            string has_goodsreturn = Request["hf_has_goodsreturn"];
            string has_leaveform = Request["hf_has_leaveform"];

            string opname = UserHelper.GetUserName;
            string sqlUpdate = @"
update  hr_data_leave set staffcode=@staffcode,
displayname=@displayname,
leavedate=@leavedate,
leavereason=@leavereason,
note=@note,
updateprofile=@updateprofile,
attach=@attach,
joindate=@joindate,
 dept=@dept,
title=@title,
workyear=@workyear,
has_applyform=@has_applyform,
has_handover=@has_handover,
has_goodsreturn=@has_goodsreturn,
has_leaveform=@has_leaveform  where id=@id";
           SqlParameter[] _parms= new SqlParameter[]{
           new SqlParameter("@staffcode",staffcode.Text),
           new SqlParameter("@displayname",displayname.Text),
            new SqlParameter("@leavedate",leavedate.Text),
             new SqlParameter("@leavereason",leavereason.Text),
             new SqlParameter("@note",txt_note.Text),
             new SqlParameter("@attach",txt_filename.Text),
             new SqlParameter("@dept",dept.Text),
             new SqlParameter("@title",title.Text),
             new SqlParameter("@joindate",joindate.Text),
             new SqlParameter("@updateprofile",(cb_update.Checked?"1":"0")),
             new SqlParameter("@opname",opname),
             new SqlParameter("@workyear",workyear.Text),
             new SqlParameter("@has_applyform",has_applyform),
             new SqlParameter("@has_handover",has_handover),
             new SqlParameter("@has_goodsreturn",has_goodsreturn),
             new SqlParameter("@has_leaveform",has_leaveform),
             new SqlParameter("@id",Request.QueryString["id"])
           };
            // The WHERE id is again taken straight from the query string.
            DBHelper.Instance.ExeNonquery(sqlUpdate,_parms );
            txt_filename.Text = "";
            txt_note.Text = "";
            staffcode.Text = "";
            displayname.Text = "";
            leavereason.Text = "";
         
            // The same id is passed back, so the page reopens in edit mode and Restore shows what
            // was saved.
            Helper.Result(this, "操作成功","staff_leave_new.aspx?id="+Request.QueryString["id"]);
        }

        /// <summary>
        /// Same validation and fields as the update, but inserts a new row that also records the
        /// operator.
        /// </summary>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            try
            {
                int.Parse(workyear.Text);
            }
            catch
            {
                Helper.Result(this, "工作年限必须是数字");
                return;
            }
            string has_applyform =Request["hf_has_applyform"];
            string has_handover = Request["hf_has_handover"];
            string has_goodsreturn = Request["hf_has_goodsreturn"];
            string has_leaveform = Request["hf_has_leaveform"];

            string opname = UserHelper.GetUserName;
            // createdate comes from the database server clock through GETDATE(), and opname is the
            // logged-in user.
            string sqlInsert = @"
insert into hr_data_leave(staffcode,displayname,leavedate,leavereason,note,updateprofile,attach,opname,createdate,joindate,dept,title,workyear,has_applyform,has_handover,has_goodsreturn,has_leaveform)
values (@staffcode,@displayname,@leavedate,@leavereason,@note,@updateprofile,@attach,@opname,GETDATE(),@joindate,@dept,@title,@workyear,@has_applyform,@has_handover,@has_goodsreturn,@has_leaveform)
";
           SqlParameter[] _parms= new SqlParameter[]{
           new SqlParameter("@staffcode",staffcode.Text),
           new SqlParameter("@displayname",displayname.Text),
            new SqlParameter("@leavedate",leavedate.Text),
             new SqlParameter("@leavereason",leavereason.Text),
             new SqlParameter("@note",txt_note.Text),
             new SqlParameter("@attach",txt_filename.Text),
             new SqlParameter("@dept",dept.Text),
             new SqlParameter("@title",title.Text),
             new SqlParameter("@joindate",joindate.Text),
             new SqlParameter("@updateprofile",(cb_update.Checked?"1":"0")),
             new SqlParameter("@opname",opname),
             new SqlParameter("@workyear",workyear.Text),
             new SqlParameter("@has_applyform",has_applyform),
             new SqlParameter("@has_handover",has_handover),
             new SqlParameter("@has_goodsreturn",has_goodsreturn),
             new SqlParameter("@has_leaveform",has_leaveform)
           };
            DBHelper.Instance.ExeNonquery(sqlInsert,_parms );
            txt_filename.Text = "";
            txt_note.Text = "";
            staffcode.Text = "";
            displayname.Text = "";
            leavereason.Text = "";
         
            // The target has no id, so the page reopens in add mode with a fresh proposed leave
            // date.
            Helper.Result(this, "添加成功，您可以继续添加离职登记","staff_leave_new.aspx");
        }
    }
}
