/*
 * Encrypts a string with DES and returns URL-escaped Base64. The first eight characters of a
 * second string serve as both key and IV, and are also stored in the public static key and iv
 * fields.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace LittleEmpire2.Base.NetWork
{
    class HttpMsgHelper
    {
        public static string iv = null;
        public static string key;
        private static string Encrypt(string sourceString, string postfix)
        {
            // A null input of either kind yields null instead of an exception.
            if (sourceString == null || postfix == null)
            {
                return null;
            }

            // A postfix shorter than eight characters makes Substring throw.
            postfix = postfix.Substring(0, 8);
            key = postfix;
            iv = key;
            byte[] bytes = Encoding.Default.GetBytes(key);
            byte[] rgbIV = Encoding.Default.GetBytes(iv);
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            using (MemoryStream stream = new MemoryStream())
            {
                UTF8Encoding encoding = new UTF8Encoding();
                // The plaintext is encoded as UTF-8, while the key uses Encoding.Default.
                byte[] buffer = encoding.GetBytes(sourceString);
                try
                {
                    using (CryptoStream stream2 = new CryptoStream(stream, provider.CreateEncryptor(bytes, rgbIV), CryptoStreamMode.Write))
                    {
                        stream2.Write(buffer, 0, buffer.Length);
                        // Writes the padded final block; without it the output would miss its last
                        // block.
                        stream2.FlushFinalBlock();
                    }
                    // The Base64 output is URL-escaped so '+', '/' and '=' survive in a URL.
                    return WWW.EscapeURL(Convert.ToBase64String(stream.ToArray()));
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
