-- Schema of the HR database (T-SQL, batches separated by GO lines).

-- == Core: users, roles, departments, staff, look-up lists ==
CREATE TABLE [dbo].[users_users](
    [uid] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [username] [nvarchar](100) NOT NULL,
    [password] [nvarchar](100) NULL,
    [displayname] [nvarchar](100) NULL,
    [email] [nvarchar](200) NULL,
    [department] [nvarchar](200) NULL,
    [tel] [nvarchar](50) NULL,
    [fax] [nvarchar](50) NULL,
    [mobile] [nvarchar](50) NULL,
    [office] [nvarchar](100) NULL,
    [title] [nvarchar](100) NULL,
    [staffcode] [nvarchar](50) NULL,
    [avtor] [nvarchar](200) NULL,
    [intro] [ntext] NULL,
    [sex] [nvarchar](10) NULL,
    [company] [nvarchar](200) NULL,
    [city] [nvarchar](100) NULL,
    [pinyin] [nvarchar](100) NULL,
    [issec] [int] NOT NULL DEFAULT ((0)),
    [ismgr] [int] NOT NULL DEFAULT ((0)),
    [isstaff] [int] NOT NULL DEFAULT ((0)),
    [createdate] [datetime] NULL DEFAULT (getdate())
)
GO
CREATE TABLE [dbo].[users_roles](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [rolename] [nvarchar](100) NOT NULL
)
GO
CREATE TABLE [dbo].[users_usersinroles](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [uid] [int] NOT NULL,
    [rolename] [nvarchar](100) NOT NULL
)
GO
CREATE TABLE [dbo].[hr_dept](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [pid] [int] NOT NULL DEFAULT ((0)),
    [deptname] [nvarchar](100) NULL,
    [fulldeptname] [nvarchar](200) NULL,
    [path] [nvarchar](200) NULL,
    [orderid] [int] NOT NULL DEFAULT ((0))
)
GO
CREATE TABLE [dbo].[hr_deptadmin](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [uid] [int] NOT NULL,
    [deptid] [int] NOT NULL
)
GO
CREATE TABLE [dbo].[hr_config](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [types] [nvarchar](50) NOT NULL,
    [name] [nvarchar](100) NOT NULL,
    [orderid] [int] NOT NULL DEFAULT ((0))
)
GO
CREATE TABLE [dbo].[hr_profiles](
    [staffid] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [uid] [int] NULL,
    [staffcode] [nvarchar](50) NULL,
    [pwd] [nvarchar](100) NULL,
    [username] [nvarchar](100) NULL,
    [deptid] [int] NULL,
    [dept] [nvarchar](100) NULL,
    [status] [nvarchar](20) NULL,
    [prop] [nvarchar](20) NULL,
    [displayname] [nvarchar](200) NULL,
    [enname] [nvarchar](200) NULL,
    [title] [nvarchar](200) NULL,
    [sex] [nvarchar](200) NULL,
    [office] [nvarchar](200) NULL,
    [email] [nvarchar](200) NULL,
    [mobile] [nvarchar](200) NULL,
    [tel] [nvarchar](200) NULL,
    [fax] [nvarchar](200) NULL,
    [supermgr] [nvarchar](200) NULL,
    [idcardtype] [nvarchar](200) NULL,
    [idcard] [nvarchar](200) NULL,
    [position] [nvarchar](200) NULL,
    [rank] [nvarchar](200) NULL,
    [politics] [nvarchar](200) NULL,
    [graduate] [nvarchar](200) NULL,
    [majorin] [nvarchar](200) NULL,
    [study] [nvarchar](200) NULL,
    [worktype] [nvarchar](200) NULL,
    [jianlisource] [nvarchar](200) NULL,
    [country] [nvarchar](200) NULL,
    [province2] [nvarchar](200) NULL,
    [nation] [nvarchar](200) NULL,
    [marry] [nvarchar](200) NULL,
    [haschild] [nvarchar](200) NULL,
    [blood] [nvarchar](200) NULL,
    [privatemobile] [nvarchar](200) NULL,
    [privateemail] [nvarchar](200) NULL,
    [qq] [nvarchar](200) NULL,
    [weixin] [nvarchar](200) NULL,
    [address] [nvarchar](200) NULL,
    [address2] [nvarchar](200) NULL,
    [urgentcontactpeople] [nvarchar](200) NULL,
    [urgentcontacttel] [nvarchar](200) NULL,
    [prev1] [nvarchar](200) NULL,
    [urgentcontactpeople2] [nvarchar](200) NULL,
    [urgentcontacttel2] [nvarchar](200) NULL,
    [prev2] [nvarchar](200) NULL,
    [shebaotype] [nvarchar](200) NULL,
    [shebaono] [nvarchar](200) NULL,
    [yibaono] [nvarchar](200) NULL,
    [gjjno] [nvarchar](200) NULL,
    [bankname] [nvarchar](200) NULL,
    [bankcardno] [nvarchar](200) NULL,
    [contractno] [nvarchar](200) NULL,
    [contractbelongto] [nvarchar](200) NULL,
    [profilecode] [nvarchar](200) NULL,
    [prev3] [nvarchar](200) NULL,
    [prev4] [nvarchar](200) NULL,
    [prev5] [nvarchar](200) NULL,
    [birthday] [datetime] NULL,
    [joinin] [datetime] NULL,
    [leavedate] [datetime] NULL,
    [shiyongstart] [datetime] NULL,
    [shiyongend] [datetime] NULL,
    [zzdate] [datetime] NULL,
    [htstart] [datetime] NULL,
    [htend] [datetime] NULL,
    [firstworkdate] [datetime] NULL,
    [leavereason] [ntext] NULL,
    [note] [ntext] NULL,
    [opuid] [int] NULL,
    [opusername] [nvarchar](100) NULL,
    [opdate] [datetime] NULL DEFAULT (getdate()),
    [lastopusername] [nvarchar](100) NULL,
    [lastupdate] [datetime] NULL
)
GO
CREATE VIEW [dbo].[v_profile] AS
SELECT p.*, d.fulldeptname, p.title AS stafftitle, p.htend AS expireto, p.status AS staffstatus, p.dept AS deptname
FROM hr_profiles p LEFT JOIN hr_dept d ON p.deptid = d.id
GO

