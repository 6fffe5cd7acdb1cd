using System;

namespace MELDADEX.RMSPOP.BO
{
    /// <summary>
    /// A check failed; the message is meant for the user.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}
