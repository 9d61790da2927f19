/*
 * Shows the department tree on every request, including postbacks. All department rows are loaded
 * and passed to a recursive tree builder, starting from parent id 0 and using the add/edit page
 * name for the nodes.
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
    public class staff_dept_list : System.Web.UI.Page
    {
        protected TreeView TreeView1;

        protected void Page_Load(object sender, EventArgs e)
        {

              


               DataTable dt = PageTreeHelper.GetDeptData();
               // 0 is the parent id that top-level departments store in `pid`.
               PageTreeHelper.CreateTreeViewRecursive(TreeView1, dt, 0, "staff_dept_addedit.aspx");
                 
              
              
        }
    }
}
