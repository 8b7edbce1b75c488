using System;
using System.Security.Cryptography;
using System.Text;

namespace Scalper.Components
{
    public static class Crypt
    {
        /// <summary>
        /// Returns 32 lowercase hex characters. ASCIIEncoding.Default is Encoding.Default, so the
        /// hash of non-ASCII text depends on the system code page.
        /// </summary>
        static public string getMd5Hash(string input)
        {
            string hash = string.Empty;
            using (MD5 md5Hasher = MD5.Create())
            {
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hasher.ComputeHash(ASCIIEncoding.Default.GetBytes(input));
                // Create a new Stringbuilder to collect the bytes
                // and create a string.
                StringBuilder sBuilder = new StringBuilder();
                // Loop through each byte of the hashed data 
                // and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                {
                    // "x2" pads each byte to two digits, e.g. 10 becomes "0a".
                    sBuilder.Append(data[i].ToString("x2"));
                }
                hash = sBuilder.ToString();             // Return the hexadecimal string.
            }
            return hash;
        }
        /// <summary>
        /// The comparison ignores case, so an uppercase hex hash also matches.
        /// </summary>
        static bool verifyMd5Hash(
            string input,
            string hash)
        {
            // Hash the input.
            string hashOfInput = getMd5Hash(input);
            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            return comparer.Compare(hashOfInput, hash) == 0;
        }

        /// <summary>
        /// Base64 text is turned into bytes, and those bytes are read as UTF-8. Any failure is
        /// rethrown as a plain Exception carrying only the original message, with no
        /// InnerException.
        /// </summary>
        static public string base64Decode(string data)
        {
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();
                byte[] todecode_byte = Convert.FromBase64String(data);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                return new String(decoded_char);
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Decode" + e.Message);
            }
        }
        /// <summary>
        /// This is the inverse of base64Decode, e.g. "abc" becomes "YWJj". Null input fails and is
        /// wrapped the same way.
        /// </summary>
        static public string base64Encode(string data)
        {
            try
            {
                byte[] encData_byte = new byte[data.Length];
                encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(encData_byte);
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Encode" + e.Message);
            }
        }
   }
}
