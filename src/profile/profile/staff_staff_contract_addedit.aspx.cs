/*
 * Creates, edits or deletes one contract and manages its attached files. A missing id query value
 * means create mode; otherwise id is the contract being edited, and the mode is read again on
 * every request. Files can be uploaded before the contract exists: each upload stores the file in
 * hr_docs and a link row in hr_contract_doc keyed by the GUID in hf_guid, and saving the contract
 * later stamps contractid onto every link row with that GUID. The add, update and restore methods
 * walk the direct children of pnl_part1 and take each column name from the control ID, with its
 * dt_, ddl_ or rbl_ prefix removed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace profile.profile
{
    public class staff_staff_contract_addedit : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected Panel pnl_part1;
        protected DropDownList ddl_contracttype;
        protected TextBox contractname;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox displayname;
        protected TextBox staffcode;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox contractno;
        protected TextBox opusername;
        protected TextBox dt_begintime;
        protected TextBox dt_endtime;
        protected TextBox dt_orderdate;
        protected RadioButtonList rbl_contractstatus;
        protected FileUpload FileUpload1;
        protected Button btn_upload;
        protected GridView gv_docs;
        protected HiddenField hf_guid;
        protected HiddenField hf_staffid;
        protected HiddenField hf_displayname;
        protected HiddenField hf_staffcode;
        protected Button add;
        protected Button update;
        protected Button del;

        /// <summary>
        /// Null when the query string has no id, which is what selects create mode.
        /// </summary>
        public string id = "";
        public int uid = 0;
        public string username = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so click handlers see the same mode as
            // the first load did.
            id = Request.QueryString["id"];
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;
           // This runs before any click handler on each postback, so opusername always holds the
           // current user's name when a save reads it.
           opusername.Text = UserHelper.GetUserName;

            if (!this.Page.IsPostBack)
            {
                SetTextBoxCss();
                

                //合同类型
                ddl_contracttype.DataSource = Hrconfighelper.GetHrConfigByType("contracttype");
                ddl_contracttype.DataTextField = "name";
                ddl_contracttype.DataBind();

                //合同状态
                DataView dv = Hrconfighelper.GetHrConfigByType("contractstatus");
                rbl_contractstatus.DataSource = dv;
                // One column per option puts all options on a single row; the first option is
                // preselected.
                rbl_contractstatus.RepeatColumns = dv.Count;
                rbl_contractstatus.DataTextField = "name";
                rbl_contractstatus.DataBind();
                rbl_contractstatus.SelectedIndex = 0;

                if (id==null)
                {
                    // A new GUID groups the files uploaded before the contract is saved, and
                    // hf_guid keeps it across postbacks.
                    hf_guid.Value = Guid.NewGuid().ToString();
                    //新建
                    
                    update.Visible = false;
                    del.Visible = false;

                    if (Request.QueryString["staffid"] != null)
                    {
                        // Needs the profile row to exist; Rows[0] throws when no row matches.
                        DataRow dr = ExeDataSet(" select displayname, staffcode from hr_profiles where staffid=@staffid", Param("@staffid", Request.QueryString["staffid"])).Tables[0].Rows[0];
                        displayname.Text = dr["displayname"].ToString(); ;
                        staffcode.Text = dr["staffcode"].ToString();
                        // The hidden fields carry the selected staff values to btn_add_Click,
                        // which reads them instead of the text boxes.
                        hf_staffid.Value = Request.QueryString["staffid"];
                        hf_displayname.Value = displayname.Text;
                        hf_staffcode.Value = staffcode.Text;


                    }

                }
                else
                {
                    //修改
                    displayname.Enabled = false;
                    add.Visible = false;

                    // ExecuteScalar returns the guid of the first link row, or null when the
                    // contract has none yet. In that case a new GUID is made so later uploads
                    // still have a group key.
                    object guidobj = ExeScalar("select guid from hr_contract_doc where contractid=@id", Param("@id", id));
                    if (guidobj == null)
                    {
                        hf_guid.Value = Guid.NewGuid().ToString();
                    }
                    else
                    {
                        hf_guid.Value = guidobj.ToString();
                    }

                    // RestoreContract fills the form fields, and BindC lists the files already
                    // linked through hf_guid.
                    RestoreContract();
                    BindC();
                }

              
            }
        }


        protected void btn_upload_Click(object sender, EventArgs e)
        {
            if (!FileUpload1.HasFile)
            {
                Helper.Result(this, "请选择文件");
            }
            else
            {

                string testext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                // The extension is lower-cased first, so ".EXE" is rejected just like ".exe"; any
                // extension not listed is accepted.
                if (testext == ".exe" || testext == ".bat" || testext == ".com" || testext == ".asp" || testext == ".aspx" || testext == ".js")
                {

                    Helper.Result(this, "禁止上传此类型文件");
                    return;
                }

                string samaccount = UserHelper.GetUserName;
                string fileguid = Guid.NewGuid().ToString();
                int length = FileUpload1.PostedFile.ContentLength;
                string contentType = FileUpload1.PostedFile.ContentType;
                string filename = System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                // Stored without its dot and not lower-cased, so "scan.PDF" gives "PDF".
                string ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).Replace(".", "");


                Byte[] binData = new Byte[length];
                // Size in kilobytes: a 3072-byte file gives 3.0.
                float size = length / 1024.0f;
                // The whole file is read into memory and stored in the image column by a single
                // insert.
                FileUpload1.PostedFile.InputStream.Read(binData, 0, length);

                SqlConnection conn = new SqlConnection(Helper.GetCon());
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                // The trailing SELECT SCOPE_IDENTITY() returns the new hr_docs id, which
                // ExecuteScalar hands back as docidobj.
                cmd.CommandText = " insert into hr_docs(samaccount,history,filename,ext,length,contentType,size,doctype,docname,docno,isdelete,guid) values (@samaccount,@history,@filename,@ext,@length,@contenttype,@size,@doctype,@docname,@docno,0,@guid);  select SCOPE_IDENTITY()";

                SqlParameter samaccount_para = new SqlParameter("@samaccount", SqlDbType.NVarChar, 200);
                samaccount_para.Value = samaccount;
                cmd.Parameters.Add(samaccount_para);

                SqlParameter history_para = new SqlParameter("@history", SqlDbType.Image);
                history_para.Value = binData;
                cmd.Parameters.Add(history_para);

                SqlParameter filename_para = new SqlParameter("@filename", SqlDbType.NVarChar, 200);
                filename_para.Value = filename;
                cmd.Parameters.Add(filename_para);

                SqlParameter ext_para = new SqlParameter("@ext", SqlDbType.NVarChar, 200);
                ext_para.Value = ext;
                cmd.Parameters.Add(ext_para);

                SqlParameter length_para = new SqlParameter("@length", SqlDbType.Int);
                length_para.Value = length;
                cmd.Parameters.Add(length_para);

                SqlParameter contentType_para = new SqlParameter("@contentType", SqlDbType.NVarChar, 200);
                contentType_para.Value = contentType;
                cmd.Parameters.Add(contentType_para);

                SqlParameter size_para = new SqlParameter("@size", SqlDbType.Float);
                size_para.Value = size;
                cmd.Parameters.Add(size_para);

                cmd.Parameters.AddWithValue("@guid", fileguid);
                cmd.Parameters.AddWithValue("@doctype", "");
                cmd.Parameters.AddWithValue("@docname", filename);
                cmd.Parameters.AddWithValue("@docno", "");

                conn.Open();
                object docidobj = cmd.ExecuteScalar();
                conn.Close();


                //写合同和文件关系
                string sqladd = "  insert into hr_contract_doc(docid,guid) values(@docid,@guid) ";
                // In edit mode the contract id is known, so every link row with this GUID,
                // including the one just inserted, gets it now. In create mode contractid stays
                // empty until btn_add_Click sets it.
                if (id != null)
                {
                    sqladd += " update hr_contract_doc set contractid=@contractid where guid=@guid";
                }
                // @contractid is always supplied, as DBNull when id is null, even though only the
                // edit-mode statement uses it.
                ExeNonquery(sqladd, Param("@docid", docidobj), Param("@guid", hf_guid.Value), Param("@contractid", id));

                //添加后不会刷新，只有刷新绑定
                BindC();

            }
        }

        public void BindC()
        {
            // Only non-deleted files are shown; a file deleted through the grid stays linked but
            // drops out of this list.
            string sql = "  select id, samaccount,filename,ext,size,createdate,guid from  hr_docs  where id in ( select docid from hr_contract_doc where guid=@guid)  and isdelete=0 order by id asc ";
            DataSet ds = ExeDataSet(sql, Param("@guid", hf_guid.Value));
            gv_docs.DataSource = ds;
            gv_docs.DataBind();
        }


        /// <summary>
        /// SetTextBoxCss
        /// </summary>
        public void SetTextBoxCss()
        {
            // Only direct children of pnl_part1 are changed; controls nested inside other
            // containers are not. Static ClientIDMode makes each client id equal the server ID.
            foreach (Control ctr in pnl_part1.Controls)
            {
                if (ctr is TextBox)
                {
                    ((TextBox)ctr).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((TextBox)ctr).CssClass = "form-control";
                }
                if (ctr is DropDownList)
                {
                    ((DropDownList)ctr).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((DropDownList)ctr).CssClass = "form-control";
                }
                
            }
        }
        //添加
        protected void btn_add_Click(object sender, EventArgs e)
        {
            string staffid = hf_staffid.Value;

            // hf_staffid is filled only when the page was opened with a staffid query value;
            // without it nothing is inserted.
            if (staffid == "")
            {
                Helper.Result(this, "请选择员工");
                return;
            }
            List<SqlParameter> paras = new List<SqlParameter>();
            string _type = "";
            string sql = " insert into  hr_contracts ( staffid,    ";

            // The column list and the value list come from two passes over the same controls in
            // the same order, so the Nth column lines up with the Nth value. The switch matches
            // the exact type name, so subclasses of these controls are skipped.
            foreach (object obj in pnl_part1.Controls)
            {
                Control ctr = (Control)obj;
                _type = ctr.GetType().Name;

                switch (_type)
                {
                    case "TextBox":
                        // Only "dt_" is stripped for text boxes, so "dt_endtime" maps to column
                        // endtime and "contractno" stays contractno. Each matched control in the
                        // panel needs a column of the same name.
                        sql += ctr.ID.Replace("dt_", "") + ", ";
                        break;
                    case "DropDownList":
                        sql += ctr.ID.Replace("ddl_", "") + ", ";
                        break;
                    case "RadioButtonList":
                        sql += ctr.ID.Replace("rbl_", "") + ", ";
                        break;
                    default:
                        break;
                }

            }
            // staffid is added before the loop values, so it takes @p0. If the panel held only
            // ddl_contracttype and dt_endtime, this would give "insert into hr_contracts (
            // staffid, contracttype, endtime, ip) values ( @p0, @p1, @p2, @p3)".
            sql += " ip)  values ( " + AddParam(paras, staffid) + ", ";

            foreach (object obj in pnl_part1.Controls)
            {
                Control ctr = (Control)obj;
                _type = ctr.GetType().Name;

                switch (_type)
                {
                    case "TextBox":
                        sql += AddParam(paras, ((TextBox)ctr).Text) + ", ";
                        break;
                    case "DropDownList":
                        // For list controls, Text returns the selected value, which for items
                        // bound without a value field is the item text.
                        sql += AddParam(paras, ((DropDownList)ctr).Text) + ", ";

                        break;
                    case "RadioButtonList":
                        sql += AddParam(paras, ((RadioButtonList)ctr).Text) + ", ";
                        break;
                    default:
                        break;
                }

            }
            sql += AddParam(paras, Request.UserHostAddress) + ")   ; select SCOPE_IDENTITY() ;  ";

            // The batch ends with SELECT SCOPE_IDENTITY(), so newid is the new contract id.
            object newid = ExeScalar(sql, paras.ToArray());

            //更新姓名和工号
            string displayname = hf_displayname.Value;
            string staffcode = hf_staffcode.Value;
            // Two statements run in one batch: the first copies name and code from the hidden
            // fields onto the new contract, and the second attaches every file uploaded under this
            // form's GUID to it.
            sql = "    update hr_contracts set displayname=@displayname, staffcode=@staffcode where id=@id             update hr_contract_doc set contractid=@id where guid=@guid ";

            ExeNonquery(sql, Param("@displayname", displayname), Param("@staffcode", staffcode), Param("@id", newid), Param("@guid", hf_guid.Value));
            // The follow-up URL reopens this page in create mode for the same staff member;
            // staffid is URL-encoded for the query string.
            Helper.Result(this, "操作成功，可以继续添加", "staff_staff_contract_addedit.aspx?staffid=" + HttpUtility.UrlEncode(staffid));
        }
        //还原合同
        public void RestoreContract()
        {
            //根据合同id取出合同
            string rsql = " select * from hr_contracts where id=@id; ";
            // Needs the contract to exist; Rows[0] throws when id matches nothing.
            DataSet rds = ExeDataSet(rsql, Param("@id", id));
            DataTable rdt = rds.Tables[0];

            string _type = "";
            string fc = "";
            DataRow dr = rdt.Rows[0];
            foreach (Control ctr in pnl_part1.Controls)
            {
                _type = ctr.GetType().Name;
                switch (_type)
                {
                    case "TextBox":
                        // Here all three prefixes are stripped whatever the control type, so a
                        // TextBox named "ddl_x" would read column x, which the insert and update
                        // paths would not do.
                        fc = dr[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        // Date boxes show yyyy-MM-dd; an empty stored value leaves the box as it
                        // was rather than clearing it.
                        if (ctr.ID.StartsWith("dt_"))
                        {
                            if (fc != "")
                            {
                                ((TextBox)ctr).Text = DateTime.Parse(fc).ToString("yyyy-MM-dd");
                            }
                        }
                        else
                        {
                            ((TextBox)ctr).Text = fc;
                        }
                        
                        break;
                    case "DropDownList":
                        fc = dr[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        ((DropDownList)ctr).SelectedIndex = -1;
                        // FindByText returns null when no item has the stored text. The exception
                        // that follows is swallowed, so the list keeps no selection after the
                        // reset above.
                        try
                        {
                            ((DropDownList)ctr).Items.FindByText(fc).Selected = true;
                        }
                        catch
                        {

                        }
                        break;
                    case "RadioButtonList":
                        fc = dr[ctr.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                        ((RadioButtonList)ctr).SelectedIndex = -1;
                        try
                        {
                            ((RadioButtonList)ctr).Items.FindByText(fc).Selected = true;
                        }
                        catch
                        {

                        }
                        break;
                    default:
                        break;
                }
            }
        }
        //修改合同
        protected void btn_update_Click(object sender, EventArgs e)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            string sql = "";
            string _type = "";
            sql = " update hr_contracts set    ";

            foreach (object obj in pnl_part1.Controls)
            {
                Control ctr = (Control)obj;
                _type = ctr.GetType().Name;

                switch (_type)
                {
                    case "TextBox":
                        // Uses the same prefix rules as btn_add_Click, producing for example
                        // "update hr_contracts set contractname =@p0, contracttype=@p1,  ip=@p2
                        // where id=@p3".
                        sql += ctr.ID.Replace("dt_", "") + " =" + AddParam(paras, ((TextBox)ctr).Text) + ", ";
                        break;
                    case "DropDownList":
                        sql += ctr.ID.Replace("ddl_", "") + "=" + AddParam(paras, ((DropDownList)ctr).Text) + ", ";
                        break;
                    case "RadioButtonList":
                        sql += ctr.ID.Replace("rbl_", "") + "=" + AddParam(paras, ((RadioButtonList)ctr).Text) + ", ";
                        break;
                    default:
                        break;
                }

            }
            // ip is appended last so the comma left by the loop is followed by a real assignment;
            // id takes the final parameter number.
            sql += "  ip=" + AddParam(paras, Request.UserHostAddress) + " where id=" + AddParam(paras, id);

            ExeNonquery(sql, paras.ToArray());
            // Only the contract row changes here; displayname, staffcode and file links are left
            // as they are.
            Helper.Result(this, "操作成功");
           
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gv_docs_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "del")
            {
                // Only isdelete is set: the hr_contract_doc link row remains, and BindC then hides
                // the file.
                ExeNonquery("  update hr_docs set isdelete=1 where id=@id", Param("@id", e.CommandArgument));
                BindC();
            }
        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
            string sql = "  delete from hr_contracts where id=@id";
            // Both statements run in one batch: the contract row is deleted and every file linked
            // by this form's GUID is marked deleted. The link rows themselves are kept.
            sql += "  update  hr_docs set isdelete=1 where id in ( select docid from hr_contract_doc where guid=@guid)    ";
            ExeNonquery(sql, Param("@id", id), Param("@guid", hf_guid.Value));
            Helper.Result(this, "操作成功");
        }

        private static SqlParameter Param(string name, object value)
        {
            // A null value is replaced by DBNull.Value so the parameter is sent as SQL NULL
            // instead of being left unset.
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        private static string AddParam(List<SqlParameter> paras, object value)
        {
            // Names grow with the list (@p0, @p1 and so on), so they are unique within one list.
            string name = "@p" + paras.Count;
            paras.Add(Param(name, value));
            return name;
        }

        private static DataSet ExeDataSet(string sql, params SqlParameter[] paras)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
            {
                da.SelectCommand.Parameters.AddRange(paras);
                da.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query returns no rows. The
        /// connection is disposed on return or on error.
        /// </summary>
        private static object ExeScalar(string sql, params SqlParameter[] paras)
        {
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(paras);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Each helper opens and disposes its own connection, so consecutive calls share no
        /// connection; statements that must run together are sent as one batch in a single call.
        /// </summary>
        private static void ExeNonquery(string sql, params SqlParameter[] paras)
        {
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(paras);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

    }
}
