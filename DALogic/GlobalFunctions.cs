using System;

namespace DALogic
{
    /// <summary>
    /// Helpers shared by the programs.
    /// </summary>
    public static class GlobalFunctions
    {
        /// <summary>
        /// Returns the folder of the running program.
        /// </summary>
        public static string GetApplicationPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
