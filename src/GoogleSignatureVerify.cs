using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Checks a Google Play receipt: RSA with SHA1 and PKCS#1 v1.5 over the signed json, with the app's
/// base64 public key.
/// </summary>
public class GoogleSignatureVerify
{
	RSA _RSA;

	public GoogleSignatureVerify(string _PublicKey)
	{
		_RSA = RSA.Create();
		_RSA.ImportSubjectPublicKeyInfo(Convert.FromBase64String(_PublicKey), out _);
	}

	// 서명 확인 (없거나 틀리면 false)
	public bool Verify(string _Json, string _Signature)
	{
		if(_Json == null || string.IsNullOrEmpty(_Signature))
		{
			return false;
		}

		try
		{
			return _RSA.VerifyData(Encoding.UTF8.GetBytes(_Json), Convert.FromBase64String(_Signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
		}
		catch(FormatException)
		{
			return false;
		}
	}
}
