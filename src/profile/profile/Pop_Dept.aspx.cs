/*
 * Shows the full department hierarchy as a tree, built by recursion from one query. It also writes
 * the ids of the departments the current user already administers into txt_myid as a
 * comma-separated list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

namespace profile.profile
{
    public partial class Pop_Dept : System.Web.UI.Page
    {

        /// <summary>
        /// Fields are re-created on every request, so isadmin is 1 only on a first load by a user
        /// in the administrators role and stays 0 on postbacks.
        /// </summary>
        public int isadmin = 0;
        public string uid = "0";


        //用户管理部门权限处理
        protected void Page_Load(object sender, EventArgs e)
        {
        
            // uid is read on every request because RestoreDept builds its query from it.
            uid = UserHelper.GetUserId.ToString();
            
            if (!IsPostBack)
            {
                DataTable dt = GetDeptData();
                // "0" is the pid of top-level departments, so the recursion starts from the roots.
                BindTree(dt, null, "0");

                if (UserHelper.IsInRole("administrators"))
                {
                    isadmin = 1;
                }
                else
                {
                }

                RestoreDept();
               
            
            }


            
        }

        public void RestoreDept() { 
            DataSet dsadm;
            string sql;
            // distinct keeps each department once, so the result looks like "4,9," with a trailing
            // comma.
            sql = " select distinct deptid from hr_deptadmin where uid=" + uid;
            dsadm = DBHelper.Instance.ExeDataSet(sql);
            foreach(DataRow dr in  dsadm.Tables[0].Rows){

                txt_myid.Text += dr["deptid"]+",";

            }
        
        
        }

        /// <summary>
        /// Adds each row whose pid equals parentID, and that row's whole subtree, under parentNode,
        /// or at the top of the tree when parentNode is null. Each node's children are built before
        /// the node itself is attached.
        /// </summary>
        private void BindTree(DataTable dtSource, TreeNode parentNode, string parentID)
        {
            DataRow[] rows = dtSource.Select(string.Format("pid={0}", parentID));


            foreach (DataRow dr in rows)
            {
                TreeNode node = new TreeNode();
                node.Text = dr["deptname"].ToString();
                node.Value = dr["id"].ToString();
                // A "#id" link makes clicking a node not post back, and carries the department id.
                node.NavigateUrl = "#" + dr["id"];


                BindTree(dtSource, node, dr["id"].ToString());

                if (parentNode == null)
                {
                    this.tv_dept.Nodes.Add(node);
                }
                else
                {
                    parentNode.ChildNodes.Add(node);
                }
            }
        }


        public DataTable GetDeptData()
        {

  
            string sql = " select pid,deptname,id from hr_dept order by path asc ";
            return DBHelper.Instance.ExeDataSet(sql).Tables[0];
        }

        /// <summary>
        /// Searches the tree depth-first for a node with the given value; on a match it wraps the
        /// node's text in a disabledTreeviewNode span and checks it. The return stops only the
        /// current level, so outer levels keep searching their remaining siblings.
        /// </summary>
        void checkDisabledNode(TreeNodeCollection tv, string sNodeValue)
        {
            foreach (TreeNode tn in tv)
            {
                if (tn.Value == sNodeValue)
                {
                    tn.Text = "<span class=" + "disabledTreeviewNode" + ">"
                        + tn.Text + "</span>";
                    tn.Checked = true;
                    return;

                }
                if (tn.ChildNodes != null)
                    checkDisabledNode(tn.ChildNodes, sNodeValue);
            }
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
           
        }

       

    }
}
