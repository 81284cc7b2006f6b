// Stand-in for the host program's security assembly (namespace RALNOZA.QTMSecurity): the user
// access level and its change event.
using System;

namespace RALNOZA.QTMSecurity
{
    public enum AccessLevel
    {
        Engineer,
        User
    }

    public class UserAccessLevelChangedEventArgs : EventArgs
    {
        public UserAccessLevelChangedEventArgs(AccessLevel userAccessLevel)
        {
            UserAccessLevel = userAccessLevel;
        }

        public AccessLevel UserAccessLevel { get; private set; }
    }

    public delegate void UserAccessLevelChangedEventHandler(object sender, UserAccessLevelChangedEventArgs e);

    public static class QSecurity
    {
        private static AccessLevel userAccessLevel;

        public static event UserAccessLevelChangedEventHandler UserAccessLevelChanged;

        /// <summary>
        /// Setting the level raises UserAccessLevelChanged.
        /// </summary>
        public static AccessLevel UserAccessLevel
        {
            get { return userAccessLevel; }
            set
            {
                userAccessLevel = value;
                if (UserAccessLevelChanged != null)
                    UserAccessLevelChanged(null, new UserAccessLevelChangedEventArgs(value));
            }
        }
    }
}
