using System;
using System.Security.Cryptography;
using System.Text;

namespace HtAccessLogic.Model.UserManagement
{
    class PasswordEncryption
    {
        /// <summary>
        /// Create content in .htpasswd.
        /// </summary>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <returns>content in .htpasswd</returns>
        public static string CreateUser(string username, string password)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] bytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(password));
                return string.Format("{0}:{{SHA}}{1}", username, Convert.ToBase64String(bytes));
            }
        }
    }
}
