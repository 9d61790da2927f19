/*
 * Adds, edits or deletes one monthly salary row in hr_salary. Without an id in the query string
 * the page is in add mode. With one, Restore loads that row and the staff code, year and month are
 * locked, since the update writes only the money columns and the computed total. Both add and
 * update treat empty amount boxes as zero and recompute the net total from the entered parts
 * rather than reading the total box. Adding first refuses a second row for the same staff code,
 * year and month, then copies name and department from the staff profile into the new row.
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
    public partial class salary_salary_addedit : System.Web.UI.Page
    {
        /// <summary>
        /// Set from the query string on every request: null or empty selects add mode, otherwise it
        /// is the key used by Restore, update and delete.
        /// </summary>
        public string id = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];

            if (!Page.IsPostBack)
            {

                 // The year items must exist before the current year can be selected below.
                 InitYear();
                  
                  int y= 
                  DateTime.Now.Year;
                  int m=
                  DateTime.Now.Month;

              
                  ddl_year.SelectedValue=y.ToString();

                  // Setting Text on a DropDownList selects the item whose value matches, here the
                  // current month number.
                  ddl_month.Text = m.ToString();
                 

                if (string.IsNullOrEmpty(id))
                {

                    btn_add.Visible = true;
                    btn_update.Visible = false;
                    btn_del.Visible = false;

                }
                else
                {

                    // Restore replaces the current-period defaults set above with the stored year
                    // and month.
                    Restore(id);

                  
                    // These are locked because btn_update_Click never writes staff code, year or
                    // month, so edits there would have no effect.
                    staffcode.Enabled = false;

                    ddl_month.Enabled = false;
                    ddl_year.Enabled = false;


                    btn_add.Visible = false;
                    btn_update.Visible = true;
                    btn_del.Visible = true;

                }


            }
        }

        public void InitYear()
        {
            // Offers the five years before the current one through two after it, eight entries, so
            // the current year that Page_Load selects is always present.
            int y = DateTime.Now.Year;

            int t = y - 5;
            for (int i = t; i <= y + 2; i++)
            {
                ddl_year.Items.Add(i.ToString());
            }
            
        }

        public void Restore(string _id)
        {


            // The id is quoted as text with its quotes doubled; an id with no row makes Rows[0]
            // below throw.
            DataTable dt = DBHelper.Instance.ExeDataSet("select * from hr_salary where id='" + _id.Replace("'", "''") + "'").Tables[0];

            DataRow r = dt.Rows[0];

            staffcode.Text = r["staffcode"].ToString();


            // Clearing the selection first lets the Text assignments below select the stored year
            // and month.
            ddl_year.SelectedIndex = -1;
            ddl_month.SelectedIndex = -1;
            ddl_year.Text = r["year"].ToString();
            ddl_month.Text =r["month"].ToString();

            // Amounts are shown with up to two decimals and no zero padding: 1234.567 shows as
            // 1234.57 and 1500 as 1500. A stored 0 shows as an empty box, which the save handlers
            // turn back into 0.
            basic.Text = float.Parse(r["basic"].ToString()).ToString("#.##");
            overtime.Text = float.Parse(r["overtime"].ToString()).ToString("#.##");
            bonus.Text = float.Parse(r["bonus"].ToString()).ToString("#.##");
            othersubsidy.Text = float.Parse(r["othersubsidy"].ToString()).ToString("#.##");
            highsubsidy.Text = float.Parse(r["highsubsidy"].ToString()).ToString("#.##");

            retire.Text = float.Parse(r["retire"].ToString()).ToString("#.##");
            medical.Text = float.Parse(r["medical"].ToString()).ToString("#.##");
            unemployeed.Text = float.Parse(r["unemployeed"].ToString()).ToString("#.##");
            housing.Text = float.Parse(r["housing"].ToString()).ToString("#.##");
            nosalary.Text = float.Parse(r["nosalary"].ToString()).ToString("#.##");

            tax.Text = float.Parse(r["tax"].ToString()).ToString("#.##");
            adjust.Text = float.Parse(r["adjust"].ToString()).ToString("#.##");
            fullday.Text = float.Parse(r["fullday"].ToString()).ToString("#.##");

          

            // The stored total is only displayed; both save handlers recompute it from the parts.
            total.Text =float.Parse(r["total"].ToString()).ToString("#.##");
            


        }

      

        protected void btn_add_Click(object sender, EventArgs e)
        {

            string staffcode = this.staffcode.Text;
            // An empty box counts as zero; any other non-numeric text makes double.Parse below
            // throw.
            string basic = this.basic.Text == "" ? "0" : this.basic.Text;
            string overtime = this.overtime.Text == "" ? "0" : this.overtime.Text;
            string bonus = this.bonus.Text == "" ? "0" : this.bonus.Text;
            string othersubsidy = this.othersubsidy.Text == "" ? "0" : this.othersubsidy.Text;
            string highsubsidy = this.highsubsidy.Text == "" ? "0" : this.highsubsidy.Text;
            string fullday = this.fullday.Text == "" ? "0" : this.fullday.Text;
            string retire = this.retire.Text == "" ? "0" : this.retire.Text;
            string medical = this.medical.Text == "" ? "0" : this.medical.Text;
            string unemployeed = this.unemployeed.Text == "" ? "0" : this.unemployeed.Text;
            string housing = this.housing.Text == "" ? "0" : this.housing.Text;
            string nosalary = this.nosalary.Text == "" ? "0" : this.nosalary.Text;
            string tax = this.tax.Text == "" ? "0" : this.tax.Text;
            string adjust = this.adjust.Text == "" ? "0" : this.adjust.Text;


            double total = 0;

            // Earnings and the adjustment are added and deductions subtracted. For example, basic
            // 5000, overtime 300, housing 500 and tax 200 with the rest empty give 5000 + 300 -
            // 500 - 200 = 4600.
            total = double.Parse(basic)
                + double.Parse(overtime)
                + double.Parse(bonus)
                + double.Parse(othersubsidy)
                + double.Parse(highsubsidy)
                + double.Parse(fullday)
                - double.Parse(retire)
                - double.Parse(medical)
                - double.Parse(unemployeed)
                - double.Parse(housing)
                - double.Parse(nosalary)
                - double.Parse(tax)
                + double.Parse(adjust);

            object r;
            // Counts the rows already stored for this staff code, year and month; a count of 1
            // stops the insert and asks the user to update instead.
            r = DBHelper.Instance.ExeScalar("select COUNT(*) from hr_salary where staffcode='" + this.staffcode.Text.Replace("'", "''") + "' and YEAR='" + ddl_year.SelectedItem.Value.Replace("'", "''") + "' and MONTH='" + ddl_month.SelectedItem.Value.Replace("'", "''") + "'");
            if (r.ToString() == "1")
            {
                Helper.Result(this, "该月份工资已经添加，请更新");

                return;
            }

            string sql = @" insert into hr_salary(
            [displayname]
           ,[staffcode]
           ,[dept]
           ,[basic]
           ,[overtime]
           ,[bonus]
           ,[othersubsidy]
           ,[highsubsidy]
           ,[retire]
           ,[medical]
           ,[unemployeed]
           ,[housing]
           ,[nosalary]
           ,[tax]
           ,[adjust]
           ,[fullday]
           ,[total]
           ,[year]
           ,[month]) values 
        (
            @displayname
           ,@staffcode
           ,@dept
           ,@basic
           ,@overtime
           ,@bonus
           ,@othersubsidy
           ,@highsubsidy
           ,@retire
           ,@medical
           ,@unemployeed
           ,@housing
           ,@nosalary
           ,@tax
           ,@adjust
           ,@fullday
           ,@total
           ,@year
           ,@month
)";


            string displayname = "";
            string deptname = "";

            try
            {


                // The left join keeps the staff row even without a matching department, so
                // deptname can come back as DBNull.
                DataRow d = DBHelper.Instance.ExeDataSet(" SELECT   displayname, deptname  from hr_profiles left join hr_dept on hr_profiles.deptid= hr_dept.id where staffcode='" + this.staffcode.Text.Replace("'", "''") + "' ").Tables[0].Rows[0];
                displayname = d["displayname"].ToString();
                // Concatenating with an empty string turns a DBNull department into an empty
                // string.
                deptname = d["deptname"] + "";

            }
            catch
            {
                // Any failure of the lookup, including no profile row so that Rows[0] throws, is
                // reported as an unknown staff code, and nothing is inserted.
                Helper.Result(this, "员工号不存在");
                return;
            }


            // Amounts are passed as the entered strings, while total is passed as the computed
            // double; year and month come from the selected list items.
            SqlParameter[] parameters = {

                                           new SqlParameter("@displayname", displayname),
                                           new SqlParameter("@staffcode", this.staffcode.Text),
                                           new SqlParameter("@dept", deptname ),
                                           new SqlParameter("@basic",basic),
                                              new SqlParameter("@overtime",overtime),
                                              new SqlParameter("@bonus",bonus),
                                              new SqlParameter("@othersubsidy",othersubsidy),
                                              new SqlParameter("@highsubsidy",highsubsidy),
                                              new SqlParameter("@retire",retire),
                                              new SqlParameter("@medical",medical),
                                              new SqlParameter("@unemployeed",unemployeed),
                                              new SqlParameter("@housing",housing),
                                              new SqlParameter("@nosalary",nosalary),
                                              new SqlParameter("@tax",tax),
                                              new SqlParameter("@adjust",adjust),
                                              new SqlParameter("@fullday",fullday),
      
                                              new SqlParameter("@total",total),

                                              new SqlParameter("@year",ddl_year.Text),
                                              new SqlParameter("@month",ddl_month.Text )
                                           };



            DBHelper.Instance.ExeNonquery(sql, parameters);
            Helper.Result(this, "操作成功");



        }
        /// <summary>
        /// Uses the same zero-filling and total formula as btn_add_Click but writes to the existing
        /// row by id, skipping the duplicate and profile checks. Staff code, name, department, year
        /// and month stay as stored.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {

            string staffcode = this.staffcode.Text;
            string basic = this.basic.Text == "" ? "0" : this.basic.Text;
            string overtime = this.overtime.Text == "" ? "0" : this.overtime.Text;
            string bonus = this.bonus.Text == "" ? "0" : this.bonus.Text;
            string othersubsidy = this.othersubsidy.Text == "" ? "0" : this.othersubsidy.Text;
            string highsubsidy = this.highsubsidy.Text == "" ? "0" : this.highsubsidy.Text;
            string fullday = this.fullday.Text == "" ? "0" : this.fullday.Text;
            string retire = this.retire.Text == "" ? "0" : this.retire.Text;
            string medical = this.medical.Text == "" ? "0" : this.medical.Text;
            string unemployeed = this.unemployeed.Text == "" ? "0" : this.unemployeed.Text;
            string housing = this.housing.Text == "" ? "0" : this.housing.Text;
            string nosalary = this.nosalary.Text == "" ? "0" : this.nosalary.Text;
            string tax = this.tax.Text == "" ? "0" : this.tax.Text;
            string adjust = this.adjust.Text == "" ? "0" : this.adjust.Text;


            double total = 0;

            total = double.Parse(basic)
                + double.Parse(overtime)
                + double.Parse(bonus)
                + double.Parse(othersubsidy)
                + double.Parse(highsubsidy)
                + double.Parse(fullday)
                - double.Parse(retire)
                - double.Parse(medical)
                - double.Parse(unemployeed)
                - double.Parse(housing)
                - double.Parse(nosalary)
                - double.Parse(tax)
                + double.Parse(adjust);

            string sql = " update hr_salary set basic=@basic, overtime=@overtime, bonus=@bonus,\r\n"
                        + "othersubsidy=@othersubsidy, highsubsidy=@highsubsidy, retire=@retire,medical=@medical,unemployeed=@unemployeed,\r\n"
                         + "housing=@housing, nosalary=@nosalary, tax=@tax, adjust=@adjust, fullday=@fullday,total=@total where id=@id";


            SqlParameter[] parameters = {

                                             new SqlParameter("@basic",basic),
                                              new SqlParameter("@overtime",overtime),
                                              new SqlParameter("@bonus",bonus),
                                              new SqlParameter("@othersubsidy",othersubsidy),
                                              new SqlParameter("@highsubsidy",highsubsidy),
                                              new SqlParameter("@retire",retire),
                                              new SqlParameter("@medical",medical),
                                              new SqlParameter("@unemployeed",unemployeed),
                                              new SqlParameter("@housing",housing),
                                              new SqlParameter("@nosalary",nosalary),
                                              new SqlParameter("@tax",tax),
                                              new SqlParameter("@adjust",adjust),
                                              new SqlParameter("@fullday",fullday),
                                              new SqlParameter("@total",total),
                                              new SqlParameter("@id",id)
                                           };



            DBHelper.Instance.ExeNonquery(sql, parameters);
            // Unlike the add path, this also passes the current URL to Helper.Result.
            Helper.Result(this, "操作成功",Request.RawUrl );



        }

        protected void btn_delete_Click(object sender, EventArgs e)
        {
            // Removes the row named by the query-string id.
            DBHelper.Instance.ExeNonquery(" delete from hr_salary where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });

            Helper.Result(this, "操作成功");
        }

    }
}
