/*
 * Exposes a read-only callback that takes a single string argument.
 */
using System;

namespace STSP.EventListeners
{
    interface IListener
    {
        Action<string> Action { get; }
    }
}
