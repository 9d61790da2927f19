using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Rpt : System.Web.UI.UserControl
{



    protected void Page_PreRender(object sender, EventArgs e)
    {


        if (!Page.IsPostBack)
        {

            int year = DateTime.Now.Year, month = DateTime.Now.Month;


            ViewState["month"] = month;

            InitYear();
            try { ddl_year.SelectedValue = DateTime.Today.Year.ToString(); }
            catch { }
            setCurrentMonth(month);
            Bind();
        }
    }

    public void InitYear()
    {
        int year = DateTime.Now.Year;
        int minYear = year - 5;
        for (int i = minYear; i <= year + 2; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }

    public void setCurrentMonth(int month)
    {
        foreach (var lc in ph_month.Controls)
        {

            if (lc is LinkButton)
            {
                LinkButton lb = (LinkButton)lc;

                if (lb.CommandArgument.ToString() == month.ToString())
                {
                    lb.CssClass = "btn btn-flat btn-xs bg-green";
                }
                else
                {
                    lb.CssClass = "btn btn-flat btn-xs";
                }
            }
        }
    }


    protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
    {
        DateTime basicTime = DateTime.Parse("" + ddl_year.SelectedItem.Value + "-" + ViewState["month"] + "-1");
        Bind();
    }

    public delegate void MonthChangedEventHandler(object sender, EventArgs e);
    public event MonthChangedEventHandler MonthChanged;


    public void lbm_click(object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        string month = lb.CommandArgument.ToString();

        ViewState["month"] = month;

        DateTime basicTime = DateTime.Parse("" + ddl_year.SelectedItem.Value + "-" + month + "-1");


        setCurrentMonth(int.Parse(month));

        Bind();
    }


    public void Bind()
    {
        int fanwei = 0;
        lbl_dt.Text = "" + ddl_year.SelectedItem.Value + "-" + ViewState["month"] + "-2";

        OnMonthChanged(new EventArgs());


    }






    protected void OnMonthChanged(EventArgs e)
    {
        if (MonthChanged != null) MonthChanged(this, e);
    }

}
