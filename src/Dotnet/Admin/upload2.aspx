<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Upload2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>裁剪头像</title>
</head>
<body>
    <form id="cropForm" runat="server">
        <p>在图片上先后点击裁剪区域的左上角和右下角：</p>
        <img id="photo" src="<%= Session["orginFile"] %>" alt="" onclick="pick(event)" />
        <p>x1 <input type="text" name="x1" id="x1" value="0" size="4" /> y1 <input type="text" name="y1" id="y1" value="0" size="4" />
            x2 <input type="text" name="x2" id="x2" value="" size="4" /> y2 <input type="text" name="y2" id="y2" value="" size="4" /></p>
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
        <script type="text/javascript">
            var corner = 0;
            function pick(e) {
                var r = e.target.getBoundingClientRect(), x = Math.round(e.clientX - r.left), y = Math.round(e.clientY - r.top);
                document.getElementById(corner % 2 == 0 ? 'x1' : 'x2').value = x;
                document.getElementById(corner % 2 == 0 ? 'y1' : 'y2').value = y;
                corner++;
            }
            document.getElementById('photo').onload = function () {
                if (document.getElementById('x2').value == '') {
                    document.getElementById('x2').value = this.naturalWidth;
                    document.getElementById('y2').value = this.naturalHeight;
                }
            };
        </script>
    </form>
</body>
</html>
