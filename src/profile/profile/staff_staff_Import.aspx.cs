/*
 * Imports staff records from an uploaded Excel sheet into hr_profiles. Button1_Click saves the
 * upload to the temp folder and reads it into a DataTable. Without a 中文姓名 header, the table goes
 * to ImportByStaffcode. Otherwise every row is tagged with one new guid and the current user's
 * name, blank date cells are cleared, and the table is bulk-copied using a fixed header-to-column
 * map. Finally dept and deptid are rewritten for just the rows carrying that guid. BulkCopy
 * performs the copy with SqlBulkCopy, adding one column mapping per pair in the list.
 */
namespace profile.profile
{
    #region using

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Collections.Generic;
    using System.IO;
    #endregion

    public partial class staff_staff_Import : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            string url = "";
            if (FileUpload1.HasFile)
            {
                // The extension check is case-insensitive, so .XLS passes, but the saved file name
                // keeps the extension exactly as uploaded.
                string ext = Path.GetExtension(FileUpload1.PostedFile.FileName);
                string extLower = ext.ToLowerInvariant();
                if (extLower != ".xls" && extLower != ".xlsx")
                {
                    Helper.Result(this, "请上传Excel文件(.xls或.xlsx)");
                    return;
                }
                // The saved name is the upload time to the second plus the extension. url stays
                // empty when nothing was uploaded, and the check below turns that into a message.
                url="../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext;
                FileUpload1.SaveAs(Server.MapPath(url));
            }
            if (url == "")
            {
                Helper.Result(this, "请选择文件");
                return;
            }
            DataTable dt = ExcelHelper.ExcelToTable(url);
            //员工列表导出的表头（姓名、员工号…）：按员工号逐行新增或更新
            if (!dt.Columns.Contains("中文姓名"))
            {
                ImportByStaffcode(dt);
                return;
            }

            //还需要为每行的数据添加guid
            string guid = Guid.NewGuid().ToString();
            DataColumn dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "guid";
            dc.AutoIncrement = false;
            dc.Caption = "guid";
            dc.ReadOnly = false;
            dc.Unique = false;
            // One guid serves as the default for the whole import and marks this batch, so the
            // department update at the end touches only rows inserted now.
            dc.DefaultValue = guid;
            //为列Guid添加默认值
            dt.Columns.Add(dc);

            string oper = UserHelper.GetUserName;
            DataColumn dc2 = new DataColumn();
            dc2.DataType = System.Type.GetType("System.String");
            dc2.ColumnName = "opusername";
            dc2.AutoIncrement = false;
            dc2.Caption = "opusername";
            dc2.ReadOnly = false;
            dc2.Unique = false;
            // The operator's user name is attached to each imported row the same way, through the
            // column default.
            dc2.DefaultValue = oper;
            dt.Columns.Add(dc2);



