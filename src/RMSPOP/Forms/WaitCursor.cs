/*
 * Swaps in the wait cursor for the life of a using block and restores the earlier cursor on
 * Dispose.
 */
using System;
using System.Windows.Forms;

namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// Shows the wait cursor until disposed.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous;

        public WaitCursor()
        {
            // Saved so that Dispose can restore it.
            this.previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = this.previous;
        }
    }
}
