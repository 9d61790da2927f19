using System;
using System.Security.Cryptography;
using System.Text;

public partial class Helper
{
    /// <summary>A random code of len digits that does not start with 0, so int.Parse gives it back as it was.</summary>
    public static string GetRand(int len)
    {
        byte[] bytes = new byte[len];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        StringBuilder sb = new StringBuilder(len);
        for (int i = 0; i < len; i++)
        {
            sb.Append(i == 0 ? 1 + bytes[i] % 9 : bytes[i] % 10);
        }
        return sb.ToString();
    }
}
