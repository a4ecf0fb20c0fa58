/*
 * Wraps an unsubscribe action; Dispose runs it at most once, clearing it after the first call.
 */
using System;

namespace Nirvana
{
    public sealed class SignalHandle
    {
        private Action unlisten;

        public SignalHandle(Action unlisten)
        {
            this.unlisten = unlisten;
        }

        public void Dispose()
        {
            unlisten?.Invoke();
            unlisten = null;
        }
    }
}
