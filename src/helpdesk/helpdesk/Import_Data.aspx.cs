/*
 * Imports an uploaded Excel sheet into one of three SQL Server tables, chosen by the types query
 * string value. Page_Load runs on every request, including the postback from the upload button. It
 * sets tablename, title and the heading-to-column list before Button1_Click runs, and the click
 * handler and BulkCopy both depend on that order. Button1_Click saves the file, can truncate the
 * table, reads the sheet into a DataTable and passes it to BulkCopy. BulkCopy then maps each Excel
 * heading to its database column through list.
 */
using System;
using DNHelper;
using System.Collections.Generic;
using System.Data;

namespace helpdesk.helpdesk
{
    public partial class Import_Data : System.Web.UI.Page
    {
        string title = "";
        string types = "";
        string tablename = "";
        /// <summary>
        /// Each entry is {database column, Excel heading}, and BulkCopy reads index 0 as the
        /// destination and index 1 as the source. The page object is created for each request, so
        /// the list starts empty every time and Page_Load fills it once.
        /// </summary>
        List<string[]> list = new List<string[]>();



        protected void Page_Load(object sender, EventArgs e)
        {
            types = Request.QueryString["types"];
            // Any other value matches no case, including a missing parameter, which gives null.
            // That leaves title and tablename empty and list with no entries.
            switch (types)
            {
                case "pc":
                    title = "导入PC数据";
                    tablename = "helpdesk_pc";
                    // Mappings are by name, so the order of entries does not affect the copy.
                    // Every heading listed for the chosen type must appear in the uploaded sheet,
                    // or the copy fails.
                    list.Add(new string[2] { "id", "ID" });
                    list.Add(new string[2] { "pcname", "机器名" });
                    list.Add(new string[2] { "assettag", "资产编号" });
                    list.Add(new string[2] { "spec", "机器型号" });
                    list.Add(new string[2] { "serial", "序列号" });
                    list.Add(new string[2] { "enduser", "使用者" });
                    list.Add(new string[2] { "dept", "使用部门" });
                    list.Add(new string[2] { "usetype", "机器用途" });
                    list.Add(new string[2] { "usestatus", "使用状态" });
                    list.Add(new string[2] { "os", "操作系统" });
                    list.Add(new string[2] { "office", "Office" });
                    list.Add(new string[2] { "belongto", "所属组织" });
                    list.Add(new string[2] { "storeplace", "存放位置" });
                    list.Add(new string[2] { "ip", "IP地址" });
                    list.Add(new string[2] { "mac", "MAC地址" });

                    list.Add(new string[2] { "mainboardserialno", "主板号" });
                    list.Add(new string[2] { "mainboardmanufacture", "制造商" });
                    list.Add(new string[2] { "buydate", "购买时间" });
                    list.Add(new string[2] { "expiredate", "保修到期日" });
                    list.Add(new string[2] { "prezver1", "预留字段1" });
                    list.Add(new string[2] { "prezver2", "预留字段2" });

                    list.Add(new string[2] { "display", "显示器" });
                    list.Add(new string[2] { "cpu", "CPU" });
                    list.Add(new string[2] { "mem", "内存" });
                    list.Add(new string[2] { "harddisk", "硬盘" });
                    list.Add(new string[2] { "mouse", "鼠标" });
                    list.Add(new string[2] { "keyboard", "键盘" });
                    list.Add(new string[2] { "cd", "光驱" });
                    list.Add(new string[2] { "netcard", "网卡" });
                    list.Add(new string[2] { "sound", "声卡" });

                    list.Add(new string[2] { "note", "备注" });

                    break;
                case "asset":
                    title = "导入外设数据";
                    tablename = "helpdesk_pc_asset";
                    list.Add(new string[2] { "id", "ID" });
                    list.Add(new string[2] { "assetname", "资材名称" });
                    list.Add(new string[2] { "manufacturer", "制造商" });
                    list.Add(new string[2] { "ip", "IP" });
                    list.Add(new string[2] { "mac", "MAC" });
                    list.Add(new string[2] { "types", "资材类别" });
                    list.Add(new string[2] { "usestatus", "使用状态" });
                    list.Add(new string[2] { "belongto", "所属组织" });
                    list.Add(new string[2] { "dept", "使用部门" });
                    list.Add(new string[2] { "enduser", "使用人" });
                    list.Add(new string[2] { "connecttype", "连接类型" });
                    list.Add(new string[2] { "serialno", "外设序列号" });
                    list.Add(new string[2] { "storeplace", "存储位置" });
                    list.Add(new string[2] { "buydate", "购买时间" });
                    list.Add(new string[2] { "expiredate", "保修到期日" });
                    list.Add(new string[2] { "provider", "产品供应商" });
                    list.Add(new string[2] { "price", "产品价格" });
                    list.Add(new string[2] { "contactname", "联系人姓名" });

                    list.Add(new string[2] { "contacttel", "联系人电话" });
                    list.Add(new string[2] { "prev1", "预留字段1" });
                    list.Add(new string[2] { "prev2", "预留字段2" });
                    list.Add(new string[2] { "notes", "备注" });

                    break;

                case "software":
                    title = "导入软件数据";
                    tablename = "helpdesk_software";
                    list.Add(new string[2] { "id", "ID" });
                    list.Add(new string[2] { "softwarename", "软件名称" });
                    list.Add(new string[2] { "manufacturer", "软件供应商" });
                    list.Add(new string[2] { "serialno", "软件序列号" });
                    list.Add(new string[2] { "types", "软件类别" });
                    list.Add(new string[2] { "belongto", "所属组织" });
                    list.Add(new string[2] { "dept", "使用部门" });
                    list.Add(new string[2] { "version", "软件版本" });
                    list.Add(new string[2] { "limitedusers", "限制用户数" });
                    list.Add(new string[2] { "buydate", "购买时间" });
                    list.Add(new string[2] { "expiredate", "技术支持到期日" });
                    list.Add(new string[2] { "contactname", "技术联系人" });
                    list.Add(new string[2] { "contacttel", "技术联系电话" });
                    list.Add(new string[2] { "price", "软件价格" });
                    list.Add(new string[2] { "lng", "编程语言" });
                    list.Add(new string[2] { "os", "支持操作系统" });
                    list.Add(new string[2] { "db", "数据库" });
                    list.Add(new string[2] { "prev1", "预留字段1" });
                    list.Add(new string[2] { "prev2", "预留字段2" });
                    list.Add(new string[2] { "notes", "备注" });
                    break;
            }
            // Copies the chosen table name into the hidden field. The server code below reads the
            // tablename field, not this control.
            hf_tablename.Value = tablename;
            lbl_title.Text = title;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            //上传文件
            string filepath = "";

            if (FileUpload1.HasFile)
            {
                string ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName);
                // The check ignores case, so .XLS passes. The saved name below still uses ext with
                // its original casing.
                string extLower = ext.ToLowerInvariant();
                if (extLower != ".xls" && extLower != ".xlsx")
                {
                    Helper.Result(this, "请上传Excel文件(.xls或.xlsx)");
                    return;
                }
                // The name is a 14-digit timestamp to the second followed by the extension, all
                // inside the temp folder one level up.
                filepath = "../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext;
                // Server.MapPath turns the relative virtual path into a physical one for saving.
                // ExcelToTable below receives the unmapped path.
                FileUpload1.SaveAs(Server.MapPath(filepath));

                //先清理数据
                if (cb_del.Checked)
                {
                    // This runs at once, before the sheet is read and outside any transaction. If
                    // reading or copying then throws, the old rows are already gone.
                    DBHelper.Instance.ExeNonquery(" truncate table  " + tablename);
                }

            }
            // No file was posted, so nothing was truncated and the handler stops without a
            // message.
            if (filepath == "")
                return;

