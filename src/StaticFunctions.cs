using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes and number conversions shared by the scripts; a digest is the lowercase hex of the
/// text's UTF-8 bytes.
/// </summary>
public static class StaticFunctions
{
    public static string SHA1(string input)
    {
        return Hex(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static string SHA256(string input)
    {
        return Hex(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static string SHA384(string input)
    {
        return Hex(System.Security.Cryptography.SHA384.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static string SHA512(string input)
    {
        return Hex(System.Security.Cryptography.SHA512.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static string Md5(string input)
    {
        return Hex(MD5.HashData(Encoding.UTF8.GetBytes(input)));
    }

    // Only the first 4 bytes, so that its 32 binary digits fit Convert.ToInt32(.., 2).
    public static byte[] Md5Bytes(string input)
    {
        return MD5.HashData(Encoding.UTF8.GetBytes(input)).Take(4).ToArray();
    }

    public static string GetRandomHexNumber(int digits)
    {
        return RandomNumberGenerator.GetHexString(digits);
    }

    // Uppercase hex; a negative number gives its 8-digit two's complement, which
    // Convert.ToInt32(hex, 16) reads back to the same number.
    public static string DecimalToHex(int number)
    {
        return number.ToString("X");
    }

    // Each byte as 8 binary digits.
    public static string ToBinary(byte[] bytes)
    {
        return string.Concat(bytes.Select(b => System.Convert.ToString(b, 2).PadLeft(8, '0')));
    }

    public static byte[] BinaryToBytesArray(string binary)
    {
        return Enumerable.Range(0, binary.Length / 8).Select(i => System.Convert.ToByte(binary.Substring(i * 8, 8), 2)).ToArray();
    }

    static string Hex(byte[] bytes)
    {
        return System.Convert.ToHexStringLower(bytes);
    }
}
