/*
 * Month picker user control. A year drop-down and a set of month link buttons inside ph_month hold
 * the chosen period, and the month is kept in ViewState across postbacks. On the first request it
 * fills the year list, selects the current year and month, highlights that month's button and
 * calls Bind. Changing the year or clicking a month also calls Bind, which writes the period into
 * lbl_dt and raises MonthChanged so the host page can reload data for that month.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Rpt : System.Web.UI.UserControl
{
    public delegate void MonthChangedEventHandler(Object sender, EventArgs e);
    /// <summary>
    /// Bind raises this after every selection; handlers read the period from lbl_dt.
    /// </summary>
    public event MonthChangedEventHandler MonthChanged;

    protected void Page_PreRender(object sender, EventArgs e)
    {
        // Runs only on the first request. Because this is PreRender, the first MonthChanged fires
        // after the host page's Page_Load has run.
        if (!Page.IsPostBack)
        {
            int month = DateTime.Now.Month;
            this.ViewState["month"] = month;

            //dropdwonlist加载当前年月
            InitYear();
           
            try
            {
                // The empty catch leaves the list's default selection in place if the current year
                // cannot be selected.
                this.ddl_year.SelectedValue = DateTime.Today.Year.ToString();
            }
            catch { }
            setCurrentMonth(month);


            Bind();
        }
        
    }
    /// <summary>
    /// 加载选择日期
    /// </summary>
    public  void InitYear()
    {
        int kssj = DateTime.Now.Year;
        // Covers five years back to two years ahead. With current year N the list holds N-5
        // through N+2, which is eight items.
        for (int i = kssj - 5; i <= kssj + 2; i++)
        {
           
            ddl_year.Items.Add(i.ToString());
        }
    }
    /// <summary>
    /// 设置当前日期高亮显示
    /// </summary>
    /// <param name="month"></param>
    public void setCurrentMonth(int month)
    { 
        foreach (Control control in ph_month.Controls)
        {
            if (control is LinkButton)
            {
                LinkButton button = (LinkButton)control;
                // Matches on the string form, so month 3 highlights only a button whose
                // CommandArgument is "3", not "03".
                if (button.CommandArgument.ToString() == month.ToString())
                {
                    button.CssClass = "btn btn-flat btn-xs bg-green";
                }
                else
                {
                    button.CssClass = "btn btn-flat btn-xs";
                }

            }
        }
    }

    
    protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
    {
        DateTime selectedDt = DateTime.Parse(ddl_year.SelectedItem.Value+"-"+ this.ViewState["month"]+ "-1");
        Bind();
    }
    public void lbm_click(Object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        string month = lb.CommandArgument.ToString();

        // Stored as a string here but as an int on first load; Bind only concatenates it, so both
        // give the same text.
        this.ViewState["month"]=month;
            
        DateTime selectedDt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
       
        //set highlight
        setCurrentMonth(int.Parse(month));
        Bind();
    }

    public void Bind()
    {
        // The day part only makes the text parse as a date, and readers use its year and month.
        // For example, month 3 gives "<year>-3-2".
        this.lbl_dt.Text = ddl_year.SelectedItem.Value + "-" + this.ViewState["month"] + "-2";

        this.OnMonthChanged(new EventArgs());
   
    }


    protected void OnMonthChanged(EventArgs e)
    {
        if (MonthChanged != null)
            MonthChanged(this, e);
    }
}
