
/*
 * Delegate type for handlers that receive MentorEventArgs.
 */
namespace Unity.TimeboxerCore
{
    public delegate void MentorEventHandler(object sender, MentorEventArgs e);    
}
