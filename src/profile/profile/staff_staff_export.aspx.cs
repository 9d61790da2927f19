/*
 * Exports every staff profile to a new Excel file when Button1 is clicked, then sends the browser
 * to that file.
 */
using System;
using DNHelper;
using System.Data;

namespace profile.profile
{
    public partial class staff_staff_export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The Chinese aliases become the sheet's column headings. The left join keeps staff
            // whose deptid has no hr_dept row and leaves their department empty. CONVERT style 23
            // turns each date into yyyy-mm-dd text.
            string sql =@"
select 
staffID as 员工ID,
displayname as 中文姓名,
staffcode as 员工号,
enname as 英文名,
title as 行政职务 ,


fulldeptname as 员工部门,
username as 系统登陆名,
office as 办公地点,
email as 邮件,
tel as 办公电话,

fax as 传真,
sex as 性别,
mobile as 手机,
idcardtype as 证件类型,
idcard as 证件号,

supermgr as 上级主管,
status as 员工状态,
prop as 员工属性,
position 岗位等级,
[rank] as 员工职级,

politics as 政治面貌,
CONVERT(varchar(100), birthday, 23)   出生日期,
CONVERT(varchar(100), joinin, 23) 入职日期,
CONVERT(varchar(100), leavedate, 23)    离职日期,
CONVERT(varchar(100), shiyongstart, 23)   试用开始日期,
CONVERT(varchar(100), shiyongend, 23)   试用结束日期,

CONVERT(varchar(100), zzdate, 23)   转正日期,
CONVERT(varchar(100), htstart, 23) 合同开始日期 ,
CONVERT(varchar(100), htend, 23)   合同结束日期,
CONVERT(varchar(100), firstworkdate, 23)   首次工作日期,
graduate 毕业院校,

majorin 专业,
study 学历,
worktype 班制,
jianlisource 简历来源,
country as 国籍,

province2 as 籍贯,
nation as 民族,
marry as 婚姻,
haschild as 是否已育,
blood as 血型,

privatemobile as 私人手机,
privateemail as 私人邮件, 
QQ ,
weixin as 微信,

[address] as 现居址,
[address2] as 籍贯地址,
urgentcontactpeople as  紧急联系人,
urgentcontacttel as 紧急联系电话,
urgentcontactpeople2 as  紧急联系人2,

urgentcontacttel2 as 紧急联系电话2,
shebaotype as 社保种类,
shebaono as 社保号,
yibaono as 医保号,
gjjno as 公积金号,

bankname as 工资开户行,
bankcardno as 工资卡号,
contractno as 合同编号,
contractbelongto as 合同属地,
profilecode as 档案编号,
  
note as 备注 ,
prev1 as 预留字段1,
prev2 as 预留字段2,
prev3 as 预留字段3,
prev4 as 预留字段4,
prev5 as 预留字段5
 
 from hr_profiles
 left join hr_dept
 on hr_profiles.deptid=hr_dept.id
 order by staffid asc  
 
 
";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // A GUID name stops concurrent exports from overwriting each other's files in the temp
            // folder.
            string filename = Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], "../temp/" + filename);
            // Redirects to the saved file's relative URL so the browser requests the generated
            // workbook.
            Response.Redirect("../temp/" + filename);
        }
    }
}
