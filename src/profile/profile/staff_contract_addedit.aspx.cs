/*
 * Code-behind for a form that adds, edits or deletes one hr_contracts row and manages the files
 * attached to it. A query-string id selects edit mode; without it the form starts empty,
 * optionally prefilled from hr_profiles by a staffid. Controls inside pnl_part1 map to contract
 * columns by their IDs with the dt_, ddl_ or rbl_ prefix removed, and the add, update and restore
 * methods all build their SQL by walking that panel. Uploaded files go into hr_docs and are tied
 * to the form through the GUID in hf_guid, so files uploaded before the first save are linked to
 * the contract once btn_add_Click gets its new id. Every query runs through the private helpers at
 * the end, which open a fresh connection per call and bind values positionally as @p0, @p1 and so
 * on.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{

    public partial class staff_contract_addedit : System.Web.UI.Page
    {
        /// <summary>
        /// Contract id from the query string; null in add mode, and passed as a parameter by the
        /// update, delete and upload handlers.
        /// </summary>
        public string id = "";
        public int uid = 0;
        public string username = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, because the page object and its fields
            // are created anew for each request.
            id = Request.QueryString["id"];
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;
            opusername.Text = username;

            // Lists, defaults and stored values are loaded only on the first request, so that
            // postbacks keep what the user has typed or selected.
            if (!Page.IsPostBack)
            {
                SetTextBoxCss();
                ddl_contracttype.DataSource = Hrconfighelper.GetHrConfigByType("contracttype");
                ddl_contracttype.DataTextField = "name";
                ddl_contracttype.DataBind();


                System.Data.DataView dv = Hrconfighelper.GetHrConfigByType("contractstatus");
                rbl_contractstatus.DataSource = dv;
                // Setting RepeatColumns to the row count lays all status options out in a single
                // row.
                rbl_contractstatus.RepeatColumns = dv.Count;
                rbl_contractstatus.DataTextField = "name";
                rbl_contractstatus.DataBind();
                // Preselects the first status for a new contract; in edit mode RestoreContract
                // replaces this selection.
                rbl_contractstatus.SelectedIndex = 0;


                if (Request.QueryString["id"] == null)
                {
                    // A fresh GUID groups any files uploaded before the contract exists;
                    // btn_add_Click later stamps those link rows with the new contract id.
                    hf_guid.Value = System.Guid.NewGuid().ToString();
                    update.Visible = false;
                    del.Visible = false;
                    // Default for new contracts only; the update and restore code both skip
                    // rbl_isxq, so its stored value is set once, on insert.
                    rbl_isxq.SelectedIndex = 1;

                    if (Request.QueryString["staffid"] != null)
                    {
                        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
                        System.Data.SqlClient.SqlCommand cmd = CreateCommand(@" select displayname, staffcode, staffid from hr_profiles where staffid=@p0", conn, new object[] { Request.QueryString["staffid"] });
                        conn.Open();
                        // CloseConnection ties the connection to the reader, so dr.Close() below
                        // also closes conn.
                        System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        // Expects one matching profile row; when none matches, reading the columns
                        // below throws.
                        dr.Read();
                        displayname.Text = dr["displayname"].ToString();
                        staffcode.Text = dr["staffcode"].ToString();
                        staffid.Text = dr["staffid"].ToString();
                        dr.Close();

                    }
                }
                else
                {
                    add.Visible = false;
                    // ExecuteScalar returns null when no link row exists; in that case a new GUID
                    // is made so later uploads in this edit session still group together.
                    object guid = ExecuteScalar("select guid from hr_contract_doc where contractid=@p0", id);
                    if (guid == null)
                    {
                        hf_guid.Value = System.Guid.NewGuid().ToString();
                    }
                    else
                    {
                        hf_guid.Value = guid.ToString();
                    }
                    // hf_guid must already be set here, because BindC lists documents by that
                    // GUID.
                    RestoreContract();
                    BindC();
                }
            }
        }



        /// <summary>
        /// Stores the chosen file in hr_docs, links it to hf_guid through hr_contract_doc and
        /// refreshes the grid; it works the same in add and edit mode.
        /// </summary>
        protected void btn_upload_Click(object sender, EventArgs e)
        {
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
                return;
            }
            else
            {
                // Lowercased so that case variants such as ".EXE" match the list below.
                string ext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                if (ext == ".exe" || ext == ".bat" || ext == ".com" || ext == ".asp" || ext == ".aspx" || ext == ".js")
                {
                    Helper.Result(this, "禁止上传此类型文件");
                    return;
                }
                else
                {

                    string samaccount = UserHelper.GetUserName;
                    // Per-document GUID saved in hr_docs.guid; it is separate from the form-level
                    // hf_guid used for linking.
                    string guidid = System.Guid.NewGuid().ToString();

                    int length = FileUpload1.PostedFile.ContentLength;
                    string contentType = FileUpload1.PostedFile.ContentType;

                    string fname = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                    // Extension without the dot and in its original case, e.g. "report.PDF" gives
                    // "PDF".
                    string s_ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");
                    string creator = UserHelper.GetUserName;
                    byte[] history = new byte[length];
                    // Size in kilobytes, e.g. 3072 bytes gives 3.0.
                    float size = length / (float)1024;
                    // Reads the whole upload into memory; the array is saved in the @history image
                    // column.
                    FileUpload1.PostedFile.InputStream.Read(history, 0, length);
                    System.Data.SqlClient.SqlConnection Connection = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
                    System.Data.SqlClient.SqlCommand InsertCommand = new System.Data.SqlClient.SqlCommand();
                    InsertCommand.Connection = Connection;
                    // SCOPE_IDENTITY in the same batch returns the new hr_docs id, which
                    // ExecuteScalar hands back as docid.
                    InsertCommand.CommandText = @" insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";

                    System.Data.SqlClient.SqlParameter oParam = new System.Data.SqlClient.SqlParameter("@samaccount", System.Data.SqlDbType.NVarChar, 200);
                    oParam.Value = creator; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@history", System.Data.SqlDbType.Image); oParam.Value = history; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@filename", System.Data.SqlDbType.NVarChar, 200); oParam.Value = fname; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@ext", System.Data.SqlDbType.NVarChar, 200); oParam.Value = s_ext; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@length", System.Data.SqlDbType.Int); oParam.Value = length; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@contentType", System.Data.SqlDbType.NVarChar, 200); oParam.Value = contentType; InsertCommand.Parameters.Add(oParam);
                    oParam = new System.Data.SqlClient.SqlParameter("@size", System.Data.SqlDbType.Float); oParam.Value = size; InsertCommand.Parameters.Add(oParam);

                    // Contract attachments get an empty doctype and docno, and their display name
                    // is the file name.
                    InsertCommand.Parameters.AddWithValue("@guid", guidid);
                    InsertCommand.Parameters.AddWithValue("@doctype", "");
                    InsertCommand.Parameters.AddWithValue("@docname", fname);
                    InsertCommand.Parameters.AddWithValue("@docno", "");



                    Connection.Open();
                    object docid = InsertCommand.ExecuteScalar();
                    Connection.Close();
                    // In add mode the link row has no contractid yet; btn_add_Click fills it in
                    // later by matching the guid.
                    string sql = "  insert into hr_contract_doc(docid,guid) values(@p0,@p1) ";
                    if (id != null)
                    {

                        sql = "  insert into hr_contract_doc(docid,contractid,guid) values(@p0,@p2, @p1) ";
                    }
                    // id is always passed as @p2; when it is null, CreateCommand binds DBNull, and
                    // the shorter statement does not reference it.
                    ExecuteNonQuery(sql, docid, hf_guid.Value, id);
                    BindC();
                }
            }
        }

        /// <summary>
        /// Inserts a new hr_contracts row built from the panel, claims any documents already
        /// uploaded on this form, optionally copies dates to the staff profile, then navigates on.
        /// </summary>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            string staffidstr = staffid.Text;
            // A staff id is required; nothing is written when the box is empty.
            if (staffidstr == "")
            {
                Helper.Result(this, "请输入员工ID");
                return;
            }

            string ctltype = "";
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            // Two passes over the same panel build the column list and the value list with the
            // same switch, so columns and @p placeholders line up by position; a change to one
            // loop must be mirrored in the other.
            string sql = " insert into  hr_contracts ( adddate,    ";
            foreach (System.Web.UI.Control ctl in pnl_part1.Controls)
            {
                // Matches the exact runtime type name, so controls of subclassed types are skipped
                // by both loops.
                ctltype = ctl.GetType().Name;
                switch (ctltype)
                {
                    case "TextBox":
                        // Only dt_ is stripped from text boxes, so contractname maps to column
                        // contractname and dt_begintime to begintime.
                        sql += ctl.ID.Replace("dt_", "") + ", ";
                        break;
                    case "DropDownList":
                        sql += ctl.ID.Replace("ddl_", "") + ", ";
                        break;
                    case "RadioButtonList":
                        sql += ctl.ID.Replace("rbl_", "") + ", ";
                        break;
                    default:
                        break;
                }
            }

            // adddate is always @p0, set to the server's current time.
            sql += " ip)  values ( @p0 , ";
            values.Add(DateTime.Now);



            foreach (System.Web.UI.Control ctl in pnl_part1.Controls)
            {
                ctltype = ctl.GetType().Name;
                switch (ctltype)
                {

                    case "TextBox":
                        // The placeholder index is the list size before the Add, which equals this
                        // value's position: with adddate at index 0, the first control gets @p1
                        // and the next one @p2.
                        sql += "@p" + values.Count + ", ";
                        values.Add(((TextBox)ctl).Text);
                        break;
                    case "DropDownList":
                        sql += "@p" + values.Count + ", ";
                        values.Add(((DropDownList)ctl).Text);
                        break;
                    case "RadioButtonList":
                        sql += "@p" + values.Count + ", ";
                        values.Add(((RadioButtonList)ctl).Text);
                        break;
                    default:
                        break;
                }
            }

            // Example: if the panel held only ddl_contracttype and contractname, the SQL becomes
            // "insert into hr_contracts (adddate, contracttype, contractname, ip) values (@p0,
            // @p1, @p2, @p3); select SCOPE_IDENTITY()".
            sql += "@p" + values.Count + ")   ; select SCOPE_IDENTITY() ;  ";
            values.Add(Request.UserHostAddress);
            object last_insert_id = ExecuteScalar(sql, values.ToArray());
            sql = " update hr_contract_doc set contractid=@p0 where guid=@p1 ";
            // Claims the link rows that earlier uploads on this form saved with only docid and
            // guid.
            ExecuteNonQuery(sql, last_insert_id, hf_guid.Value);



            // Runs after the insert and reads staffid.Text, so the profile dates follow the values
            // just saved.
            setHt();

            // When a staffid is given, the parent window is sent back to that staff member's
            // contract list; the id is URL-encoded, then escaped for a JavaScript string literal.
            if (!string.IsNullOrEmpty(Request.QueryString["staffid"]))
            {
                Page.RegisterStartupScript("pop", "<script>parent.location.href='profile_staff_staff_contract.aspx?staffid=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request.QueryString["staffid"])) + "';</script>");

            }
            else
            {
                Helper.Result(this, "操作成功，可以继续添加", "staff_contract_addedit.aspx");
            }
        }

        /// <summary>
        /// Rewrites the contract row identified by id from the panel, then runs the same profile
        /// sync and navigation as the add handler.
        /// </summary>
        protected void btn_update_Click(object sender, EventArgs e)
        {
            string sql = "";
            string ctltype = "";
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            sql = " update hr_contracts set    ";
            foreach (System.Web.UI.Control ctl in pnl_part1.Controls)
            {
                ctltype = ctl.GetType().Name;
                switch (ctltype)
                {

                    case "TextBox":
                        // dt_shiyongstart, dt_shiyongend and dt_zzstart are left out, so those
                        // columns keep their stored values; setHt can still copy them to the
                        // profile.
                        if ((ctl.ID != "dt_shiyongstart") && (ctl.ID != "dt_shiyongend") && (ctl.ID != "dt_zzstart"))
                        {
                            sql += ctl.ID.Replace("dt_", "") + " =@p" + values.Count + ", ";
                            values.Add(((TextBox)ctl).Text);
                        }
                        break;
                    case "DropDownList":
                        sql += ctl.ID.Replace("ddl_", "") + "=@p" + values.Count + ", ";
                        values.Add(((DropDownList)ctl).Text);
                        break;
                    case "RadioButtonList":
                        // rbl_isxq is excluded here as it is in RestoreContract.
                        if (ctl.ID != "rbl_isxq")
                        {
                            sql += ctl.ID.Replace("rbl_", "") + "=@p" + values.Count + ", ";
                            values.Add(((RadioButtonList)ctl).Text);
                        }
                        break;
                    default:
                        break;
                }
            }

            // Example: three assignments use @p0 to @p2, so this gives "ip=@p3 where id=@p4", and
            // the next two Add calls must come in exactly this order.
            sql += "  ip=@p" + values.Count + " where id=@p" + (values.Count + 1);
            values.Add(Request.UserHostAddress);
            values.Add(id);
            // With a null id the where clause compares with DBNull, which under SQL Server's
            // default null handling matches no row.
            ExecuteNonQuery(sql, values.ToArray());

            setHt();
            if (!string.IsNullOrEmpty(Request.QueryString["staffid"]))
            {
                Page.RegisterStartupScript("pop", "<script>parent.location.href='profile_staff_staff_contract.aspx?staffid=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request.QueryString["staffid"])) + "';</script>");

            }
            else
            {
                Helper.Result(this, "操作成功");
            }
        }

        /// <summary>
        /// Copies dates from the form to the staff member's hr_profiles row found by staffid.Text,
        /// each group only when its checkbox is ticked.
        /// </summary>
        public void setHt()
        {
            if (cb_autoupdate.Checked)
            {
                string begintime = dt_begintime.Text;
                string endtime = dt_endtime.Text;

                string sql2 = " update hr_profiles set htstart=@p0, htend=@p1 where staffid=@p2";
                // Written even when the boxes are empty, unlike the two blocks below, which need
                // non-empty text.
                ExecuteNonQuery(sql2, begintime, endtime, staffid.Text);
            }

            if (cb_updateshiyong.Checked)
            {
                string start = dt_shiyongstart.Text;
                string end = dt_shiyongend.Text;
                // Both dates must be filled; one empty box skips the whole update.
                if ((start != "") && (end != ""))
                {
                    string sql2 = " update hr_profiles set shiyongstart=@p0, shiyongend=@p1 where staffid=@p2";
                    ExecuteNonQuery(sql2, start, end, staffid.Text);
                }
            }

            if (cb_updatezz.Checked)
            {
                string zzstart = dt_zzstart.Text;
                if (zzstart != "")
                {
                    string sql2 = " update hr_profiles set zzdate=@p0  where staffid=@p1";
                    ExecuteNonQuery(sql2, zzstart, staffid.Text);
                }
            }
        }

        /// <summary>
        /// Deletes the contract and, in the same batch, every hr_docs row linked to this form's
        /// GUID.
        /// </summary>
        protected void btn_del_Click(object sender, EventArgs e)
        {
            string sql = "  delete from hr_contracts where id=@p0";
            // The subquery matches by guid rather than by contract id, so it also covers files
            // uploaded during this edit session.
            sql += "  delete from  hr_docs  where id in ( select docid from hr_contract_doc where guid=@p1)    ";
            ExecuteNonQuery(sql, id, hf_guid.Value);

            if (!string.IsNullOrEmpty(Request.QueryString["staffid"]))
            {
                Page.RegisterStartupScript("pop", "<script>parent.location.href='profile_staff_staff_contract.aspx?staffid=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request.QueryString["staffid"])) + "';</script>");

            }
            else
            {
                Helper.Result(this, "操作成功");
            }
        }



        /// <summary>
        /// Only the "del" command acts; the grid supplies the document id in CommandArgument.
        /// </summary>
        protected void gv_docs_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "del")
            {
                // @p0 is used in both statements; the guid limits the link-row delete to this
                // form.
                ExecuteNonQuery("  delete from  hr_docs  where id=@p0; delete from hr_contract_doc where docid=@p0 and guid=@p1 ", e.CommandArgument, hf_guid.Value);
                BindC();

            }
        }

        /// <summary>
        /// Fills the panel's controls from the hr_contracts row for id, using the same ID-to-column
        /// mapping as the add and update handlers.
        /// </summary>
        public void RestoreContract()
        {
            string sql = " select * from hr_contracts where id=@p0; ";
            System.Data.DataSet ds = ExecuteDataSet(sql, id);

            System.Data.DataTable dt = ds.Tables[0];

            string ctltype = "";
            string str = "";
            // Expects id to match a row; with an empty result, Rows[0] throws.
            System.Data.DataRow dr = dt.Rows[0];
            foreach (System.Web.UI.Control ctl in pnl_part1.Controls)
            {
                ctltype = ctl.GetType().Name;
                switch (ctltype)
                {

                    case "TextBox":
                        // dt_ boxes hold dates: the stored value is parsed and shown in yyyy-MM-dd
                        // form.
                        if (ctl.ID.StartsWith("dt_"))
                        {
                            str = dr[ctl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            if (str != "")
                            {
                                // Empty columns and dates in year 1900 leave the box unchanged.
                                if (DateTime.Parse(str).Year != 1900)           //可为 null 
                                {
                                    ((TextBox)ctl).Text = DateTime.Parse(str).ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        else
                        {
                            // Other text boxes read the column whose name is exactly the control's
                            // ID.
                            str = dr[ctl.ID].ToString();
                            ((TextBox)ctl).Text = str;
                        }
                        break;
                    case "DropDownList":
                        str = dr[ctl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();

                        ((DropDownList)ctl).SelectedIndex = -1;
                        try
                        {
                            ((DropDownList)ctl).Items.FindByText(str).Selected = true;
                        }
                        catch
                        {
                        }
                        break;
                    case "RadioButtonList":
                        // rbl_isxq keeps its markup default in edit mode.
                        if (ctl.ID != "rbl_isxq")
                        {
                            str = dr[ctl.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            ((RadioButtonList)ctl).SelectedIndex = -1;

                            try
                            {
                                ((RadioButtonList)ctl).Items.FindByText(str).Selected = true;
                            }
                            catch
                            {
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Lists non-deleted documents linked to hf_guid in ascending id order; it is called after
        /// an upload, after a row delete and on edit-mode load.
        /// </summary>
        public void BindC()
        {
            string sql = @"  select id, samaccount,filename,ext,size,createdate,guid from  hr_docs  where id in ( select docid from hr_contract_doc where guid=@p0)  and isdelete=0 order by id asc ";
            System.Data.DataSet ds = ExecuteDataSet(sql, hf_guid.Value);

            gv_docs.DataSource = ds;
            gv_docs.DataBind();
        }


        /// <summary>
        /// For text boxes and drop-downs directly inside pnl_part1 (nested controls are not
        /// visited), sets static client IDs so the rendered ids equal the server IDs, and adds the
        /// form-control class.
        /// </summary>
        public void SetTextBoxCss()
        {
            //1、设置文本框的属性
            foreach (Control c in pnl_part1.Controls)
            {
                // Text boxes keep their existing classes with form-control appended, while
                // drop-downs below have their class replaced.
                if (c is TextBox)
                {
                    ((TextBox)c).ClientIDMode = ClientIDMode.Static;
                    ((TextBox)c).CssClass = ((TextBox)c).CssClass + " form-control";
                }
                if (c is DropDownList)
                {
                    ((DropDownList)c).ClientIDMode = ClientIDMode.Static;
                    ((DropDownList)c).CssClass = "form-control";
                }
            }

        }

        private static System.Data.SqlClient.SqlCommand CreateCommand(string sql, System.Data.SqlClient.SqlConnection connection, object[] values)
        {
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Runs the SQL on its own connection, opened and disposed within the call; several
        /// statements in one string run as one batch.
        /// </summary>
        private static void ExecuteNonQuery(string sql, params object[] values)
        {
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(Helper.GetCon()))
            using (System.Data.SqlClient.SqlCommand command = CreateCommand(sql, connection, values))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is no row; after an insert
        /// followed by SCOPE_IDENTITY, that is the new id as a decimal.
        /// </summary>
        private static object ExecuteScalar(string sql, params object[] values)
        {
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(Helper.GetCon()))
            using (System.Data.SqlClient.SqlCommand command = CreateCommand(sql, connection, values))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Fill opens and closes the connection itself; each result set of a batch becomes one
        /// table, in order.
        /// </summary>
        private static System.Data.DataSet ExecuteDataSet(string sql, params object[] values)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(Helper.GetCon()))
            using (System.Data.SqlClient.SqlCommand command = CreateCommand(sql, connection, values))
            using (System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command))
            {
                adapter.Fill(ds);
            }
            return ds;
        }
    }


}
