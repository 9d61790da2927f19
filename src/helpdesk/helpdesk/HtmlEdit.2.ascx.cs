using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace helpdesk.helpdesk
{
    public partial class HtmlEdit : System.Web.UI.UserControl
    {
        private void Page_Load(object sender, EventArgs e)
        {

        }
        public double Width
        {
            get { return content.Width.Value; }
            set
            {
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
            get
            {
                return content.Text;
            }
            set
            {

                content.Text = value;
            }
        }
    }
}
