/*
 * A web control that shows two multi-select lists and lets the browser move items between them. On
 * the server, the items are kept in leftItems and rightItems. DataBind fills both lists from data
 * sources. View state saves every item, and on postback LoadViewState puts them all on the left.
 * LoadPostData then rebuilds the right list from the posted hidden field and removes those values
 * from the left. OnPreRender registers the client script that moves items and writes the right
 * list into the hidden field on submit.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnetcms.Controls
{
    /// <summary>
    /// Two lists side by side, leftlstbox and rightlstbox (client ids &lt;ClientID&gt;_leftlstbox and
    /// &lt;ClientID&gt;_rightlstbox), between which the user moves items in the browser. On submit the items of
    /// the right list go back in a hidden field named as the control, as JSON pairs [text, value], and
    /// make RightItems on the postback; the other items make LeftItems. Client script: AddListItem(list, text, value).
    /// </summary>
    public class xMover : WebControl, IPostBackDataHandler
    {
        /// <summary>
        /// The collections are created once and only cleared and refilled, so LeftItems and
        /// RightItems always return the same objects.
        /// </summary>
        private readonly ListItemCollection leftItems = new ListItemCollection();
        private readonly ListItemCollection rightItems = new ListItemCollection();

        public object LeftListDataSource { get; set; }
        public string LeftListDataTextField { get; set; }
        public string LeftListDataValueField { get; set; }
        public object RightListDataSource { get; set; }

        public ListItemCollection LeftItems
        {
            get { return leftItems; }
        }

        public ListItemCollection RightItems
        {
            get { return rightItems; }
        }

        public override void DataBind()
        {
            base.DataBind();
            // The left list uses the configured text and value fields. The right list is bound
            // with no fields, so each item's ToString() becomes both its text and its value.
            Bind(LeftListDataSource, LeftListDataTextField, LeftListDataValueField, leftItems);
            Bind(RightListDataSource, null, null, rightItems);
        }

        private static void Bind(object source, string textField, string valueField, ListItemCollection items)
        {
            // A null source leaves the existing items untouched. It does not clear them.
            if (source == null)
            {
                return;
            }
            if (source is DataSet)
            {
                // For a DataSet, only the first table is bound, through its DefaultView.
                source = ((DataSet)source).Tables[0].DefaultView;
            }
            items.Clear();
            foreach (object o in (IEnumerable)source)
            {
                // With no field name, the object's ToString() is the text. Otherwise DataBinder
                // reads the named property or column.
                string text = string.IsNullOrEmpty(textField) ? o.ToString() : DataBinder.GetPropertyValue(o, textField, null);
                string value = string.IsNullOrEmpty(valueField) ? text : DataBinder.GetPropertyValue(o, valueField, null);
                // Items whose text is empty are dropped.
                if (text != "")
                {
                    items.Add(new ListItem(text, value));
                }
            }
        }

        protected override void LoadViewState(object savedState)
        {
            Pair p = (Pair)savedState;
            base.LoadViewState(p.First);
            // Every item saved by SaveViewState goes into the left list here. LoadPostData, which
            // runs after view state is loaded, moves the posted ones to the right.
            Fill(leftItems, (string)p.Second);
        }

        protected override object SaveViewState()
        {
            // Every item, so that the left list can be told from the right one on the postback.
            List<ListItem> all = new List<ListItem>();
            foreach (ListItem li in leftItems) all.Add(li);
            foreach (ListItem li in rightItems) all.Add(li);
            return new Pair(base.SaveViewState(), ToJson(all));
        }

        /// <summary>
        /// Example: the lists were left A, B and right C. The post carries [C, A]. View state gives
        /// left A, B, C, so right becomes C, A and left becomes B.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            rightItems.Clear();
            // postDataKey is the control's UniqueID, which is the name of the hidden field that
            // RenderContents writes.
            Fill(rightItems, postCollection[postDataKey]);
            List<ListItem> left = new List<ListItem>();
            foreach (ListItem li in leftItems)
            {
                // Items are matched by value, not by text.
                if (rightItems.FindByValue(li.Value) == null) left.Add(li);
            }
            leftItems.Clear();
            leftItems.AddRange(left.ToArray());
            // Returning false means RaisePostDataChangedEvent is never called, so no change event
            // is raised.
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// A null or empty value adds nothing. Otherwise each pair must hold two strings, as ToJson
        /// and xMoverSave produce.
        /// </summary>
        private static void Fill(ListItemCollection items, string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            foreach (object[] pair in new JavaScriptSerializer().Deserialize<object[][]>(json))
            {
                items.Add(new ListItem((string)pair[0], (string)pair[1]));
            }
        }

        private static string ToJson(IEnumerable<ListItem> items)
        {
            List<string[]> pairs = new List<string[]>();
            foreach (ListItem li in items) pairs.Add(new[] { li.Text, li.Value });
            return new JavaScriptSerializer().Serialize(pairs);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            // The script block is registered once per page for all xMover controls. AddListItem
            // ignores a value already in the target list. xMoverMove walks backwards so that
            // removing an option does not skip the next one.
            Page.ClientScript.RegisterClientScriptBlock(typeof(xMover), "xMover", @"
function AddListItem(list, text, value) {
    for (var i = 0; i < list.options.length; i++) if (list.options[i].value == value) return;
    list.options[list.options.length] = new Option(text, value);
}
function xMoverMove(from, to) {
    from = document.getElementById(from); to = document.getElementById(to);
    for (var i = from.options.length - 1; i >= 0; i--) if (from.options[i].selected) { AddListItem(to, from.options[i].text, from.options[i].value); from.remove(i); }
}
function xMoverSave(id) {
    var list = document.getElementById(id + '_rightlstbox'), items = [];
    for (var i = 0; i < list.options.length; i++) items.push([list.options[i].text, list.options[i].value]);
    document.getElementById(id + '_rightvalues').value = JSON.stringify(items);
}", true);
            // The submit statement is keyed by ClientID, so each xMover on a page saves its own
            // right list before the form posts.
            Page.ClientScript.RegisterOnSubmitStatement(typeof(xMover), ClientID, "xMoverSave('" + ClientID + "');");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<table><tr><td>");
            RenderList(writer, "leftlstbox", leftItems);
            writer.Write("</td><td><input type=\"button\" value=\"&gt;&gt;\" onclick=\"xMoverMove('{0}_leftlstbox','{0}_rightlstbox')\" /><br />"
                + "<input type=\"button\" value=\"&lt;&lt;\" onclick=\"xMoverMove('{0}_rightlstbox','{0}_leftlstbox')\" /></td><td>", ClientID);
            RenderList(writer, "rightlstbox", rightItems);
            // The hidden field starts with the current right items. A submit in which xMoverSave
            // does not run still posts the same right list. The select elements have no name, so
            // only this field is posted.
            writer.Write("<input type=\"hidden\" id=\"{0}_rightvalues\" name=\"{1}\" value=\"{2}\" /></td></tr></table>",
                ClientID, UniqueID, HttpUtility.HtmlAttributeEncode(ToJson(EnumerateItems(rightItems))));
        }

        /// <summary>
        /// This adapts the non-generic ListItemCollection to IEnumerable&lt;ListItem&gt; so it can
        /// be passed to ToJson.
        /// </summary>
        private static IEnumerable<ListItem> EnumerateItems(ListItemCollection items)
        {
            foreach (ListItem li in items) yield return li;
        }

        private void RenderList(HtmlTextWriter writer, string id, ListItemCollection items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListItem li in items)
            {
                // Values and texts are HTML-encoded before they are written into the option
                // markup.
                sb.AppendFormat("<option value=\"{0}\">{1}</option>", HttpUtility.HtmlAttributeEncode(li.Value), HttpUtility.HtmlEncode(li.Text));
            }
            writer.Write("<select id=\"{0}_{1}\" multiple=\"multiple\" size=\"10\">{2}</select>", ClientID, id, sb);
        }
    }
}
