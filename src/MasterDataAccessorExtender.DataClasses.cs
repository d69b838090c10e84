/*
 * Holds part of MasterDataAccessorExtender and the data classes it works with. The extender
 * resolves a master file path for one list type and hands the read to a generic typed reader, and
 * it can also hand out an empty body-part object. The other types fall into four groups. Some are
 * plain XML-serializable classes whose attributes fix element names. Some derive from DataSource
 * and keep most values under string keys through GetValue/SetValue. Some wrap a SortedList keyed
 * by string. The rest are comparers that order set-key records by numeric ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Consoles.DataAccessors.Datas;
using Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure;


using System.Xml;
using System.Xml.Serialization;

using Dradevio.Consoles.DataAccessors.Datas.Orders;

using Dradevio.Platform.Frameworks.Exceptions;




namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {

        /// <summary>
        /// IPPマスターファイル読み込み
        /// </summary>
        /// <param name="codeValue">コード値</param>
        /// <param name="dataSource">IPPマスターデータ</param>
        /// <returns>処理結果</returns>
        public Result ReadIppMasterFileData(string codeValue, out DataSource dataSource)
        {

            // The out parameter is cleared first so callers never see a stale object, whatever
            // ReadDicomData does with it.
            dataSource = null;
            Result result = Result.FAULT;
            // Resolves the path from the list type and three flags; their meaning lives in
            // ConstMasterFileData. The FAULT default above is replaced by whatever the reader
            // returns.
            string masterPath = ConstMasterFileData.GetMasterDataPath(EnumNameListType.IpprmtrList, true, true, false);


            // The reader is closed over Ipprmtr, so the object written to dataSource is built as
            // that type for the given code value; the result code comes straight from the reader.
            result = ReadDicomData<Ipprmtr>(EnumNameListType.IpprmtrList, masterPath, codeValue, out dataSource);

            return result;


        }


        /// <summary>
        /// Hands out a fresh, unpopulated Bdprt typed as DataSource; nothing can fail here, so the
        /// result is always SUCCESS.
        /// </summary>
        public Result CreateBodyPart(out DataSource bodyPart)
        {
            bodyPart = new Bdprt();
            return Result.SUCCESS;
        }


        /// <summary>
        /// Static, so one value is shared by every instance of the extender in the process.
        /// </summary>
        private static MasterDataAccessorExtender _accessor = null;

        /// <summary>
        /// Two-level lookup shared by all instances: list type first, then a string key mapping to
        /// a CLR Type. The write and read tables are kept apart.
        /// </summary>
        private static Dictionary<EnumNameListType, Dictionary<string, Type>> _typeDictionaryList4Write = new Dictionary<EnumNameListType, Dictionary<string, Type>>();
        private static Dictionary<EnumNameListType, Dictionary<string, Type>> _typeDictionaryList4Read = new Dictionary<EnumNameListType, Dictionary<string, Type>>();

    }

    /// <summary>
    /// 検査キーオペレーション名称テーブル(検査キー.codに対応)
    /// </summary>
    public class ExpSetCode
    {
        /// <summary>
        /// Serialized as a wrapper element whose children are each named ExpSet, as set by
        /// XmlArrayItem below.
        /// </summary>
        private List<ExpSetCodeKey> _expSetList;
        [XmlArrayItem("ExpSet")]
        public List<ExpSetCodeKey> ExpSetList
        {
            get { return _expSetList; }
            set { _expSetList = value; }
        }
    }

    /// <summary>
    /// One entry in the ExpSet list; with no XML attributes its properties serialize as child
    /// elements named after the properties.
    /// </summary>
    public class ExpSetCodeKey
    {
        private int _number;
        private string _mappedCode;
        /// <summary>
        /// Each entry holds its own ordered list of condition-key file references.
        /// </summary>
        private List<ExpKeyCode> _list;

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string MappedCode
        {
            get { return _mappedCode; }
            set { _mappedCode = value; }
        }

        public List<ExpKeyCode> List
        {
            get { return _list; }
            set { _list = value; }
        }


    }

    /// <summary>
    /// Maps an XML element of the form &lt;ExpKeyCode RegOrder="n"&gt;file name&lt;/ExpKeyCode&gt;:
    /// the order is an attribute and the file name is the element text.
    /// </summary>
    public class ExpKeyCode
    {
        private int _respOrder;
        private string _conditionKeyFileName;

        /// <summary>
        /// Stored in _respOrder; the XML attribute name follows the property name RegOrder, not the
        /// field.
        /// </summary>
        [XmlAttribute]
        public int RegOrder
        {
            get { return _respOrder; }
            set { _respOrder = value; }
        }

        /// <summary>
        /// XmlText makes this the element's inner text, so only one such member may exist on the
        /// class.
        /// </summary>
        [XmlText]
        public string ConditionKeyFileName
        {
            get { return _conditionKeyFileName; }
            set { _conditionKeyFileName = value; }
        }
    }

    #region ImageEditing関連
    /// <summary>
    /// Keyed collection of name-info entries that is itself a DataSource, so it can be passed
    /// wherever a DataSource is expected.
    /// </summary>
    public class ExpMasterNameInfoList : DataSource, IExpMasterNameInfoList
    {
        /// <summary>
        /// SortedList keeps entries ordered by key with the default string comparer; lookups are
        /// binary searches and inserts shift entries.
        /// </summary>
        private SortedList<string, IExpMasterNameInfo> _masterNameInfoList = new SortedList<string, IExpMasterNameInfo>();

        #region IExpMasterNameInfoList メンバ

        public int Count
        {
            get { return _masterNameInfoList.Count; }
        }

        /// <summary>
        /// The setter replaces the whole backing list; after it is set to null, Count and every
        /// other member throws NullReferenceException.
        /// </summary>
        public SortedList<string, IExpMasterNameInfo> masterNameInfoList
        {
            get
            {
                return _masterNameInfoList;
            }
            set
            {
                _masterNameInfoList = value;
            }
        }

        /// <summary>
        /// Returns this same instance, not a copy, so changes made through the out value affect
        /// this list.
        /// </summary>
        public void GetMasterNameInfoList(out DataSource expMasterNamesList)
        {
            expMasterNamesList = this;
        }

        /// <summary>
        /// Adding a key that already exists throws ArgumentException, and a null key throws
        /// ArgumentNullException; use ContainsKey or TryGetValue first when duplicates are
        /// possible.
        /// </summary>
        public void Add(string key, IExpMasterNameInfo masterNameInfo)
        {
            _masterNameInfoList.Add(key, masterNameInfo);
        }

        public bool ContainsKey(string key)
        {
            return _masterNameInfoList.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return _masterNameInfoList.Remove(key);
        }

        public bool TryGetValue(string key, out IExpMasterNameInfo value)
        {
            return _masterNameInfoList.TryGetValue(key, out value);
        }
        #endregion
    }
    #endregion

    #region 検査マスター関連

    /// <summary>
    /// One code entry whose two values serialize as CodeValue and CodeMeaning child elements.
    /// </summary>
    public class Key : IKeyName
    {
        private string _codeValue;
        private string _codeMeaning;

        [XmlElement(ElementName = "CodeValue", Type = typeof(string))]
        public string CodeValue
        {
            get
            {
                return _codeValue;
            }
            set
            {
                _codeValue = value;
            }
        }

        [XmlElement(ElementName = "CodeMeaning", Type = typeof(string))]
        public string CodeMeaning
        {
            get
            {
                return _codeMeaning;
            }
            set
            {
                _codeMeaning = value;
            }
        }

    }

    public class KeyName
    {
        private List<Key> _KeyList;
        /// <summary>
        /// XmlElement on a list writes each Key as a repeated sibling element named KeyList, with
        /// no wrapping element.
        /// </summary>
        [XmlElement(ElementName = "KeyList", Type = typeof(List<Key>))]
        public List<Key> KeyList
        {
            get
            {
                return _KeyList;
            }
            set
            {
                _KeyList = value;
            }
        }
    }

    /// <summary>
    /// Name entry for one condition key. Most values live in the DataSource store under string
    /// keys, and only RowState uses a field.
    /// </summary>
    public class KeyNameInfo : DataSource, IKeyNameInfo, INameListBase, ICloneable
    {
        private ExamTagRowState _tagRowState;


        #region IKeyNameInfo メンバ

        /// <summary>
        /// Every new entry starts unlinked and unmodified, with 100 change flags that are all
        /// false.
        /// </summary>
        public KeyNameInfo()
        {
            LinkedItemCount = 0;
            RowState = ExamTagRowState.UnModified;
            IsModified = new bool[100];
        }

        public DataSource DicomData
        {
            get
            {
                // The cast fails if the stored value under this key is not a DataSource.
                return (DataSource)GetValue("DicomData");
            }
            set
            {
                SetValue("DicomData", value);
            }
        }
        
        public string ConditionKeyId
        {
            get
            {
                return (string)GetValue("ConditionKeyId");
            }
            set
            {
                SetValue("ConditionKeyId", value);
            }
        }

        public string ConditionKeyName
        {
            get
            {
                return (string)GetValue("ConditionKeyName");
            }
            set
            {
                SetValue("ConditionKeyName", value);
            }
        }

        public ExamTagRowState RowState
        {
            get
            {
                return _tagRowState;
            }
            set
            {
                _tagRowState = value;
            }
        }

        /// <summary>
        /// Derived rather than stored: an entry counts as linked while LinkedItemCount is above
        /// zero.
        /// </summary>
        public bool IsLinked
        {
            get
            {
                return (LinkedItemCount > 0);
            }
        }

        public int LinkedItemCount
        {
            get
            {
                // Stored under the key LinkedState and converted on each read, so whatever numeric
                // form was stored comes back as an int.
                return Convert.ToInt32(GetValue("LinkedState"));
            }
            set
            {
                SetValue("LinkedState", value);
            }

        }
        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// Copies names, ID, row state and link count into a new entry. DicomData is deliberately
        /// left null rather than shared, and IsModified is not copied: the clone keeps the fresh
        /// 100-flag array from its constructor.
        /// </summary>
        public object Clone()
        {
            KeyNameInfo cloneClass = new KeyNameInfo();
            cloneClass.ConditionKeyName = this.ConditionKeyName;
            cloneClass.ConditionKeyId = this.ConditionKeyId;
            cloneClass.RowState = this.RowState;
            cloneClass.DicomData = null;
            cloneClass.LinkedItemCount = this.LinkedItemCount;
            return cloneClass;
        }

        /// <summary>
        /// The array is stored by reference, so writing into the returned array changes this
        /// entry's flags.
        /// </summary>
        public bool[] IsModified
        {
            get
            {
                return (Boolean[])this.GetValue("IsModified");
            }
            set
            {
                this.SetValue("IsModified", value);
            }
        }
        #endregion
    }
    #endregion

    #region サブマスター付与類
    /// <summary>
    /// Holds a fixed table that maps a "ws-kind" key such as "1-10" to a two-digit suffix, filled
    /// once per instance.
    /// </summary>
    public class SubMasterSuffix
    {
        private Dictionary<string, string> SuffixTblData = new Dictionary<string, string>();

        public SubMasterSuffix()
        {
            // The dictionary is new here, so Clear has no effect; the twelve Add calls would throw
            // on a duplicate key.
            SuffixTblData.Clear();
            SuffixTblData.Add("0-00", "00");
            SuffixTblData.Add("0-10", "01");
            SuffixTblData.Add("0-20", "02");
            SuffixTblData.Add("1-00", "06");
            SuffixTblData.Add("1-10", "07");
            SuffixTblData.Add("1-20", "08");
            SuffixTblData.Add("2-00", "12");
            SuffixTblData.Add("2-10", "13");
            SuffixTblData.Add("2-20", "14");
            SuffixTblData.Add("3-00", "18");
            SuffixTblData.Add("3-10", "19");
            SuffixTblData.Add("3-20", "20");
        }




        /// <summary>
        /// Builds four lookups by pairing the given ws and kind with the base values "0" and "00".
        /// wI/2 picks ws or "0", and wI%2 picks kind or "00". Example: ws "2", kind "10" gives
        /// "0-00"→"00", "0-10"→"01", "2-00"→"12", "2-10"→"13". A key missing from the table maps to
        /// null.
        /// </summary>
        private Dictionary<string, string> GetSuffixNo(string ws, string kind)
        {
            Dictionary<string, string> dicKey = new Dictionary<string, string>();
            string wWs = null;
            string wKind = null;
            string wKey = null;
            string wVal = null;


            // If ws is "0" or kind is "00", two iterations build the same key, and the Add at the
            // end throws ArgumentException.
            for (int wI = 0; wI < 4; wI++)
            {

                wWs = ws;
                if ((wI / 2) == 0)
                {
                    wWs = "0";
                }

                wKind = kind;
                if ((wI % 2) == 0)
                {
                    wKind = "00";
                }
                wKey = wWs + "-" + wKind;

                wVal = null;
                // TryGetValue sets wVal to null on a miss, so unknown combinations are kept with a
                // null value rather than skipped.
                SuffixTblData.TryGetValue(wKey, out wVal);
                dicKey.Add(wKey, wVal);

            }



            return dicKey;
        }

        /// <summary>
        /// Comparison-shaped: the result is negative when the first key is smaller. Both keys must
        /// be integer strings; table-style keys such as "0-00" make Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        private int ChangeSaffix(KeyValuePair<string, string> kvp1, KeyValuePair<string, string> kvp2)
        {
            return Convert.ToInt32(kvp1.Key) - Convert.ToInt32(kvp2.Key);

        }
    }
    #endregion

    #region IPP関連

    public class IppName
    {
        private List<Ipp> _IppList;
        /// <summary>
        /// Like KeyName.KeyList, each Ipp is written as a repeated IppList element with no wrapper.
        /// </summary>
        [XmlElement(ElementName = "IppList", Type = typeof(List<Ipp>))]
        public List<Ipp> IppList
        {
            get
            {
                return _IppList;
            }
            set
            {
                _IppList = value;
            }
        }
    }


    /// <summary>
    /// One code entry whose CodeDescription child carries the DL, DH and Gamma values.
    /// </summary>
    public class Ipp
    {
        private String _CodeMeaning;
        private String _CodeValue;
        private CodeDescription _CodeDescription;

        [XmlElement(ElementName = "CodeMeaning", Type = typeof(String))]
        public String CodeMeaning
        {
            get
            {
                return _CodeMeaning;
            }

            set
            {
                _CodeMeaning = value;
            }
        }

        [XmlElement(ElementName = "CodeValue", Type = typeof(String))]
        public String CodeValue
        {
            get
            {
                return _CodeValue;
            }

            set
            {
                _CodeValue = value;
            }
        }

        [XmlElement(ElementName = "CodeDescription", Type = typeof(CodeDescription))]
        public CodeDescription CodeDescription
        {
            get
            {
                return _CodeDescription;
            }

            set
            {
                _CodeDescription = value;
            }
        }
    }

    /// <summary>
    /// All three values are kept as strings exactly as read from XML; no numeric parsing happens
    /// here.
    /// </summary>
    public class CodeDescription : ICodeDescription
    {
        private String _DL;
        private String _DH;
        private String _Gamma;


        [XmlElement(ElementName = "DL", Type = typeof(String))]
        public String DL
        {
            get
            {
                return _DL;
            }
            set
            {
                _DL = value;
            }
        }

        [XmlElement(ElementName = "DH", Type = typeof(String))]
        public String DH
        {
            get
            {
                return _DH;
            }

            set
            {
                _DH = value;
            }
        }

        [XmlElement(ElementName = "Gamma", Type = typeof(String))]
        public String Gamma
        {
            get
            {
                return _Gamma;
            }

            set
            {
                _Gamma = value;
            }
        }
    }



    /// <summary>
    /// Same pattern as KeyNameInfo, but DicomData is typed as IIpprmtr and there is an extra code
    /// description. It keeps 120 change flags instead of 100.
    /// </summary>
    public class IppMasterNameInfo : DataSource, IIPPMasterNameInfo, INameListBase, ICloneable
    {
        private ExamTagRowState _tagRowState;

        #region IIPPMasterNameInfo メンバ

        public IppMasterNameInfo()
        {
            LinkedItemCount = 0;
            RowState = ExamTagRowState.UnModified;
            IsModified = new bool[120];
        }

        /// <summary>
        /// The cast throws InvalidCastException if something other than an IIpprmtr was stored
        /// under DicomData.
        /// </summary>
        public IIpprmtr DicomData
        {
            get
            {
                return (IIpprmtr)GetValue("DicomData");
            }
            set
            {
                SetValue("DicomData", value);
            }
        }

        public string ConditionKeyId
        {
            get
            {
                return (string)GetValue("ConditionKeyId");
            }
            set
            {
                SetValue("ConditionKeyId", value);
            }
        }

        public string ConditionKeyName
        {
            get
            {
                return (string)GetValue("ConditionKeyName");
            }
            set
            {
                SetValue("ConditionKeyName", value);
            }
        }

        /// <summary>
        /// Stored under the key IppCodeDescription, not under the property name.
        /// </summary>
        public Dradevio.Consoles.Extenders.Interfaces.ICodeDescription ConditionKeyCodeDescription
        {
            get
            {
                return (Dradevio.Consoles.Extenders.Interfaces.ICodeDescription)GetValue("IppCodeDescription");
            }
            set
            {
                SetValue("IppCodeDescription", value);
            }
        }



        #endregion

        #region INameListBase メンバ

        public ExamTagRowState RowState
        {
            get
            {
                return _tagRowState;
            }
            set
            {
                _tagRowState = value;
            }
        }

        public bool IsLinked
        {
            get
            {
                return (LinkedItemCount > 0);
            }
        }

        public int LinkedItemCount
        {
            get
            {
                return Convert.ToInt32(GetValue("LinkedState"));
            }
            set
            {
                SetValue("LinkedState", value);
            }
        }

        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// Deep-copies the code description into a new CodeDescription, so editing the clone's
        /// DL/DH/Gamma leaves the source alone. The source's ConditionKeyCodeDescription must be
        /// non-null, or the reads below throw NullReferenceException.
        /// </summary>
        public object Clone()
        {
            IppMasterNameInfo cloneClass = new IppMasterNameInfo();

            // Assigned first and then read back through the getter, so the three property writes
            // land on this new object.
            cloneClass.ConditionKeyCodeDescription = new CodeDescription();
            cloneClass.ConditionKeyCodeDescription.DH = this.ConditionKeyCodeDescription.DH;
            cloneClass.ConditionKeyCodeDescription.DL = this.ConditionKeyCodeDescription.DL;
            cloneClass.ConditionKeyCodeDescription.Gamma = this.ConditionKeyCodeDescription.Gamma;

            cloneClass.ConditionKeyName = this.ConditionKeyName;
            cloneClass.ConditionKeyId = this.ConditionKeyId;
            cloneClass.LinkedItemCount = this.LinkedItemCount;
            cloneClass.RowState = this.RowState;
            // DicomData is not carried over, and IsModified keeps the clone's fresh 120-flag
            // array.
            cloneClass.DicomData = null;
            return cloneClass;
        }

        public bool[] IsModified
        {
            get
            {
                return (Boolean[])this.GetValue("IsModified");
            }
            set
            {
                this.SetValue("IsModified", value);

            }
        }


        #endregion
    }
    #endregion

    /// <summary>
    /// Generic sorted keyed list, also a DataSource. It has a completion flag that is kept as a
    /// plain field, not in the DataSource store.
    /// </summary>
    public class MasterNameInfoList<T> : DataSource, IMasterNameInfoList<T>
    {
        private SortedList<string, T> _masterNameInfoList = new SortedList<string, T>();
        /// <summary>
        /// Only set and read through the property; this class never changes it.
        /// </summary>
        private bool _dicomDataLoadComplete = false;

        public bool DicomDataLoadComplete
        {
            get
            {
                return _dicomDataLoadComplete;
            }
            set
            {
                _dicomDataLoadComplete = value;
            }
        }

        #region IMasterNameInfoList<T> メンバ
        public int Count
        {
            get { return _masterNameInfoList.Count; }
        }

        public SortedList<string, T> masterNameInfoList
        {
            get
            {
                return _masterNameInfoList;
            }
            set
            {
                _masterNameInfoList = value;
            }
        }

        /// <summary>
        /// Exposes this instance itself, so the caller shares all later changes.
        /// </summary>
        public void GetMasterNameInfoList(out DataSource masterNamesList)
        {
            masterNamesList = this;
        }

        public void Add(string key, T masterNameInfo)
        {
            _masterNameInfoList.Add(key, masterNameInfo);
        }

        public bool ContainsKey(string key)
        {
            return _masterNameInfoList.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return _masterNameInfoList.Remove(key);
        }

        public bool TryGetValue(string key, out T value)
        {
            return _masterNameInfoList.TryGetValue(key, out value);
        }

        /// <summary>
        /// After Clear the backing list is null, not empty: Count, Add, lookups and GetKeysList
        /// throw NullReferenceException until masterNameInfoList is set again.
        /// </summary>
        public void Clear()
        {
            _masterNameInfoList.Clear();
            _masterNameInfoList.TrimExcess();
            _masterNameInfoList = null;
        }

        /// <summary>
        /// ToList copies the keys into a new list in sorted key order, so changing that list does
        /// not touch this collection.
        /// </summary>
        public List<string> GetKeysList()
        {
            return _masterNameInfoList.Keys.ToList();
        }

        #endregion
    }

    /// <summary>
    /// Typed view over DataSource values for one set key; each property reads and writes its own
    /// store key.
    /// </summary>
    public class SetKeyInfo : DataSource, ISetKeyInfo
    {

        #region ISetKeyInfo メンバ

        public string OperationID
        {
            get
            {
                // Stored values are turned into strings on read, so a number written under this
                // key comes back as its string form.
                return Convert.ToString(GetValue("ExpSet_OpKey"));
            }
            set
            {
                SetValue("ExpSet_OpKey", value);
            }
        }

        public string BodyPartID
        {
            get
            {
                return Convert.ToString(GetValue("ExpSet_BodyPartID"));
            }
            set
            {
                SetValue("ExpSet_BodyPartID", value);
            }
        }

        public string GroupID
        {
            get
            {
                // Uses the store key unknownGroupID as written, unlike the ExpSet_ prefix on its
                // siblings.
                return Convert.ToString(GetValue("unknownGroupID"));
            }
            set
            {
                SetValue("unknownGroupID", value);
            }
        }

        public string SetKeyID
        {
            get
            {
                return Convert.ToString(GetValue("ExpSet_SetKeyID"));
            }
            set
            {
                SetValue("ExpSet_SetKeyID", value);
            }
        }

        public string ConditionKeyID
        {
            get
            {
                return Convert.ToString(GetValue("ExpSet_ConditionKeyId"));
            }
            set
            {
                SetValue("ExpSet_ConditionKeyId", value);
            }
        }
        #endregion
    }

    /// <summary>
    /// 撮影対象部位IPP表示用
    /// </summary>
    class ImageAreaDetailForIpp : IImageAreaDetailForIpp
    {
        /// <summary>
        /// Has no access modifier, so it is internal to this assembly. The string fields start as
        /// empty strings, not null, so reads before any write return "".
        /// </summary>
        private IExposureConditionDetail _imageHeader = null;
        /// <summary>
        /// Unsigned, so it cannot hold a negative value.
        /// </summary>
        private uint _orderLID = 0;
        private string _conditionKey = string.Empty;
        private string _conditionKeyDisplayName = string.Empty;
        private string _exposedDateTime = string.Empty;
        private string _patientNameSingle = string.Empty;
        private string _patientNameIdeo = string.Empty;
        private string _patientNamePhono = string.Empty;
        #region IImageAreaDetailForIpp メンバ

        public IExposureConditionDetail ImageHeader
        {
            get
            {
                return _imageHeader;
            }
            set
            {
                _imageHeader = value;
            }
        }

        public uint OrderLID
        {
            get
            {
                return _orderLID;
            }
            set
            {
                _orderLID = value;
            }
        }

        public string ConditionKey
        {
            get
            {
                return _conditionKey;
            }
            set
            {
                _conditionKey = value;
            }
        }

        public string ConditionKeyDisplayName
        {
            get
            {
                return _conditionKeyDisplayName;
            }
            set
            {
                _conditionKeyDisplayName = value;
            }
        }

        public string ExposedDateTime
        {
            get
            {
                return _exposedDateTime;
            }
            set
            {
                _exposedDateTime = value;
            }
        }

        public string PatientNameSingle
        {
            get
            {
                return _patientNameSingle;
            }
            set
            {
                _patientNameSingle = value;
            }
        }

        public string PatientNameIdeo
        {
            get
            {
                return _patientNameIdeo;
            }
            set
            {
                _patientNameIdeo = value;
            }
        }

        public string PatientNamePhono
        {
            get
            {
                return _patientNamePhono;
            }
            set
            {
                _patientNamePhono = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Root of a category list; with no XML attributes it serializes using the property names as
    /// element names.
    /// </summary>
    public class ExpSetRoot
    {
        private List<ExpSetCategory> _expSetCategoryList;
        public List<ExpSetCategory> ExpSetCategoryList
        {
            get { return _expSetCategoryList; }
            set { _expSetCategoryList = value; }
        }
    }

    /// <summary>
    /// Groups class numbers under one numbered, named body part.
    /// </summary>
    public class BodyPart
    {
        private int _number;
        private string _name;
        private List<ExpSetClassNumber> _list;

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<ExpSetClassNumber> List
        {
            get { return _list; }
            set { _list = value; }
        }
    }

    public class ExpSetClassNumber
    {
        private int _classNumber;
        /// <summary>
        /// XmlText writes the int as the element's inner text, so
        /// &lt;ExpSetClassNumber&gt;5&lt;/ExpSetClassNumber&gt; reads as 5.
        /// </summary>
        [XmlText]
        public int ClassNumber
        {
            get { return _classNumber; }
            set { _classNumber = value; }
        }
    }


    /// <summary>
    /// One comparer type for four set-key interfaces. The methods are explicit implementations, so
    /// each is reached only through the matching IComparer&lt;T&gt;, for example when passed to
    /// List&lt;T&gt;.Sort.
    /// </summary>
    public class AscendingSetKeySort : IComparer<IOperationSetKey>, IComparer<ISetKeyNumber>, IComparer<IGroupSetKey>, IComparer<IMajorDivisionSetKey>
    {
        #region IComparer<IOperationSetKey> メンバ
        /// <summary>
        /// IDs are parsed as integers so they sort numerically: "3" against "10" gives 3 − 10 = −7,
        /// putting 3 first, whereas string order would put "10" first. A null or non-numeric ID
        /// makes Int32.Parse throw.
        /// </summary>
        int IComparer<IOperationSetKey>.Compare(IOperationSetKey x, IOperationSetKey y)
        {
            int valX = Int32.Parse(x.OperationSetKeyId);
            int valY = Int32.Parse(y.OperationSetKeyId);

            // A plain difference; the sign is right only while valX − valY fits in an int.
            return valX - valY;
        }
        #endregion

        #region IComparer<IGroupSetKey> メンバ

        int IComparer<IGroupSetKey>.Compare(IGroupSetKey x, IGroupSetKey y)
        {
            int valX = Int32.Parse(x.GroupSetKeyId);
            int valY = Int32.Parse(y.GroupSetKeyId);

            return valX - valY;
        }

        #endregion

        #region IComparer<IMajorDivisionSetKey> メンバ

        int IComparer<IMajorDivisionSetKey>.Compare(IMajorDivisionSetKey x, IMajorDivisionSetKey y)
        {
            int valX = Int32.Parse(x.MajorDivisionSetKeyId);
            int valY = Int32.Parse(y.MajorDivisionSetKeyId);

            return valX - valY;
        }

        #endregion

        #region IComparer<ISetKeyNumber> メンバ

        int IComparer<ISetKeyNumber>.Compare(ISetKeyNumber x, ISetKeyNumber y)
        {
            int valX = Int32.Parse(x.SetKeyId);
            int valY = Int32.Parse(y.SetKeyId);

            return valX - valY;
        }

        #endregion
    }

    /// <summary>
    /// Mirror of AscendingSetKeySort: the same numeric parse, but the operands are subtracted in
    /// reverse so larger IDs come first.
    /// </summary>
    public class DescendingSetKeySort : IComparer<IOperationSetKey>, IComparer<ISetKeyNumber>, IComparer<IGroupSetKey>, IComparer<IMajorDivisionSetKey>
    {
        #region IComparer<IOperationSetKey> メンバ
        /// <summary>
        /// With IDs "3" and "10" this returns 10 − 3 = 7, so "10" sorts before "3".
        /// </summary>
        int IComparer<IOperationSetKey>.Compare(IOperationSetKey x, IOperationSetKey y)
        {
            int valX = Int32.Parse(x.OperationSetKeyId);
            int valY = Int32.Parse(y.OperationSetKeyId);

            return valY - valX;
        }
        #endregion

        #region IComparer<IGroupSetKey> メンバ

        int IComparer<IGroupSetKey>.Compare(IGroupSetKey x, IGroupSetKey y)
        {
            int valX = Int32.Parse(x.GroupSetKeyId);
            int valY = Int32.Parse(y.GroupSetKeyId);

            return valY - valX;
        }

        #endregion

        #region IComparer<IMajorDivisionSetKey> メンバ

        int IComparer<IMajorDivisionSetKey>.Compare(IMajorDivisionSetKey x, IMajorDivisionSetKey y)
        {
            int valX = Int32.Parse(x.MajorDivisionSetKeyId);
            int valY = Int32.Parse(y.MajorDivisionSetKeyId);

            return valY - valX;
        }

        #endregion

        #region IComparer<ISetKeyNumber> メンバ

        int IComparer<ISetKeyNumber>.Compare(ISetKeyNumber x, ISetKeyNumber y)
        {
            int valX = Int32.Parse(x.SetKeyId);
            int valY = Int32.Parse(y.SetKeyId);

            // Same rules as the ascending form: IDs must parse, and the difference must fit in an
            // int.
            return valY - valX;

        }

        #endregion
    }

    #region 検査キーコード表示用

    /// <summary>
    /// Plain list holder; without XML attributes its list serializes under an ExpList element named
    /// after the property.
    /// </summary>
    public class ExpName
    {
        private List<Exp> _expList;
        public List<Exp> ExpList
        {
            get { return _expList; }
            set { _expList = value; }
        }
    }

    /// <summary>
    /// One code value paired with a three-part meaning made of body part, group and key name.
    /// </summary>
    public class Exp
    {
        private string _value;
        private CodeMeaning _codeMeaning;
        public string CodeValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        public CodeMeaning CodeMeaning
        {
            get
            {
                return _codeMeaning;
            }
            set
            {
                _codeMeaning = value;
            }
        }
    }

    /// <summary>
    /// Three independent string parts; nothing here joins them or checks that they agree.
    /// </summary>
    public class CodeMeaning
    {
        private string _BodyPart;
        private string _GroupName;
        private string _KeyName;

        public string BodyPart
        {
            get
            {
                return _BodyPart;
            }
            set
            {
                _BodyPart = value;
            }
        }

        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
            }
        }

        public string KeyName
        {
            get
            {
                return _KeyName;
            }
            set
            {
                _KeyName = value;
            }
        }
    }
    #endregion
}
