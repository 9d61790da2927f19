using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;

/// <summary>
/// 树型页面导航助手类
/// </summary>
public class PageTreeHelper
{
    public static DataTable GetDeptData()
    {
        string cmdText = "  select * from hr_dept order by orderid asc ";

        return DBHelper.Instance.ExeDataSet(cmdText).Tables[0];
    }

    // 生成树型菜单


    public static void CreateTreeViewRecursive(TreeView tv, DataTable dataSource, int parentid, string url)
    {
        CreateTreeViewRecursive(tv.Nodes, dataSource, parentid, url);
    }

    private static void CreateTreeViewRecursive(TreeNodeCollection nodes, DataTable dataSource, int parentid, string url)
    {

            
        string filter = string.Format("pid={0}", parentid);
        DataRow[] rows = dataSource.Select(filter);
        TreeNode node;
      
            foreach (DataRow row in rows)
            {
                node = new TreeNode();
                node.Text = row["deptname"].ToString();
                node.Value = row["id"].ToString();
                node.NavigateUrl =  url + "?treeid=" + row["id"].ToString();
                nodes.Add(node);
                CreateTreeViewRecursive(node.ChildNodes, dataSource, int.Parse(node.Value), url);
            }


    }

    /// <summary>
    /// 栏目分级显示
    /// </summary>
    /// <param name="ddlst">DropDownList</param>
    /// <param name="dt">DataTable 数据表</param>
    public static void CreateLevelDropDown(DropDownList ddlst, DataTable dt)
    {
        ArrayList items = new ArrayList();



        // 第1级查找
        DataRow[] row1s = dt.Select("id=1");

     

        // 创建下拉列表框数据
        foreach (DataRow rootRow in row1s)
        {
            // 分级查找
            CreateLevelDropDownAssistant(dt, ref items, rootRow, string.Empty);
        }

        ListItem[] itemArray = new ListItem[items.Count];

        items.CopyTo(itemArray);

        ddlst.Items.AddRange(itemArray);
    }


    /// <summary>
    /// 采用递归方法辅助方法生成栏目分级显示
    /// </summary>
    /// <param name="dt">DataTable 数据表</param>
    /// <param name="items">列表</param>
    /// <param name="parentRow">记录</param>
    /// <param name="curHeader">当前格式化</param>
    public static void CreateLevelDropDownAssistant(DataTable dt, ref ArrayList items, DataRow parentRow, string curHeader)
    {
       
        // 创建“UI列表”
        ListItem current = new ListItem(curHeader + parentRow["deptname"].ToString(), parentRow["id"].ToString());

        // 加“UI列表”
        items.Add(current);

       
        // 删除
        parentRow.Delete();

      

        // 得到子列表
        DataRow[] childRows = dt.Select("pid='" + current.Value + "'");

      
        for (int i = 0; i < childRows.Length - 1; i++)
            CreateLevelDropDownAssistant(dt, ref items, childRows[i], curHeader.Replace("├", "│").Replace("└", "├") + "├");

        if (childRows.Length > 0)
            CreateLevelDropDownAssistant(dt, ref items, childRows[childRows.Length - 1], curHeader.Replace("├", "│").Replace("└", "├") + "└");
    }

    /// <summary>
    /// 获取栏目的子栏目总数
    /// </summary>
    /// <param name="pid">栏目ID</param>
    /// <returns>数值</returns>
    public static int GetPageChildCount(int pid)
    {
        string cmdText = " select count(*) from hr_dept where pid=" + pid;


        return int.Parse(DBHelper.Instance.ExeScalar(cmdText).ToString());
    }




    /// <summary>
    /// 删除栏目
    /// </summary>
    /// <param name="id">栏目ID</param>
    public static void  DelPageById(int id)
    {

        DBHelper.Instance.ExeNonquery("delete from hr_dept where id="+id);
    }
    
}
