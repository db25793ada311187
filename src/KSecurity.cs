/*
 * Scrambles outgoing packet text: the UTF-8 bytes are XORed with the 32-byte SHA-256 digest of
 * _CryptCode, and the digest repeats every 32 bytes. Applying the same XOR again restores the
 * bytes.
 */
using UnityEngine;

using System.Security.Cryptography;

public static class KSecurity
{
    private static int _CryptLength = 32;
    private static string _CryptCode = "YOUR_CRYPT_CODE";
    private static byte[] _CryptTable;
    private static byte[] _CryptBuffer;

    // 发包加密：按密码表逐字节异或
    public static byte[] Encrypt(string data)
    {
        // The digest is computed once, on the first call.
        if (_CryptTable == null)
            _CryptTable = SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(_CryptCode));

        _CryptBuffer = System.Text.Encoding.UTF8.GetBytes(data);
        // Byte 33 uses digest byte 1, since the index wraps every 32 bytes.
        for (int i = 0; i < _CryptBuffer.Length; i++)
            _CryptBuffer[i] ^= _CryptTable[i % _CryptLength];
        return _CryptBuffer;
    }
}
