using System.Web.UI.WebControls;

namespace Dotnetcms.Controls
{
    /// <summary>
    /// Two lists side by side, leftlstbox and rightlstbox, between which the user moves items.
    /// </summary>
    public class xMover : CompositeControl
    {
        private readonly ListBox leftlstbox = new ListBox { ID = "leftlstbox", SelectionMode = ListSelectionMode.Multiple };
        private readonly ListBox rightlstbox = new ListBox { ID = "rightlstbox", SelectionMode = ListSelectionMode.Multiple };

        public ListItemCollection LeftItems
        {
            get { EnsureChildControls(); return leftlstbox.Items; }
        }

        protected override void CreateChildControls()
        {
            Controls.Add(leftlstbox);
            Controls.Add(rightlstbox);
        }
    }
}
