-- Rows the jobs need to start (T-SQL, batches separated by GO lines).
-- == Core ==
-- The administrator admin / 123456 (Helper.Encrypt of 123456), and the roles HrConst and RoleHelper name.
INSERT INTO users_users(username, password, displayname, email, department) VALUES ('admin', 'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C', N'管理员', 'admin@example.com', N'总公司')
INSERT INTO users_roles(rolename) VALUES ('administrators')
INSERT INTO users_roles(rolename) VALUES ('hr manager')
INSERT INTO users_roles(rolename) VALUES ('hr profile')
INSERT INTO users_roles(rolename) VALUES ('hr salary')
INSERT INTO users_roles(rolename) VALUES ('hr job')
INSERT INTO users_roles(rolename) VALUES ('hr learning')
INSERT INTO users_roles(rolename) VALUES ('kq')
INSERT INTO users_roles(rolename) VALUES ('staff')
INSERT INTO users_roles(rolename) VALUES ('contract')
INSERT INTO users_roles(rolename) VALUES ('learning')
INSERT INTO users_roles(rolename) VALUES ('job')
INSERT INTO users_roles(rolename) VALUES ('reporting')
INSERT INTO users_roles(rolename) VALUES ('joinleave')
INSERT INTO users_roles(rolename) VALUES ('salary')
INSERT INTO users_usersinroles(uid, rolename) VALUES (1, 'administrators')
GO
-- A root department (pid 0) and one under it.
INSERT INTO hr_dept(pid, deptname, fulldeptname, path, orderid) VALUES (0, N'总公司', '', '.1.', 0)
INSERT INTO hr_dept(pid, deptname, fulldeptname, path, orderid) VALUES (1, N'人事部', N'/人事部', '.1.2.', 0)
GO
-- One employee, who logs in to self-service with staff code 1001 and password 123456.
INSERT INTO hr_profiles(staffcode, pwd, displayname, sex, deptid, dept, status, prop, joinin, email)
VALUES ('1001', 'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C', N'张三', N'男', 2, N'人事部', N'在职', N'全职', '2020-03-01', 'zhangsan@example.com')
GO

-- == Staff records ==
-- The choice lists of the profile form and the staff list (hr_config), and the departments of the staff picker.
INSERT INTO hr_config(types, name, orderid) VALUES ('office', N'总部办公室', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('office', N'分公司办公室', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('title', N'经理', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('title', N'主管', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('title', N'专员', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('study', N'大专', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('study', N'本科', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('study', N'硕士', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('position', N'初级', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('position', N'中级', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('position', N'高级', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('rank', N'P1', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('rank', N'P2', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('rank', N'P3', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('idcardtype', N'身份证', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('idcardtype', N'护照', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('politics', N'群众', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('politics', N'党员', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('jianlisource', N'招聘网站', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('jianlisource', N'内部推荐', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('dept', N'总公司', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('dept', N'人事部', 1)
GO


-- == Staff import, export and printing ==


-- == Departments and department rights ==


-- == Contracts ==
-- The contract types and states the contract pages list (the first state is preselected).
INSERT INTO hr_config(types, name, orderid) VALUES ('contracttype', N'劳动合同', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('contracttype', N'劳务合同', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('contracttype', N'保密协议', 3)
INSERT INTO hr_config(types, name, orderid) VALUES ('contractstatus', N'有效', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('contractstatus', N'到期', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('contractstatus', N'终止', 3)
GO


-- == Joining, leaving and regularisation ==


-- == Employee history records ==
-- The history summary of the seeded employee, which the entry form and the history tabs update.
INSERT INTO hr_history(uid) VALUES (1)
GO

-- == Salary ==


-- == Shifts and attendance ==
-- The department of the seeded employee in the department list of the calendars (hr_config types dept).
INSERT INTO hr_config(types, name, orderid) SELECT 'dept', N'人事部', 0 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='dept' AND name=N'人事部')
GO


-- == Training ==


-- == Recruiting ==
-- Look-up lists of the recruiting pages, and one résumé category.
INSERT INTO hr_config(types, name, orderid) VALUES ('wantsalary', N'3000-5000', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('wantsalary', N'5000-8000', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('wantsalary', N'8000以上', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('wanttitle', N'专员', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('wanttitle', N'主管', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('wanttitle', N'经理', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('wantdept', N'人事部', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('wantdept', N'销售部', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('wantdept', N'技术部', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('hopetitle', N'专员', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('hopetitle', N'主管', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('hopetitle', N'经理', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('workyear', N'应届', 0)
INSERT INTO hr_config(types, name, orderid) VALUES ('workyear', N'1-3年', 1)
INSERT INTO hr_config(types, name, orderid) VALUES ('workyear', N'3-5年', 2)
INSERT INTO hr_config(types, name, orderid) VALUES ('workyear', N'5年以上', 3)
-- Lists other parts use too: each row only where it is not there yet.
INSERT INTO hr_config(types, name, orderid) SELECT 'dept', N'人事部', 0 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='dept' AND name=N'人事部')
INSERT INTO hr_config(types, name, orderid) SELECT 'dept', N'销售部', 1 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='dept' AND name=N'销售部')
INSERT INTO hr_config(types, name, orderid) SELECT 'dept', N'技术部', 2 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='dept' AND name=N'技术部')
INSERT INTO hr_config(types, name, orderid) SELECT 'study', N'大专', 0 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='study' AND name=N'大专')
INSERT INTO hr_config(types, name, orderid) SELECT 'study', N'本科', 1 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='study' AND name=N'本科')
INSERT INTO hr_config(types, name, orderid) SELECT 'study', N'硕士', 2 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='study' AND name=N'硕士')
INSERT INTO hr_config(types, name, orderid) SELECT 'jianlisource', N'招聘网站', 0 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='jianlisource' AND name=N'招聘网站')
INSERT INTO hr_config(types, name, orderid) SELECT 'jianlisource', N'内部推荐', 1 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='jianlisource' AND name=N'内部推荐')
INSERT INTO hr_config(types, name, orderid) SELECT 'jianlisource', N'校园招聘', 2 WHERE NOT EXISTS (SELECT * FROM hr_config WHERE types='jianlisource' AND name=N'校园招聘')
INSERT INTO hr_jl_cat(name, issys, orderid) VALUES (N'未分类', 1, 0)
GO


-- == Reports and charts ==


-- == Settings, templates and PDF ==


-- == Employee self-service ==


-- == User administration ==
-- The departments users are chosen from.
INSERT INTO users_dept(catname, orderid) VALUES (N'总公司', 0)
INSERT INTO users_dept(catname, orderid) VALUES (N'人事部', 1)
GO


-- == Other admin pages ==