-- == Staff records ==
-- Columns the staff pages read from hr_profiles (info.ashx, Staff_View, the list counters and exports, soft delete).
ALTER TABLE [dbo].[hr_profiles] ADD
    [duty] [nvarchar](200) NULL,
    [qualification] [nvarchar](200) NULL,
    [prev6] [nvarchar](200) NULL,
    [prev7] [nvarchar](200) NULL,
    [prev8] [nvarchar](200) NULL,
    [ocompany] [nvarchar](200) NULL,
    [ugtname1] [nvarchar](200) NULL,
    [ugtrelation1] [nvarchar](200) NULL,
    [ugtcompany1] [nvarchar](200) NULL,
    [ugttel1] [nvarchar](200) NULL,
    [ugtname2] [nvarchar](200) NULL,
    [ugtrelation2] [nvarchar](200) NULL,
    [ugtcompany2] [nvarchar](200) NULL,
    [ugttel2] [nvarchar](200) NULL,
    [leaveto] [nvarchar](200) NULL,
    [isdelete] [int] NOT NULL DEFAULT ((0)),
    [deletedate] [datetime] NULL,
    [deleteuser] [nvarchar](100) NULL
GO
-- An employee's free-text history (uid = staffid), read by Staff_View, print and the advanced search.
CREATE TABLE [dbo].[hr_history](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [uid] [int] NOT NULL,
    [edu] [ntext] NULL,
    [works] [ntext] NULL,
    [tech] [ntext] NULL,
    [promote] [ntext] NULL,
    [jc] [ntext] NULL,
    [other] [ntext] NULL
)
GO
-- Documents (scans, attachments) kept in the database; Binn.ashx streams them.
CREATE TABLE [dbo].[hr_docs](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [staffid] [int] NULL,
    [samaccount] [nvarchar](200) NULL,
    [history] [image] NULL,
    [filename] [nvarchar](200) NULL,
    [ext] [nvarchar](200) NULL,
    [length] [int] NULL,
    [contentType] [nvarchar](200) NULL,
    [size] [float] NULL,
    [doctype] [nvarchar](200) NULL,
    [docname] [nvarchar](200) NULL,
    [docno] [nvarchar](200) NULL,
    [isdelete] [int] NOT NULL DEFAULT ((0)),
    [guid] [nvarchar](50) NULL,
    [createdate] [datetime] NULL DEFAULT (getdate())
)
GO
CREATE TABLE [dbo].[staff_images](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [imgurl] [nvarchar](500) NULL,
    [types] [nvarchar](50) NULL,
    [note] [nvarchar](500) NULL,
    [staffid] [int] NULL,
    [opusername] [nvarchar](50) NULL,
    [opuid] [int] NULL,
    [opdate] [datetime] NULL
)
GO


