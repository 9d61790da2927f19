/*
 * Returns what a staff detail view needs for a list of staff ids as four JavaScript assignments,
 * staffs, historys, hts and learnings, each holding JSON. Page_Load filters the ids, runs five
 * queries in one batch, and relies on the order of their result sets: profiles, history,
 * contracts, contract attachments and courses. Profiles, history and courses go through the ToJson
 * extension. Each contract is copied into an htitem together with HTML links built from its
 * attachments, and that list is serialized separately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Web.Script.Serialization;
 
 

namespace profile.profile.ajax
{
    public class ajax_info : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { 
            string ids = Request["ids"];
            // Helper.FormatIds runs first. SafeIds then keeps only integer entries, so the id list
            // concatenated into every IN clause below holds nothing but numbers and commas.
            ids = SafeIds(Helper.FormatIds(ids));
            // Dates are converted with style 23, giving yyyy-mm-dd text, so ToJson emits them
            // without a time part.
            string strsql = "SELECT\r\n       [staffid]\r\n      ,[displayname]\r\n      ,[staffcode]\r\n      ,[enname]\r\n      ,[stafftitle]\r\n      ,[dept]\r\n      ,[username]\r\n      ,[office]\r\n      ,[email]\r\n      ,[tel]\r\n      ,[fax]\r\n      ,[sex]\r\n      ,[mobile]\r\n      ,[idcardtype]\r\n      ,[idcard]\r\n      ,CONVERT(varchar, joinin, 23 ) joinin\r\n      ,CONVERT(varchar, [expireto], 23 ) [expireto] \r\n      ,[staffstatus]\r\n      ,[supermgr]\r\n      ,[country]\r\n      ,[province2]\r\n      ,[nation] \r\n      ,CONVERT(varchar, [birthday], 23 ) [birthday] \r\n      ,[blood]\r\n      ,[privatemobile]\r\n      ,[privateemail]\r\n      ,[politics]\r\n      ,[qq]\r\n      ,[weixin]\r\n      ,[graduate]\r\n      ,[majorin]\r\n      ,[study]\r\n      ,[marry]\r\n      ,[address]\r\n      ,[address2]\r\n      ,[prev1]\r\n      ,[prev2]\r\n      ,[prev3]\r\n      ,[prev4]\r\n      ,[shebaotype]\r\n      ,[shebaono]\r\n      ,[yibaono]\r\n      ,[gjjno]\r\n      ,[bankname]\r\n      ,[bankcardno]\r\n      ,[contractno]\r\n      ,[contractbelongto]\r\n      ,[worktype]\r\n      ,[rank]\r\n      ,[urgentcontactpeople]\r\n      ,[urgentcontacttel]\r\n      ,[prev5]\r\n      ,[prev6]\r\n      ,[prev7]\r\n      ,[prev8] \r\n      \r\n  FROM  [v_profile] where staffid in (" + ids + "); ";
            strsql += " select * from  hr_history where uid in (" + ids + "); ";
            strsql += " select  staffid, displayname, id as contrID, contractname, contractstatus, contractno,contracttype,endtime from hr_contracts where staffid in (" + ids + "); ";
            // Attachments are selected through the same staff ids via a subquery on hr_contracts,
            // so Tables[3] holds only documents of the contracts in Tables[2].
            strsql += " select * from hr_contract_doc where  contractid in ( select id from hr_contracts where staffid in (" + ids + ") );";
            strsql+=" select uid as staffid, courseno,  CONVERT(varchar(10), begintime, 23) as  begintime ,coursename,coursetype,teacher,place from hr_courses  inner join hr_learning_users on hr_courses.id=hr_learning_users.lid  where uid in (" + ids + "); ";
            DataSet ds = DBHelper.Instance.ExeDataSet(strsql);
            string staffs = " staffs=" + JsonExtensions.ToJson(ds.Tables[0]) + "; ";
            string historys = " historys=" + JsonExtensions.ToJson(ds.Tables[1]) + "; ";
            //取得合同附件
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            htitem hi;
            foreach (DataRow dr in ds.Tables[2].Rows )
            {
                hi = new htitem();
                
                hi.staffid = dr["staffid"].ToString();
                hi.displayname=dr["displayname"].ToString();
                hi.contrid = dr["contrid"].ToString();
                hi.contractname = dr["contractname"].ToString();
                hi.contractstatus = dr["contractstatus"].ToString();
                hi.contractno = dr["contractno"].ToString();
                hi.contracttype = dr["contracttype"].ToString();
                // An empty end time stays empty. Otherwise the stored value is parsed and
                // reformatted, so a value with a time part is cut to its yyyy-MM-dd date.
                hi.endtime = dr["endtime"].ToString() == "" ? "" : DateTime.Parse(dr["endtime"].ToString()).ToString("yyyy-MM-dd");
                string strtext = "";
                // Looks up this contract's attachments in Tables[3] and numbers them from 1. Two
                // documents give two links labelled 1 and 2 after the fixed text, each pointing at
                // Binn.ashx with its docid and guid.
                DataRow[] drss = ds.Tables[3].Select("contractid=" + dr["contrid"] + "");
                int i = 1;
                foreach(DataRow drs in  drss)
                {
                    strtext += "<a href=Binn.ashx?id=" + drs["docid"] + "&guid=" + drs["guid"] + " target=_blank>附件" + i + "</a>&nbsp;&nbsp;";
                    i++;
                }
                hi.atttext = strtext;
                al.Add(hi);
            }
            JavaScriptSerializer jserializer = new JavaScriptSerializer();
            // The contract list uses a default JavaScriptSerializer, which emits the public fields
            // of htitem as JSON property names.
            string hts = " hts=" + jserializer.Serialize(al)+ "; ";
            string learnings = " learnings=" + JsonExtensions.ToJson(ds.Tables[4]) + "; ";
            // Each piece ends in "; ", so the response is four assignment statements in the order
            // staffs, historys, hts, learnings.
            string rst = staffs + historys + hts+learnings;
            Response.Write(rst);
        }

        /// <summary>
        /// Splits on commas, trims each piece and keeps those that int.TryParse accepts, so " 4
        /// ,a,,7" becomes "4,7". A null input becomes an empty string.
        /// </summary>
        private static string SafeIds(string ids)
        {
            if (ids == null)
            {
                return "";
            }
            return string.Join(",", ids.Split(',').Select(x => x.Trim()).Where(x => { int n; return int.TryParse(x, out n); }));
        }
    }
    //扩展方法
    public static class JsonExtensions
    {
        /// <summary>
        /// Turns each row into a dictionary from column name to text and serializes the list. Every
        /// value passes through ToStr, so numbers and dates come out as strings and DBNull as an
        /// empty string. MaxJsonLength is raised to Int32.MaxValue so large tables serialize.
        /// </summary>
        public static string ToJson(this DataTable dt)
        {
            var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            jss.MaxJsonLength = Int32.MaxValue;
            ArrayList dic = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, object> dicitem = new Dictionary<string, object>();
               foreach (DataColumn dc in dt.Columns)
               {
                   dicitem.Add(dc.ColumnName, ToStr(dr[dc.ColumnName], ""));
               }
               dic.Add(dicitem);
            }
            return jss.Serialize(dic);
        }

        /// <summary>
        /// With no format, the value's ToString is used. Otherwise the format is placed in a
        /// composite format item, so format "0.00" with 3 gives "3.00". Any exception, including
        /// one from a null value, is swallowed and yields an empty string.
        /// </summary>
        public static string ToStr(this object s, string format = "")
        {
            string rst = "";
            try
            {
                if (format == "")
                {
                    rst = s.ToString();
                }
                else
                {
                    rst = String.Format("{0:" + format + "}", s);
                }
            }
            catch { }
            return rst;
        }
    }
    /// <summary>
    /// Flat carrier for one contract row plus its attachment HTML. The fields are public so
    /// JavaScriptSerializer emits them.
    /// </summary>
    public class htitem
    {
         public string staffid;
         public string displayname;
         public string contrid;
         public string contractname;
         public string contractstatus;
         public string contractno;
         public string contracttype;
         public string endtime;
         public string atttext;
    }
}
