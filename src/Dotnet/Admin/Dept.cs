/*
 * Holds a department name in a settable property that the constructor fills and callers may change
 * later.
 */
using System;
using System.Collections;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Dotnet.Admin
{
    public class Dept
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// The name is stored as given, with no check for null or empty.
        /// </summary>
        public Dept(string name)
        {
            Name = name;
        }
    }
}
