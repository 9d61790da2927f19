/*
 * Applies one action, chosen by the t parameter, to the hr_jl_database row with the given id. gz
 * sets isimportant from the request, del and notice set their flags to 1, arc flips isarchive
 * between 0 and 1, and moveto sets jianlistatus from groupid. An unrecognised t changes nothing.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 

namespace profile.profile.ajax
{
    public class js_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws on a missing or non-numeric id before any statement runs, so only
            // an integer is concatenated into the SQL below.
            int id=int.Parse(Request["id"]);
            string t=Request["t"];
            if (t == "gz")
            {
                // isimportant is parsed the same way, so only an integer reaches the statement.
                DBHelper.Instance.ExeNonquery(" update hr_jl_database set isimportant=" + int.Parse(Request["isimportant"]) + " where id=" + id);
            }
            else if(t=="del")
            {
                DBHelper.Instance.ExeNonquery(" update hr_jl_database set isdeleted=1 where id="+id); 
            }
            else if (t == "notice")
            {
                DBHelper.Instance.ExeNonquery(" update hr_jl_database set isnotice=1 where id=" + id);
            }
            else if(t=="arc")
            {
                // The current value is read first. Only 1 or 0 leads to an update, and any other
                // result leaves the row unchanged.
                string isarchive=DBHelper.Instance .ExeScalar (" select isarchive from hr_jl_database where id="+id).ToString ();
                if(isarchive=="1")
                {
                     DBHelper.Instance.ExeNonquery(" update hr_jl_database set isarchive=0 where id=" + id);
                }else if(isarchive=="0")
                {
                    DBHelper.Instance.ExeNonquery(" update hr_jl_database set isarchive=1 where id=" + id);
                }
            }
            else if(t=="moveto")
            {
                string groupid=Request["groupid"];
                // Only groupid 1 to 3 are mapped. Any other value leaves jianlistatus as it was.
                if(groupid=="1")
                {
                    DBHelper.Instance.ExeNonquery(" update hr_jl_database set jianlistatus='初筛有意向' where id="+id);
                }
                else if(groupid=="2")
                {
                    DBHelper.Instance.ExeNonquery(" update hr_jl_database set jianlistatus='第一轮面试' where id="+id);
                }
                else if (groupid == "3")
                {
                    DBHelper.Instance.ExeNonquery(" update hr_jl_database set jianlistatus='淘汰' where id=" + id);
                }
            }
        }
    }
}
