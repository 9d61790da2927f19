/*
 * Adds, edits and deletes departments in a tree stored in `hr_dept`. Each row keeps `pid` for its
 * parent, a `path` made of ancestor ids and its own id between dots (such as `.3.12.`), and a
 * `fulldeptname` of slash-joined names. A `treeid` in the query string switches the page from add
 * mode to edit or delete mode for that row. Saving an edit first renames or moves the row in SQL,
 * then rewrites `path` and `fulldeptname` for the row and every descendant whose path begins with
 * the old one. Session `pid` keeps the last parent chosen so that repeated adds default to it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace profile.profile
{
    public class staff_dept_addedit : System.Web.UI.Page
    {
        protected TextBox txt_deptname;
        protected DropDownList ddl_parentname;
        protected TextBox txt_orderid;
        protected Button add;
        protected Button edit;
        protected Button del;

        /// <summary>
        /// "0" means add mode. A `treeid` that is not numeric also becomes "0", but it still leaves
        /// the page in edit mode.
        /// </summary>
        private string treeid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {

             

         

            
            if (Request.QueryString["treeid"] != null)
            {
                int id;
                treeid = int.TryParse(Request.QueryString["treeid"], out id) ? id.ToString() : "0";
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

            // Hiding the buttons is paired with a role check inside each handler, so a postback
            // from a user who is not an administrator also does nothing.
            if (!UserHelper.IsInRole("administrators"))
            {
                add.Visible = false;
                edit.Visible = false;
                del.Visible = false;
            }

            if (!this.Page.IsPostBack)
            {
                // The dropdown must be filled before a value can be selected in it.
                BindDropdownList();

                ddl_parentname.SelectedIndex = -1;
                if (treeid == "0")
                {
                    try
                    {
                        if (Session["pid"] != null)
                        {
                            // `FindByValue` returns null when the id is not in the list, and the
                            // resulting exception is swallowed, so no parent is preselected.
                            ddl_parentname.Items.FindByValue(Session["pid"].ToString()).Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Throws if no department has this id, because `Rows[0]` does not exist.
                    DataRow dr = DBHelper.Instance.ExeDataSet(" select * from hr_dept  where id="+treeid).Tables[0].Rows[0];
                    txt_deptname.Text = dr["deptname"].ToString();
                    txt_orderid.Text = dr["orderid"].ToString();

                    string parentid = dr["pid"].ToString();

                    try
                    {

                        ddl_parentname.Items.FindByValue(parentid).Selected = true;
                    }
                    catch
                    {

                    }
                }

            }


        }

        protected void add_Click(object sender, EventArgs e)
        {
            if (!UserHelper.IsInRole("administrators")) return;
            string pagename = txt_deptname.Text;
            string parentid = ddl_parentname.SelectedItem.Value;
            string orderid = txt_orderid.Text;

            Session["pid"] = parentid;

            //add

            SqlParameter ids = new SqlParameter("@id", SqlDbType.Int);
            ids.Direction = ParameterDirection.Output;

            // The insert and the `scope_identity()` select run in one batch, so the scalar
            // returned is the new row's id.
            string strSQL = "insert into hr_dept(deptname,pid,orderid) values(@pagename,@parentid,@orderid)  select scope_identity();";
            SqlParameter[] arrParam ={
                                        new SqlParameter("@pagename",pagename),
                                        new SqlParameter("@ParentID",parentid),
                                        new SqlParameter("@orderid",orderid),
                                        ids
                                        
                                    };

            object newid;
            newid = DBHelper.Instance.ExeScalar(strSQL, arrParam);

            if (parentid == "0")
            {
                // A top-level department gets an empty full name and a path of only its own id;
                // for example, new id 12 gives `.12.`.
                DBHelper.Instance.ExeNonquery(" update hr_dept set fulldeptname='', path='." + newid + ".' where id="+ newid);
            }
            else
            {
                SqlParameter[] pathParam ={
                                        new SqlParameter("@parentid",parentid),
                                        new SqlParameter("@newid",newid.ToString()),
                                        new SqlParameter("@deptname",pagename)
                                    };
                // A child extends its parent's values. With a parent path of `.3.` and new id 12,
                // the path becomes `.3.12.`. The full name becomes the parent's full name plus `/`
                // plus the new name, which is `/Name` when the parent is top-level with an empty
                // full name.
                DBHelper.Instance.ExeScalar(@" 
                      declare @path nvarchar(200)   
                      declare @fulldeptname nvarchar(1000)
                      select @path=path, @fulldeptname=fulldeptname from hr_dept where id=@parentid ;
                      update hr_dept set path=@path+@newid+'.', fulldeptname=@fulldeptname+'/'+@deptname where id=@newid", pathParam);
            }

            
            
            Helper.Result(this, "添加成功", "staff_dept_addedit.aspx");
        }


        protected void edit_Click(object sender, EventArgs e)
        {
            if (!UserHelper.IsInRole("administrators")) return;
            string deptname = txt_deptname.Text;
            string parentid = ddl_parentname.SelectedItem == null ?  "0": ddl_parentname.SelectedItem.Value;
            string orderid = txt_orderid.Text == "" ? "0" : txt_orderid.Text;

            Session["pid"] = parentid;

            // Rejects choosing the department itself as its own parent.
            if (treeid == parentid)
            {
                Helper.Result(this, "无法将自己部门移动到自己部门中");
            }
            else
            {
                string currentpath = "";
                string currentfulldeptname="";
                string newparentpath = "";
                string newparentfulldeptname = "";

                SqlDataReader reader = DBHelper.Instance.ExeDataReader("select path, fulldeptname from hr_dept where id=" + treeid);
                reader.Read();
                currentpath = reader["path"].ToString();
                currentfulldeptname = reader["fulldeptname"].ToString();
                reader.Close();

                if (ddl_parentname.SelectedItem.Value != "0")
                {

                    int newparentid;
                    int.TryParse(ddl_parentname.SelectedItem.Value, out newparentid);
                    reader = DBHelper.Instance.ExeDataReader("select path,fulldeptname from hr_dept where id=" + newparentid);
                    reader.Read();
                    newparentpath = reader["path"].ToString();
                    newparentfulldeptname = reader["fulldeptname"].ToString();
                    reader.Close();
                }
                else
                {
                    // Moving to the root uses `.` as the parent path, so the department's new path
                    // becomes `.<id>.`, the same shape that an add gives.
                    newparentpath = ".";
                    newparentfulldeptname = "";
                }
                // Blocks moving a department under one of its own descendants. For example, with a
                // current path of `.3.12.`, a new parent at `.3.12.40.` starts with that path. The
                // trailing dot keeps `.3.1.` from matching `.3.12.`.
                if (newparentpath.StartsWith(currentpath))
                {
                    Helper.Result(this, "无法将自己部门移动到自己部门中");
                    return;
                }

                //update

                SqlParameter[] arrParam ={
                                        new SqlParameter("@newcatname",deptname),
                                        new SqlParameter("@newparentid",parentid),
                                       new SqlParameter("@orderid",orderid),
                                        new SqlParameter("@currentid",treeid)
                                    };

                // When the parent changes, the row is renamed and moved only if the new parent has
                // no child with the same name, and the batch returns 1; otherwise it returns -1
                // and changes nothing. When the parent is unchanged, the sibling check excludes
                // the row itself. On a name clash the batch still saves `orderid` but returns -1.
                string strSQL = @"
                
 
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


                object result = DBHelper.Instance.ExeScalar(strSQL, arrParam);

                // A null or DBNull scalar is treated as a system error, and no path is rewritten.
                if (result == DBNull.Value || result == null)
                {
                    Helper.Result(this, "系统发生错误，请联系管理员");
                }
                else
                {
                    if (int.Parse(result.ToString()) > 0)
                    {
                        //修改path
                        string newpath = newparentpath+treeid+".";
                        // For example, a new parent path of `.7.` with `treeid` 12 gives `.7.12.`,
                        // and a new parent full name of `/A` with the name `B` gives `/A/B`.
                        string newfulldeptname = newparentfulldeptname+"/"+deptname;

                        //先修改子类（只改自己和下级，全称只换开头自己这一段；顶级部门的全称为空，下级全称不变）
                        string sqlchild = " update hr_dept set   path=replace(path,'" + currentpath.Replace("'", "''") + @"','" + newpath.Replace("'", "''") + @"'), fulldeptname=@fullpath+substring(fulldeptname,@start,1000) where path like @path+'%'";
                        // The full-name rewrite keeps everything after the old full name. For
                        // example, an old full name of `/A/B` has length 4, so a child `/A/B/C`
                        // keeps `substring(…,5,…)`, which is `/C`, and becomes `/X/B/C` when the
                        // new full name is `/X/B`.
                        DBHelper.Instance.ExeNonquery(sqlchild, new SqlParameter("@fullpath", currentfulldeptname == "" ? "" : newfulldeptname), new SqlParameter("@start", currentfulldeptname.Length + 1), new SqlParameter("@path", currentpath));
                        //再修改自己
                        string sqlparent = " update hr_dept set path='" + newpath.Replace("'", "''") + @"', fulldeptname='" + newfulldeptname.Replace("'", "''") + @"' where id=" + treeid;
                        DBHelper.Instance.ExeNonquery(sqlparent);

                        Helper.Result(this, "操作成功");
                    }
                    else
                    {
                        Helper.Result(this, "操作失败，类别名称已经存在");
                    }
                }
     
            } 
      
        }



        /// <summary>
        /// Loads all department rows and builds the parent dropdown from them through the tree
        /// helper.
        /// </summary>
        protected void BindDropdownList()
        {
            DataTable dts = PageTreeHelper.GetDeptData();
            PageTreeHelper.CreateLevelDropDown(ddl_parentname, dts);
        }

        protected void del_Click(object sender, EventArgs e)
        {
            if (!UserHelper.IsInRole("administrators")) return;
            // A department that still has children cannot be deleted, so removing a branch has to
            // start from its leaves.
            if (Convert.ToInt32(DBHelper.Instance.ExeScalar("select count(*) from hr_dept where pid=@id", new SqlParameter("@id", treeid))) > 0)
            {
                Helper.Result(this, "请先删除下级部门");
                return;
            }
            DBHelper.Instance.ExeNonquery("delete from hr_dept where id="+treeid);
            Helper.Result(this, "删除成功", "staff_dept_list.aspx");

         
        }
    }
}
