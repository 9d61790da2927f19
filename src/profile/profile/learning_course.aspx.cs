/*
 * Declares the previous and next buttons as protected fields of the partial learning_course page
 * class.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class learning_course : System.Web.UI.Page
    {
        protected Button btn_prev;
        protected Button btn_next;
    }
}
