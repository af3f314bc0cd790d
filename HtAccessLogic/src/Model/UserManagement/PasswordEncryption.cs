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
            // bcrypt with a salt of its own for every line and cost 10, in the "$2y$" form that
            // Apache (2.4 and later) reads from .htpasswd.
            return string.Format("{0}:{1}", username, BCrypt.Net.BCrypt.HashPassword(password, BCrypt.Net.BCrypt.GenerateSalt(10, 'y')));
        }
    }
}
