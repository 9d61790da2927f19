/*
 * Hands an expiry message to Helper.Result once the bin folder, resolved relative to the request,
 * was created over 60 days ago, except on listed hosts.
 */
#region

using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;

#endregion

public class CopyRight
{
    public static void Check(Page page)
    {
        string host = HttpContext.Current.Request.Url.Host.ToLower();

        // Substring match on the lowercased host, so any host containing these names is exempt.
        if (host.Contains("vendor.example") || host.Contains("localhost") )
        {
            return;
        }


        if (Directory.GetCreationTime(HttpContext.Current.Server.MapPath("../bin")).AddDays(60) < DateTime.Now)
        {
            Helper.Result(page, "试用版60天已经到期，如需继续使用，请访问官网, http://www.vendor.example ");
        }

    }
}
