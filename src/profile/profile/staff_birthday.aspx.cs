/*
 * Lists active employees whose birthday falls on a chosen day, matching month and day but not
 * year. On first load the day is today. A search button parses the date text box, and the shift
 * buttons add their `CommandArgument` in days to today. Every path updates the text box and
 * rebinds the list through `GetBirthday`. `FormatDate` is used by the list's markup to display
 * dates.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;

 
namespace profile.profile
{
    public class staff_staff_birthday : Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected TextBox txt_birthday;
        protected Button btn_search;
        protected Button Button0;
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected ListView lv_lists;

        /// <summary>
        /// Shows "--" for an empty value or for any date in year 1900, which is handled the same
        /// way as no date. Other values are formatted as `yyyy-MM-dd`.
        /// </summary>
        public string FormatDate(object dt) {
            if (dt.ToString() == "")
                return "--";
            DateTime d = DateTime.Parse(dt.ToString());
            if (d.Year == 1900)
                return "--";
            else
                return d.ToString("yyyy-MM-dd");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                txt_birthday.Text = DateTime.Now.ToString("yyyy-MM-dd");
                GetBirthday(DateTime.Now);
            }
        }

        public void GetBirthday(DateTime dt) {
            // Style 1 of `CONVERT` begins with `mm/dd`, so taking its first five characters gives,
            // for example, `03/05` for the fifth of March. That text is compared with this string,
            // which ignores the year.
            string starttime = dt.ToString("MM/dd");
            string sql = " select displayname, title, email, birthday, dept, sex, marry, joinin from hr_profiles where CONVERT(varchar(5), birthday, 1)='" + starttime + "' and  isdelete=0 and status!='离职' ";


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataSource = ds;
             
            lv_lists.DataBind();
        
        }
        //查询
        protected void btn_search_Click(object sender, EventArgs e)
        {
         
            GetBirthday(DateTime.Parse(txt_birthday.Text));
        }
   

        protected void Button_Click(object sender, EventArgs e) {
        
            // The button's `CommandArgument` is a day offset from today: for example, "1" gives
            // tomorrow and "-1" gives yesterday.
            int i = int.Parse(((Button)sender).CommandArgument.ToString());
            DateTime dt = DateTime.Now;
            dt = dt.AddDays(i);
            txt_birthday.Text = dt.ToString("yyyy-MM-dd");
            GetBirthday(dt);
        }
    } 
} 
