/*
 * Stand-in for Z.ExtensionMethods (not served by any package registry here): the string extensions
 * the plug-in calls. EncryptRSA and DecryptRSA use an RSA key container named from the key, so that
 * what one program start encrypts the next one decrypts.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class Extensions
{
    public static string Left(this string @this, int length) => @this.Length <= length ? @this : @this.Substring(0, length);

    public static string Right(this string @this, int length) => @this.Length <= length ? @this : @this.Substring(@this.Length - length);

    /// <summary>The text between the first <paramref name="before"/> and the next <paramref name="after"/>, or "".</summary>
    public static string GetBetween(this string @this, string before, string after)
    {
        int start = @this.IndexOf(before, StringComparison.Ordinal);
        int end = start < 0 ? -1 : @this.IndexOf(after, start + before.Length, StringComparison.Ordinal);
        return end < 0 ? "" : @this.Substring(start + before.Length, end - start - before.Length);
    }

    public static string[] Split(this string @this, string separator, StringSplitOptions options) => @this.Split(new[] { separator }, options);

    public static string EncryptRSA(this string @this, string key)
    {
        using (var rsa = KeyContainer(key))
            return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(@this), false));
    }

    public static string DecryptRSA(this string @this, string key)
    {
        using (var rsa = KeyContainer(key))
            return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(@this), false));
    }

    private static RSACryptoServiceProvider KeyContainer(string key) =>
        new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "Extensions.RSA." + key });
}
