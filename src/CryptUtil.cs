using System;
using System.Security.Cryptography;
using System.Text;

// AES 암호화 (테이블과 네트워크 데이터)
// 같은 키와 같은 문장은 항상 같은 결과를 만든다
public class CryptUtil
{
	// 암호화 후 Base64로 반환
	public static string AESEncryptString(string _Text, string _Key)
	{
		using(Aes _Aes = CreateAes(_Key))
		{
			byte[] _Data = Encoding.UTF8.GetBytes(_Text);
			return Convert.ToBase64String(_Aes.CreateEncryptor().TransformFinalBlock(_Data, 0, _Data.Length));
		}
	}

	// Base64를 복호화해서 반환
	public static string AESDecryptString(string _Text, string _Key)
	{
		using(Aes _Aes = CreateAes(_Key))
		{
			byte[] _Data = Convert.FromBase64String(_Text);
			return Encoding.UTF8.GetString(_Aes.CreateDecryptor().TransformFinalBlock(_Data, 0, _Data.Length));
		}
	}

	// 키 문자열에서 AES-256 키와 IV를 만든다
	static Aes CreateAes(string _Key)
	{
		byte[] _Bytes = Encoding.UTF8.GetBytes(_Key);
		Aes _Aes = Aes.Create();
		_Aes.Key = SHA256.HashData(_Bytes);
		_Aes.IV = MD5.HashData(_Bytes);
		return _Aes;
	}
}
