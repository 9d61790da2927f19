/*
 * Lets a user choose which profile fields are in use. All candidate fields are read from one XML
 * file into a checkbox list, and the in-use file decides which boxes start ticked. Saving writes
 * back, keyed by field name, the caption for every ticked field and an empty string for every
 * unticked one. An empty value is what marks a field as unused for the advanced search page, which
 * reads the same in-use file.
 */
namespace profile.profile
{
    #region using

    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    #endregion

    using System.Data.SqlClient;

    public class staff_export_field : System.Web.UI.Page
    {
        protected CheckBoxList cbl_fileds;
        protected Button btn_update;

        public string xmlpath = "~/app_data/profile_field_all.xml";
        public string xmlused = "~/app_data/profile_field_used.xml";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                DataTable data = Helper.ReadConfigXml(xmlpath);
                cbl_fileds.DataSource = data;
                // item.Text is the caption taken from the value column, and item.Value is the
                // field key taken from the name column.
                cbl_fileds.DataTextField = "value";
                cbl_fileds.DataValueField = "name";
                cbl_fileds.DataBind();
                DataTable used = Helper.ReadConfigXml(xmlused);
                //勾中可用字段
                foreach (DataRow row in used.Rows)
                {
                    if (row["value"].ToString() != "")
                    {
                        // Matching is by caption, so each non-empty value in the in-use file must
                        // equal a caption in the all-fields file.
                        cbl_fileds.Items.FindByText(row["value"].ToString()).Selected = true;
                    }
                }
            }
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
            string[] col = new string[] { };
            string[] val = new string[] { };
            List<string> collist = new List<string>();
            List<string> vallist = new List<string>();
            foreach (ListItem item in cbl_fileds.Items)
            {
                collist.Add(item.Value);
                if (item.Selected)
                {

                    vallist.Add(item.Text);
                }
                else
                {
                    vallist.Add("");
                }
            }
            col = collist.ToArray();
            val = vallist.ToArray();
            DataTable used = Helper.ReadConfigXml(xmlused);
            // Making name the primary key is what lets Rows.Find below look rows up by field name.
            used.PrimaryKey = new DataColumn[] { used.Columns["name"] };

            int len = cbl_fileds.Items.Count;
             for (int i = 0; i < len; i++)
            {
                DataRow row =used.Rows.Find(col[i]);
                // A field missing from the in-use file is appended as a new row. An existing field
                // is overwritten, so unticking blanks its value rather than deleting the row.
                if (row == null)
                {
                    DataRow newrow = used.NewRow();
                    newrow["name"] = col[i];
                    newrow["value"] = vallist[i];
                    used.Rows.Add(newrow);
                }
                else
                {
                    row["value"] = val[i];
                }
            }
             used.WriteXml(System.Web.HttpContext.Current.Server.MapPath(xmlused));
             Helper.Result(this, "操作成功");
        }
    }
}
