using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;

/// <summary>
/// The mail settings pages: test mail through SMTP or through Exchange Web Services (the ews_* keys of
/// ~/app_data/email.xml), and the appSettings of the application's web.config.
/// </summary>
public partial class Helper
{
    private const string EwsTypes = "http://schemas.microsoft.com/exchange/services/2006/types";
    private const string EwsMessages = "http://schemas.microsoft.com/exchange/services/2006/messages";

    /// <summary>Mail through SMTP (System.Net.Mail): Sendmail.</summary>
    public static void SendmailViaNet(string to, string subject, string body)
    {
        Sendmail(to, subject, body);
    }

    /// <summary>Sends the HTML body to the addresses of to (separated by , or ;) with an EWS CreateItem request
    /// (SendOnly) to the service of ews_exchangewebservice, as ews_domain\ews_username from the mailbox ews_mail.</summary>
    public static void SendmailViaEWS(string to, string subject, string body)
    {
        DataTable dt = ReadConfigXml("~/app_data/email.xml");
        MemoryStream ms = new MemoryStream();
        using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
        {
            w.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement("soap", "Header", null);
            w.WriteStartElement("t", "RequestServerVersion", EwsTypes);
            w.WriteAttributeString("Version", ReadConfigValue(dt, "ews_exchangeversion").ToString());
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteStartElement("soap", "Body", null);
            w.WriteStartElement("m", "CreateItem", EwsMessages);
            w.WriteAttributeString("MessageDisposition", "SendOnly");
            w.WriteStartElement("m", "Items", EwsMessages);
            w.WriteStartElement("t", "Message", EwsTypes);
            w.WriteElementString("t", "Subject", EwsTypes, subject);
            w.WriteStartElement("t", "Body", EwsTypes);
            w.WriteAttributeString("BodyType", "HTML");
            w.WriteString(body);
            w.WriteEndElement();
            w.WriteStartElement("t", "ToRecipients", EwsTypes);
            foreach (string address in to.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                w.WriteStartElement("t", "Mailbox", EwsTypes);
                w.WriteElementString("t", "EmailAddress", EwsTypes, address.Trim());
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteStartElement("t", "From", EwsTypes);
            w.WriteStartElement("t", "Mailbox", EwsTypes);
            w.WriteElementString("t", "EmailAddress", EwsTypes, ReadConfigValue(dt, "ews_mail").ToString());
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndDocument();
        }
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(ReadConfigValue(dt, "ews_exchangewebservice").ToString());
        req.Method = "POST";
        req.ContentType = "text/xml; charset=utf-8";
        req.Credentials = new NetworkCredential(ReadConfigValue(dt, "ews_username").ToString(), ReadConfigValue(dt, "ews_password").ToString(), ReadConfigValue(dt, "ews_domain").ToString());
        byte[] data = ms.ToArray();
        req.ContentLength = data.Length;
        using (Stream s = req.GetRequestStream())
        {
            s.Write(data, 0, data.Length);
        }
        XmlDocument res = new XmlDocument();
        using (WebResponse r = req.GetResponse())
        {
            res.Load(r.GetResponseStream());
        }
        XmlNamespaceManager ns = new XmlNamespaceManager(res.NameTable);
        ns.AddNamespace("m", EwsMessages);
        XmlElement msg = (XmlElement)res.SelectSingleNode("//m:CreateItemResponseMessage", ns);
        if (msg == null || msg.GetAttribute("ResponseClass") != "Success")
        {
            XmlNode text = res.SelectSingleNode("//m:MessageText", ns);
            throw new Exception(text != null ? text.InnerText : "EWS: no CreateItem response");
        }
    }

    /// <summary>Sets the value of the appSetting key in the application's web.config. A changed web.config restarts
    /// the application, and Mono then stops the requests still running at once: so the file is written when the
    /// page has done its work (Unload), and only when a value changed.</summary>
    public static void UpdateWebconfig(string key, string value)
    {
        string path = HttpContext.Current.Server.MapPath("~/web.config");
        XmlDocument doc = (XmlDocument)HttpContext.Current.Items[path];
        if (doc == null)
        {
            doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.Load(path);
            string xml = doc.OuterXml;
            ((Page)HttpContext.Current.Handler).Unload += delegate
            {
                if (doc.OuterXml != xml)
                {
                    File.WriteAllText(path, doc.OuterXml);
                }
            };
            HttpContext.Current.Items[path] = doc;
        }
        ((XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']")).SetAttribute("value", value);
    }
}
