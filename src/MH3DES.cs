using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 3DES 加解密（CBC），密文为 Base64
/// </summary>
public class MH3DES
{
	private static ICryptoTransform transform(string _key, string _iv, bool _encrypt) {
		TripleDES des = TripleDES.Create();
		des.Key = Encoding.UTF8.GetBytes(_key);
		des.IV = Encoding.UTF8.GetBytes(_iv);
		return _encrypt ? des.CreateEncryptor() : des.CreateDecryptor();
	}
	public static string DESEncode(string _str, string _key, string _iv) {
		byte[] data = Encoding.UTF8.GetBytes(_str);
		using (ICryptoTransform t = transform(_key, _iv, true)) {
			return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
		}
	}
	public static string DESDecode(string _str, string _key, string _iv) {
		byte[] data = Convert.FromBase64String(_str);
		using (ICryptoTransform t = transform(_key, _iv, false)) {
			return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
		}
	}
}
