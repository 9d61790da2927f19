/*
 * Reads the hr_dept table and turns its id/pid parent links into navigation UI: a TreeView whose
 * nodes link to a page with a treeid query value, and an indented drop-down list whose item texts
 * carry box-drawing prefixes. Both builders walk a DataTable top-down from a parent id. The
 * drop-down builder marks each visited row deleted, so the table it is given cannot feed a later
 * build with the same rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Collections;

public class PageTreeHelper
{
    public static DataTable GetDeptData()
    {
        string sql = "  select * from hr_dept order by orderid asc ";
        return DBHelper.Instance.ExeDataSet(sql).Tables[0];
    }

    //分类树菜单
    public static void CreateTreeViewRecursive(TreeView tv, DataTable dataSource, int parentid, string url)
    {
        CreateTreeViewRecursive(tv.Nodes, dataSource, parentid, url);
    }
    private static void CreateTreeViewRecursive(
           TreeNodeCollection nodes, DataTable dataSource, int parentid, string url)
    {
        // Select returns children in table order, so with GetDeptData's rows, siblings appear by
        // orderid. Recursion stops at a node whose id no row names as pid.
        string precondition = String.Format("pid={0}", parentid);
        DataRow[] rows = dataSource.Select(precondition);//父ID为parentId
        foreach (DataRow row in rows)
        {
            TreeNode node = new TreeNode();
            node.Text = row["deptname"].ToString();
            node.Value = row["id"].ToString();
            node.NavigateUrl = url + "?treeid=" + row["id"].ToString();
            nodes.Add(node);
            //recursive
            CreateTreeViewRecursive(node.ChildNodes, dataSource, int.Parse(node.Value), url);//调用递归
        }
    }

    public static void CreateLevelDropDown(DropDownList ddlst, DataTable dt)
    {
        ArrayList items = new ArrayList();
        DataRow[] rows = dt.Select("pid=0");
        foreach (DataRow node in rows)
        {
            CreateLevelDropDownAssistant(dt, ref items, node, string.Empty);
        }
        ListItem[] itms = new ListItem[items.Count];
        items.CopyTo(itms);
        ddlst.Items.AddRange(itms);
    }

    /// <summary>
    /// 单词递归算法
    /// </summary>
    public static void CreateLevelDropDownAssistant(DataTable dt, ref ArrayList items, DataRow parentRow, string curHeader)
    {
        ListItem p = new ListItem(curHeader + parentRow["deptname"].ToString(), parentRow["id"].ToString());//p层
        items.Add(p);//存储当前的父节点
        // Deleting the row marks it deleted, and Select skips deleted rows by default, so each
        // department is added only once and the caller's table loses these rows.
        parentRow.Delete();
        DataRow[] rows = dt.Select("pid='" + p.Value + "'");//查找下级节点
        // All children but the last get the ├ branch and the last one gets └. In the prefix, ├
        // first becomes │ and then └ becomes ├. Example: under a last child with prefix └, the
        // prefix becomes ├, so its children get ├├ or ├└.
        for (int i = 0; i < rows.Length - 1; i++)
        {
            CreateLevelDropDownAssistant(dt, ref items, rows[i], curHeader.Replace("├", "│").Replace("└", "├") + "├");
        }
        if (rows.Length > 0)
            CreateLevelDropDownAssistant(dt, ref items, rows[rows.Length - 1], curHeader.Replace("├", "│").Replace("└", "├") + "└");
    }

    //得到当前pid下，存在的子目录个数
    public static int GetPageChildCount(int pid)
    {
        // Counts direct children only, not all descendants.
        string sql = " select count(*) from hr_dept where pid=" + pid;
        return int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
    }

    public static void DelPageById(int id)
    {
        // Deletes only the row with that id; its children keep their pid.
        DBHelper.Instance.ExeNonquery("delete from hr_dept where id=" + id);
    }

}
