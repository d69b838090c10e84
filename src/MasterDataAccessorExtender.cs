/*
 * Loads and saves the name lists of several master kinds and writes per-item DICOM master files.
 * Name lists are read from a maker file and a user file through ExamTagNameListSerializer and
 * turned into MasterNameInfoList data sources keyed by code value. Edited user lists are turned
 * back into serializable objects and written to the user path only. DICOM reads and writes go
 * through an IDicomFileIOExtender that the platform supplies; it is looked up on first need and
 * cached in _DicomExtender. Callers reach the single instance through GetInstance, whose private
 * constructor builds the per-kind file extension map that SaveDicomData depends on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.Extenders.Interfaces.DicomFileIO;
using Dradevio.Platform.Frameworks;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Exceptions;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// IMasterDataAccessorExtenderで定義されているメソッドを実装したクラスです
    /// </summary>
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {
        /// <summary>
        /// グループで設定可能なキー数
        /// </summary>
        public const Int32 Max_SetKey_In_Group = 6;
        /// <summary>
        /// ページ(1つの画面で開く独立した操作単元)数
        /// </summary>
        public const Int32 Max_Pages = 5;
        /// <summary>
        /// ページ(1つのタブ毎に開く操作単元)数
        /// </summary>
        public const Int32 Max_Groups_In_Page = 6;
        /// <summary>
        /// ボディ毎に設定可能なキー数
        /// </summary>
        public const Int32 Max_SetKey_In_Class = Max_SetKey_In_Group * Max_Pages * Max_Groups_In_Page;
        // 途中オーダのライセンスタイプ
        public LicenseType _licenseType = LicenseType.Others;
        /// <summary>
        /// Stores the license type on this instance and also in the static
        /// ConstMasterFileData.LicenseType, so code reading either place sees the same value; no
        /// check is made on the value.
        /// </summary>
        public void SetExamTagLicenseType(LicenseType licenseType)
        { 
            this._licenseType = licenseType;
            ConstMasterFileData.LicenseType = licenseType;
        }
        // 各マスタが持つ、単位ユーザマスタキーのキャッシュ先
        private UserMasterKeySet _umKeySetParent = null;
        // 各マスタが持つ、標準のマスタキーのキャッシュ先
        private UserMasterKeySet _umOriginalKeySetParent = null;
        // 各マスタ毎のXmlRootObject
        private ExpSetRoot _xmlExpSetRoot = null;
        private ExpName _xmlExpName = null;

        // IDicomFileIOExtenderクラス
        private IDicomFileIOExtender _DicomExtender = null;

        // ファイル保存先＋パス
        public Dictionary<EnumNameListType, String> _fileExtensionList = new Dictionary<EnumNameListType, string>();

        /// <summary>
        /// Holds the DataSource between the read and the write in SaveDicomData, and is set back to
        /// null once that call finishes.
        /// </summary>
        private DataSource setDataSource = null;

        // IDicomFileIOExtender.DicomFileReadへ渡すDataSourceのType情報格納先
        private Dictionary<String, Type> bodyPartBaseType4Read = null;
        /// <summary>
        /// Each master kind has a pair of maps, one for reading and one for writing; the ihd kind
        /// at the end has only a read map.
        /// </summary>
        private Dictionary<String, Type> bodyPartBaseType4Write = null;
        private Dictionary<String, Type> contrastBaseType4Read = null;
        private Dictionary<String, Type> contrastBaseType4Write = null;
        private Dictionary<String, Type> epmBaseType4Read = null;
        private Dictionary<String, Type> epmBaseType4Write = null;
        private Dictionary<String, Type> expBaseType4Read = null;
        private Dictionary<String, Type> expBaseType4Write = null;
        private Dictionary<String, Type> filterBaseType4Read = null;
        private Dictionary<String, Type> filterBaseType4Write = null;
        private Dictionary<String, Type> gridBaseType4Read = null;
        private Dictionary<String, Type> gridBaseType4Write = null;
        private Dictionary<String, Type> hstBaseType4Read = null;
        private Dictionary<String, Type> hstBaseType4Write = null;
        private Dictionary<String, Type> ippBaseType4Read = null;
        private Dictionary<String, Type> ippBaseType4Write = null;
        private Dictionary<String, Type> ltrBaseType4Read = null;
        private Dictionary<String, Type> ltrBaseType4Write = null;
        private Dictionary<String, Type> ornBaseType4Read = null;
        private Dictionary<String, Type> ornBaseType4Write = null;
        private Dictionary<String, Type> ovrBaseType4Read = null;
        private Dictionary<String, Type> ovrBaseType4Write = null;
        private Dictionary<String, Type> prtBaseType4Read = null;
        private Dictionary<String, Type> prtBaseType4Write = null;
        private Dictionary<String, Type> ihdBaseType4Read = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MasterDataAccessorExtender()
        {
            // 保存先とファイル情報の構築
            _fileExtensionList = new Dictionary<EnumNameListType, string>();
            // Maps each of the twelve master kinds to its file extension; SaveDicomData indexes
            // this map by kind, so a kind missing here makes that lookup throw
            // KeyNotFoundException.
            _fileExtensionList.Add(EnumNameListType.TYPE_B_BDY, ConstMasterFileData.EXT_BDY);
            _fileExtensionList.Add(EnumNameListType.TYPE_A_CNT, ConstMasterFileData.EXT_CON);
            _fileExtensionList.Add(EnumNameListType.TYPE_C_EPM, ConstMasterFileData.EXT_EPM);
            _fileExtensionList.Add(EnumNameListType.TYPE_B_EXP, ConstMasterFileData.EXT_EXP);
            _fileExtensionList.Add(EnumNameListType.TYPE_B_FMT, ConstMasterFileData.EXT_FIL);
            _fileExtensionList.Add(EnumNameListType.TYPE_A_GRD, ConstMasterFileData.EXT_GRD);
            _fileExtensionList.Add(EnumNameListType.TYPE_B_HST, ConstMasterFileData.EXT_HST);
            _fileExtensionList.Add(EnumNameListType.TYPE_A_IPP, ConstMasterFileData.EXT_IPP);
            _fileExtensionList.Add(EnumNameListType.TYPE_B_LTR, ConstMasterFileData.EXT_LAT);
            _fileExtensionList.Add(EnumNameListType.TYPE_A_OVR, ConstMasterFileData.EXT_OLY);
            _fileExtensionList.Add(EnumNameListType.TYPE_B_ORN, ConstMasterFileData.EXT_ORI);
            _fileExtensionList.Add(EnumNameListType.TYPE_A_PRT, ConstMasterFileData.EXT_PRT);
            InitTypeDictionary();
        }

        /// <summary>
        /// The first call builds the instance through the private constructor and keeps it in
        /// _accessor; every later call returns that same object, so the extension map is built only
        /// once.
        /// </summary>
        public static MasterDataAccessorExtender GetInstance()
        {
            if (_accessor == null)
            {
                _accessor = new MasterDataAccessorExtender();
            }

            return _accessor;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Clean()
        {
        }
        #region private methods

        /// <summary>
        /// ファイルのIOを行うクラスを取得します
        /// </summary>
        /// <returns>処理結果</returns>
        private Result InitDicomExtender()
        {
            // When an extender is already cached, Success is returned with no new platform lookup.
            Result result = Result.Success;
            if (_DicomExtender == null)
            {
                // Asks the platform for every registered implementation of IDicomFileIOExtender;
                // an empty array means none can be used.
                InstanceInfo[] ii = Platform.Instance.RequestInstanceInfoList(typeof(IDicomFileIOExtender));
                if (ii.Length == 0)
                {
                    result = Result.Failure;
                }
                else
                {
                    // Each pass overwrites _DicomExtender, so when several implementations are
                    // registered the last one requested is kept; with two entries, the second one
                    // is used.
                    foreach (InstanceInfo instanceInfo in ii)
                    {
                        _DicomExtender = Platform.Instance.RequestInstance(instanceInfo) as IDicomFileIOExtender;

                    }
                }

                // Also catches the case where the last requested instance does not implement the
                // interface, since the as cast then yields null.
                if (_DicomExtender == null)
                {
                    result = Result.Failure;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads both the maker and the user KeyName files for one of the plain key/name master
        /// kinds and converts each into a data source.
        /// </summary>
        private void DeSerailizeSubMaster(string makerMasterRootPath, string userMasterRootPath, out DataSource makerMasterNamesList, out DataSource userMastserNameList)
        {

            // The serializer is given both paths and exposes MakerNameList and UserNameList; each
            // is converted on its own, maker first.
            ExamTagNameListSerializer<KeyName> serializer = new ExamTagNameListSerializer<KeyName>(makerMasterRootPath, userMasterRootPath);

            GetSubNameInfoList(serializer.MakerNameList, out makerMasterNamesList);
            GetSubNameInfoList(serializer.UserNameList, out userMastserNameList);
        }

        #endregion

        #region IMasterDataAccessor メンバ

        /// <summary>
        /// Dispatches on the master kind to the right file format and converter, and fills both
        /// output lists, or sets both to null when the kind is not handled.
        /// </summary>
        public Result LoadMasterNamesLists(
            EnumNameListType type, out DataSource makerMasterNamesList, out DataSource userMastserNameList)
        {
            Result result = Result.Success;

            // The maker and user paths differ only in makerFlag; both are name-list paths. They
            // are worked out before the try, so only deserializing and converting errors become
            // Failure.
            string makerMasterRootPath = ConstMasterFileData.GetMasterDataPath(type, masterPathFlag: true, makerFlag: true, nameListFlag:true);
            string userMasterRootPath = ConstMasterFileData.GetMasterDataPath(type, masterPathFlag: true, makerFlag: false, nameListFlag:true);

            // Out parameters must be assigned on every path, and the default branch and the catch
            // both return without setting them.
            makerMasterNamesList = null;
            userMastserNameList = null;

            try
            {
                switch (type)
                {
                    case EnumNameListType.TYPE_B_BDY://ボディパート
                    case EnumNameListType.TYPE_A_CNT://造影剤
                    case EnumNameListType.TYPE_C_EPM://位置決め条件
                    case EnumNameListType.TYPE_B_FMT://フォーマット
                    case EnumNameListType.TYPE_A_GRD://グリッド
                    case EnumNameListType.TYPE_B_HST://メモ
                    case EnumNameListType.TYPE_B_LTR://LTR
                    case EnumNameListType.TYPE_B_ORN:// コメント
                    case EnumNameListType.TYPE_A_OVR://重畳
                    case EnumNameListType.TYPE_A_PRT://PRT

                        // These ten kinds share the plain KeyName format with only a code value
                        // and a meaning per entry.
                        DeSerailizeSubMaster(makerMasterRootPath, userMasterRootPath, out makerMasterNamesList, out userMastserNameList);
                        break;
                    // Exposure masters carry a body part, group and key name per entry, so they
                    // use the ExpName format and their own converter.
                    case EnumNameListType.TYPE_B_EXP://露光条件

                        ExamTagNameListSerializer<ExpName> expSerializer = new ExamTagNameListSerializer<ExpName>(makerMasterRootPath, userMasterRootPath);

                        GetExpNameInfoList(expSerializer.MakerNameList, out makerMasterNamesList);
                        GetExpNameInfoList(expSerializer.UserNameList, out userMastserNameList);
                        break;
                    // IPP masters carry DL, DH and Gamma values per entry, so they use the IppName
                    // format.
                    case EnumNameListType.TYPE_A_IPP://IPP
                        ExamTagNameListSerializer<IppName> ippSerializer = new ExamTagNameListSerializer<IppName>(makerMasterRootPath, userMasterRootPath);

                        GetIppNameInfoList(ippSerializer.MakerNameList, out makerMasterNamesList);
                        GetIppNameInfoList(ippSerializer.UserNameList, out userMastserNameList);
                        break;

                    // Any other kind is rejected with InvalidArgumentsError and both lists left
                    // null.
                    default:
                        result = Result.InvalidArgumentsError;
                        break;
                }
            }
            catch (Exception)
            {
                // If the maker list was already converted when the user conversion throws,
                // makerMasterNamesList stays set while the result is Failure.
                result = Result.Failure;
            }

            return result;
        }


        /// <summary>
        /// Reads the image area rows for one IPP from the database, then attaches to each exposed
        /// row the header read from its IHD file.
        /// </summary>
        public Result LoadImageAreaDetailsListForIpp(string ippUNo, out List<IImageAreaDetailForIpp> imageAreaDetailsList)
        {
            Result result = Result.Failure;
            DBAccess dbAccess = new DBAccess(ippUNo);

            imageAreaDetailsList = dbAccess.ReadExposeImageInfoData();

            for (short i = 0; i < imageAreaDetailsList.Count; i++)
            {
                // Rows with an empty exposure time get no header; all other rows must have at
                // least 10 characters here, or Substring throws.
                if (imageAreaDetailsList[i].ExposedDateTime != string.Empty)
                {
                    DataSource ecd = new ExposureConditionDetail();
                    // The first 10 characters are the date part; a value of the form "yyyy/MM/dd
                    // ..." gives "yyyy/MM/dd", which becomes "yyyyMMdd" below.
                    string createDate = imageAreaDetailsList[i].ExposedDateTime.Substring(0, 10);
                    // The path is ROOT_PATH + PATH_IHD + the yyyyMMdd folder + "/" + the order's
                    // OrderLID + EXT_IHD, so each order's header sits in a folder per exposure
                    // day.
                    string ihdPath = ConstMasterFileData.ROOT_PATH + ConstMasterFileData.PATH_IHD + createDate.Replace("/", "") + "/" + imageAreaDetailsList[i].OrderLID.ToString() + ConstMasterFileData.EXT_IHD;
                    // Because ecd is passed as out, the ExposureConditionDetail created above is
                    // replaced by whatever LoadIHDFile assigns.
                    LoadIHDFile(ihdPath, out ecd);
                    // If the loaded object does not implement IExposureConditionDetail, the as
                    // cast leaves ImageHeader null.
                    imageAreaDetailsList[i].ImageHeader = ecd as IExposureConditionDetail;

                }
            }

            // Success is returned whenever the loop ends; there is no try here, so database and
            // file errors reach the caller as exceptions.
            result = Result.Success;
            return result;
        }


        /// <summary>
        /// Writes an edited user name list for one master kind; the dispatch mirrors
        /// LoadMasterNamesLists, and maker lists are never written here.
        /// </summary>
        public Result SaveUserMasterNames(
            EnumNameListType type, ref DataSource userMastserNameList)
        {
            // Only the user path (makerFlag false) is built, so the maker file for the same kind
            // is left unchanged.
            string userMasterRootPath = ConstMasterFileData.GetMasterDataPath(type, masterPathFlag: true, makerFlag: false, nameListFlag: true);

            Result result = Result.Success;
            try
            {
                switch (type)
                {
                    case EnumNameListType.TYPE_B_BDY://ボディパート
                    case EnumNameListType.TYPE_A_CNT://造影剤
                    case EnumNameListType.TYPE_C_EPM://位置決め条件
                    case EnumNameListType.TYPE_B_FMT://フォーマット
                    case EnumNameListType.TYPE_A_GRD://グリッド
                    case EnumNameListType.TYPE_B_HST://メモ
                    case EnumNameListType.TYPE_B_LTR://LTR
                    case EnumNameListType.TYPE_B_ORN:// コメント
                    case EnumNameListType.TYPE_A_OVR://重畳
                    case EnumNameListType.TYPE_A_PRT://PRT
                        // Each branch returns the save helper's own Result, which is Failure when
                        // the data source is not the list type that kind expects.
                        result = SaveSubMasterNameInfoList(userMastserNameList, savePath: userMasterRootPath);
                        break;
                    case EnumNameListType.TYPE_B_EXP://露光条件
                        result = SaveExpNameInfoList(userMastserNameList, savePath: userMasterRootPath);
                        break;
                    case EnumNameListType.TYPE_A_IPP://IPP
                        result = SaveIPPNameInfoList(userMastserNameList, savePath: userMasterRootPath);
                        break;

                    default:
                        // An unhandled kind writes nothing and returns InvalidArgumentsError.
                        result = Result.InvalidArgumentsError;
                        break;
                }
            }
            catch (Exception)
            {
                result = Result.Failure;
            }
            return result;
        }

        /// <summary>
        /// Converts a deserialized ExpName into a MasterNameInfoList of exposure entries keyed by
        /// code value; an exception here is not caught per entry and ends the whole load.
        /// </summary>
        private void GetExpNameInfoList(ExpName expName, out DataSource dataSource)
        {
            MasterNameInfoList<IExpMasterNameInfo> expNameInfoList = new MasterNameInfoList<IExpMasterNameInfo>();
            foreach (Exp expListData in expName.ExpList)
            {
                ExpMasterNameInfo expMasterNameInfo = new ExpMasterNameInfo();

                expMasterNameInfo.ConditionKeyId = expListData.CodeValue;
                expMasterNameInfo.ConditionKeyBodyPartName = expListData.CodeMeaning.BodyPart;
                expMasterNameInfo.ConditionKeyGroupName = expListData.CodeMeaning.GroupName;
                expMasterNameInfo.ConditionKeyName = expListData.CodeMeaning.KeyName;
                // Freshly read entries start with LinkedItemCount 0 and RowState Clean.
                expMasterNameInfo.LinkedItemCount = 0;
                expMasterNameInfo.RowState = ExamTagRowState.Clean;

                expNameInfoList.Add(expMasterNameInfo.ConditionKeyId, expMasterNameInfo);
            }
            // DicomDataLoadComplete is left false because this method reads only names and no
            // DICOM data.
            expNameInfoList.DicomDataLoadComplete = false;

            expNameInfoList.GetMasterNameInfoList(out dataSource);
        }

        /// <summary>
        /// Builds an ExpName from an exposure MasterNameInfoList and serializes it to savePath.
        /// </summary>
        private Result SaveExpNameInfoList(DataSource dataSource, string savePath)
        {
            Result result = Result.Failure;
            MasterNameInfoList<IExpMasterNameInfo> expMasterNameList = dataSource as MasterNameInfoList<IExpMasterNameInfo>;

            // A null or differently typed data source returns Failure before any file is touched.
            if (expMasterNameList == null)
            {
                return result;
            }

            ExpName expName = new ExpName();
            expName.ExpList = new List<Exp>();
            // masterNameInfoList is a SortedList, so entries are written in key order whatever
            // order they were added in.
            foreach (var expMasterInfo in expMasterNameList.masterNameInfoList)
            {
                Exp exp = new Exp();
                // The code value comes from the list key, which the load side set from
                // ConditionKeyId.
                exp.CodeValue = expMasterInfo.Key;
                exp.CodeMeaning = new CodeMeaning();
                exp.CodeMeaning.BodyPart = expMasterInfo.Value.ConditionKeyBodyPartName;
                exp.CodeMeaning.GroupName = expMasterInfo.Value.ConditionKeyGroupName;
                exp.CodeMeaning.KeyName = expMasterInfo.Value.ConditionKeyName;

                expName.ExpList.Add(exp);
            }

            // The serializer's Result is passed straight back to SaveUserMasterNames.
            result = ExamTagNameListSerializer<ExpName>.SerializeObject(expName, savePath);
            return result;
        }

        /// <summary>
        /// Converts a deserialized IppName into a MasterNameInfoList of IPP entries keyed by code
        /// value.
        /// </summary>
        private void GetIppNameInfoList(IppName ippName, out DataSource dataSource)
        {
            MasterNameInfoList<IIPPMasterNameInfo> ippNameInfoList = new MasterNameInfoList<IIPPMasterNameInfo>();
            foreach (Ipp ippListData in ippName.IppList)
            {
                IppMasterNameInfo ippMasterNameInfo = new IppMasterNameInfo();

                ippMasterNameInfo.ConditionKeyId = ippListData.CodeValue;
                ippMasterNameInfo.ConditionKeyName = ippListData.CodeMeaning;
                // DL, DH and Gamma are copied into a new CodeDescription, so the loaded entries do
                // not share that object with the deserialized IppName.
                ippMasterNameInfo.ConditionKeyCodeDescription = new CodeDescription();
                ippMasterNameInfo.ConditionKeyCodeDescription.DL = ippListData.CodeDescription.DL;
                ippMasterNameInfo.ConditionKeyCodeDescription.DH = ippListData.CodeDescription.DH;
                ippMasterNameInfo.ConditionKeyCodeDescription.Gamma = ippListData.CodeDescription.Gamma;
                ippMasterNameInfo.LinkedItemCount = 0;
                ippMasterNameInfo.RowState = ExamTagRowState.Clean;

                ippNameInfoList.Add(ippMasterNameInfo.ConditionKeyId, ippMasterNameInfo);
            }
            ippNameInfoList.DicomDataLoadComplete = false;

            ippNameInfoList.GetMasterNameInfoList(out dataSource);
        }

        private Result SaveIPPNameInfoList(DataSource dataSource, string savePath)
        {
            Result result = Result.Failure;
            MasterNameInfoList<IIPPMasterNameInfo> ippMasterNameList = dataSource as MasterNameInfoList<IIPPMasterNameInfo>;

            if (ippMasterNameList == null)
            {
                return result;
            }

            IppName ippName = new IppName();
            ippName.IppList = new List<Ipp>();
            foreach (var ippMasterInfo in ippMasterNameList.masterNameInfoList)
            {
                Ipp ipp = new Ipp();
                ipp.CodeValue = ippMasterInfo.Key;
                ipp.CodeMeaning = ippMasterInfo.Value.ConditionKeyName;

                // A direct cast, not a copy: the entry's own object is written, and an
                // implementation other than CodeDescription throws InvalidCastException, which
                // SaveUserMasterNames turns into Failure.
                ipp.CodeDescription = (CodeDescription)ippMasterInfo.Value.ConditionKeyCodeDescription;

                ippName.IppList.Add(ipp);
            }

            result = ExamTagNameListSerializer<IppName>.SerializeObject(ippName, savePath);
            return result;
        }

        /// <summary>
        /// The list arrives as object and is cast with as; anything other than a KeyName gives
        /// null, and reading KeyList then throws NullReferenceException, which LoadMasterNamesLists
        /// turns into Failure.
        /// </summary>
        private void GetSubNameInfoList(object subMasterList, out DataSource dataSource)
        {
            MasterNameInfoList<IKeyNameInfo> subMasterNameInfoList = new MasterNameInfoList<IKeyNameInfo>();
            foreach (IKeyName subList in (subMasterList as KeyName).KeyList)
            {
                // Each entry has its own try, so unlike the exposure and IPP converters one
                // failing entry is logged and skipped while the rest still load.
                try
                {
                    KeyNameInfo keyNameInfo = new KeyNameInfo();

                    keyNameInfo.ConditionKeyId = subList.CodeValue;
                    keyNameInfo.ConditionKeyName = subList.CodeMeaning;
                    keyNameInfo.DicomData = null;
                    keyNameInfo.LinkedItemCount = 0;
                    keyNameInfo.RowState = ExamTagRowState.Clean;

                    subMasterNameInfoList.Add(keyNameInfo.ConditionKeyId, keyNameInfo);
                } catch(Exception exp)
                {
                    // The log text is the message, then the stack trace on its own lines between a
                    // "====>" line and a "<====" line.
                    Platform.Logger.Log(LogLevel.Error, 0, "ExamTagDE - Error", String.Format("{0} {1}============>{1}{2}{1}<============{1}", exp.Message, Environment.NewLine, exp.StackTrace), null);
                }

            }
            subMasterNameInfoList.DicomDataLoadComplete = false;

            subMasterNameInfoList.GetMasterNameInfoList(out dataSource);
        }
        /// <summary>
        /// Builds a KeyName with one Key per entry and serializes it to savePath; a data source of
        /// another type returns Failure and writes nothing.
        /// </summary>
        private Result SaveSubMasterNameInfoList(DataSource dataSource, string savePath)
        {
            Result result = Result.Failure;
            MasterNameInfoList<IKeyNameInfo> subMasterNameInfoList = dataSource as MasterNameInfoList<IKeyNameInfo>;

            if (subMasterNameInfoList == null)
            {
                return result;
            }

            var source = subMasterNameInfoList.masterNameInfoList;
            KeyName keyName = new KeyName();
            keyName.KeyList = new List<Key>();
            foreach (var info in source)
            {
                Key key = new Key();
                // As in the exposure save, the code value comes from the list key, not from the
                // entry object.
                key.CodeValue = info.Key;
                key.CodeMeaning = info.Value.ConditionKeyName;

                keyName.KeyList.Add(key);
            }

            result = ExamTagNameListSerializer<KeyName>.SerializeObject(keyName, savePath);
            return result;
        }
        /// <summary>
        /// 単位ユーザマスタのデータを保存します
        /// </summary>
        /// <param name="userMaster">保存対象のデータ</param>
        /// <param name="type">保存先タグの識別子</param>
        /// <returns>Success：正常終了、
        ///          Failure：保存に失敗</returns>
        public Result SaveUserMaster(ref DataSource userMaster, EnumNameListType type)
        {
            // The type argument is not read; userMaster must be an exposure MasterNameInfoList, or
            // the cast below yields null and the property access throws into the catch.
            Result result = Result.Failure;
            try
            {
                ExpName expName = new ExpName(); // creating expName instance
                expName.ExpList = new List<Exp>();
                SortedList<string, IExpMasterNameInfo> expMasterList = (userMaster as MasterNameInfoList<IExpMasterNameInfo>).masterNameInfoList;
                foreach (var expInfo in expMasterList)// extraction of the whole datas stored by the list LoadMasterNamesLists hands out
                {
                    Exp exp = new Exp();
                    // CodeValue comes from ConditionKeyId, and only the group and key names are
                    // copied; the body part name is not written by this method.
                    exp.CodeValue = expInfo.Value.ConditionKeyId;
                    exp.CodeMeaning = new CodeMeaning();
                    exp.CodeMeaning.GroupName = expInfo.Value.ConditionKeyGroupName;
                    exp.CodeMeaning.KeyName = expInfo.Value.ConditionKeyName;
                    expName.ExpList.Add(exp);
                }
                // FileMode.Truncate needs the file to exist already; a missing file throws
                // FileNotFoundException, which the catch turns into Failure. The path is relative
                // to the working directory.
                FileStream writetext = new FileStream("..//ExpExpName.xml", FileMode.Truncate);
                XmlSerializer writer = new XmlSerializer(typeof(ExpName));
                writer.Serialize(writetext, expName); // serialization of the Exp instance 
                writetext.Close();
            }
            catch(Exception e)
            {
                // The inner exception, when present, supplies the type and message for the detail
                // text, while the short text names the outer exception type.
                Exception innerExp = e.InnerException != null ? e.InnerException : e;
                string em1 = string.Format("Exp master writing back failed　[{0}][{1}]", innerExp.GetType().FullName, innerExp.Message);
                string em2 = string.Format("Exp master writing back failed　[{0}]", e.GetType().FullName);
                Platform.StandardLog.Log(LogLevel.Error, 1, "", em2, em1);
                // On failure the caller's reference is cleared, because userMaster is passed by
                // ref.
                userMaster = null;
                return Result.Failure;
            }
            result = Result.Success;
            return result;
        }

        /// <summary>
        /// Exp{conditionKeyId}.expを保存する
        /// </summary>
        /// <param name="conditionKeyId">保存時のファイル名に使用するConditionKeyID</param>
        /// <param name="expMaster">保存するDICOMの各データ情報</param>
        /// <returns></returns>
        public Result SetExpMaster(string conditionKeyId, DataSource expMaster)
        {
            Result result = Result.Success;
            // For a conditionKeyId of "12" the path is "..//Exp12" followed by EXT_EXP, relative
            // to the working directory.
            string path = "..//Exp" + conditionKeyId + ConstMasterFileData.EXT_EXP;

            // パスの存在チェック
            if (string.IsNullOrEmpty(conditionKeyId) || !System.IO.File.Exists(path))
            {
                // Only an existing file is written; a null id still builds a path by concatenation
                // but is rejected by IsNullOrEmpty first.
                return Result.Failure;
            }

            // Dicomライブラリのインスタンスが取得できない場合は除外
            if (InitDicomExtender() == Result.Failure)
            {
                // The file check runs before the extender lookup, so a bad id never triggers the
                // platform query.
                return Result.Failure;
            }

            // The result of DicomFileWrite is returned as is; null is passed as its second
            // argument.
            result = _DicomExtender.DicomFileWrite(path, null, expMaster);

            return result;
        }

        /// <summary>
        /// Dataの情報を保存します
        /// </summary>
        /// <param name="type">保存対象ディレクトリ名</param>
        /// <param name="itemKey">保存するファイル名</param>
        /// <param name="dataSource">渡す情報が格納されている配列(ExamTagの情報が切り替わる場合は要クリア)</param>
        /// <returns></returns>
        public Result SaveDicomData(EnumNameListType type, string itemKey, DataSource dataSource)
        {
            // Updates one user master DICOM file: reads it into a fresh object of the kind's type,
            // lets SetDicomData combine it with the given data, and writes it back to the same
            // path.
            string path = ConstMasterFileData.GetMasterDataPath(type, masterPathFlag: true, makerFlag: false, nameListFlag: false);

            Result result = Result.Failure;

            // Dicomライブラリのインスタンスが取得できない場合は除外
            if (_DicomExtender == null)
            {
                // The extender is looked up only when none is cached, and a failed lookup is
                // returned before any file is read.
                result = InitDicomExtender();
                if (result != Result.Success)
                {
                    return result;
                }
            }

            // The file name is the user master path, then itemKey, then the kind's extension; a
            // kind missing from _fileExtensionList throws KeyNotFoundException, which is not
            // caught here.
            string savePath = String.Format("{0}{1}{2}", path, itemKey, _fileExtensionList[type]);
            // A new object of the type GetDicomTypeInfo reports for this kind is created, and it
            // is filled by the read below.
            setDataSource = Activator.CreateInstance(GetDicomTypeInfo(type)) as DataSource;

            // DicomExtender.DicomFileReaderを使用してExamTagをDictionary型で取得
            result = _DicomExtender.DicomFileRead(savePath, GetDicomTypeInfo(type),
                                                                        _typeDictionaryList4Read[type],
                                                                        ref setDataSource);

            // SetDicomData runs whatever DicomFileRead returned, because the read result is
            // replaced by the write result on the next step.
            SetDicomData(type, ref dataSource, ref setDataSource);

            result = _DicomExtender.DicomFileWrite(savePath, null, setDataSource);
            // Clearing the shared field keeps the previous file's data out of the next call.
            setDataSource = null;
            return result;
        }
        #endregion
    }
}