            DataTable DT = ExcelHelper.ExcelToTable(filepath);
            // Uses the list built by Page_Load in this same request.
            BulkCopy(tablename, DT);

            Helper.Result(this, "操作成功");
        }

        /// <summary>
        /// 大容量插入数据
        /// </summary>
        /// <param name="strTableName"></param>
        /// <param name="dtData"></param>
        public void BulkCopy(string strTableName, DataTable dtData)
        {
            // BulkCopy opens its own connection from the connection string. The copy is therefore
            // separate from the earlier truncate call.
            string strCon = Helper.GetCon("connectionString");
            DataTable table = new DataTable();

            //xls列名和库中的列名


            using (System.Data.SqlClient.SqlBulkCopy sqlBulkCopy = new System.Data.SqlClient.SqlBulkCopy(strCon, System.Data.SqlClient.SqlBulkCopyOptions.KeepIdentity))
            {
                sqlBulkCopy.DestinationTableName = strTableName;
                for (int i = 0; i < list.Count; i++)
                {
                    // The source is the Excel heading and the destination is the database column.
                    // For example, with types=pc the sheet column headed 机器名 fills pcname.
                    sqlBulkCopy.ColumnMappings.Add(list[i][1], list[i][0]);
                }
                // KeepIdentity, set in the constructor, writes the sheet's ID values into an
                // identity column instead of letting the server generate them. Table columns that
                // have no mapping receive nothing from the sheet.
                sqlBulkCopy.WriteToServer(dtData);
                sqlBulkCopy.Close();
            }
        }
    }
}
