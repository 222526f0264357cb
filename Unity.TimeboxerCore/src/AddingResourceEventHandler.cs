/*
 * Delegate type for handlers that receive AddingResourceEventArgs and may set its Cancel flag.
 */
namespace Unity.TimeboxerCore
{
    public delegate void AddingResourceEventHandler(object sender, AddingResourceEventArgs e);
}
