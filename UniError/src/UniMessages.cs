/*
 * Typed list of UniMessage entries that CreateFromXmlFile fills by XML deserialization and that
 * the handler searches by message id.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace UniError
{
	[XmlInclude(typeof(UniMessage))]
	public class UniMessages : CollectionBase
	{
		#region Constructors

		public UniMessages()
		{
		}
		#endregion

		#region Properties

		public UniMessage this[int index]
		{
			get			
			{ 
				return (UniMessage)List[index]; 
			}
			set			
			{ 
				List[index] = value; 
			}
		}

		#endregion

		public static UniMessages CreateFromXmlFile(string uniErrorMessageXmlFilename)
		{
			// Checking first turns a missing file into a FileNotFoundException that names the
			// path, before any serializer work.
			if( !File.Exists(uniErrorMessageXmlFilename) )
				throw new FileNotFoundException(String.Format("Cannot locate UniMessages XML file '{0}'.", uniErrorMessageXmlFilename));

			XmlSerializer serializer = new XmlSerializer(Type.GetType("UniError.UniMessages"));
			StreamReader streamReader = new StreamReader(uniErrorMessageXmlFilename);
			UniMessages uniMessages = (UniMessages)serializer.Deserialize(streamReader);

			streamReader.Close();
			return uniMessages;
		}

		public int Add (UniMessage value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Linear scan with case-sensitive string equality: the first entry wins on duplicate ids,
		/// and null makes the handler fall back to the exception's own message and the default
		/// texts.
		/// </summary>
		public UniMessage GetMessage (string msgID)
		{
			foreach(UniMessage message in this)
				if( message.MsgID == msgID )
					return message;
			
			return null;
		}
	}
}