-- == Staff import, export and printing ==
-- The batch guid of the bulk import.
ALTER TABLE [dbo].[hr_profiles] ADD [guid] [nvarchar](50) NULL
GO


-- == Departments and department rights ==


-- == Contracts ==
CREATE TABLE [dbo].[hr_contracts](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [staffid] [int] NULL,
    [staffcode] [nvarchar](50) NULL,
    [displayname] [nvarchar](200) NULL,
    [contractname] [nvarchar](200) NULL,
    [contracttype] [nvarchar](100) NULL,
    [contractstatus] [nvarchar](100) NULL,
    [contractno] [nvarchar](100) NULL,
    [opusername] [nvarchar](100) NULL,
    [begintime] [datetime] NULL,
    [endtime] [datetime] NULL,
    [shiyongstart] [datetime] NULL,
    [shiyongend] [datetime] NULL,
    [zzstart] [datetime] NULL,
    [orderdate] [datetime] NULL,
    [isxq] [nvarchar](10) NULL,
    [ip] [nvarchar](50) NULL,
    [adddate] [datetime] NULL DEFAULT (getdate()),
    [isdelete] [int] NOT NULL DEFAULT ((0))
)
GO
CREATE TABLE [dbo].[hr_contract_doc](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [contractid] [int] NULL,
    [docid] [int] NOT NULL,
    [guid] [nvarchar](50) NULL
)
GO
-- Contract types carry a template name, a term and the probation months (contract_param).
ALTER TABLE [dbo].[hr_config] ADD [pname] [nvarchar](200) NULL, [pvalue] [nvarchar](200) NULL, [pid] [int] NULL
GO