            //设置空值
            foreach(DataRow row in dt.Rows)
            {
                // Each date header named here must exist in the sheet, because DataRow throws when
                // a named column is missing. Blank cells are cleared so the copy does not send
                // empty strings into date columns.
                if (row["出生日期"].ToString() == "") { row["出生日期"] = null; }
                if (row["入职日期"].ToString() == "") { row["入职日期"] = null; }
                if (row["离职日期"].ToString() == "") { row["离职日期"] = null; }
                if (row["试用开始日期"].ToString() == "") { row["试用开始日期"] = null; }
                if (row["试用结束日期"].ToString() == "") { row["试用结束日期"] = null; }
                if (row["转正日期"].ToString() == "") { row["转正日期"] = null; }
                if (row["合同开始日期"].ToString() == "") { row["合同开始日期"] = null; }
                if (row["合同结束日期"].ToString() == "") { row["合同结束日期"] = null; }
                if (row["首次工作日期"].ToString() == "") { row["首次工作日期"] = null; }
            }
            dt.AcceptChanges();//提交后才会判断是否为空
            List<String[]> list = new List<string[]>();
            // Each pair is {table column, sheet header}, and BulkCopy maps element 1 to element 0.
            // For example, a sheet column 员工号 lands in staffcode. Every header listed must be in
            // the DataTable, or WriteToServer fails with a mapping error.
            list.Add(new string[] { "displayname", "中文姓名" });
            list.Add(new string[] { "staffcode", "员工号" });
            list.Add(new string[] { "enname", "英文名" });
            list.Add(new string[] { "title", "行政职务" });
            list.Add(new string[] { "dept", "员工部门" });
            list.Add(new string[] { "username", "系统登陆名" });
            list.Add(new string[] { "office", "办公地点" });
            list.Add(new string[] { "email", "邮件" });
            list.Add(new string[] { "tel", "办公电话" });
            list.Add(new string[] { "fax", "传真" });
            list.Add(new string[] { "sex", "性别" });
            list.Add(new string[] { "mobile", "手机" });
            list.Add(new string[] { "idcardtype", "证件类型" });
            list.Add(new string[] { "idcard", "证件号" });
            list.Add(new string[] { "supermgr", "上级主管" });
            list.Add(new string[] { "status", "员工状态" });
            list.Add(new string[] { "prop", "员工属性" });
            list.Add(new string[] { "position", "岗位等级" });
            list.Add(new string[] { "rank", "员工职级" });
            list.Add(new string[] { "politics", "政治面貌" });
            list.Add(new string[] { "birthday", "出生日期" });
            list.Add(new string[] { "joinin", "入职日期" });
            list.Add(new string[] { "leavedate", "离职日期" });
            list.Add(new string[] { "shiyongstart", "试用开始日期" });
            list.Add(new string[] { "shiyongend", "试用结束日期" });
            list.Add(new string[] { "zzdate", "转正日期" });
            list.Add(new string[] { "htstart", "合同开始日期" });
            list.Add(new string[] { "htend", "合同结束日期" });
            list.Add(new string[] { "firstworkdate", "首次工作日期" });
            list.Add(new string[] { "graduate", "毕业院校" });
            list.Add(new string[] { "majorin", "专业" });
            list.Add(new string[] { "study", "学历" });
            list.Add(new string[] { "worktype", "班制" });
            list.Add(new string[] { "jianlisource", "简历来源" });
            list.Add(new string[] { "country", "国籍" });
            list.Add(new string[] { "province2", "籍贯" });
            list.Add(new string[] { "nation", "民族" });
            list.Add(new string[] { "marry", "婚姻" });
            list.Add(new string[] { "haschild", "是否已育" });
            list.Add(new string[] { "blood", "血型" });
            list.Add(new string[] { "privatemobile", "私人手机" });
            list.Add(new string[] { "privateemail", "私人邮件" });
            list.Add(new string[] { "qq", "QQ" });
            list.Add(new string[] { "weixin", "微信" });
            list.Add(new string[] { "address", "现居址" });
            list.Add(new string[] { "address2", "籍贯地址" });
            list.Add(new string[] { "urgentcontactpeople", "紧急联系人" });
            list.Add(new string[] { "urgentcontacttel", "紧急联系电话" });
            list.Add(new string[] { "urgentcontactpeople2", "紧急联系人2" });
            list.Add(new string[] { "urgentcontacttel2", "紧急联系电话2" });
            list.Add(new string[] { "shebaotype", "社保种类" });
            list.Add(new string[] { "shebaono", "社保号" });
            list.Add(new string[] { "yibaono", "医保号" });
            list.Add(new string[] { "gjjno", "公积金号" });
            list.Add(new string[] { "bankname", "工资开户行" });
            list.Add(new string[] { "bankcardno", "工资卡号" });
            list.Add(new string[] { "contractno", "合同编号" });
            list.Add(new string[] { "contractbelongto", "合同属地" });
            list.Add(new string[] { "profilecode", "档案编号" });
            list.Add(new string[] { "note", "备注" });
            list.Add(new string[] { "prev1", "预留字段1" });
            list.Add(new string[] { "prev2", "预留字段2" });
            list.Add(new string[] { "prev3", "预留字段3" });
            list.Add(new string[] { "prev4", "预留字段4" });
            list.Add(new string[] { "prev5", "预留字段5" });
            // guid and opusername map to same-named columns and carry the values added as defaults
            // above.
            list.Add(new string[] { "guid", "guid" });
            list.Add(new string[] { "opusername", "opusername" });


            // 执行导入操作
            BulkCopy("hr_profiles", dt, list);

            // Joins this import's rows to hr_dept by matching the imported dept text against
            // fulldeptname, then sets dept from deptname and deptid from hr_dept.id. Because of
            // the left join, a row with no matching department gets a NULL deptid. The guid filter
            // leaves earlier imports untouched.
            string sql = " update hr_profiles set  dept=deptname,  deptid=hr_dept.id  from hr_profiles left join hr_dept on hr_profiles.dept=hr_dept.fulldeptname where hr_profiles.guid='"+guid+"'";
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
           
        }
        /// <summary>
        /// 用BulkCopy大容量导入数据到数据库中
        /// </summary>
        /// <param name="strTableName">表名</param>
        /// <param name="dtData">数据表</param>
        /// <param name="list">从哪个列到哪个列</param>
        public void BulkCopy(string strTableName, DataTable dtData, List<String[]> list)
        {
            // 获取连接数据库的字符串
            string connectionString = Helper.GetCon("connectionString");
            // 创建SqlBulkCopy对象
            using (SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(connectionString, SqlBulkCopyOptions.KeepIdentity))
            {
                // 服务器上目标表的名称
                sqlbulkcopy.DestinationTableName = strTableName;
                // Mappings are by name on both sides, so header text must match exactly, and each
                // target name must be a column of strTableName.
                for (int i = 0; i < list.Count; i++)
                {
                    sqlbulkcopy.ColumnMappings.Add(list[i][1], list[i][0]);//列映射定义数据源中的列和目标表中的列之间的关系  
                }
                //  将dtData中的数据导入到目标表中
                sqlbulkcopy.WriteToServer(dtData);
                // 关闭对象
                sqlbulkcopy.Close();
            }
        }

    }
}
