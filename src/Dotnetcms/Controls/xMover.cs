using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnetcms.Controls
{
    /// <summary>
    /// Two lists side by side, leftlstbox and rightlstbox, between which the user moves items in the browser.
    /// Before the form is sent, the items of each list are written into hidden fields, and the postback reads
    /// them back into LeftItems and RightItems. AddListItem(list, text, value) is its script for adding an item.
    /// </summary>
    public class xMover : WebControl, IPostBackDataHandler
    {
        private readonly ListItemCollection leftItems = new ListItemCollection();
        private readonly ListItemCollection rightItems = new ListItemCollection();

        public ListItemCollection LeftItems
        {
            get { return leftItems; }
        }

        public ListItemCollection RightItems
        {
            get { return rightItems; }
        }

        public object LeftListDataSource { get; set; }
        public string LeftListDataTextField { get; set; }
        public string LeftListDataValueField { get; set; }
        public object RightListDataSource { get; set; }
        public string RightListDataTextField { get; set; }
        public string RightListDataValueField { get; set; }

        public xMover() : base(HtmlTextWriterTag.Table)
        {
        }

        /// <summary>Fills a list from its data source, as a ListBox does; a list without a data source keeps its items.</summary>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            Fill(leftItems, LeftListDataSource, LeftListDataTextField, LeftListDataValueField);
            Fill(rightItems, RightListDataSource, RightListDataTextField, RightListDataValueField);
        }

        private void Fill(ListItemCollection items, object source, string textField, string valueField)
        {
            if (source == null)
            {
                return;
            }
            ListBox box = new ListBox { DataSource = source, DataTextField = textField ?? "", DataValueField = valueField ?? "" };
            box.DataBind();
            items.Clear();
            foreach (ListItem li in box.Items)
            {
                items.Add(li);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresPostBack(this);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair p = (Pair)savedState;
            base.LoadViewState(p.First);
            Read(leftItems, (string)((Pair)p.Second).First);
            Read(rightItems, (string)((Pair)p.Second).Second);
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), new Pair(Write(leftItems), Write(rightItems)));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string left = postCollection[UniqueID + "$left"];
            string right = postCollection[UniqueID + "$right"];
            if (left != null)
            {
                Read(leftItems, left);
            }
            if (right != null)
            {
                Read(rightItems, right);
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        /// <summary>Items as lines of value, tab, text.</summary>
        private static string Write(ListItemCollection items)
        {
            string s = "";
            foreach (ListItem li in items)
            {
                s += (s == "" ? "" : "\n") + li.Value + "\t" + li.Text;
            }
            return s;
        }

        private static void Read(ListItemCollection items, string s)
        {
            items.Clear();
            foreach (string line in s.Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab >= 0)
                {
                    items.Add(new ListItem(line.Substring(tab + 1), line.Substring(0, tab)));
                }
                else if (line != "")
                {
                    items.Add(new ListItem(line));
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptBlock(typeof(xMover), "xMover",
                "function AddListItem(list,text,value){list.options.add(new Option(text,value));}\n" +
                "function xMoverMove(from,to){from=document.getElementById(from);to=document.getElementById(to);" +
                "for(var i=0;i<from.options.length;i++){var o=from.options[i];if(o.selected){AddListItem(to,o.text,o.value);from.remove(i);i--;}}}\n" +
                "function xMoverSave(id){var k=['left','right'];for(var j=0;j<2;j++){var l=document.getElementById(id+'_'+k[j]+'lstbox'),s=[];" +
                "for(var i=0;i<l.options.length;i++){s.push(l.options[i].value+'\\t'+l.options[i].text);}document.getElementById(id+'_'+k[j]).value=s.join('\\n');}}\n", true);
            Page.ClientScript.RegisterOnSubmitStatement(typeof(xMover), ClientID, "xMoverSave('" + ClientID + "');");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string left = ClientID + "_leftlstbox", right = ClientID + "_rightlstbox";
            writer.Write("<tr><td>");
            RenderList(writer, left, right, leftItems);
            writer.Write("</td><td>");
            writer.Write("<input type=\"button\" value=\"&gt;&gt;\" onclick=\"xMoverMove('" + left + "','" + right + "')\" /><br />");
            writer.Write("<input type=\"button\" value=\"&lt;&lt;\" onclick=\"xMoverMove('" + right + "','" + left + "')\" />");
            writer.Write("</td><td>");
            RenderList(writer, right, left, rightItems);
            writer.Write("<input type=\"hidden\" id=\"" + ClientID + "_left\" name=\"" + UniqueID + "$left\" value=\"" + HttpUtility.HtmlAttributeEncode(Write(leftItems)) + "\" />");
            writer.Write("<input type=\"hidden\" id=\"" + ClientID + "_right\" name=\"" + UniqueID + "$right\" value=\"" + HttpUtility.HtmlAttributeEncode(Write(rightItems)) + "\" />");
            writer.Write("</td></tr>");
        }

        private static void RenderList(HtmlTextWriter writer, string id, string other, ListItemCollection items)
        {
            writer.Write("<select id=\"" + id + "\" multiple=\"multiple\" size=\"15\" style=\"width:200px\" ondblclick=\"xMoverMove('" + id + "','" + other + "')\">");
            foreach (ListItem li in items)
            {
                writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(li.Value) + "\">" + HttpUtility.HtmlEncode(li.Text) + "</option>");
            }
            writer.Write("</select>");
        }
    }
}
