/*
 * Reads and writes XML files as objects of type T with XmlSerializer. The constructor loads a
 * maker file and a user file into two read-only lists; a missing or unreadable file leaves a
 * default value rather than throwing.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Dradevio.Platform.Frameworks.Creators;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
	public class ExamTagNameListSerializer<T>
	{
		#region Contructor
		public ExamTagNameListSerializer(string makerMasterfileName, string userMasterFileName) {
			this.MakerNameList = DeserializeXmlFile(makerMasterfileName);
			this.UserNameList = DeserializeXmlFile(userMasterFileName);
		}
		#endregion

		#region Public method

		/// <summary>
		/// A missing file skips reading and casts null to T, which gives null for reference types.
		/// </summary>
		public static T DeserializeXmlFile(string fileName) {
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			Object obj = null;
			if (File.Exists(fileName) == true) {
				using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
					try {
						XmlReaderSettings settings = new XmlReaderSettings();
						// Files with a DTD are refused, and that failure returns default(T) like a
						// damaged file.
						settings.DtdProcessing = DtdProcessing.Prohibit;
						settings.XmlResolver = null;
						using (XmlReader reader = XmlReader.Create(fs, settings)) {
							obj = xmlSerializer.Deserialize(reader);
						}
						fs.Close();
						fs.Dispose();
					}
					catch (Exception) {
						// Treat as file is damaged.
						return default(T);
					}
				}
			}
			return (T)obj;
		}

		#region Property.
		public T MakerNameList { get; private set; }

		public T UserNameList { get; private set; }
		#endregion
		#endregion

		/// <summary>
		/// Uses the object's runtime type; a null object or any write error returns Failed, and an
		/// existing file is truncated first.
		/// </summary>
		public static Result SerializeObject(T userSettings, string savePath) {
			Result result = Result.Failed;

			try {
				// Create serializer to XML
				XmlSerializer xs = new XmlSerializer(userSettings.GetType());

				using (FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.Write))
				{
					xs.Serialize(fs, userSettings);
					fs.Close();
					fs.Dispose();
					result = Result.Success;
				}
			}
			catch (Exception) {
				return Result.Failed;
			}

			return result;
		}


	}
}
