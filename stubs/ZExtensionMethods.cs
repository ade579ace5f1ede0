// Stand-in for Z.ExtensionMethods, which no registry serves here: the extensions that the
// plug-in calls, in the global namespace as the package keeps them.
using System;
using System.Security.Cryptography;
using System.Text;

public static class ZExtensions
{
	public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

	public static string[] Split(this string value, string separator, StringSplitOptions options) =>
		value.Split(new[] { separator }, options);

	public static string EncryptRSA(this string value, string key)
	{
		using var rsa = Z.ExtensionMethods.RsaKey.Open(key);
		return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(value), false));
	}

	public static string DecryptRSA(this string value, string key)
	{
		using var rsa = Z.ExtensionMethods.RsaKey.Open(key);
		return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(value), false));
	}
}

namespace Z.ExtensionMethods
{
	internal static class RsaKey
	{
		/// <summary>The RSA key kept in the key container named by the key, made at its first use.</summary>
		internal static RSACryptoServiceProvider Open(string key) =>
			new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key }) { PersistKeyInCsp = true };
	}
}
