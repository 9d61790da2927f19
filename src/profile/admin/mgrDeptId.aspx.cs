/*
 * Assigns departments to the user given by the uid query value. On first view the hr_dept rows are
 * built into a tree, starting from the roots with pid 0. The departments already linked to that
 * user in hr_deptadmin are then ticked. On save, the user's hr_deptadmin rows are deleted and one
 * row is inserted for each ticked node. Every postback also removes the cached AvaliableDept_<uid>
 * entry before the handlers run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DNHelper;
using System.Data;

namespace profile.admin
{
    public class MgrDeptId : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TreeView tv_dept;
        protected Button btn_add;

        public string uid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            uid = Request.QueryString["uid"];
            int parsedUid;
            // A missing or non-integer uid falls back to "0", which keeps the value numeric
            // wherever it is spliced into SQL.
            if (!int.TryParse(uid, out parsedUid))
            {
                uid = "0";
            }
            if (!IsPostBack)
            {
                // 准备过滤数据

                DataTable dt = GetDeptData();
                // 绑定树
                BindTree(dt, null, "0");
                RestoreDept();// 恢复带有权限的部门
            }
            else
            {
                Cache.Remove("AvaliableDept_" + uid);
            }
        }
        public void RestoreDept()
        {
            DataSet ds = DBHelper.Instance.ExeDataSet(" select distinct deptid from hr_deptadmin where uid=" + uid);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                checkNode(tv_dept.Nodes, dr["deptid"] + "");
            }
        }

        // 树绑定
        private void BindTree(DataTable dtSource, TreeNode parentNode, string parentID)
        {
            // Each row whose pid equals parentID becomes a node, and its children are bound before
            // the node is attached. For example, rows (id 1, pid 0) and (id 5, pid 1) give a root
            // 1 with child 5. Rows whose pid chain never reaches 0 are not shown.
            DataRow[] drArray = dtSource.Select(String.Format("pid={0}", parentID));
            TreeNode tn;
            foreach (DataRow dr in drArray)
            {
                tn = new TreeNode();
                tn.Text = dr["deptname"].ToString();
                tn.Value = dr["id"].ToString();
                BindTree(dtSource, tn, dr["id"].ToString());
                if (parentNode == null)
                {
                    tv_dept.Nodes.Add(tn);
                }
                else
                {
                    parentNode.ChildNodes.Add(tn);
                }
            }
        }
        public DataTable GetDeptData()
        {
            //1.取得数据源(from 数据库)
            string sql = @" select pid,deptname,id from hr_dept order by path asc ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            return ds.Tables[0];
        }

        protected void tv_dept_PreRender(object sender, EventArgs e)
        {

        }
        private void checkNode(TreeNodeCollection tv, string sNodeValue)
        {
            foreach (TreeNode node in tv)
            {
                if (node.Value == sNodeValue)
                {
                    node.Checked = true;// 得到选中节点
                    // The return leaves only the current collection. Subtrees of siblings before
                    // the match were already searched, while later siblings are not visited.
                    return;//找到选中节点退出
                }
                else
                {
                    if (node.ChildNodes != null)
                    {
                        checkNode(node.ChildNodes, sNodeValue);
                    }
                }
            }
        }
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            //增加节点的名称等

            string sql = "";
            GetAllNodeText(tv_dept.Nodes, ref sql);

            // The delete runs even when nothing is ticked, so saving an empty tree removes all of
            // the user's departments.
            DBHelper.Instance.ExeNonquery(" delete from hr_deptadmin where uid=" + uid);
            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
            }
            Helper.ResultRefresh(this, "操作成功");
        }
        private void GetAllNodeText(TreeNodeCollection tnc, ref string str)
        {
            foreach (TreeNode tn in tnc)
            {
                if (tn.Checked)
                {
                    // Node values are the hr_dept ids bound in BindTree, so each ticked node adds
                    // one insert. For example, uid 7 with nodes 3 and 9 ticked gives two inserts.
                    str += " insert into hr_deptadmin (uid, deptid) values (" + uid + "," + tn.Value + "); ";
                }
                if (tn.ChildNodes != null)
                {
                    GetAllNodeText(tn.ChildNodes, ref str);
                }
            }
        }
    }
}
