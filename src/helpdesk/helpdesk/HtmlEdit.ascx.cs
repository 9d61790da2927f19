/*
 * Wraps one TextBox named content and exposes its pixel width and height, its text and an entry
 * mode. HtmlModule chooses multi-line or single-line entry and shows or hides pnlmodule to match.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk
{
    public partial class HtmlEdit : System.Web.UI.UserControl
    {
        protected Panel pnlmodule;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        public void SetControl(System.Web.UI.Control ctrl)
        {
        }

        public void GetControl(System.Web.UI.WebControls.Wizard ctrl)
        {
        }

        public double Width
        {
            // Returns only the numeric part of the Unit, whatever unit type the markup used.
            get { return content.Width.Value; }
            set
            {
                // Setting the value always applies pixels, so 300 becomes a 300px width.
                Unit u = new Unit(value, UnitType.Pixel);
                content.Width = u;
            }
        }

        public double Height
        {
            get { return content.Height.Value; }
            set
            {

                Unit u = new Unit(value, UnitType.Pixel);
                
                content.Height = u;
            }
        }

        public string Text
        {
            get { return content.Text; }
            set { content.Text=value; }
        }

        public string HtmlModule
        {
            // This property is write-only. The comparison ignores case, so "MultiLine" matches. An
            // unmatched value leaves both the mode and the panel unchanged, and a null value
            // throws on ToLower.
            set
            {
                // Only the multiline mode shows pnlmodule; simplemultiline uses the same text mode
                // but hides the panel.
                if (value.ToLower() == "multiline")
                {
                    this.pnlmodule.Visible = true;
                    this.content.TextMode = TextBoxMode.MultiLine;
                }
                if (value.ToLower() == "simplemultiline")
                {
                    this.pnlmodule.Visible = false;
                    this.content.TextMode = TextBoxMode.MultiLine;
                }

                if (value.ToLower() == "singleline")
                {
                    this.pnlmodule.Visible = false;
                    this.content.TextMode = TextBoxMode.SingleLine;
                }
            }
        }
    }
}