-- == Joining, leaving and regularisation ==
CREATE TABLE [dbo].[hr_data_joinin](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [staffcode] [nvarchar](50) NULL,
    [displayname] [nvarchar](100) NULL,
    [dept] [nvarchar](200) NULL,
    [title] [nvarchar](200) NULL,
    [joindate] [datetime] NULL,
    [has_offier] [int] NOT NULL DEFAULT ((0)),
    [has_idcard] [int] NOT NULL DEFAULT ((0)),
    [has_leaveform] [int] NOT NULL DEFAULT ((0)),
    [has_healthform] [int] NOT NULL DEFAULT ((0)),
    [has_gradcert] [int] NOT NULL DEFAULT ((0)),
    [has_procert] [int] NOT NULL DEFAULT ((0)),
    [has_bankcard] [int] NOT NULL DEFAULT ((0)),
    [has_labguide] [int] NOT NULL DEFAULT ((0)),
    [has_contract] [int] NOT NULL DEFAULT ((0)),
    [isok] [int] NOT NULL DEFAULT ((0)),
    [okdate] [datetime] NULL,
    [okname] [nvarchar](100) NULL,
    [opdate] [datetime] NULL,
    [opuid] [int] NULL,
    [opname] [nvarchar](100) NULL
)
GO
CREATE TABLE [dbo].[hr_data_leave](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [staffcode] [nvarchar](50) NULL,
    [displayname] [nvarchar](100) NULL,
    [dept] [nvarchar](200) NULL,
    [title] [nvarchar](200) NULL,
    [joindate] [datetime] NULL,
    [workyear] [int] NULL,
    [leavedate] [datetime] NULL,
    [leavereason] [nvarchar](500) NULL,
    [note] [ntext] NULL,
    [updateprofile] [int] NOT NULL DEFAULT ((0)),
    [attach] [nvarchar](500) NULL,
    [has_applyform] [int] NOT NULL DEFAULT ((0)),
    [has_handover] [int] NOT NULL DEFAULT ((0)),
    [has_goodsreturn] [int] NOT NULL DEFAULT ((0)),
    [has_leaveform] [int] NOT NULL DEFAULT ((0)),
    [isok] [int] NOT NULL DEFAULT ((0)),
    [okdate] [datetime] NULL,
    [okname] [nvarchar](100) NULL,
    [opname] [nvarchar](100) NULL,
    [createdate] [datetime] NULL
)
GO
CREATE TABLE [dbo].[hr_data_zz](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [staffcode] [nvarchar](50) NULL,
    [displayname] [nvarchar](100) NULL,
    [dept] [nvarchar](200) NULL,
    [title] [nvarchar](200) NULL,
    [ozzdate] [datetime] NULL,
    [zzdate] [datetime] NULL,
    [monthchange] [int] NULL,
    [zzreason] [nvarchar](500) NULL,
    [note] [ntext] NULL,
    [updateprofile] [int] NOT NULL DEFAULT ((0)),
    [attach] [nvarchar](500) NULL,
    [isok] [int] NOT NULL DEFAULT ((0)),
    [okdate] [datetime] NULL,
    [okname] [nvarchar](100) NULL,
    [isfixed] [int] NOT NULL DEFAULT ((0)),
    [opname] [nvarchar](100) NULL,
    [createdate] [datetime] NULL
)
GO
-- The work city the join/leave trend filters on; the view takes the new column in.
ALTER TABLE [dbo].[hr_profiles] ADD [workcity] [nvarchar](100) NULL
GO
ALTER VIEW [dbo].[v_profile] AS
SELECT p.*, d.fulldeptname, p.title AS stafftitle, p.htend AS expireto, p.status AS staffstatus, p.dept AS deptname
FROM hr_profiles p LEFT JOIN hr_dept d ON p.deptid = d.id
GO


-- == Employee history records ==
-- One history entry of an employee; types is edu, works, tech, promote, jc or other, and the four text
-- columns hold what the kind's labels name. hr_1_edu and the import write 1900-1-1 for an empty date.
CREATE TABLE [dbo].[hr_6](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [staffid] [int] NULL,
    [types] [nvarchar](20) NULL,
    [from1] [datetime] NULL,
    [to1] [datetime] NULL,
    [school] [nvarchar](200) NULL,
    [company] [nvarchar](200) NULL,
    [degree] [nvarchar](200) NULL,
    [majorin] [nvarchar](200) NULL,
    [note] [ntext] NULL,
    [attach1] [nvarchar](500) NULL,
    [attach2] [nvarchar](500) NULL,
    [filename1] [nvarchar](200) NULL,
    [filename2] [nvarchar](200) NULL,
    [isfix] [int] NULL
)
GO

-- == Salary ==
CREATE TABLE [dbo].[hr_salary](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [displayname] [nvarchar](200) NULL,
    [staffcode] [nvarchar](50) NULL,
    [dept] [nvarchar](100) NULL,
    [basic] [float] NULL,
    [overtime] [float] NULL,
    [bonus] [float] NULL,
    [othersubsidy] [float] NULL,
    [highsubsidy] [float] NULL,
    [fullday] [float] NULL,
    [retire] [float] NULL,
    [medical] [float] NULL,
    [unemployeed] [float] NULL,
    [housing] [float] NULL,
    [nosalary] [float] NULL,
    [tax] [float] NULL,
    [adjust] [float] NULL,
    [total] [float] NULL,
    [year] [int] NULL,
    [month] [int] NULL
)
GO


