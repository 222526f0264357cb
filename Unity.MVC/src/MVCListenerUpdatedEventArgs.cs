/*
 * Handler signature for the per-listener progress event raised during model notification.
 */
namespace Unity.MVC
{
    public delegate void MVCListenerUpdatedHandler(object sender, MVCListenerUpdatedEventArgs e);
}
