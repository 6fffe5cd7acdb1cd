// Stand-in for the PerpetuumSoft reporting engine: ActionBind, the link between a UI element (a
// toolbar button) and a named action of the report viewer. The viewer's action subscribes to
// Execute when bound; a subclass raises it when its element is clicked.

using System;

namespace PerpetuumSoft.Reporting.Windows.Forms
{
    /// <summary>
    /// Base class of a binding between a clickable element and a viewer action.
    /// </summary>
    public abstract class ActionBind
    {
        /// <summary>
        /// Raised when the bound element is clicked; the viewer's action subscribes to it on Bind.
        /// </summary>
        public event EventHandler Execute;

        /// <summary>
        /// Raises Execute; a subclass calls it on a click.
        /// </summary>
        protected void OnExecute()
        {
            this.Execute?.Invoke(this, EventArgs.Empty);
        }
    }
}
