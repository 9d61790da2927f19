public class HrConst
{
	public HrConst()
	{}

    public  static string Admin = "administrators";

    public  static string Manage = "administrators;hr manager";

    public  static string HRProfile = "administrators;hr profile;hr salary;hr job;hr learning;hr manager";

    public static string HRSalary = "administrators;hr manager;hr salary";

    public static string HRJob = "administrators;hr manager;hr job";

    public static string HRLearning = "administrators;hr manager;hr learning";

}
