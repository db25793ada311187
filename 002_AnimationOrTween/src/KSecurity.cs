using UnityEngine;

using System.Security.Cryptography;

public static class KSecurity
{
    private static int _CryptLength = 32;
    private static string _CryptCode = "YOUR_CRYPT_CODE";
    private static byte[] _CryptTable;
    private static byte[] _CryptBuffer;
}
