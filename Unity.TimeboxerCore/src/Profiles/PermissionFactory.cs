/*
 * Loads user permissions by deserializing an XML file that sits next to the executable. The file
 * name comes from formatting the configured mask with the configured permission level.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Unity.TimeboxerCore.Profiles
{
    class PermissionFactory
    {
        internal UserPermissions GetUserPermissions()
        {
            string level = Properties.Settings.Default.UserPermissionLevel;
            string mask = Properties.Settings.Default.UserPermissionConfigMask;
            XmlSerializer serializer = new XmlSerializer(typeof(UserPermissions));
            // String.Format puts the level into the mask's placeholder, and the result is joined
            // to the executable's folder with a backslash.
            String fileName = TimeboxerConfiguration.ApplicationExeFolder + @"\" + String.Format(mask, level);
            StreamReader reader = new StreamReader(fileName);
            UserPermissions permissions = (UserPermissions)serializer.Deserialize(reader);

            reader.Close();

            return permissions;
        }

        internal void SetCustomUserPermissions(UserPermissions customUP)
        {
            
        }
    }
}
