using System.Text;

/// <summary>
/// Pinyin initials of Chinese text, from the GB2312 code of each character: its first-level characters
/// are ordered by pinyin, so the code range a character falls in gives its initial.
/// </summary>
public class Pinyin
{
    private static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
        0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
    private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

    /// <summary>The initial of each Chinese character, upper case ("张三" gives "ZS"); other characters stay as they are.</summary>
    public static string GetFirst(string text)
    {
        Encoding gb2312 = Encoding.GetEncoding("gb2312");
        StringBuilder sb = new StringBuilder();
        foreach (char c in text ?? "")
        {
            byte[] b = gb2312.GetBytes(c.ToString());
            int code = b.Length == 2 ? b[0] * 256 + b[1] : 0;
            char initial = c;
            for (int i = 0; i < Letters.Length; i++)
            {
                if (code >= Starts[i] && code < Starts[i + 1])
                {
                    initial = Letters[i];
                }
            }
            sb.Append(initial);
        }
        return sb.ToString();
    }
}
