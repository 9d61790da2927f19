/*
 * Checks whether a virtual path resolves to a physical location inside a given folder. It compares
 * full physical paths, and any exception from mapping or resolving counts as outside.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class SimpleUpload : System.Web.UI.Page
{
    private bool IsWithinFolder(string path, string folder)
    {
        try
        {
            string root = System.IO.Path.GetFullPath(this.Server.MapPath(folder));
            // The separator is added so a sibling such as "uploads2" does not match "uploads", and
            // so the folder itself does not count as inside it.
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(this.Server.MapPath(path));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }
}
