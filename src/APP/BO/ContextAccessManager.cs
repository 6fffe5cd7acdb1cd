using System;
using System.Collections.Generic;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The rights of the signed-in user. A right that is not granted is refused.
    /// </summary>
    public class ContextAccessManager
    {
        #region Fields

        private readonly HashSet<string> granted;
        private readonly HashSet<string> viewOnly;

        #endregion

        #region Constructors

        /// <param name="granted">rights the user holds</param>
        /// <param name="viewOnly">rights the user holds for viewing only</param>
        public ContextAccessManager(IEnumerable<string> granted, IEnumerable<string> viewOnly)
        {
            this.granted = new HashSet<string>(granted, StringComparer.OrdinalIgnoreCase);
            this.viewOnly = new HashSet<string>(viewOnly, StringComparer.OrdinalIgnoreCase);
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when the user holds the right.
        /// </summary>
        public bool Probe(string right)
        {
            return this.granted.Contains(right);
        }

        /// <summary>
        /// True when the user holds the right for viewing only.
        /// </summary>
        public bool CheckHasViewOnlyAccess(string right)
        {
            return this.viewOnly.Contains(right);
        }

        #endregion
    }
}