-- == Shifts and attendance ==
-- Shift types (bc.aspx) and each employee's shift per day (bc_list.aspx, ajax/bc_op.ashx); attendance
-- types (hr_kqtype.aspx) and marks per day (hr_kqlist.aspx, ajax/kq_op.ashx). datetime holds midnight.
CREATE TABLE [dbo].[hr_bc](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] [nvarchar](50) NULL,
    [value1] [nvarchar](50) NULL,
    [value2] [nvarchar](50) NULL,
    [color] [nvarchar](20) NULL
)
GO
CREATE TABLE [dbo].[hr_bc_list](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [displayname] [nvarchar](200) NULL,
    [staffcode] [nvarchar](50) NULL,
    [datetime] [datetime] NULL,
    [name] [nvarchar](50) NULL,
    [color] [nvarchar](20) NULL
)
GO
CREATE TABLE [dbo].[hr_kqtype](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [fullname] [nvarchar](100) NULL,
    [name] [nvarchar](50) NULL,
    [note] [nvarchar](500) NULL,
    [color] [nvarchar](20) NULL
)
GO
CREATE TABLE [dbo].[hr_kq_list](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [displayname] [nvarchar](200) NULL,
    [staffcode] [nvarchar](50) NULL,
    [datetime] [datetime] NULL,
    [name] [nvarchar](50) NULL,
    [color] [nvarchar](20) NULL
)
GO


-- == Training ==
-- Courses (hr_courses, with their enrolments hr_course_users and attachments hr_course_doc) and the older
-- sessions on the training calendar (hr_courses_detail, with their attendees hr_learning_users).
CREATE TABLE [dbo].[hr_courses](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [courseno] [nvarchar](100) NULL,
    [coursename] [nvarchar](200) NULL,
    [faceto] [nvarchar](100) NULL,
    [coursetype] [nvarchar](100) NULL,
    [types] [nvarchar](100) NULL,
    [coursedate] [datetime] NULL,
    [begintime] [datetime] NULL,
    [during] [nvarchar](100) NULL,
    [organize] [nvarchar](200) NULL,
    [place] [nvarchar](200) NULL,
    [teacher] [nvarchar](100) NULL,
    [number] [nvarchar](50) NULL,
    [fee] [nvarchar](50) NULL,
    [freq] [nvarchar](50) NULL,
    [purpose] [nvarchar](max) NULL,
    [opusername] [nvarchar](100) NULL,
    [createdate] [datetime] NULL DEFAULT (getdate()),
    [lastupdate] [datetime] NULL,
    [lastopusername] [nvarchar](100) NULL,
    [isdelete] [int] NOT NULL DEFAULT ((0))
)
GO
CREATE TABLE [dbo].[hr_course_users](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [lid] [int] NOT NULL,
    [uid] [int] NOT NULL,
    [cno] [nvarchar](100) NULL,
    [username] [nvarchar](100) NULL,
    [displayname] [nvarchar](200) NULL,
    [dept] [nvarchar](100) NULL,
    [title] [nvarchar](200) NULL,
    [staffcode] [nvarchar](50) NULL
)
GO
CREATE TABLE [dbo].[hr_course_doc](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [docid] [int] NOT NULL,
    [guid] [nvarchar](50) NULL,
    [courseid] [int] NULL
)
GO
CREATE TABLE [dbo].[hr_courses_detail](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [courseno] [nvarchar](100) NULL,
    [coursename] [nvarchar](200) NULL,
    [faceto] [nvarchar](100) NULL,
    [coursetype] [nvarchar](100) NULL,
    [types] [nvarchar](100) NULL,
    [purpose] [nvarchar](max) NULL,
    [during] [nvarchar](100) NULL,
    [organize] [nvarchar](200) NULL,
    [teacher] [nvarchar](100) NULL,
    [fee] [nvarchar](50) NULL,
    [number] [nvarchar](50) NULL,
    [place] [nvarchar](200) NULL,
    [opusername] [nvarchar](100) NULL,
    [datetime] [datetime] NULL
)
GO
CREATE TABLE [dbo].[hr_learning_users](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [uid] [int] NOT NULL,
    [lid] [int] NOT NULL,
    [cno] [nvarchar](100) NULL
)
GO


