/*
 * Serves the department table as a JSON tree: the page loads the hr_dept rows ordered by orderid
 * and passes them to a recursive builder that nests each department under its parent. The builder
 * shares two StringBuilder fields across its recursive calls. It writes each level into a scratch
 * buffer and flushes that into the result buffer, so the output order depends on when each flush
 * happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace Book.Book
{
    public partial class json_dept : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strDeptSql = " select id catid, deptname as foldername,  pid from hr_dept order by orderid asc   ";
            DataSet dsClass = DBHelper.Instance.ExeDataSet(strDeptSql);

            // Root departments are the rows whose pid is "0"; the query aliases the columns to
            // catid, foldername and pid.
            string json = GetTreeJsonByTable(dsClass.Tables[0], "catid", "foldername", "pid", "0");
            Response.Write(json);
        }
        /// <summary>
        /// Holds the whole JSON text across all recursive calls; only the top-level return value is
        /// written to the response.
        /// </summary>
        private StringBuilder treeResult = new StringBuilder();

        /// <summary>
        /// Scratch buffer for the current level. Each call flushes it into treeResult on entry, so
        /// a parent's pending text lands before its children's.
        /// </summary>
        private StringBuilder treesb = new StringBuilder();
        /// <summary>
        /// 转换数据表为json树形数据
        /// </summary>
        /// <param name="table">数据集</param>
        /// <param name="idCol">id的列名</param>
        /// <param name="txtCol">文本的列名</param>
        /// <param name="rela">关系的列</param>
        /// <param name="pId">parentId</param>
        /// <returns></returns>
        public string GetTreeJsonByTable(DataTable table, string idCol, string txtCol, string rela, object pId)
        {
            string jsonResult = string.Empty;
            treeResult.Append(treesb.ToString());
            treesb.Clear();
            if (table.Rows.Count > 0)
            {

                treesb.Append("[");
                string filter = string.Empty;
                // An empty parent id selects rows whose relation column is null; otherwise the
                // value is quoted, e.g. pid='5'.
                if (pId.ToString() == "")
                {
                    filter = string.Format("{0} is null", rela);
                }
                else
                {
                    filter = string.Format("{0}='{1}'", rela, pId);
                }

                DataRow[] selectRow = table.Select(filter);
                if (selectRow.Length > 0)
                {
                    foreach (DataRow row in selectRow)
                    {
                        treesb.Append("{\"href\":\"#catid=" + row[idCol] + "\",\"link\":\"false\",\"text\":\"" + row[txtCol] + "\",\"tags\":\"" + row[idCol] + "\"");

                        //get is exist childTree
                        if (table.Select(string.Format("{0}='{1}'", rela, row[idCol])).Length > 0)
                        {
                            treesb.Append(",\"nodes\":");
                            GetTreeJsonByTable(table, idCol, txtCol, rela, row[idCol]);
                            treeResult.Append(treesb.ToString());
                            treesb.Clear();
                        }

                        treeResult.Append(treesb.ToString());
                        treesb.Clear();
                        treesb.Append("},");
                    }

                    // Each node leaves "}," in the scratch buffer until the next node or the
                    // closing bracket arrives, so the final comma is trimmed here. A level with no
                    // matching rows is written as "[]".
                    treesb = treesb.Remove(treesb.Length - 1, 1);
                }
                treesb.Append("]");
                treeResult.Append(treesb.ToString());
                jsonResult = treeResult.ToString();
                treesb.Clear();
            }
            return jsonResult;
        }

    }
}
