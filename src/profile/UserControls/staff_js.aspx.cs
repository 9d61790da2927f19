/*
 * Chooses between a new section and an edit section. index and staffid are read from the query
 * string and normalised to integer text, or to empty if unparsable. A missing, invalid or zero
 * staffid shows pl_new; any other value shows pl_edit.
 */
using System;

namespace profile.UserControls
{
    public class staff_js : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.PlaceHolder pl_new;
        protected System.Web.UI.WebControls.PlaceHolder pl_edit;

        public string index = "0";
        public string staffid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            index = ToNumberText(Request.QueryString["index"]);
            staffid = ToNumberText(Request.QueryString["staffid"]);
            if (string.IsNullOrEmpty(staffid) || staffid == "0")
            {
                pl_new.Visible = true;
                pl_edit.Visible = false;
            }
            else
            {
                pl_new.Visible = false;
                pl_edit.Visible = true;
            }
        }

        private static string ToNumberText(string value)
        {
            int number;
            // Leading zeros disappear ("007" becomes "7"), and "-3" stays "-3", so it selects
            // edit.
            return int.TryParse(value, out number) ? number.ToString(System.Globalization.CultureInfo.InvariantCulture) : "";
        }
    }
}
