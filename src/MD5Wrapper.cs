/*
 * Returns the MD5 hash of a string's UTF-8 bytes as lowercase hexadecimal.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[NotConvertedAttribute]
public static class MD5Wrapper
{
    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two hex digits, padded with a leading zero, so the byte 10 gives
            // 0a. Sixteen bytes make 32 characters, so the final PadLeft adds nothing.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