-- == Recruiting ==
-- Résumé categories, the résumé library, candidates (hr_jobs, whose form columns are the ids of
-- job_job_addedit's pnl_part1), and stored files (hr_docs) with the candidates' links to them.
CREATE TABLE [dbo].[hr_jl_cat](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] [nvarchar](100) NOT NULL,
    [issys] [int] NOT NULL DEFAULT ((0)),
    [orderid] [int] NOT NULL DEFAULT ((0))
)
GO
CREATE TABLE [dbo].[hr_jl_database](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [adddate] [datetime] NULL,
    [opusername] [nvarchar](100) NULL,
    [docid] [int] NULL,
    [filename] [nvarchar](200) NULL,
    [note] [nvarchar](500) NULL,
    [jianlisource] [nvarchar](100) NULL,
    [wantsalary] [nvarchar](100) NULL,
    [wantdept] [nvarchar](100) NULL,
    [wanttitle] [nvarchar](100) NULL,
    [ms1date] [datetime] NULL,
    [ms1people] [nvarchar](100) NULL,
    [ms1result] [nvarchar](50) NULL,
    [ms2date] [datetime] NULL,
    [ms2people] [nvarchar](100) NULL,
    [ms2result] [nvarchar](50) NULL,
    [ms3date] [datetime] NULL,
    [ms3people] [nvarchar](100) NULL,
    [ms3result] [nvarchar](50) NULL,
    [catid] [int] NULL,
    [jianlistatus] [nvarchar](50) NULL,
    [isimportant] [int] NOT NULL DEFAULT ((0)),
    [isnotice] [int] NOT NULL DEFAULT ((0)),
    [isarchive] [int] NOT NULL DEFAULT ((0)),
    [isdeleted] [int] NOT NULL DEFAULT ((0))
)
GO
CREATE TABLE [dbo].[hr_job_doc](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [docid] [int] NULL,
    [guid] [nvarchar](50) NULL,
    [jobid] [int] NULL
)
GO
CREATE TABLE [dbo].[hr_jobs](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [opusername] [nvarchar](100) NULL,
    [opdatetime] [datetime] NULL,
    [lastupdate] [datetime] NULL,
    [lastopusername] [nvarchar](100) NULL,
    [avtor] [nvarchar](500) NULL,
    [isdelete] [int] NOT NULL DEFAULT ((0)),
    [iszz] [int] NOT NULL DEFAULT ((0)),
    [jianlistatus] [nvarchar](50) NULL DEFAULT (N'待安排'),
    [msr] [nvarchar](100) NULL,
    [mssj] [datetime] NULL,
    [username] [nvarchar](100) NULL,
    [sex] [nvarchar](10) NULL,
    [age] [nvarchar](50) NULL,
    [study] [nvarchar](100) NULL,
    [mobile] [nvarchar](100) NULL,
    [email] [nvarchar](200) NULL,
    [qq] [nvarchar](100) NULL,
    [height] [nvarchar](50) NULL,
    [weight] [nvarchar](50) NULL,
    [nation] [nvarchar](100) NULL,
    [marry] [nvarchar](50) NULL,
    [politics] [nvarchar](100) NULL,
    [address] [nvarchar](200) NULL,
    [address2] [nvarchar](200) NULL,
    [graduate] [nvarchar](200) NULL,
    [majorin] [nvarchar](200) NULL,
    [english] [nvarchar](100) NULL,
    [jsj] [nvarchar](100) NULL,
    [wantjob] [nvarchar](200) NULL,
    [workyear] [nvarchar](100) NULL,
    [dept] [nvarchar](100) NULL,
    [hopetitle] [nvarchar](100) NULL,
    [hopeindustry] [nvarchar](200) NULL,
    [wantworkplace] [nvarchar](200) NULL,
    [currentsalary] [nvarchar](100) NULL,
    [wantsalary] [nvarchar](100) NULL,
    [canjoinin] [nvarchar](100) NULL,
    [lastestcompany] [nvarchar](200) NULL,
    [lastesttitle] [nvarchar](200) NULL,
    [jianlisource] [nvarchar](100) NULL,
    [note] [ntext] NULL,
    [edu] [ntext] NULL,
    [workjl] [ntext] NULL,
    [jyzs] [ntext] NULL,
    [selfcomm] [ntext] NULL
)
GO


-- == Reports and charts ==


-- == Settings, templates and PDF ==


-- == Employee self-service ==


-- == User administration ==
CREATE TABLE [dbo].[users_dept](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [catname] [nvarchar](200) NULL,
    [orderid] [int] NULL,
    [parentid] [int] NULL
)
GO


