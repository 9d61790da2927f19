/*
 * Stores uploaded course documents and saves course records. Each uploaded file becomes a binary
 * row in hr_docs. It is linked through hr_course_doc to a page-wide key held in hf_guid, so files
 * can be attached before the course row exists. Adding a course builds an INSERT into hr_courses
 * by walking pnl_part1's controls twice, once for column names and once for values, then points
 * every hr_course_doc row with that key at the new course id. Updating walks the same controls to
 * build a SET list for the row matching id. BindC reloads the document grid from the hf_guid links
 * after each upload.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.IO;

namespace profile.profile
{
    public partial class learning_course_addedit : System.Web.UI.Page
    {
        /// <summary>
        /// Course id as text; it is parsed with int.Parse wherever it is used.
        /// </summary>
        public string id = "";


        /// <summary>
        /// Only the panel's immediate Controls collection is walked, so TextBoxes and DropDownLists
        /// nested inside other containers keep their own IDs and classes.
        /// </summary>
        public void SetTextBoxCss()
        {

            foreach (System.Web.UI.Control c in pnl_part1.Controls)
            {
                if (c is TextBox)
                {

                    ((TextBox)c).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((TextBox)c).CssClass = "form-control";
                }
                if (c is DropDownList)
                {
                    ((DropDownList)c).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((DropDownList)c).CssClass = "form-control";
                }

            }
        }




        /// <summary>
        /// Stores the posted file in hr_docs and links it to the hf_guid key, and also to the
        /// course when an id is present; the grid is then rebound.
        /// </summary>
        protected void btn_upload_Click(object sender, EventArgs e)
        {

            // With no posted file the handler shows a message and returns before any database
            // work.
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
                return;

            }
            else
            {
                // The extension is lowered first, so ".EXE" is blocked the same as ".exe"; a file
                // name without an extension gives an empty string, which is not in the list.
                string ext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
                {
                    Helper.Result(this, "禁止上传此类型文件");

                }
                else
                {
                    string username = UserHelper.GetUserName;

                    string guid = Guid.NewGuid().ToString();

                    int filelength = FileUpload1.PostedFile.ContentLength;//文件长度；

                    string contenttype = FileUpload1.PostedFile.ContentType;//文件类型;

                    string filename = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);//文件名称;

                    string ext_doc = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");//获取上传文件的扩展名;
                    string user = username;

                    // The buffer is sized from ContentLength and filled by one Read call; size is
                    // that length in kilobytes, e.g. 2048 bytes gives 2.0.
                    byte[] buff = new byte[filelength];
                    float size = filelength / 1024f;
                    FileUpload1.PostedFile.InputStream.Read(buff, 0, filelength);
                    SqlConnection con = new SqlConnection(Helper.GetCon());
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    // Inserts the file row with isdelete fixed at 0 and ends with SCOPE_IDENTITY,
                    // so ExecuteScalar returns the new document id as r.
                    cmd.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";
                    SqlParameter ps_user = new SqlParameter("@samaccount", SqlDbType.NVarChar, 200);
                    ps_user.Value = user;
                    cmd.Parameters.Add(ps_user);

                    SqlParameter ps = new SqlParameter("@history", SqlDbType.Image);
                    ps.Value = buff;
                    cmd.Parameters.Add(ps);

                    SqlParameter ps_filename = new SqlParameter("@filename", SqlDbType.NVarChar, 200);
                    ps_filename.Value = filename;
                    cmd.Parameters.Add(ps_filename);

                    SqlParameter ps_ext = new SqlParameter("@ext", SqlDbType.NVarChar, 200);
                    ps_ext.Value = ext_doc;
                    cmd.Parameters.Add(ps_ext);

                    SqlParameter ps_length = new SqlParameter("@length", SqlDbType.Int);
                    ps_length.Value = filelength;
                    cmd.Parameters.Add(ps_length);

                    SqlParameter ps_contenttype = new SqlParameter("@contentType", SqlDbType.NVarChar, 200);
                    ps_contenttype.Value = contenttype;
                    cmd.Parameters.Add(ps_contenttype);


                    SqlParameter ps_size = new SqlParameter("@size", SqlDbType.Float);
                    ps_size.Value = size;
                    cmd.Parameters.Add(ps_size);

                    cmd.Parameters.AddWithValue("@guid", guid);

                    // doctype and docno are saved empty, and docname repeats the file name.
                    cmd.Parameters.AddWithValue("@doctype", "");
                    cmd.Parameters.AddWithValue("@docname", filename);
                    cmd.Parameters.AddWithValue("@docno", "");
                    con.Open();
                    var r = cmd.ExecuteScalar();
                    con.Close();

                    // Links the new document to this page's hf_guid key; quotes in the key are
                    // doubled so the string literal stays intact.
                    string sql = "  insert into hr_course_doc(docid,guid) values("+r+",'"+hf_guid.Value.Replace("'", "''")+"') ";


                    // When a course id is set, the same batch also points the key's links at that
                    // course, so documents added while editing join the course at once.
                    if(id!=null){
                        sql = sql+" update hr_course_doc set courseid="+int.Parse(id)+" where guid='"+hf_guid.Value.Replace("'", "''")+"'";
                    
                    }
                    DBHelper.Instance.ExeNonquery(sql);

                   

                    // Rebinding here makes the new file appear in the grid on the same postback.
                    BindC();
                
                }


            }//end has files
          
        }//end btn upload



        /// <summary>
        /// Lists non-deleted documents linked to the current hf_guid key, lowest id first; a key
        /// with no links gives an empty grid.
        /// </summary>
        public void BindC()
        {

            string sql = "  select id, samaccount,filename,ext,size,createdate,guid from  hr_docs  where id in ( select docid from hr_course_doc where guid='"+hf_guid.Value.Replace("'", "''")+"')  and isdelete=0 order by id asc ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);


            gv_docs.DataSource = ds;
           

            gv_docs.DataBind();
        }




        /// <summary>
        /// Stops with a message when the course number already exists in hr_courses, before
        /// anything is inserted.
        /// </summary>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            // The scalar comes back as an object; appending an empty string turns it into text for
            // int.Parse.
            int count = int.Parse( DBHelper.Instance.ExeScalar("select COUNT(*) from hr_courses where courseno='"+courseno.Text.Replace("'", "''")+"' ")+"");

            if (count > 0) {

                Helper.Result(this, "课程编号已经存在");
                return;
            
            }
            // The selected display texts of these three lists are kept in session state before the
            // insert.
            Session["faceto"] = ddl_faceto.SelectedItem.Text;
            Session["coursetype"] = ddl_coursetype.SelectedItem.Text;
            Session["types"] = ddl_types.SelectedItem.Text;
            string part = "";
            string sql = " insert into  hr_courses ( opusername , ";

            // Column names come from control IDs with the dt_, ddl_ or rbl_ prefix removed; an ID
            // such as ddl_faceto would become faceto. Each column is followed by a comma, so the
            // fixed createdate column closes the list.
            foreach (System.Web.UI.Control c in pnl_part1.Controls)
            {


                // Matching on the runtime type's simple name means subclasses of these controls
                // fall through the switch and are skipped.
                part = c.GetType().Name;
                switch (part)
                {
                    case "TextBox":
                        sql += c.ID.Replace("dt_", "") + ", ";
                        break;
                    case "DropDownList":
                        sql += c.ID.Replace("ddl_", "") + ", ";
                        break;

                    case "RadioButtonList":
                        sql += c.ID.Replace("rbl_", "") + ", ";
                        break;

                }



            }
            sql += " createdate )  values ( '" + UserHelper.GetUserName.Replace("'", "''") + "' , ";

            // This pass must visit the same controls in the same order as the first, so each value
            // lines up with its column. Every value is quoted as text, and a list control's Text
            // is its selected value.
            foreach (System.Web.UI.Control c in pnl_part1.Controls)
            {


                part = c.GetType().Name;
                switch (part)
                {
                    case "TextBox":
                        sql += "'" + ((TextBox)c).Text.Replace("'", "''") + "', ";
                        break;
                    case "DropDownList":
                        sql += "'" + ((DropDownList)c).Text.Replace("'", "''") + "', ";
                        break;

                    case "RadioButtonList":
                        sql += "'" + ((RadioButtonList)c).Text.Replace("'", "''") + "', ";
                        break;

                }
            }

            // getdate() fills createdate, and SCOPE_IDENTITY makes the new course id the batch's
            // scalar result.
            sql += "getdate())   ; select SCOPE_IDENTITY() ;  ";

            object newid = DBHelper.Instance.ExeScalar(sql);
            // Assigns every document uploaded under this page's hf_guid key to the new course.
            sql = " update hr_course_doc set courseid="+newid+" where guid='"+hf_guid.Value.Replace("'", "''")+"' ";
            DBHelper.Instance.ExeNonquery(sql);

            // Shows a message and sends the browser back to this page, which starts a fresh form.
            Helper.Result(this, "操作成功", "learning_course_addedit.aspx");

        }

        /// <summary>
        /// Builds column=value pairs from the same prefix-stripped IDs, with quotes doubled, and
        /// ends with lastupdate, so the last control's trailing comma is absorbed. id must parse as
        /// an integer, or int.Parse throws before the SQL runs.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {

            string sql = "";
            string part = "";
            sql = " update hr_courses set    ";

            foreach (System.Web.UI.Control c in pnl_part1.Controls)
            {
                part = c.GetType().Name;
                switch (part)
                {
                    case "TextBox":
                        sql = sql + c.ID.Replace("dt_", "") + " ='" + ((TextBox)c).Text.Replace("'", "''") + "', ";
                        break;
                    case "DropDownList":
                        sql = sql + c.ID.Replace("ddl_", "") + "='" + ((DropDownList)c).Text.Replace("'", "''") + "', ";
                        break;

                    case "RadioButtonList":
                        sql = sql + c.ID.Replace("rbl_", "") + "='" + ((RadioButtonList)c).Text.Replace("'", "''") + "', ";
                        break;
                }
            }

            sql = sql + "  lastupdate=getdate(), lastopusername='" + UserHelper.GetUserName.Replace("'", "''") + "'  where id=" + int.Parse(id);
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功");

        }



    }
}
