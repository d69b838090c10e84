// Stand-in for the platform's DICOM file service: a plug-in offering IDicomFileIOExtender that the
// platform loads like any other. It is not a DICOM codec: a file keeps a DataSource's values and
// child lists, with each item's type, as plain XML, and a read fills a DataSource with the tags its
// type map lists, converted to the listed types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dradevio.Consoles.Extenders.Interfaces.DicomFileIO;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;

namespace Dradevio.Consoles.Extenders.DicomFileIO
{
    public class DicomFileIOExtenderPlugin : ExtenderBase, IPlugin
    {
        private readonly DicomFileIOExtender _extender = new DicomFileIOExtender();

        public override IPlugin GetPlugin()
        {
            return this;
        }

        public override int GetInstanceCreatorCount()
        {
            return 1;
        }

        public override InstanceInfo GetInstanceCreatorInfo(int creatorIndex)
        {
            return new InstanceInfo("DicomFileIOExtender", typeof(IDicomFileIOExtender), 0, null);
        }

        public override object GetInstance(InstanceInfo instanceInfo)
        {
            return instanceInfo != null && instanceInfo.InstanceType == typeof(IDicomFileIOExtender) ? _extender : null;
        }
    }

    public class DicomFileIOExtender : IDicomFileIOExtender
    {
        /// <summary>
        /// Fills dataSource (made from dataType when null) with the tags typeDictionary lists: a
        /// plain type from the file's value, a structured type from the file's child items.
        /// Failure when the file is missing or does not read.
        /// </summary>
        public Result DicomFileRead(string filePath, Type dataType, Dictionary<string, Type> typeDictionary, ref DataSource dataSource)
        {
            if (!File.Exists(filePath))
            {
                return Result.Failure;
            }
            try
            {
                XElement root = XDocument.Load(filePath).Root;
                if (dataSource == null)
                {
                    dataSource = (DataSource)Activator.CreateInstance(dataType);
                }
                foreach (KeyValuePair<string, Type> entry in typeDictionary)
                {
                    Type itemType = entry.Value.IsArray ? entry.Value.GetElementType() : entry.Value;
                    XElement stored = Find(root, IsPlain(itemType) ? "Value" : "List", entry.Key);
                    if (stored == null)
                    {
                        continue;
                    }
                    if (IsPlain(itemType))
                    {
                        dataSource.SetValue(entry.Key, ConvertTo(ReadValue(stored), entry.Value));
                        continue;
                    }
                    dataSource.RemoveAllDataSource(entry.Key);
                    foreach (DataSource item in stored.Elements("Item").Select(ReadItem).Where(itemType.IsInstanceOfType))
                    {
                        dataSource.AddDataSource(entry.Key, item);
                    }
                }
                return Result.Success;
            }
            catch (Exception)
            {
                return Result.Failure;
            }
        }

        /// <summary>
        /// Writes every value and child list of dataSource, recursively. Each value and item keeps
        /// its own type, so no type map is needed to write.
        /// </summary>
        public Result DicomFileWrite(string filePath, Dictionary<string, Type> typeDictionary, DataSource dataSource)
        {
            try
            {
                new XDocument(WriteItem(dataSource)).Save(filePath);
                return Result.Success;
            }
            catch (Exception)
            {
                return Result.Failure;
            }
        }

        private static XElement WriteItem(DataSource dataSource)
        {
            var element = new XElement("Item", new XAttribute("type", TypeName(dataSource.GetType())));
            foreach (string tag in dataSource.ValueKeys)
            {
                object value = dataSource.GetValue(tag);
                if (value == null)
                {
                    continue;
                }
                Type type = value.GetType();
                if (!IsPlain(type.IsArray ? type.GetElementType() : type))
                {
                    throw new NotSupportedException("Value of type " + type + " under " + tag);
                }
                var stored = new XElement("Value", new XAttribute("tag", tag), new XAttribute("type", TypeName(type)));
                Array array = value as Array;
                if (array == null)
                {
                    stored.Value = Text(value);
                }
                else
                {
                    stored.Add(array.Cast<object>().Select(item => new XElement("Item", Text(item))));
                }
                element.Add(stored);
            }
            foreach (string tag in dataSource.DataSourceListKeys)
            {
                element.Add(new XElement("List", new XAttribute("tag", tag), dataSource.GetDataSourceList(tag).Select(WriteItem)));
            }
            return element;
        }

        private static DataSource ReadItem(XElement element)
        {
            var dataSource = (DataSource)Activator.CreateInstance(Type.GetType(element.Attribute("type").Value, true));
            foreach (XElement stored in element.Elements("Value"))
            {
                dataSource.SetValue(stored.Attribute("tag").Value, ReadValue(stored));
            }
            foreach (XElement list in element.Elements("List"))
            {
                foreach (XElement item in list.Elements("Item"))
                {
                    dataSource.AddDataSource(list.Attribute("tag").Value, ReadItem(item));
                }
            }
            return dataSource;
        }

        private static object ReadValue(XElement stored)
        {
            Type type = Type.GetType(stored.Attribute("type").Value, true);
            if (!type.IsArray)
            {
                return Parse(stored.Value, type);
            }
            Type itemType = type.GetElementType();
            object[] items = stored.Elements("Item").Select(item => Parse(item.Value, itemType)).ToArray();
            Array array = Array.CreateInstance(itemType, items.Length);
            Array.Copy(items, array, items.Length);
            return array;
        }

        private static object ConvertTo(object value, Type type)
        {
            Array array = value as Array;
            if (!type.IsArray || array == null)
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            Type itemType = type.GetElementType();
            Array converted = Array.CreateInstance(itemType, array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                converted.SetValue(Convert.ChangeType(array.GetValue(i), itemType, CultureInfo.InvariantCulture), i);
            }
            return converted;
        }

        private static XElement Find(XElement item, string name, string tag)
        {
            return item.Elements(name).FirstOrDefault(element => element.Attribute("tag").Value == tag);
        }

        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        private static object Parse(string text, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string TypeName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }
    }
}
