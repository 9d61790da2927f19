/*
 * Helpers for department-scoped access and page display. GetAvailableDept lists the department ids
 * a user administers in hr_deptadmin as a comma string ending in -1, and caches it per user.
 * BindMyDept fills a department drop-down from that list, and the GetMyDeptFilter overloads build
 * "and deptid ..." SQL fragments from it; users in the administrators role see every department.
 * The remaining methods read the staffid cookie, format dates and email lists, read two switches
 * from tool.xml, list a table's columns and fill a user picker with search results.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dotnetcms.Controls;
using System.Collections.Generic;
using System.Web.Configuration;


/// <summary>
/// 特定用户定制需求类,不推荐通用系统使用。
/// </summary>
public class ProfileHelper
{
    public static void BindMyDept(DropDownList ddl_dept)
    {
        string cmdText;
        if (UserHelper.IsInRole("administrators"))
        {
            // The empty value stands for all departments; the pid!=0 filter leaves out rows whose
            // pid is 0.
            ddl_dept.Items.Add(new ListItem("==所有部门==", ""));
            cmdText = " select id, fulldeptname as name from hr_dept where pid!=0  order by path asc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(cmdText);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ddl_dept.Items.Add(new ListItem(dr["name"].ToString(), dr["id"].ToString()));
            }
        }
        else
        {
            // 检查该用户授权的部门

            string deptId = GetAvailableDept(UserHelper.GetUserId);
            // deptId always ends with -1, so the IN list is never empty.
            cmdText = " select id, fulldeptname as name from hr_dept where pid!=0 and id in (" + deptId + ") order by path asc ";


            DataSet ds = DBHelper.Instance.ExeDataSet(cmdText);

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_dept.Items.Add(new ListItem("==所有部门==", ""));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ddl_dept.Items.Add(new ListItem(dr["name"].ToString(), dr["id"].ToString()));
                }
            }
            else
            {
                // When the user administers no listed department, the list offers only the -1
                // item.
                ddl_dept.Items.Add(new ListItem("==无可用部门==", "-1"));
            }
        }
    }




    public static string GetMyDeptFilter()
    {

        if (UserHelper.IsInRole("administrators"))
        {


            // Returns an always-true condition, so callers can append the result the same way for
            // administrators and other users.
            return "  and 9=9 ";
        }
        else
        {
            // 检查该用户授权的部门


            return " and deptid in (" + GetAvailableDept(UserHelper.GetUserId) + ")";
        }




    }

    public static string GetMyDeptFilter(ListControl dept)
    {

        string cmdText = "";

        int userid = UserHelper.GetUserId;

        int deptId;
        // A non-numeric value leaves deptId at 0 and gives deptid=0; the empty value is checked
        // separately below.
        int.TryParse(dept.SelectedItem.Value, out deptId);

    
        if (UserHelper.IsInRole("administrators"))
        {

            if (dept.SelectedItem.Value != "")
            {
                cmdText += " and deptid=" + deptId;
            }
        }
        else
        {
            if (dept.SelectedItem.Value != "")
            {
                cmdText += " and deptid=" + deptId;
            }
            else
            {
                // With no department chosen, the filter falls back to every department the user
                // administers.
                cmdText += " and deptid in (" + GetAvailableDept(userid) + ")";
            }
        }

        return cmdText;

    }

    public static string GetAvailableDept(int uid)
    {
        // One cache entry per user. It is inserted without expiry, so a change to hr_deptadmin is
        // not seen until the cache drops the entry.
        string key = "AvaliableDept_" + uid;
        string str = HttpContext.Current.Cache[key] as string;


        if (str == null)
        {
            string cmdText = " select distinct deptid from hr_deptadmin where uid=" + uid;

            DataSet ds = DBHelper.Instance.ExeDataSet(cmdText);

            if (ds.Tables[0].Rows.Count == 0)
            {
                str = " -1 ";
            }
            else
            {

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // str starts as null, and concatenation treats null as empty: departments 3
                    // and 7 give "3,7, -1 ".
                    str = str + dr["deptid"] + ",";
                }
                str = str + " -1 ";

            }
            HttpContext.Current.Cache.Insert(key, str);
        }

        return str;

    }
    
    public static string GetStaffId()
    {
        if (HttpContext.Current.Request.Cookies["staffid"] == null)
        {
            // "0" is returned when the staffid cookie is absent.
            return "0";
        }
        else
        {
            return HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request.Cookies["staffid"].Value);

        }
    }

    public static string FormatDt(object dt)
    {
        if (dt == null) return "--";
        if (dt.ToString() == "") return "--";

        // The 1900 placeholder year shows as "--"; a non-empty value that is not a date makes
        // DateTime.Parse throw.
        if (DateTime.Parse(dt.ToString()).Year == 1900) return "--";


        return DateTime.Parse(dt.ToString()).ToString("yyyy-MM-dd");
    }

    public static bool EnableWebMgrFile()
    {
        DataTable dt = Helper.ReadConfigXml("~/app_data/tool.xml");
        string str = Helper.ReadConfigValue(dt, "enableWebMgrFile").ToString();
        // Only the exact value "0" disables the option; any other value enables it.
        if (str == "0")
        {
            return false;

        }
        else
        {
            return true;
        }
    }


    public static bool EnableWebMgrDatabase()
    {
        DataTable dt = Helper.ReadConfigXml("~/app_data/tool.xml");
        string str = Helper.ReadConfigValue(dt, "enableWebMgrDatabase").ToString();
        if (str == "0")
        {
            return false;

        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 格式化成合法邮件地址
    /// </summary>
    /// <param name="email"></param>
    /// <returns></returns>
    public static string FormatEmail(string email)
    {
        string str = "";
        email = email.Replace("，", ",").Replace(";", ",").Replace("；", ",").Trim();
        string[] emailArray = email.Split(',');
        for (int i = emailArray.Length, j = 0; j < i; j++)
        {
            // Entries are not trimmed, so spaces around an address are kept.
            if (emailArray[j].Contains("@") && emailArray[j].Contains("."))
            {
                str += emailArray[j] + ",";
            }
        }
        if (str.EndsWith(","))
        {
            str = str.Substring(0, str.Length - 1);
        }
        if (str.StartsWith(","))
        {
            str = str.Substring(1, str.Length - 1);
        }
        return str;
    }

    /// <summary>
    /// 获取数据表的所有字段
    /// </summary>
    /// <param name="table"></param>
    /// <returns></returns>
    public static DataSet GetTableColumn(string table)
    {
        // Doubling single quotes keeps the name inside the SQL string literal; OBJECT_NAME
        // resolves in the current database.
        string cmdText = " SELECT c.name FROM sys.columns c   WHERE    OBJECT_NAME(c.object_id) ='" + (table ?? "").Replace("'", "''") + "'";
        return DBHelper.Instance.ExeDataSet(cmdText);
    }


    public static void SearchAD(string search, xMover BhMover1)
    {

        // An empty search adds nothing to the picker.
        if (search != "")
        {

            if (Helper.IsUseAd)
            {
                List<ADUserInfo> list = ADHelper.SearchAdUsers(search);
                foreach (ADUserInfo info in list)
                {
                    // The item text is the display name with commas turned into spaces; the value
                    // joins name, department, phone and email with $.
                    BhMover1.LeftItems.Add(new ListItem(info.DisplayName.Replace(",", " "), info.DisplayName.Replace(",", " ") + "$" + info.Department + "$" + info.Tel + "$" + info.Email));
                }
                BhMover1.DataBind();
            }
            else
            {
                DataSet ds = UsersHelper.GetAllUsers(search);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    BhMover1.LeftItems.Add(new ListItem(dr["displayName"].ToString().Replace(",", " "), dr["displayName"].ToString().Replace(",", " ") + "$" + dr["department"] + "$" + dr["Tel"] + "$" + dr["Email"]));
                }
            }

        }

    }

}
