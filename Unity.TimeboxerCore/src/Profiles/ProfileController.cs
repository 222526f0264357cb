/*
 * Gives out the current user's timebox and task permissions from a single PermissionFactory made
 * at construction. Both getters return the result of the same GetUserPermissions call, so that
 * result must implement both permission interfaces.
 */
using Unity.TimeboxerCore;

namespace Unity.TimeboxerCore.Profiles
{
    class ProfileController
    {
        #region Members
        private PermissionFactory _permissionFactory;
        #endregion

        #region Construction
        internal ProfileController()
        {
            _permissionFactory = new PermissionFactory();
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Each call asks the factory again; nothing is cached here.
        /// </summary>
        internal ITimeboxPermissions GetTimeboxPermissions()
        {
            return _permissionFactory.GetUserPermissions();
        }

        internal ITaskPermissions GetTaskPermissions()
        {
            return _permissionFactory.GetUserPermissions();
        }
        #endregion
    }
}
