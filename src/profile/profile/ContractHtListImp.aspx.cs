/*
 * Imports contracts from an uploaded Excel sheet. The button handler checks the extension, saves
 * the file under ../temp with a name taken from the current time, and converts it to a DataTable.
 * It then hands the table to ImportContract, which inserts one hr_contracts row per sheet row over
 * one open connection. For rows marked to do so, it also copies the dates into the employee's
 * profile.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.IO;

using Trirand.Web.Mvc;

namespace profile.profile
{
    public partial class contract_list_import : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

           
        }

        protected void btn_submit_Click(object sender, EventArgs e)
        {

            string filepath = "";
            if (FileUpload1.HasFile)
            {

                // The extension is compared in lower case, so ".XLSX" passes, but the saved name
                // keeps the original casing.
                string ext = Path.GetExtension(FileUpload1.PostedFile.FileName);
                string extLower = ext.ToLowerInvariant();
                if (extLower != ".xls" && extLower != ".xlsx")
                {
                    Helper.Result(this, "请上传Excel文件(.xls或.xlsx)");
                    return;
                }
                filepath ="../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext;
                FileUpload1.SaveAs(Server.MapPath(filepath));

               DataTable dt= ExcelHelper.ExcelToTable(filepath);

                ImportContract(dt);

               
                
                // Reached only when the import did not throw; no per-row results are reported.
                Helper.Result(this, "操作成功");

            }
            else
            {
                Helper.Result(this, "请选择文件");

            }

        }


        /// <summary>
        /// Every row is inserted without checking existing contracts, so importing the same sheet
        /// twice gives two copies. Columns are read by their Chinese headers, and a missing header
        /// makes the DataRow indexer throw. One SqlCommand is shared by all statements, with its
        /// parameters cleared before each new statement.
        /// </summary>
        public void ImportContract(DataTable table)
        {

            SqlConnection sqlconn = new SqlConnection(Helper.GetCon());
            SqlCommand comm = new SqlCommand();
            comm.Connection = sqlconn;
            // Each statement may run for up to 900 seconds.
            comm.CommandTimeout = 900;
            sqlconn.Open();

            string id = "0";
            string usercode = "";
            string username = "";
            string name = "";
            string status = "";
            string no = "";
            string docdate = "";
            string begindate = "";
            string enddate = "";


            string types = "";
            string updateprofile = "";


            object obj = "";

            string creator = "";

            //增量导入
            foreach (DataRow dr in table.Rows)
            {

                usercode = dr["员工号"].ToString().Trim();
                // staffid and displayname are joined with '$' so one ExecuteScalar returns both;
                // they are split apart below.
                comm.CommandText = " select  convert(nvarchar(100),staffid)+'$'+displayname from hr_profiles where staffcode=@staffcode ";
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@staffcode", usercode);
                try
                {
                    // When no profile matches, the scalar result is null and ToString throws. The
                    // catch then stores staffid 0 and an empty name, and the contract is still
                    // inserted.
                    obj = comm.ExecuteScalar().ToString();
                    id = obj.ToString().Split('$')[0];
                    username = obj.ToString().Split('$')[1];
                }
                catch
                {
                    id = "0";

                    username = "";
                }

               
                name = dr["合同名称"].ToString().Trim();
                types = dr["合同类别"].ToString().Trim();
                status = dr["合同状态"].ToString().Trim();
                no = dr["合同编号"].ToString().Trim();
                begindate = dr["开始日期"].ToString().Trim();
                enddate = dr["结束日期"].ToString().Trim();
                docdate = dr["签订日期"].ToString().Trim();
                creator = dr["经办人"].ToString().Trim();

                updateprofile = dr["是否更新档案"].ToString().Trim();


                // Blank dates are stored as 1900-1-1, which the list page shows as "--".
                if (begindate == "") begindate = "1900-1-1";
                if (enddate == "") enddate = "1900-1-1";
                if (docdate == "") docdate = "1900-1-1";



                // staffcode is always written as -1, so the employee is tied by staffid. Dates go
                // in as strings for SQL Server to convert.
                comm.CommandText = " insert into hr_contracts (staffid,staffcode,displayname,contractname,contracttype,contractstatus,contractno, begintime,endtime,orderdate,opusername) values (@staffid,-1,@displayname,@contractname,@contracttype,@contractstatus,@contractno, @begintime,@endtime,@orderdate,@opusername);";
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@staffid", id);
                comm.Parameters.AddWithValue("@displayname", username);
                comm.Parameters.AddWithValue("@contractname", name);
                comm.Parameters.AddWithValue("@contracttype", types);
                comm.Parameters.AddWithValue("@contractstatus", status);
                comm.Parameters.AddWithValue("@contractno", no);
                comm.Parameters.AddWithValue("@begintime", begindate);
                comm.Parameters.AddWithValue("@endtime", enddate);
                comm.Parameters.AddWithValue("@orderdate", docdate);
                comm.Parameters.AddWithValue("@opusername", creator);

                comm.ExecuteNonQuery();


                // Reuses the parameters still on the command from the insert, so @begintime,
                // @endtime and @staffid hold this row's values.
                if (updateprofile == "是")
                {
                    comm.CommandText = "update hr_profiles set htstart=@begintime, htend=@endtime where staffid=@staffid";
                    comm.ExecuteNonQuery();
                }



            }


            sqlconn.Close();


        }

       
    }
}
