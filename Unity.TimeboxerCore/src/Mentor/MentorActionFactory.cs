/*
 * Loads mentor actions for a given entity type from an XML file in the application folder. The
 * file name is chosen by the mentor-level setting. The file is read and deserialized again on
 * every call. The result is the action list of the first collection whose entity type name
 * resolves to the requested type.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using Unity.TimeboxerCore.Properties;

namespace Unity.TimeboxerCore.Mentor
{
    public class MentorActionFactory
    {
        #region Internal Methods
        internal IList<MentorAction> CreateMentorActions(Type entityType)
        {
            MentorActionCollection[] coll;

            string mentorLevel = Settings.Default.MentorLevel;

            string mask = Settings.Default.MentorConfigMask;
            XmlSerializer s = new XmlSerializer(typeof(MentorActionCollection[]));
            // The file name is the configured mask with the mentor level put in its {0} slot,
            // placed under the executable's folder.
            string fileName = TimeboxerConfiguration.ApplicationExeFolder +
                "\\" + String.Format(mask, mentorLevel);
            StreamReader reader = new StreamReader(fileName);
            coll = (MentorActionCollection[])s.Deserialize(reader);
            reader.Close();

            foreach (MentorActionCollection c in coll)
            {
                // Type.GetType resolves the stored name. A name it cannot resolve never matches,
                // and the first matching collection wins.
                if (entityType == Type.GetType(c.EntityType))
                {
                    return new List<MentorAction>(c.Actions);
                }
            }

            // No matching collection gives an empty list rather than null.
            return new List<MentorAction>();
        }
        #endregion

        #region Public Classes
        /// <summary>
        /// The XML shape of one entry: an entity type name and the actions for it.
        /// </summary>
        [Serializable]
        public class MentorActionCollection
        {
            private string _entityType;
            private MentorAction[] _actions;

            public string EntityType
            {
                get { return _entityType; }
                set { _entityType = value; }
            }
            public MentorAction[] Actions
            {
                get { return _actions; }
                set { _actions = value; }
            }
        }
        #endregion
    }
}
