/*
 * Compares departments by Name ignoring letter case, so "Sales" and "SALES" count as one
 * department; hashing lower-cases the same way and maps a null Name to 0.
 */
using System;
using System.Collections.Generic;
using System.Web;
namespace Dotnet.Admin
{
    class DeptComparer : IEqualityComparer<Dept>
    {
        #region IEqualityComparer 成员
        public bool Equals(Dept x, Dept y)
        {
            return x.Name.ToLower() == y.Name.ToLower();
        }

        public int GetHashCode(Dept dept)
        {
            int hCode = dept.Name == null ? 0 : dept.Name.ToLower().GetHashCode();
            return hCode;
        }
        #endregion
    }

}
