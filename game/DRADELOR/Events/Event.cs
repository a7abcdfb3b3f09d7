using System;

namespace DRADELOR.Events
{
    // Delegate declaration.
    public delegate void DRADELOR_EventHandler(object target, EventArgs args = null);
}
