/*
 * Maps the direct child controls of an ASP.NET Panel to one database row, taking each control's
 * ClientID, minus a dt_, ddl_ or rbl_ prefix, as the column name. Only TextBox, DropDownList and
 * RadioButtonList children are mapped. Add builds an INSERT and returns the new identity, Edit
 * builds an UPDATE by primary key, and Restore reads a row back into the controls. Each takes a
 * comma- or semicolon-separated list of control ids to skip. Values travel as numbered parameters
 * from AddParameter, and a blank date is stored as 1900-1-1 and shown blank again on restore.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

/// <summary>
/// 面板控件与数据表之间的对象关系映射（ORM）的静态类
/// 【面板中控件ID（去掉dt_、ddl_、rbl_前缀）要与数据表中的字段名一致。】
/// 在面向功能设计阶段,我们把数据库表设计成与界面字段同名.
/// </summary>
public class ORMHelper
{
    public ORMHelper()
    {

    }

    private static string AddParameter(SqlCommand cmd, string value)
    {
        string name = "@p" + cmd.Parameters.Count;
        cmd.Parameters.AddWithValue(name, value);
        return name;
    }
   



    /// <summary>
    /// 面板中添加记录. 
    /// </summary>
    /// <param name="pnl">Panel 控件实例</param>
    /// <param name="dbName">数据表名</param>
    public static object Add(Panel pnl, string dbName, string excludeID)
    {

          
        // The current user's id and name go into opuid and opname; a null name is stored as an
        // empty string.
        int opUid = UserHelper.GetUserId;
        string opName = UserHelper.GetUserName ?? "";


        // Wraps every id in semicolons so that matching is exact: "a,b" becomes ";a;b;", and
        // Contains(";a;") then matches a but not ab. An empty list becomes ";" and excludes
        // nothing.
        excludeID = excludeID.Replace(",", ";");
        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }
        if (!excludeID.EndsWith(";"))
        {
            excludeID =  excludeID + ";" ;
        }

        // Columns and values are built in two separate passes over the same controls with the same
        // filters, so column order matches parameter order; a change to one loop must be made in
        // the other too.
        string cmdText = " insert into  " + dbName + " (createdate,opdate, ";
        string id = "";
        foreach (Control uc in pnl.Controls)
        {
            id = uc.ClientID;
          

            if (uc is TextBox)
            {
                if ( ! excludeID.Contains(";"+id + ";" ))
                {
                    if (id.StartsWith("dt_"))
                    {
                        // Drops the three-character dt_ prefix, so dt_birthday maps to column
                        // birthday.
                        cmdText += id.Substring(3) + ", ";
                    }
                    else
                    {
                        cmdText += id  + ", ";
                    }
                }
            }

            if (uc is DropDownList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    if (id.StartsWith("ddl_"))
                    {
                        cmdText += id.Substring(4)  + ", ";
                    }
                    else
                    {
                        cmdText += id + ", ";
                    }
                }
            }
            if (uc is RadioButtonList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    if (id.StartsWith("rbl_"))
                    {
                        cmdText += id.Substring(4) + ", ";
                    }
                    else
                    {
                        cmdText += id + ", ";
                    }

                }
            }
        }
        // createdate and opdate both take the server time.
        cmdText += " opname,opuid)  values( getdate(), getdate(), ";

        SqlCommand cmd = new SqlCommand();

        foreach (Control uc in pnl.Controls)
        {
            id = uc.ClientID;


            if (uc is TextBox)
            {
                TextBox txt = (TextBox)uc;
                if (!excludeID.Contains(";"+id + ";"))
                {
                    if (id.StartsWith("dt_"))
                    {
                        // A blank date is stored as 1900-1-1, which Restore clears back to empty
                        // and ProfileHelper.FormatDt shows as "--".
                        if (txt.Text == "")
                        {
                            cmdText += AddParameter(cmd, "1900-1-1") + ", ";
                        }
                        else
                        {
                            cmdText += AddParameter(cmd, txt.Text) + " ,";
                        }
                    }
                    else
                    {
                        // Line breaks are stored as <br>; Restore turns them back into line
                        // breaks.
                        cmdText += AddParameter(cmd, txt.Text.Replace("\r\n", "<br>")) + " ,";
                    }
                }
            }

            if (uc is DropDownList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    // Uses the selected item's value; a list with no items has a null
                    // SelectedItem, and this line throws.
                    cmdText += AddParameter(cmd, ((DropDownList)uc).SelectedItem.Value) + " ,";
                }
            }
            if (uc is RadioButtonList)
            {
                if (!excludeID.Contains(";" + id + ";"))
                {
                    cmdText += AddParameter(cmd, ((RadioButtonList)uc).SelectedItem.Value) + " ,";
                }
            }
        }
        // scope_identity returns the identity created by this insert in the same batch; ADO.NET
        // returns it boxed as a decimal, or as DBNull when the table has no identity column.
        cmdText +=  " @opname, @opuid ) ;   select scope_identity();";
        cmd.Parameters.AddWithValue("@opname", opName);
        cmd.Parameters.AddWithValue("@opuid", opUid);

        
        object  recordid;
        // The using block disposes the connection even if the insert throws; in that case the text
        // boxes below are not cleared.
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            cmd.Connection = con;
            cmd.CommandText = cmdText;
            con.Open();
            recordid = cmd.ExecuteScalar();
        }




        // 清空文本框
        foreach (Control uc in pnl.Controls)
        {

            // Every text box is cleared after a successful insert, including excluded ones.
            if (uc is TextBox)
            {
                ((TextBox)uc).Text = "";
            }
        }
        

        return recordid;

    }


    /// <summary>
    /// 面板中记录恢复  
    /// </summary>
    /// <param name="pnl">Panel 控件实例</param>
    /// <param name="id">主键为int类型</param>
    /// <param name="dbname">数据表名</param>
    public static void Restore(Panel pnl, int id, string dbname , string excludeID , string primaryKey="id")
    {

        // Same normalisation as in Add: each id is wrapped in semicolons for exact matching.
        excludeID = excludeID.Replace(",", ";");
        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }
        if (!excludeID.EndsWith(";"))
        {
            excludeID = excludeID + ";";
        }



        string cmdText = "";

        // primaryKey defaults to "id"; id is an int, so it is written into the SQL as a number.
        cmdText = " select * from " + dbname + " where " +primaryKey+"=" + id;
        DataSet dsSingle = DBHelper.Instance.ExeDataSet(cmdText);


        // If no row has that key, the controls are left as they are.
        if (dsSingle.Tables[0].Rows.Count <= 0) return;

        string txt_name = "";

        DataRow dr = dsSingle.Tables[0].Rows[0];


        foreach (Control uc in pnl.Controls)
        {
           
            // txt_name keeps the full ClientID for the exclusion check, while cmdText is cut down
            // to the column name.
            txt_name = cmdText = uc.ClientID;

            if (uc is TextBox)
            {
                if (!excludeID.Contains(";" + txt_name + ";"))
                {
                    TextBox txt = (TextBox)uc;
                    if (cmdText.StartsWith("dt_"))
                    {
                        cmdText = cmdText.Substring(3);
                        try
                        {
                            // A missing column, a DBNull value or text that is not a date throws,
                            // and the exception is swallowed, leaving the box's current text. The
                            // 1900-1-1 placeholder formats as 1900-01-01 and is cleared below.
                            txt.Text = DateTime.Parse(dr[cmdText].ToString()).ToString("yyyy-MM-dd");


                        }
                        catch 
                        {
                           
                        }
                        if (txt.Text == "1900-01-01")
                        {
                            txt.Text = "";
                        }
                    }
                    else
                    {
                        // Unlike the date branch, this branch has no catch, so a text box without
                        // a matching column makes Restore throw.
                        txt.Text = dr[cmdText].ToString().Replace("<br>", "\r\n");
                    }
                }
            }

            if (uc is DropDownList)
            {
                if (!excludeID.Contains(";" + txt_name + ";"))
                {
                    if (cmdText.StartsWith("ddl_"))
                    {
                        cmdText = cmdText.Substring(4);
                    }
                    DropDownList ddl = (DropDownList)uc;
                    try
                    {
                        // FindByValue returns null when no item has the value; the resulting
                        // exception is swallowed and the current selection stays.
                        ddl.Items.FindByValue(dr[cmdText].ToString()).Selected = true;
                    }
                    catch 
                    {
                        
                    }
                }
            }
            if (uc is RadioButtonList)
            {
                if (!excludeID.Contains(";" + txt_name + ";"))
                {
                    if (cmdText.StartsWith("rbl_"))
                    {
                        cmdText = cmdText.Substring(4);
                    }
                    RadioButtonList rbl = (RadioButtonList)uc;
                    try
                    {
                        rbl.Items.FindByValue(dr[cmdText].ToString()).Selected = true;
                    }
                    catch
                    {
                        
                    }
                }
            }
        }
    }



    
    

    /// <summary>
    /// 修改记录.  
    /// </summary>
    /// <param name="dbname">数据表名</param>
    /// <param name="pnl">Panel 控件实例</param>
    /// <param name="id">主键为int类型</param>
    /// <returns></returns>
    public static int Edit(Panel pnl, int id, string dbName, string excludeID,  string primaryKey = "id")
    {

        int opUid = UserHelper.GetUserId;
        string opName = UserHelper.GetUserName ?? "";


        excludeID = excludeID.Replace(",", ";");
        if (!excludeID.StartsWith(";"))
        {
            excludeID = ";" + excludeID;
        }
        if (!excludeID.EndsWith(";"))
        {
            excludeID += ";";
        }




        // Each column is appended as "name= @pN," and the statement ends with opdate=getdate(), so
        // the trailing comma of the last column is absorbed.
        string cmdText = " update  " + dbName + "  set opuid=@opuid, opname=@opname, ";

        SqlCommand cmd = new SqlCommand();
        cmd.Parameters.AddWithValue("@opuid", opUid);
        cmd.Parameters.AddWithValue("@opname", opName);

        string fieldName = "";



        foreach (Control uc in pnl.Controls)
        {
            fieldName = uc.ClientID;

            if (uc is TextBox)
            {
                TextBox txt = (TextBox)uc;
                if (!excludeID.Contains(";" + fieldName + ";"))
                {
                    // The exclusion test above uses the full ClientID; the prefix is stripped only
                    // for the column name.
                    if (fieldName.StartsWith("dt_"))
                    {
                        fieldName = fieldName.Substring(3);
                        if (string.IsNullOrEmpty(txt.Text))
                        {
                            cmdText = cmdText + "   " + fieldName + "= " + AddParameter(cmd, "1900-1-1") + ", ";
                        }
                        else
                        {
                            cmdText = cmdText + "   " + fieldName + "= " + AddParameter(cmd, txt.Text) + ", ";
                        }
                    }
                    else
                    {
                        cmdText = cmdText + "   " + fieldName + "= " + AddParameter(cmd, txt.Text.Replace("\r\n", "<br>")) + " ,";
                    }
                }
            }

            if (uc is DropDownList)
            {
                if (!excludeID.Contains(";" + fieldName + ";"))
                {
                    if (fieldName.StartsWith("ddl_"))
                    {
                        fieldName = fieldName.Substring(4);
                    }
                    cmdText = cmdText + "   " + fieldName + "= " + AddParameter(cmd, ((DropDownList)uc).SelectedItem.Value) + " ,";
                }
            }
            if (uc is RadioButtonList)
            {
                if (!excludeID.Contains(";" + fieldName + ";"))
                {
                    if (fieldName.StartsWith("rbl_"))
                    {
                        fieldName = fieldName.Substring(4);
                    }
                    cmdText = cmdText + "   " + fieldName + "= " + AddParameter(cmd, ((RadioButtonList)uc).SelectedItem.Value) + " ,";
                }
            }
        }


        // Every row whose primaryKey equals id is updated. The method returns the id it was given,
        // not the number of affected rows.
        cmdText = cmdText + "  opdate=getdate() where " + primaryKey + "=" + id ;
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            cmd.Connection = con;
            cmd.CommandText = cmdText;
            con.Open();
            cmd.ExecuteNonQuery();
        }
        
       

       
      
        return id;

    }


    
}
