using System;
using System.Security.Cryptography;
using System.Text;

namespace sysBaseDAL.common
{
    public class DEncrypt
    {
        // Text: hex of DES (CBC) cipher bytes; key and IV: the first 8 characters of sKey's upper-case hex MD5.
        public static string Decrypt(string Text, string sKey)
        {
            byte[] input = new byte[Text.Length / 2];
            for (int i = 0; i < input.Length; i++)
                input[i] = Convert.ToByte(Text.Substring(i * 2, 2), 16);
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sKey))).Replace("-", "");
            DES des = DES.Create();
            des.Key = des.IV = Encoding.ASCII.GetBytes(md5.Substring(0, 8));
            return Encoding.Default.GetString(des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length));
        }
    }
}
