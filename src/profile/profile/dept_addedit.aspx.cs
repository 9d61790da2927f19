/*
 * Adds, edits and deletes departments in hr_dept. It is a tree in which each row keeps its parent
 * id, a path of ids wrapped in dots and a full name joined with '/'. A treeid in the query string
 * puts the page in edit mode and loads that row; without it the page adds a child of the parent
 * picked in the drop-down. Adding inserts the row and then derives its path from the parent.
 * Editing updates the row, then rewrites the path and full name of the department and all its
 * descendants. All three actions need the administrators role.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class dept_addedit : System.Web.UI.Page
    {
        /// <summary>
        /// Id of the department being edited, with "0" for adding. A non-numeric treeid also
        /// becomes "0", which the form-filling code treats like adding.
        /// </summary>
        private string treeid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["treeid"] != null)
            {
                int parsedId;
                treeid = int.TryParse(Request.QueryString["treeid"], out parsedId) ? parsedId.ToString() : "0";
                add.Visible = false;
                edit.Visible = true;
                del.Visible = true;
            }
            else
            {
                add.Visible = true;
                edit.Visible = false;
                del.Visible = false;
            }

            // Non-administrators see none of the action buttons; each click handler checks the
            // role again.
            if (!UserHelper.IsInRole("administrators"))
            {
                add.Visible = false;
                edit.Visible = false;
                del.Visible = false;
            }

            if (!Page.IsPostBack)
            {

                BindDropdownList();

                // Clears any default selection before choosing the remembered or stored parent.
                ddl_parentname.SelectedIndex = -1;



                if (treeid == "0")
                {
                    try
                    {
                        // When adding, the parent used by the last add or edit in this session is
                        // preselected. FindByValue returns null for a value no longer listed, and
                        // the empty catch then leaves nothing selected.
                        if (Session["pid"] != null)
                        {

                            ddl_parentname.Items.FindByValue(Session["pid"].ToString()).Selected = true;

                        }
                    }
                    catch
                    { }
                }
                else
                {
                    DataRow dr = DBHelper.Instance.ExeDataSet(" select * from hr_dept  where id=" + treeid).Tables[0].Rows[0];
                    txt_deptname.Text = dr["deptname"].ToString();

                    txt_orderid.Text = dr["orderid"].ToString();
                    string parentid = dr["pid"].ToString();
                    try
                    {

                        // A stored parent that is missing from the drop-down likewise leaves
                        // nothing selected.
                        ddl_parentname.Items.FindByValue(parentid).Selected = true;
                    }
                    catch
                    { }
                }



            }
        }

        /// <summary>
        /// Inserts the department, reads its new id from scope_identity, then sets its path and
        /// full name from the parent.
        /// </summary>
        protected void add_Click(object sender, EventArgs e)
        {
            if (!UserHelper.IsInRole("administrators")) return;

            string PageName = txt_deptname.Text;
            string ParentID = "0";
            if (ddl_parentname.SelectedItem != null) { ParentID = ddl_parentname.SelectedItem.Value; }

            string orderid = txt_orderid.Text;

            // Remembered so the next add preselects the same parent.
            Session["pid"] = ParentID;



            SqlParameter ID = new SqlParameter("@id", System.Data.SqlDbType.Int);

            ID.Direction = ParameterDirection.Output;


            string sql = "insert into hr_dept(deptname,pid,orderid) values(@pagename,@parentid,@orderid)  select scope_identity();";

            SqlParameter[] pms = { new SqlParameter("@pagename", PageName), new SqlParameter("@ParentID", ParentID), new SqlParameter("@orderid", orderid), ID };
            object new_scope_id = DBHelper.Instance.ExeScalar(sql, pms);


            // A top-level department gets path "." + id + "." (id 12 gives ".12.") and an empty
            // full name.
            if (ParentID == "0")
            {

                DBHelper.Instance.ExeNonquery(" update hr_dept set fulldeptname='', path='." + new_scope_id + ".' where id=" + new_scope_id);
            }
            else
            {
                // A child gets the parent path + id + "." and the parent full name + "/" + its
                // name. Under top-level parent ".3.", new id 12 named Sales gets ".3.12." and
                // "/Sales".
                SqlParameter[] pathParms = { new SqlParameter("@parentid", ParentID), new SqlParameter("@pagename", PageName) };
                DBHelper.Instance.ExeNonquery(@" 
                      declare @path nvarchar(200)   
                      declare @fulldeptname nvarchar(1000)
                      select @path=path, @fulldeptname=fulldeptname from hr_dept where id=@parentid ;
                      update hr_dept set path=@path+'" + new_scope_id + ".', fulldeptname=@fulldeptname+'/'+@pagename where id=" + new_scope_id, pathParms);
            }

            this.Page.RegisterStartupScript("pop", "<script>alert('操作成功');parent.location.href='staff_dept_list.aspx';</script>");


        }

        /// <summary>
        /// Renames, reorders or moves the department in treeid. A move is refused when the target
        /// parent is the department itself or one of its descendants. The SQL rejects a name
        /// already used by a sibling under the target parent. On success, the paths and full names
        /// of the department and its subtree are rewritten.
        /// </summary>
        protected void edit_Click(object sender, EventArgs e)
        {
            if (!UserHelper.IsInRole("administrators")) return;

            string catname = txt_deptname.Text;
            string parentid = (ddl_parentname.SelectedItem == null) ? "0" : ddl_parentname.SelectedItem.Value;

            // An empty order value becomes "0".
            string orderid = (txt_orderid.Text == "") ? "0" : txt_orderid.Text;
            Session["pid"] = parentid;


            if (treeid == parentid)
            {

                Helper.Result(this, "无法将自己部门移动到自己部门中");

                return;
            }


            /// 计算所有路径

            string currentPath = "";
            string currentFullpath = "";


            string modifyPath = "";//要修改的目录
            string modifyFullpath = "";//要修改的目录



            SqlDataReader dr1 = DBHelper.Instance.ExeDataReader("select path, fulldeptname from hr_dept where id=" + treeid);
            dr1.Read();
            currentPath = dr1["path"].ToString();
            currentFullpath = dr1["fulldeptname"].ToString();
            dr1.Close();
            // Parent "0" means top level, with path ".", so the new path becomes "." + id + ".".
            if (ddl_parentname.SelectedItem.Value != "0")
            {
                SqlDataReader dr2 = DBHelper.Instance.ExeDataReader("select path,fulldeptname from hr_dept where id=" + int.Parse(ddl_parentname.SelectedItem.Value));
                dr2.Read();
                modifyPath = dr2["path"].ToString();
                modifyFullpath = dr2["fulldeptname"].ToString();
                dr2.Close();
            }
            else
            {
                modifyPath = ".";//要修改的目录
                modifyFullpath = "";//要修改的目录
            }
            // Because paths begin and end with dots, this prefix test finds exactly the
            // descendants: current ".3.12." matches target ".3.12.40." but not ".3.120.".
            if (modifyPath.StartsWith(currentPath))
            {
                Helper.Result(this, "无法将自己部门移动到自己部门中");
                return;
            }



            SqlParameter[] pms ={
                                 new SqlParameter("@newcatname",catname),
                                 new SqlParameter("@newparentid",parentid),
                                  new SqlParameter("@orderid",orderid),
                                 new SqlParameter("@currentid",treeid)

                                       };



            // Returns 1 when the row was updated and -1 on a name clash. If the parent is
            // unchanged, the clash check skips the row itself, and the order is still saved before
            // -1 is returned.
            string sql = @"
                
 
declare @parentid int
declare @pagename nvarchar(500)
  

select @pagename=deptname, @parentid=pid from hr_dept where id=@currentid

if(@parentid!=@newparentid)
 begin
 if(not exists( select * from hr_dept where pid=@newparentid and deptname=@newcatname))
  begin
    update hr_dept set deptname=@newcatname,pid=@newparentid ,orderid=@orderid    where id=@currentid
  select 1  
  end
 else
begin
 select -1
end

end

else

begin
/* 自己类别更新 */
 
