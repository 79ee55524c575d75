using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils
{
    /// <summary>
    /// Tokens that tie the log lines of one object together across threads and callbacks.
    /// </summary>
    public static class TokenHelper
    {
        /// <summary>
        /// A fresh token in the transaction-token form, e.g. "FK3QZ8A".
        /// </summary>
        public static string GenerateTransToken()
        {
            return new LogTransInfo().TransInfo;
        }
    }
}
