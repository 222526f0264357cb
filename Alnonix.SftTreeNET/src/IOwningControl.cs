namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// Implemented by objects that belong to a SftTree control.
    /// </summary>
    internal interface IOwningControl
    {
        /// <summary>
        /// Gives shared helpers the owning SftTree without knowing the concrete collection or
        /// settings type.
        /// </summary>
        SftTree OwningControl
        {
            get;
        }
    }
}