if(not exists( select * from hr_dept where pid=@newparentid and deptname=@newcatname and id<>@currentid ))
 begin
    update hr_dept set deptname=@newcatname, orderid=@orderid where id=@currentid
   select 1  

 end
  else

begin
    update hr_dept set   orderid=@orderid   where id=@currentid
select -1
end
 
end
 
   ";



            object result = DBHelper.Instance.ExeScalar(sql, pms);
            //更改自己

            if (result == DBNull.Value || result == null)
            {
                Helper.Result(this, "系统发生错误，请联系管理员");
                return;
            }

            // Only a positive result goes on to the path rewrite; -1 stops before any path
            // changes.
            if (int.Parse(result.ToString()) > 0)
            {

            }
            else
            {
                Helper.Result(this, "操作失败，类别名称已经存在");
                return;
            }





            // For example, moving id 12 under a parent with path ".5." gives ".5.12.", and its
            // full name becomes the parent's full name + "/" + the new name.
            string NewestPath = modifyPath + treeid + ".";
            string NewestFullpath = modifyFullpath + "/" + catname;


            // 必须修改所有的子路径（只改自己和下级，全称只换开头自己这一段；顶级部门的全称为空，下级全称不变）

            string sql1 = @" update hr_dept set   path=replace(path,'" + currentPath + "','" + NewestPath + "'), fulldeptname=@fullpath+substring(fulldeptname,@start,1000) where path like @path+'%'";


            // Every row whose path starts with the old path gets that path swapped for the new
            // one. Its full name keeps whatever follows the old full name, behind the new one.
            // With old full name "/A" (start 3) and new "/X/A2", child "/A/B" becomes "/X/A2/B".
            DBHelper.Instance.ExeNonquery(sql1, new SqlParameter("@fullpath", currentFullpath == "" ? "" : NewestFullpath), new SqlParameter("@start", currentFullpath.Length + 1), new SqlParameter("@path", currentPath));



            //对自己最后要单独定义
            string sql2 = " update hr_dept set path='" + NewestPath + "', fulldeptname='" + NewestFullpath.Replace("'", "''") + "' where id=" + treeid;
            // Sets the edited row itself directly, after the bulk update.
            DBHelper.Instance.ExeNonquery(sql2);

            // Employee profiles keep a copy of the department name by deptid, so it is refreshed
            // to the new name.
            string sql3= " update hr_profiles set dept='" + txt_deptname.Text.Replace("'", "''") + "' where deptid="+treeid;
            DBHelper.Instance.ExeNonquery(sql3);




            this.Page.RegisterStartupScript("pop", "<script>alert('操作成功');parent.location.href='staff_dept_list.aspx';</script>");

        }
        /// <summary>
        /// Fills the parent drop-down with the department data laid out as a tree.
        /// </summary>
        protected void BindDropdownList()
        {
            DataTable dt = PageTreeHelper.GetDeptData();
            //生成树型目录结构
            PageTreeHelper.CreateLevelDropDown(ddl_parentname, dt);


        }



        /// <summary>
        /// Removes only departments without children, and the pid!=0 condition keeps top-level
        /// departments from being deleted.
        /// </summary>
        protected void del_Click(object sender, EventArgs e)
        {
            if (!UserHelper.IsInRole("administrators")) return;
            if (Convert.ToInt32(DBHelper.Instance.ExeScalar("select count(*) from hr_dept where pid=@id", new SqlParameter("@id", treeid))) > 0)
            {
                Helper.Result(this, "请先删除下级部门");
                return;
            }

            DBHelper.Instance.ExeNonquery("delete from hr_dept where pid!=0 and id=" + treeid);

            this.Page.RegisterStartupScript("pop", "<script>alert('操作成功');parent.location.href='staff_dept_list.aspx';</script>");

        }
 
    }
}
