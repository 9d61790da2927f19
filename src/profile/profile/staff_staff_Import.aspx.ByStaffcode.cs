/*
 * Imports staff profiles from a spreadsheet already read into a DataTable, matching people by
 * staff number. ImportByStaffcode turns two '$'-separated strings into parallel lists of header
 * titles and hr_profiles column names. It maps each DataTable column whose name equals a title
 * (ignoring case and surrounding spaces) to the column at the same position. ImportData then runs
 * one insert-or-update batch per row over one open connection. Unmatched columns are left out, and
 * rows with an empty staff number are skipped.
 */
using DNHelper.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace profile.profile
{
    public partial class staff_staff_Import : System.Web.UI.Page
    {
        public void ImportByStaffcode(DataTable dt)
        {
            // The i-th title maps to the i-th field, so both strings must list the same number of
            // entries in the same order.
            List<string> cols = new List<string>();
            List<string> dbcolumn = new List<string>();
            string excelHeaders = @"姓名 $	域账户	$  职位 $ 员工号 $	部门	$        性别 $职称 	$公司邮箱 $手机$政治面貌	$证件类型$证件号	$         工作城市	$出生日期	$户口所在地址 $ 	国籍	 $ 目前居住地址$入职日期	$ 员工状态$工资开户行$工资卡号$原公司及职务$ 试用开始日期	$试用结束日期$  	转正日期$合同开始日期$合同结束日期$首次参加工作日期$毕业院校$学历学位$专业$     婚姻$子女信息$私人邮件$紧急联系人1姓名$紧急联系人1关系$紧急联系人1工作单位$紧急联系人1电话$紧急联系人2姓名$紧急联系人2关系$紧急联系人2工作单位$紧急联系人2电话$备注$离职日期$离职原因$离职去向$";
            string dbFields = " displayname$ enname$ title$ staffcode$ dept$ sex$    position$     email $    mobile $ politics $ idcardtype $ idcard $  workcity $    birthday $   address2 $  country $  address $  joinin $   status $   bankname $     bankcardno  $  ocompany $   shiyongstart $   shiyongend  $  zzdate $   htstart      $ htend  $       firstworkdate $    graduate  $  study $  majorin $   marry  $  haschild $  privateemail  $ ugtname1 $    ugtrelation1  $  ugtcompany1  $       ugttel1  $    ugtname2 $   ugtrelation2     $ ugtcompany2 $   ugttel2 $       note   $    leavedate $     leavereason $   leaveto$";

             
            // Splitting leaves tabs and spaces around entries and an empty piece after the final
            // '$'. Trimming and skipping blanks removes them; for example "a $\tb$" becomes "a",
            // "b".
            string[] names = excelHeaders.Split('$');
            foreach (string t in names)
            {
                if (t.Trim() != "")
                {
                    cols.Add(t.Trim());
                }
            }

            names = dbFields.Split('$');
            foreach (string t in names)
            {
                if (t.Trim() != "")
                {
                    dbcolumn.Add(t.Trim());
                }
            }


            DataColumnCollection columns = dt.Columns;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            string field = "";
            foreach (DataColumn dc in columns)
            {
                field = GetColByText(cols, dbcolumn, dc.ColumnName);
                if (field != "")
                {
                    dic.Add(dc.ColumnName, field);
                }
            }
            ImportData(dt, dic);

            Helper.Result(this, "导入成功");


        }


        public void ImportData(DataTable dtSource, Dictionary<string, string> dic)
        {

            // Taken once, so every row of one import gets the same operation time.
            string opdate = DateTime.Now.ToString();

            System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Connection = con;
            con.Open();
            string username = UserHelper.GetUserName;
            int userid = UserHelper.GetUserId;

            string sql = "";
            string staffcode = "";
            int index = 0;
            foreach (DataRow dr in dtSource.Rows)
            {
                sql = "";
                // The table must have a column titled 员工号, or the indexer throws. That column is
                // the match key.
                staffcode = dr["员工号"].ToString();

                if (staffcode != "")
                {
                    // The command is reused across rows, so the previous row's parameters are
                    // cleared first.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@staffcode", staffcode);
                    cmd.Parameters.AddWithValue("@opname", username);
                    cmd.Parameters.AddWithValue("@opdate", opdate);
                    cmd.Parameters.AddWithValue("@opuid", userid);

                    sql = " if ( not exists ( select * from hr_profiles where staffcode=@staffcode ))  begin insert into hr_profiles (opusername, ";
                    foreach (var t in dic)
                    {
                        sql += t.Value + ",";
                    }

                    sql += " opdate,opuid ) values (@opname,";
                    // Index restarts at 0 so the insert and the update use the same @vN for the
                    // same column. Example: displayname, staffcode, dept become @v0, @v1, @v2.
                    index = 0;
                    foreach (var t in dic)
                    {
                        sql += "@v" + index + ",";
                        cmd.Parameters.AddWithValue("@v" + index, dr[t.Key].ToString());
                        index++;
                    }
                    sql += " @opdate, @opuid )  end  ";


                    sql += " else  begin  update hr_profiles set  ";
                    index = 0;
                    foreach (var t in dic)
                    {
                        // staffcode is the match key and is kept out of SET, but index still
                        // advances, so in the example dept stays @v2.
                        if (t.Value != "staffcode")
                        {
                            sql += t.Value + "=@v" + index + ", ";

                        }
                        index++;
                    }

                    // This clause follows the trailing ", " left by the loop, so the SET list
                    // stays valid.
                    sql = sql + " lastupdate=@opdate,lastopusername=@opname where staffcode=@staffcode ";
                    sql += " end ";
                    cmd.CommandText = sql;

                    // Each row commits on its own with no transaction, so rows run before a
                    // failing row stay written.
                    cmd.ExecuteNonQuery();


                }
            }



            con.Close();

        }




        /// <summary>
        /// Linear, case-insensitive, trimmed match of Value against excelCols. It returns the
        /// dbCols entry at the same position, or "" when nothing matches.
        /// </summary>
        public string GetColByText(List<string> excelCols, List<string> dbCols, string Value)
        {

            int index = -1;
            foreach (var col in excelCols)
            {
                index++;
                if (col.Trim().ToLower() == Value.Trim().ToLower())
                {
                    return dbCols[index];
                }
            }
            return "";
        }

    }
}
