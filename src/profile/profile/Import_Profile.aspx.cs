/*
 * Imports staff profiles from an uploaded Excel sheet into hr_profiles. Button1_Click validates
 * and saves the file, reads it into a DataTable, then opens one connection and transaction. The
 * optional truncate and the bulk copy both run inside that transaction. BulkCopy builds its own
 * heading-to-column list on each call and writes through the transaction it is given, so it needs
 * an open, uncommitted transaction.
 */
using System;
using DNHelper;

namespace profile.profile
{
    public partial class Import_Profile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            //上传文件
            string filepath = "";

            if (FileUpload1.HasFile)
            {
                // Lower-casing here means the saved file name below always ends in .xls or .xlsx.
                string ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToLowerInvariant();
                if (ext != ".xls" && ext != ".xlsx")
                {
                    Helper.Result(this, "请上传Excel文件(.xls或.xlsx)");
                    return;
                }
                filepath = "../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext;
                FileUpload1.SaveAs(Server.MapPath(filepath));

            }
            // If no file was posted, the handler returns before any database work and leaves the
            // table untouched.
            if (filepath == "")
                return;
            // The sheet is read before the connection opens, so a read failure leaves the table
            // untouched.
            System.Data.DataTable DT = ExcelHelper.ExcelToTable(filepath);
            using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(Helper.GetCon("connectionString")))
            {
                con.Open();
                // If anything throws before Commit, the transaction stays uncommitted. Disposing
                // the connection at the end of the using block then rolls it back, which restores
                // any truncated rows.
                System.Data.SqlClient.SqlTransaction tran = con.BeginTransaction();
                //先清理数据（与导入同在一个事务中，导入失败则不清理）
                if (cb_del.Checked)
                    new System.Data.SqlClient.SqlCommand(" truncate table hr_profiles ", con, tran).ExecuteNonQuery();
                // The same transaction is passed on, because SqlBulkCopy on a connection with an
                // active transaction must be given that transaction.
                BulkCopy("hr_profiles", DT, tran);
                // The truncate and the inserted rows become visible together only at this point.
                tran.Commit();
            }

            Helper.Result(this, "操作成功");

        }

        /// <summary>
        /// 大容量插入数据
        /// </summary>
        /// <param name="strTableName"></param>
        /// <param name="dtData"></param>
        /// <param name="tran">清理数据所在的事务</param>
        public void BulkCopy(string strTableName, System.Data.DataTable dtData, System.Data.SqlClient.SqlTransaction tran)
        {
            // Each entry is {database column, Excel heading}, and the list is rebuilt on every
            // call.
            System.Collections.Generic.List<string[]> list = new System.Collections.Generic.List<string[]>();
            //xls列名和库中的列名
            list.Add(new string[2] { "staffid", "员工ID" });
            // Every heading listed must exist in the sheet, since mapping a missing source column
            // makes WriteToServer fail. Sheet columns that are not listed are ignored.
            list.Add(new string[2] { "displayname", "中文姓名" });
            list.Add(new string[2] { "staffcode", "员工号" });
            list.Add(new string[2] { "enname", "英文名" });
            list.Add(new string[2] { "title", "职务" });
            list.Add(new string[2] { "dept", "员工部门" });
            list.Add(new string[2] { "username", "系统登陆名" });
            list.Add(new string[2] { "office", "办公地点" });
            list.Add(new string[2] { "email", "邮件" });
            list.Add(new string[2] { "tel", "办公电话" });
            list.Add(new string[2] { "fax", "传真" });
            list.Add(new string[2] { "sex", "性别" });
            list.Add(new string[2] { "mobile", "手机" });
            list.Add(new string[2] { "idcardtype", "证件类型" });
            list.Add(new string[2] { "idcard", "证件号" });
            list.Add(new string[2] { "joinin", "入职日期" });
            list.Add(new string[2] { "htend", "合同到期" });
            list.Add(new string[2] { "status", "员工状态" });
            list.Add(new string[2] { "supermgr", "上级主管" });
            list.Add(new string[2] { "country", "国籍" });
            list.Add(new string[2] { "province2", "籍贯" });
            list.Add(new string[2] { "nation", "民族" });
            list.Add(new string[2] { "birthday", "出生年月" });
            list.Add(new string[2] { "blood", "血型" });
            list.Add(new string[2] { "privatemobile", "私人手机" });
            list.Add(new string[2] { "privateemail", "私人邮件" });
            list.Add(new string[2] { "politics", "政治面貌" });
            list.Add(new string[2] { "qq", "QQ" });
            list.Add(new string[2] { "weixin", "微信" });
            list.Add(new string[2] { "graduate", "毕业院校" });
            list.Add(new string[2] { "majorin", "专业" });
            list.Add(new string[2] { "study", "学历" });
            list.Add(new string[2] { "marry", "婚姻" });
            list.Add(new string[2] { "address", "现居址" });
            list.Add(new string[2] { "address2", "籍贯地址" });
            list.Add(new string[2] { "prev1", "预留字段1" });
            list.Add(new string[2] { "prev2", "预留字段2" });
            list.Add(new string[2] { "prev3", "预留字段3" });
            list.Add(new string[2] { "prev4", "预留字段4" });

            list.Add(new string[2] { "shebaotype", "社保种类" });
            list.Add(new string[2] { "shebaono", "社保号" });
            list.Add(new string[2] { "yibaono", "医保号" });
            
            list.Add(new string[2] { "gjjno", "公积金号" });
            list.Add(new string[2] { "bankname", "工资开户行" });
            list.Add(new string[2] { "bankcardno", "工资卡号" });
            list.Add(new string[2] { "contractno", "合同编号" });
            list.Add(new string[2] { "contractbelongto", "合同属地" });
            list.Add(new string[2] { "worktype", "班制" });
            list.Add(new string[2] { "rank", "职级" });
            list.Add(new string[2] { "urgentcontactpeople", "紧急联系人" });
            list.Add(new string[2] { "urgentcontacttel", "紧急联系电话" });
            list.Add(new string[2] { "prev5", "预留字段5" });
            list.Add(new string[2] { "prev6", "预留字段6" });
            list.Add(new string[2] { "prev7", "预留字段7" });
            list.Add(new string[2] { "prev8", "预留字段8" });
            list.Add(new string[2] { "note", "备注" });
            
            // Uses the transaction's own connection. KeepIdentity writes sheet values into any
            // identity column instead of server-generated ones.
            using (System.Data.SqlClient.SqlBulkCopy sqlBulkCopy = new System.Data.SqlClient.SqlBulkCopy(tran.Connection, System.Data.SqlClient.SqlBulkCopyOptions.KeepIdentity, tran))
            {
                sqlBulkCopy.DestinationTableName = strTableName;
                for (int i = 0; i < list.Count; i++)
                {
                    // Index 1, the heading (for example 员工号), is the source, and index 0
                    // (staffcode) is the destination.
                    sqlBulkCopy.ColumnMappings.Add(list[i][1], list[i][0]);
                }
                sqlBulkCopy.WriteToServer(dtData);
                sqlBulkCopy.Close();
            }
        }
    }
}
