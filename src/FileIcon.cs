/*
 * Maps a file extension to the relative path of an icon image, ignoring case and surrounding
 * spaces; extensions not in the list get a fallback icon. The whole mapping is one static switch,
 * with several extensions sharing an icon.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class FileIcon
{
    public FileIcon()
    { }

    public static string GetIcon(string ext)
    {
        if (ext != null) ext = ext.ToLower().Trim();
        // Callers pass the extension without its dot: " DOCX " becomes .docx, but ".docx" becomes
        // ..docx and falls to the default; null becomes a lone dot.
        ext = "." + ext;
        switch (ext)
        {
            case ".mdb":
                return "icon/access.png";
            case ".xls":
            case ".xlst":
            case ".xlsx":
                return "icon/excel.PNG";
            case ".htm":
            case ".mht":
            case ".html":
            case ".aspx":
            case ".asp":
                return "icon/html.PNG";
            case ".xml":
                return "icon/InfoPath.PNG";
            case ".jpg":
            case ".jpeg":
            case ".png":
            case ".bmp":
            case ".gif":
                return "icon/jpg.png";
            case ".rft":
            case ".txt":
                return "icon/notebook.png";
            case ".pdf":
                return "icon/pdf.gif";
            case ".ppt":
            case ".pptx":
                return "icon/powerpoint.PNG";
            case ".rar":
            case ".zip":
                return "icon/rar.PNG";
            case ".vsd":
                return "icon/visio.PNG";
            case ".doc":
            case ".docx":
                return "icon/word.png";
            case ".wmv":
            case ".mp3":
            case ".mp4":
            case ".ra":
            case ".rm":
            case ".wav":
                return "icon/wmv.png";
    
            // Reached by null, empty and any unlisted extension.
            default:
                return "icon/unknow.png";
        }
    }
}
