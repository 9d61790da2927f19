/// <summary>
/// Holds the role lists for access checks, each a semicolon-separated string of role names that is
/// passed to UserHelper.IsInAnyRoles, as the salary master page does with HRSalary.
/// </summary>
public class HrConst
{  
    public HrConst()
    {
 
    }

       //Role of "Administrators"
    public static string Admin = "administrators";

    //Role of "HR Manage"
    public static string Manage = "administrators;hr manager";

    //Role of //HR Profile 
    public static string HRProfile = "administrators;hr profile;hr salary;hr job;hr learning;hr manager";

    //Role of //HR Salary
    public static string HRSalary = "administrators;hr manager;hr salary";

    //Role of //HR Job

    public static string HRJob = "administrators;hr manager;hr job";

    //Role of //HR Learning
    public static string HRLearning = "administrators;hr manager;hr learning";

 
}
