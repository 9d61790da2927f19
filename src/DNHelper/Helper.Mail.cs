using System.Data;
using System.Net;
using System.Net.Mail;
using System.Text;

/// <summary>
/// HTML mail through SMTP (System.Net.Mail), to the server of ~/app_data/email.xml
/// (keys smtp, port, isssl, username, password, mail, friendlyname).
/// </summary>
public partial class Helper
{
    /// <summary>Sends the HTML body to the addresses of to (separated by , or ;).</summary>
    public static void Sendmail(string to, string subject, string body)
    {
        DataTable dt = ReadConfigXml("~/app_data/email.xml");
        using (MailMessage msg = new MailMessage())
        {
            msg.From = new MailAddress(ReadConfigValue(dt, "mail").ToString(), ReadConfigValue(dt, "friendlyname").ToString(), Encoding.UTF8);
            msg.To.Add(to.Replace(';', ','));
            msg.Subject = subject;
            msg.Body = body;
            msg.IsBodyHtml = true;
            msg.SubjectEncoding = Encoding.UTF8;
            msg.BodyEncoding = Encoding.UTF8;
            SmtpClient smtp = new SmtpClient(ReadConfigValue(dt, "smtp").ToString(), int.Parse(ReadConfigValue(dt, "port").ToString()));
            smtp.EnableSsl = ReadConfigValue(dt, "isssl").ToString() == "1";
            string username = ReadConfigValue(dt, "username").ToString();
            if (username != "")
            {
                smtp.Credentials = new NetworkCredential(username, ReadConfigValue(dt, "password").ToString());
            }
            smtp.Send(msg);
        }
    }
}
