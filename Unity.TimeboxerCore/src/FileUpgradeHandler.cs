/*
 * Delegate type for handlers that receive FileUpgradeEventArgs.
 */
namespace Unity.TimeboxerCore
{
    public delegate void FileUpgradeHandler(object sender, FileUpgradeEventArgs e);
}
