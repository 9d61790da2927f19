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
    internal class DeptComparer : IEqualityComparer<Dept>
    {
        public bool Equals(Dept x, Dept y)
        {
            return x.Name.ToLower() == y.Name.ToLower();
        }

        public int GetHashCode(Dept dept)
        {
            int hs = dept.Name == null ? 0 : dept.Name.GetHashCode();
            return hs;
        }
    }

    public class Dept
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public Dept(string name)
        {
            Name = name;
        }
    }
}
