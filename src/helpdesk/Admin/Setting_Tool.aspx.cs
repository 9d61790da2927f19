/*
 * Maintenance tools for administrators. They can empty the temp folder, or truncate every user
 * table not listed in app_data/keep_db.txt. They can also back up the current database into
 * ../dbback, or run the install script named after that database. Each action stands alone; the
 * ones that touch the database take their connection details from Helper.GetCon.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DNHelper;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace Helpdesk.Admin
{
    public class Setting_Tool : AdmBase
    {
        protected Button btn_back;
        protected Button btn_del;
        protected Button btn_install;
        protected Button btn_clear;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_clear_ext_Click(object sender, EventArgs e)
        {
            string path = Server.MapPath(AppHelper.GetAppPath() + "temp");
            if (Directory.Exists(path))
            {
                // Deleting recursively and then recreating leaves an empty temp folder. The second
                // check also creates the folder when it never existed.
                Directory.Delete(path,true);
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            Helper.Result(this, "操作成功");
        }

        protected void btn_del_ext_Click(object sender, EventArgs e)
        {
            string sql = GetTruncateSql();
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Refresh();
        }
        public string GetTruncateSql()
        {
            // Tables are kept by a substring match against the whole file. Table names are
            // lowercased first, so entries must be lowercase to match. For example, a file holding
            // users_dept also keeps tables named users or dept.
            string keepdbstr = File.ReadAllText(Server.MapPath("~/app_data/keep_db.txt"));
            string result = "";
            // Type 'U' in sysobjects lists the user tables.
            var tables = DBHelper.Instance.ExeDataReader(" select name from sysobjects where type='U' ");
            string tableName = "";
            while (tables.Read())
            {
                tableName = tables["name"].ToString().ToLower();
                if (keepdbstr.Contains(tableName))
                {
                    continue;
                }
                // For example, tables Log and Orders, with neither kept, give " truncate table log
                // ;  truncate table orders ; ".
                result += " truncate table " + tableName + " ; ";
            }
            return result;
        }
        protected void btn_back_ext_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(Server.MapPath("../dbback")))
            {
                Directory.CreateDirectory(Server.MapPath("../dbback"));
            }
            string path = "../dbback/appform_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            SqlConnection con = new SqlConnection(Helper.GetCon());
            // The database name is read from the connection string; the connection is never
            // opened.
            string dbname = con.Database; //当前数据库名
            // The database server writes the backup file to the mapped path, so that path must be
            // reachable from the server.
            string sql = " use " + dbname + "; backup database " + dbname + " to disk='" + Server.MapPath(path) + "'";    // 输入数据库名    
            DBHelper.Instance.ExeNonquery(sql);   // 执行语句    
            Helper.Result(this, "操作成功,请保存数据库", path);
        }

        protected void btn_install_ext_Click(object sender, EventArgs e)
        {
            SqlConnection con = new SqlConnection(Helper.GetCon());
            // The script is expected at app_data/<database name>.sql.
            string scriptFile = con.Database + ".sql";
            try
            {
                using (StreamReader sr = new StreamReader(Server.MapPath("~/app_data/" + scriptFile)))
                {
                    con.Open();
                    while (!sr.EndOfStream)
                    {
                        StringBuilder Sqlstring = new StringBuilder();
                        SqlCommand cmd = con.CreateCommand();
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            // A line that is only GO, in any case and with surrounding spaces,
                            // ends a batch and is not sent. For example, the lines "create table
                            // a(id int)", "go" and "insert into a values(1)" run as two commands.
                            if (line != null && line.ToUpper().Trim().Equals("GO"))
                            {
                                break;
                            }
                            Sqlstring.AppendLine(line);
                        }
                        cmd.CommandText = Sqlstring.ToString();
                        cmd.CommandTimeout = 3000;
                        // Batches run one by one without a transaction. A failing batch stops the
                        // loop, but earlier batches stay applied, and the error text is written to
                        // the response.
                        cmd.ExecuteNonQuery();
                    }
                }
                Helper.Result(this, "操作成功");
            }
            catch (Exception ex)
            {
                Response.Write(string.Format("An error occured: {0}", ex.ToString()));
            }
            finally
            {
                if (con != null)
                {
                    try
                    {
                        con.Close();
                        con.Dispose();
                    }
                    catch (Exception ex)
                    {

                        Response.Write(string.Format("Could not close the connection.  Error was {0}", ex.ToString()));
                    }
                }
            }
        }
    }
}
