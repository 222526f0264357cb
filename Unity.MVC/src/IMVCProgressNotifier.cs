/*
 * Events for per-listener progress and completion while a model notifies its listeners.
 */
using System;

namespace Unity.MVC
{
    public interface IMVCProgressNotifier
    {
        event MVCListenerUpdatedHandler ListenerUpdated;
        event EventHandler ListenerUpdatingComplete;
    }
}
