/*
 * Imports one category of staff history records from an uploaded Excel sheet into hr_6, with the
 * category chosen by the types query value. btn_submit_Click saves the upload under ../temp, reads
 * it into a DataTable and hands it to one of six Import methods. Each Import method opens its own
 * connection, resolves every row's staff code to a staffid through hr_profiles, and writes the row
 * through InsertHistory. All six categories share hr_6's generic columns school, company, degree
 * and majorin, and each method maps its own sheet headings onto them. Rows whose staff code cannot
 * be resolved are skipped and collected in notfound, which the final message lists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace profile.profile
{
    public partial class staff_history_import : System.Web.UI.Page
    {

        /// <summary>
        /// Name of the blank template for the current category, rebuilt on every load. For example,
        /// ?types=edu gives "History_Template_edu.xlsx"; the query value is used exactly as given,
        /// so its case carries into the name.
        /// </summary>
        public string template_name = "";
        //员工号不存在的行不导入，记下员工号
        private string notfound = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            //执行时通过Request.QueryString["types"]控制操作：导入什么类型的记录档案
            template_name = "History_Template_" + Request.QueryString["types"] + ".xlsx";
		}



        /// <summary>
        /// Checks the upload, saves it, loads the sheet, dispatches by category and then reports.
        /// Each early return shows its message and stops before anything is written to disk or the
        /// database.
        /// </summary>
        protected void btn_submit_Click(object sender, EventArgs e)
        {
            // Lower-cased so the switch below matches however the link spells the category. This
            // lower-cased value is also what InsertHistory stores in hr_6.types.
            string types = Request.QueryString["types"].ToLower();

            string tempFile = "";
            //判断是否有上载文件
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
                return;
            }
            // The ?? covers a null result from Path.GetExtension. Lower-casing lets ".XLSX" pass
            // the check below, and the saved copy keeps the lower-case extension.
            string ext = (Path.GetExtension(FileUpload1.PostedFile.FileName) ?? "").ToLowerInvariant();
            if (ext != ".xlsx" && ext != ".xls")
            {
                Helper.Result(this, "请选择Excel文件");
                return;
            }
            //将上载的文件保存到temp目录下
            tempFile = "../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext;
            // The file name is the current time to the second in the form yyyyMMddHHmmss plus the
            // extension. Server.MapPath turns the relative ../temp path into a disk path for
            // saving, while ExcelToTable below is handed the relative form.
            FileUpload1.SaveAs(Server.MapPath(tempFile));
          
            //将EXCEL中的数据导到DATATABLE中
            DataTable table = ExcelHelper.ExcelToTable(tempFile);

            // Only the six listed categories import anything. Any other value falls through with
            // no rows written, and the success message is still shown because notfound stays
            // empty.
            switch (types)
            {
                case "promote":
                    ImportPromote(table, types);
                    break;
                case "edu":
                    ImportEdu(table, types);
                    break;
                case "works":
                    ImportWorks(table, types);
                    break;
                case "tech":
                    ImportTech(table, types);
                    break;
                case "jc":
                    ImportJc(table, types);
                    break;
                case "other":
                    ImportOther(table, types);
                    break;
            }

            fixData(); //纠正部分数据错误
            // notfound is empty when every row resolved, when the sheet had no rows, or when the
            // category was not recognised. Otherwise the message lists the skipped staff codes.
            Helper.Result(this, notfound == "" ? "操作成功" : "以下员工号不存在，未导入：" + notfound);
      }

        //执行数据修复的SQL 脚本 : 无
        public void fixData()
        {

        }


        //写入一条履历记录
        private void InsertHistory(SqlCommand cmd, string staffid, string sd, string ed, string school, string majorin, string note, string types, string company, string degree)
        {
            // Every history row is stored with isfix 0 whatever the sheet's 是否更新档案 column says;
            // that column only decides the extra profile update in ImportEdu and ImportPromote.
            // The dates arrive as the trimmed sheet strings or the 1900-1-1 placeholder.
            cmd.CommandText = " insert into hr_6 (staffid,from1,to1,school,majorin,note,types,company,degree,isfix) values (@staffid,@from1,@to1,@school,@majorin,@note,@types,@company,@degree,0);";
            // The command object is shared with the caller's loop, so the staff-code lookup
            // parameter must be cleared here. Afterwards CommandText and Parameters hold this
            // insert, so a caller that runs another statement must reset both.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@staffid", staffid);
            cmd.Parameters.AddWithValue("@from1", sd);
            cmd.Parameters.AddWithValue("@to1", ed);
            cmd.Parameters.AddWithValue("@school", school);
            cmd.Parameters.AddWithValue("@majorin", majorin);
            cmd.Parameters.AddWithValue("@note", note);
            cmd.Parameters.AddWithValue("@types", types);
            cmd.Parameters.AddWithValue("@company", company);
            cmd.Parameters.AddWithValue("@degree", degree);
            cmd.ExecuteNonQuery();
        }


        #region 导入教育经历
        /// <summary>
        /// Maps 所在学校→school, 院系→company, 学历→degree, 专业→majorin and 备注→note. When 是否更新档案 is 是, the
        /// employee's profile fields graduate, majorin and study are overwritten with this row's
        /// values. If several such rows exist for one person, the last one in the sheet wins.
        /// </summary>
        public void ImportEdu(DataTable table, string types)
        {
            // One connection and one command serve every row of the sheet, and the connection is
            // closed after the loop. No transaction is used, so rows written before an exception
            // stay in the table.
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // The 900 seconds apply to each statement executed on this command, not to the whole
            // import.
            cmd.CommandTimeout = 900;
            conn.Open();


            //类型的对应为： types,from1,to1,school,majorin,note,types,company,degree,isok,id,staffid

            //  ExcelColumns {"姓名", "员工号", "开始日期", "结束日期",  "所在学校", "院系", "学历", "专业", "备注", "是否更新档案"}	

            //定义临时变量用于存储EXCEL中的每一行的各单元格的值
            string sd = "";
            string ed = "";
            string school = "";
            string majorin = "";
            string note = "";
            string degree = "";
            string company = "";
            string isfix = "";

            // The "0" starting value never reaches an insert: each row either gets a real staffid
            // from the lookup or is skipped by continue.
            string staffid = "0";
            string staffcode = "";

            // Rows are processed in sheet order. The sheet must have every heading read below, or
            // dr[...] throws on the first row.
            foreach (DataRow dr in table.Rows)
            {
                // Blank cells (DBNull) become empty strings after ToString and Trim, which the
                // placeholder checks below rely on.
                sd = dr["开始日期"].ToString().Trim();
                ed = dr["结束日期"].ToString().Trim();
                staffcode = dr["员工号"].ToString().Trim();


                cmd.CommandText = " select staffid from hr_profiles where staffcode=@staffcode ";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@staffcode", staffcode);
                // When no profile matches, ExecuteScalar returns null and ToString throws, so the
                // catch records the code and skips the row. Any other failure of this query is
                // handled the same way.
                try { staffid =  (cmd.ExecuteScalar().ToString()); }
                catch { notfound += staffcode + " "; continue; }
   

                school = dr["所在学校"].ToString().Trim();
                company = dr["院系"].ToString().Trim();
                degree = dr["学历"].ToString().Trim();
                majorin = dr["专业"].ToString().Trim();
                note = dr["备注"].ToString().Trim();
                isfix = dr["是否更新档案"].ToString().Trim();
                         

                // Empty start or end dates are stored as 1900-1-1, so the list page shows that
                // date and its from1 range filters treat the row as starting on it.
                if (sd == "") sd = "1900-1-1";
                if (ed == "") ed = "1900-1-1";

                

                // The history row is written before the optional profile update. InsertHistory
                // leaves its own SQL on cmd, which is why the update sets CommandText and clears
                // parameters again.
                InsertHistory(cmd, staffid, sd, ed, school, majorin, note, types, company, degree);
                // Only the exact text 是 triggers the update; blank, 否 or any other value leaves
                // hr_profiles untouched.
                if (isfix == "是")
                {
                    cmd.CommandText = "update hr_profiles set graduate=@school, majorin=@majorin,study=@degree where staffid=@staffid";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@school", school);
                    cmd.Parameters.AddWithValue("@majorin", majorin);
                    cmd.Parameters.AddWithValue("@degree", degree);
                    cmd.Parameters.AddWithValue("@staffid", staffid);
                    cmd.ExecuteNonQuery();

                }
            }
  
            conn.Close();
        }
        #endregion 导入教育经历


        #region 导入工作经历
        /// <summary>
        /// Same flow as ImportEdu but with no profile update. Maps 所在公司→school, 部门→company,
        /// 上级领导→degree, 职务→majorin and 备注→note; the list page's export reads company back under the
        /// heading 原部门.
        /// </summary>
        public void ImportWorks(DataTable table, string types)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            conn.Open();


            //类型的对应为： types,from1,to1,school,majorin,note,types,company,degree,isok,id,staffid

            //  ExcelColumns {"姓名", "员工号", "开始日期", "结束日期",  "所在公司", "部门", "上级领导", "职务", "备注"}	

            //定义临时变量用于存储EXCEL中的每一行的各单元格的值
            string sd = "";
            string ed = "";
            string school = "";
            string majorin = "";
            string note = "";
            string degree = "";
            string company = "";
        

            string staffid = "0";
            string staffcode = "";

            foreach (DataRow dr in table.Rows)
            {
                sd = dr["开始日期"].ToString().Trim();
                ed = dr["结束日期"].ToString().Trim();
                staffcode = dr["员工号"].ToString().Trim();


                cmd.CommandText = " select staffid from hr_profiles where staffcode=@staffcode ";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@staffcode", staffcode);
                try { staffid =  (cmd.ExecuteScalar().ToString()); }
                catch { notfound += staffcode + " "; continue; }
   

                school = dr["所在公司"].ToString().Trim();
                company = dr["部门"].ToString().Trim();
                degree = dr["上级领导"].ToString().Trim();
                majorin = dr["职务"].ToString().Trim();
                note = dr["备注"].ToString().Trim();
                
                         

                // Same placeholder rule as ImportEdu: a blank date becomes 1900-1-1.
                if (sd == "") sd = "1900-1-1";
                if (ed == "") ed = "1900-1-1";

                

                InsertHistory(cmd, staffid, sd, ed, school, majorin, note, types, company, degree);
      
            }
  
            conn.Close();
        }
        #endregion 导入工作经历



        #region 导入技术职称
        /// <summary>
        /// Same flow with no profile update. Maps 技术职称→school, 职称类型→company, 专业方向→degree,
        /// 证书等级→majorin and 备注→note.
        /// </summary>
        public void ImportTech(DataTable table, string types)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            conn.Open();


            //类型的对应为： types,from1,to1,school,majorin,note,types,company,degree,isok,id,staffid

            //  ExcelColumns {"姓名", "员工号", "开始日期", "结束日期",  "技术职称", "职称类型", "专业方向", "证书等级", "备注"}	

            //定义临时变量用于存储EXCEL中的每一行的各单元格的值
            string sd = "";
            string ed = "";
            string school = "";
            string majorin = "";
            string note = "";
            string degree = "";
            string company = "";


            string staffid = "0";
            string staffcode = "";

            foreach (DataRow dr in table.Rows)
            {
                sd = dr["开始日期"].ToString().Trim();
                ed = dr["结束日期"].ToString().Trim();
                staffcode = dr["员工号"].ToString().Trim();


                cmd.CommandText = " select staffid from hr_profiles where staffcode=@staffcode ";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@staffcode", staffcode);
                try { staffid = (cmd.ExecuteScalar().ToString()); }
                catch { notfound += staffcode + " "; continue; }


                school = dr["技术职称"].ToString().Trim();
                company = dr["职称类型"].ToString().Trim();
                degree = dr["专业方向"].ToString().Trim();
                majorin = dr["证书等级"].ToString().Trim();
                note = dr["备注"].ToString().Trim();

                if (sd == "") sd = "1900-1-1";
                if (ed == "") ed = "1900-1-1";



                InsertHistory(cmd, staffid, sd, ed, school, majorin, note, types, company, degree);

            }

            conn.Close();
        }
        #endregion 导入技术职称




        #region 导入异动晋升
        /// <summary>
        /// Records a transfer or promotion by mapping 原部门→school, 新部门→company, 原职务→degree,
        /// 新职务→majorin and 备注→note. When 是否更新档案 is 是, the new department and new title are also
        /// written into the employee's profile.
        /// </summary>
        public void ImportPromote(DataTable table, string types)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            conn.Open();


            //类型的对应为： types,from1,to1,school,majorin,note,types,company,degree,isok,id,staffid

            //  ExcelColumns {"姓名", "员工号", "开始日期", "结束日期", "原部门", "新部门", "原职务", "新职务", "备注", "是否更新档案" }

            //定义临时变量用于存储EXCEL中的每一行的各单元格的值
            string sd = "";
            string ed = "";
            string school = "";
            string majorin = "";
            string note = "";
            string degree = "";
            string company = "";
            string isfix = "";

            string staffid = "0";
            string staffcode = "";

            foreach (DataRow dr in table.Rows)
            {
                sd = dr["开始日期"].ToString().Trim();
                ed = dr["结束日期"].ToString().Trim();
                staffcode = dr["员工号"].ToString().Trim();


                cmd.CommandText = " select staffid from hr_profiles where staffcode=@staffcode ";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@staffcode", staffcode);
                try { staffid =  (cmd.ExecuteScalar().ToString()); }
                catch { notfound += staffcode + " "; continue; }

                school = dr["原部门"].ToString().Trim();
                company = dr["新部门"].ToString().Trim();
                degree = dr["原职务"].ToString().Trim();
                majorin = dr["新职务"].ToString().Trim();
                note = dr["备注"].ToString().Trim();
                isfix = dr["是否更新档案"].ToString().Trim();


                if (sd == "") sd = "1900-1-1";
                if (ed == "") ed = "1900-1-1";


                InsertHistory(cmd, staffid, sd, ed, school, majorin, note, types, company, degree);
                if (isfix == "是")
                {

                    // Only the new department and new title go to the profile; the old values
                    // remain only in the history row.
                    string dept = company;
                    string title = majorin;

                    // The department is matched by exact name. If hr_dept has no such name,
                    // ExecuteScalar returns null and the profile is left unchanged, though the
                    // history row has already been inserted.
                    cmd.CommandText = " select id from hr_dept where deptname=@dept";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@dept", dept);
                    object deptid = cmd.ExecuteScalar();
                    if (deptid != null)
                    {

                        // Parameters are not cleared before this update. @dept from the lookup is
                        // still attached and supplies dept=@dept, so only @deptid, @title and
                        // @staffid are added; clearing them would leave @dept undefined.
                        cmd.CommandText = "update hr_profiles set deptid=@deptid, dept=@dept,title=@title where staffid=@staffid";
                        cmd.Parameters.AddWithValue("@deptid", deptid);
                        cmd.Parameters.AddWithValue("@title", title);
                        cmd.Parameters.AddWithValue("@staffid", staffid);
                        cmd.ExecuteNonQuery();

                    }


                }



            }

            conn.Close();
        }
        #endregion  导入异动晋升






        #region 导入奖惩记录
        /// <summary>
        /// Same flow with no profile update. Maps 奖惩原因→school, 奖惩类别→company, 其他→degree,
        /// 奖惩金额→majorin and 备注→note; the amount is stored as text like every other field.
        /// </summary>
        public void ImportJc(DataTable table, string types)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            conn.Open();


            //类型的对应为： types,from1,to1,school,majorin,note,types,company,degree,isok,id,staffid

            //  ExcelColumns {"姓名", "员工号", "开始日期", "结束日期",  "奖惩原因", "奖惩类别", "其他", "奖惩金额", "备注"}	

            //定义临时变量用于存储EXCEL中的每一行的各单元格的值
            string sd = "";
            string ed = "";
            string school = "";
            string majorin = "";
            string note = "";
            string degree = "";
            string company = "";


            string staffid = "0";
            string staffcode = "";

            foreach (DataRow dr in table.Rows)
            {
                sd = dr["开始日期"].ToString().Trim();
                ed = dr["结束日期"].ToString().Trim();
                staffcode = dr["员工号"].ToString().Trim();


                cmd.CommandText = " select staffid from hr_profiles where staffcode=@staffcode ";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@staffcode", staffcode);
                try { staffid = (cmd.ExecuteScalar().ToString()); }
                catch { notfound += staffcode + " "; continue; }


                school = dr["奖惩原因"].ToString().Trim();
                company = dr["奖惩类别"].ToString().Trim();
                degree = dr["其他"].ToString().Trim();
                majorin = dr["奖惩金额"].ToString().Trim();
                note = dr["备注"].ToString().Trim();

                if (sd == "") sd = "1900-1-1";
                if (ed == "") ed = "1900-1-1";



                InsertHistory(cmd, staffid, sd, ed, school, majorin, note, types, company, degree);

            }

            conn.Close();
        }
        #endregion 导入奖惩记录




        #region 导入体检记录
        /// <summary>
        /// Same flow with no profile update. Maps 体检结果→school, 体检医院→company, 其他→degree,
        /// 体检说明→majorin and 备注→note.
        /// </summary>
        public void ImportOther(DataTable table, string types)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            conn.Open();

            
            //类型的对应为： types,from1,to1,school,majorin,note,types,company,degree,isok,id,staffid

            //  ExcelColumns {"姓名", "员工号", "开始日期", "结束日期",  "体检结果", "体检医院", "其他", "体检说明", "备注"}	

            //定义临时变量用于存储EXCEL中的每一行的各单元格的值
            string sd = "";
            string ed = "";
            string school = "";
            string majorin = "";
            string note = "";
            string degree = "";
            string company = "";


            string staffid = "0";
            string staffcode = "";

            foreach (DataRow dr in table.Rows)
            {
                sd = dr["开始日期"].ToString().Trim();
                ed = dr["结束日期"].ToString().Trim();
                staffcode = dr["员工号"].ToString().Trim();


                cmd.CommandText = " select staffid from hr_profiles where staffcode=@staffcode ";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@staffcode", staffcode);
                try { staffid = (cmd.ExecuteScalar().ToString()); }
                catch { notfound += staffcode + " "; continue; }


                school = dr["体检结果"].ToString().Trim();
                company = dr["体检医院"].ToString().Trim();
                degree = dr["其他"].ToString().Trim();
                majorin = dr["体检说明"].ToString().Trim();
                note = dr["备注"].ToString().Trim();

                if (sd == "") sd = "1900-1-1";
                if (ed == "") ed = "1900-1-1";



                InsertHistory(cmd, staffid, sd, ed, school, majorin, note, types, company, degree);

            }

            conn.Close();
        }
        #endregion  导入体检记录


    }
}
