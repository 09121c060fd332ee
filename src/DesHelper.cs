using System;
using System.Security.Cryptography;
using System.Text;

public class DesHelper
{
    /// <summary>
    /// The 16-character MD5: the middle 16 of the 32 hex digits of the MD5 of the UTF-8 text.
    /// </summary>
    public static string GetMd5_16(string Text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Text));
        return BitConverter.ToString(hash, 4, 8).Replace("-", string.Empty);
    }
}
