/*
 * Reads twelve staff columns for every row of the v_profile view and writes them to the response
 * as an object whose "data" property is an array of rows, each row being an array of the column
 * values as strings in a fixed order.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
 


namespace Book.Book
{
    public class json_users : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string sql = " select  staffid, staffcode, enname,displayname, sex,dept,stafftitle,tel,study,joinin,expireto, staffstatus  from v_profile    " ;
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(DataTableToJson(ds.Tables[0]));
        }

        /// <summary>
        /// The text is built by hand rather than with a serializer. Each value is placed between
        /// double quotes in its ToString form, and rowNumber is compared with rowCount so that only
        /// the last row omits the trailing comma. With three rows, rows 1 and 2 end in "]," and row
        /// 3 ends in "]". An empty table yields {"data":[]}. The table must contain every named
        /// column.
        /// </summary>
        public string DataTableToJson(DataTable tb)
        {
            StringBuilder JsonString = new StringBuilder();
            JsonString.Append("{\"data\":[");
            string item = "";
            int rowNumber = 1;
            int rowCount = tb.Rows.Count;
            foreach (DataRow dr in tb.Rows)
            {
                if (rowNumber == rowCount)
                {
                    item = "[\"" + dr["staffid"] + "\",\"" + dr["staffcode"] + "\",\"" + dr["enname"] + "\",\"" + dr["displayname"] + "\",\"" + dr["sex"] + "\",\"" + dr["dept"] + "\",\"" + dr["stafftitle"] + "\",\"" + dr["tel"] + "\",\"" + dr["study"] + "\",\"" + dr["joinin"] + "\",\"" + dr["expireto"] + "\",\"" + dr["staffstatus"] + "\"]";
                }
                else
                {
                    item = "[\"" + dr["staffid"] + "\",\"" + dr["staffcode"] + "\",\"" + dr["enname"] + "\",\"" + dr["displayname"] + "\",\"" + dr["sex"] + "\",\"" + dr["dept"] + "\",\"" + dr["stafftitle"] + "\",\"" + dr["tel"] + "\",\"" + dr["study"] + "\",\"" + dr["joinin"] + "\",\"" + dr["expireto"] + "\",\"" + dr["staffstatus"] + "\"],";
                }
                JsonString.Append(item);
                rowNumber = rowNumber + 1;
            }
            JsonString.Append("]}");
            return JsonString.ToString();
        }


    }

}
