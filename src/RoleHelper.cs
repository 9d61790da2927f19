/*
 * Decides whether the current user may view each HR area. Each property passes its own session key
 * and a semicolon-separated role list to GetCanView.
 */
using System.Web;


/// <summary>
/// 角色管理（权限管理）。
/// </summary>
public class RoleHelper
{
    public static bool CanViewKq
    {
        get
        {
            return GetCanView("canViewKq", "administrators;kq");
        }
    }

    public static bool CanViewStaff
    {
        get
        {
            return GetCanView("canViewStaff", "administrators;staff");
        }
    }

    public static bool CanViewContract
    {
        get
        {
            return GetCanView("canViewContract", "administrators;contract");
        }
    }

    public static bool CanViewLearning
    {
        get
        {
            return GetCanView("canViewLearning", "administrators;learning");
        }
    }

    public static bool CanViewJob
    {
        get
        {
            return GetCanView("canViewJob", "administrators;job");
        }
    }

    public static bool CanViewReporting
    {
        get
        {
            return GetCanView("canViewReporting", "administrators;reporting");
        }
    }

    public static bool CanViewJoinLeave
    {
        get
        {
            return GetCanView("canViewJoinLeave", "administrators;joinleave");
        }
    }

    public static bool CanViewSalary
    {
        get
        {
            return GetCanView("canViewSalary", "administrators;salary");
        }
    }


    public static bool GetCanView(string key, string roles)
    {


        // UserHelper is asked once per session and the answer is stored in session state, so a
        // role change takes effect only in a new session.
        bool? canView = HttpContext.Current.Session[key] as bool?;
        if (!canView.HasValue)
        {
            canView = UserHelper.IsInAnyRoles(roles);
            HttpContext.Current.Session[key] = canView;

        }
        if (canView.HasValue)
        {

            return canView.Value;
        }
        else
        {
            return false;
        }
    }
  

}
