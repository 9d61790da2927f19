using DNHelper;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.staff
{
    public partial class myprofile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string sql = " select * from hr_profiles where staffid=" + ProfileHelper.GetStaffId() + ";";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                foreach (Control c in this.pnl.Controls)
                {
                    if (c is Label)
                    {
                        Label l1 = c as Label;
                        if (l1.ID.StartsWith("dt_"))
                        {
                            try
                            {
                                var dt = DateTime.Parse(dr[l1.ID.Split('_')[1]].ToString());
                                if (dt.Year != 1900)
                                {
                                    l1.Text = dt.ToString("yyyy-MM-dd");
                                }
                            }
                            catch
                            { }
                        }
                        else
                        {
                            l1.Text = dr[l1.ID.Split('_')[1]].ToString();
                        }
                    }

                    if (c is Literal)
                    {
                        var avtor = dr["avtor"].ToString();
                        var img = "../uploads/staff/" + avtor;
                        this.avtor.Text = "<a target=_blank href=" + img + "><img id=avtor  class='img-thumbnail' src=" + img + "></a>";
                        var birthday = dr["birthday"].ToString();
                        var joinin = dr["joinin"].ToString();
                        try
                        {
                            if (birthday != "")
                            {
                                var dt = DateTime.Parse(birthday);
                                if (dt.Year != 1900)
                                {
                                    this.age.Text = (DateTime.Now.Year - dt.Year) + "岁";
                                }
                            }
                            if (joinin != "")
                            {
                                var dt = DateTime.Parse(joinin);
                                if (dt.Year != 1900)
                                {
                                    this.workyear.Text = (DateTime.Now.Year - dt.Year) + "年";
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
            }
        }
    }
}
