/*
 * MD5 of the text's UTF-8 bytes, returned as 32 lowercase hex digits with no dashes.
 */
using System;
using System.Security.Cryptography;
using System.Text;


public static class KUtils
{
	public static string Md5(string text)
	{
		return BitConverter.ToString(MD5.HashData(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
	}
}