-- == Other admin pages ==
-- The helpdesk inventory that /helpdesk/helpdesk/Import_Data.aspx fills from Excel (the ids come from the file);
-- every other column holds the text of its cell.
CREATE TABLE [dbo].[helpdesk_pc](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [pcname] [nvarchar](200) NULL,
    [assettag] [nvarchar](200) NULL,
    [spec] [nvarchar](200) NULL,
    [serial] [nvarchar](200) NULL,
    [enduser] [nvarchar](200) NULL,
    [dept] [nvarchar](200) NULL,
    [usetype] [nvarchar](200) NULL,
    [usestatus] [nvarchar](200) NULL,
    [os] [nvarchar](200) NULL,
    [office] [nvarchar](200) NULL,
    [belongto] [nvarchar](200) NULL,
    [storeplace] [nvarchar](200) NULL,
    [ip] [nvarchar](200) NULL,
    [mac] [nvarchar](200) NULL,
    [mainboardserialno] [nvarchar](200) NULL,
    [mainboardmanufacture] [nvarchar](200) NULL,
    [buydate] [nvarchar](200) NULL,
    [expiredate] [nvarchar](200) NULL,
    [prezver1] [nvarchar](200) NULL,
    [prezver2] [nvarchar](200) NULL,
    [display] [nvarchar](200) NULL,
    [cpu] [nvarchar](200) NULL,
    [mem] [nvarchar](200) NULL,
    [harddisk] [nvarchar](200) NULL,
    [mouse] [nvarchar](200) NULL,
    [keyboard] [nvarchar](200) NULL,
    [cd] [nvarchar](200) NULL,
    [netcard] [nvarchar](200) NULL,
    [sound] [nvarchar](200) NULL,
    [note] [nvarchar](max) NULL
)
GO
CREATE TABLE [dbo].[helpdesk_pc_asset](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [assetname] [nvarchar](200) NULL,
    [manufacturer] [nvarchar](200) NULL,
    [ip] [nvarchar](200) NULL,
    [mac] [nvarchar](200) NULL,
    [types] [nvarchar](200) NULL,
    [usestatus] [nvarchar](200) NULL,
    [belongto] [nvarchar](200) NULL,
    [dept] [nvarchar](200) NULL,
    [enduser] [nvarchar](200) NULL,
    [connecttype] [nvarchar](200) NULL,
    [serialno] [nvarchar](200) NULL,
    [storeplace] [nvarchar](200) NULL,
    [buydate] [nvarchar](200) NULL,
    [expiredate] [nvarchar](200) NULL,
    [provider] [nvarchar](200) NULL,
    [price] [nvarchar](200) NULL,
    [contactname] [nvarchar](200) NULL,
    [contacttel] [nvarchar](200) NULL,
    [prev1] [nvarchar](200) NULL,
    [prev2] [nvarchar](200) NULL,
    [notes] [nvarchar](max) NULL
)
GO
CREATE TABLE [dbo].[helpdesk_software](
    [id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [softwarename] [nvarchar](200) NULL,
    [manufacturer] [nvarchar](200) NULL,
    [serialno] [nvarchar](200) NULL,
    [types] [nvarchar](200) NULL,
    [belongto] [nvarchar](200) NULL,
    [dept] [nvarchar](200) NULL,
    [version] [nvarchar](200) NULL,
    [limitedusers] [nvarchar](200) NULL,
    [buydate] [nvarchar](200) NULL,
    [expiredate] [nvarchar](200) NULL,
    [contactname] [nvarchar](200) NULL,
    [contacttel] [nvarchar](200) NULL,
    [price] [nvarchar](200) NULL,
    [lng] [nvarchar](200) NULL,
    [os] [nvarchar](200) NULL,
    [db] [nvarchar](200) NULL,
    [prev1] [nvarchar](200) NULL,
    [prev2] [nvarchar](200) NULL,
    [notes] [nvarchar](max) NULL
)
GO

-- == Last: the staff archive (Staff records) ==
-- del_staff.aspx copies into it with insert ... select *: made last, it has every column of hr_profiles in their order.
SELECT * INTO [dbo].[hr_profiles2] FROM [dbo].[hr_profiles] WHERE 1=0
GO
