/*
 * Edits set-key and condition-key entries held in master data, and reads DICOM master data files
 * into data sources. Each set-key method gets the key list from GetSetKeyNumberList for an
 * operation, major-division and group triple, finds an entry by comparing its string SetKeyId, and
 * changes that entry in place. DeleteConditionKey also calls DeleteSetKey when the condition key
 * it removed was the entry's last one. The DICOM readers share lazy creation of _DicomExtender
 * through InitDicomExtender, build a path from a folder, a key and a per-kind extension, and pass
 * a preallocated data source by ref to DicomFileRead. GetDicomData picks the concrete data class
 * for each master data kind and hands off to the generic reader.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.Extenders.Interfaces.DicomFileIO;
using Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// マスターデータアクセサー
    /// </summary>
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {
        /// <summary>
        /// Stores groupSetKey as the group's id, then adds setKeyVariant to the number of every
        /// child set key. For example, a child "3" with a variant of 2 becomes "5". The method
        /// returns true only when the source is a GroupSetKey that has at least one child, but the
        /// id is assigned even when it returns false.
        /// </summary>
        private bool OnShiftGroupSetKeyIds(ref Dradevio.Platform.Frameworks.Datas.DataSource grpSetkeyDS, string groupSetKey, int setKeyVariant)
        {
            bool ret = false;
            if (null != grpSetkeyDS)
            {
                GroupSetKey ds = grpSetkeyDS as GroupSetKey;
                IGroupSetKey idgs = grpSetkeyDS as IGroupSetKey;
                idgs.GroupSetKeyId = groupSetKey;
                if (null != ds)
                {
                    // Child set keys are kept under this data source name. Entries that are not
                    // ISetKeyNumber are skipped without being counted as failures.
                    List<Dradevio.Platform.Frameworks.Datas.DataSource> setkeyDS = ds.GetDataSourceList("DataSourceSetKeyNumber");
                    if ((null != setkeyDS) && (0 < setkeyDS.Count))
                    {
                        foreach (Dradevio.Platform.Frameworks.Datas.DataSource reSetKeyds in setkeyDS)
                        {
                        	ISetKeyNumber reIsetkeyds = reSetKeyds as ISetKeyNumber;
                            if(null != reIsetkeyds)
                            {
                                // Convert.ToInt32 throws FormatException on text that is not
                                // numeric, so one bad id stops the shift partway through the
                                // children.
                                int curSetKeyId = Convert.ToInt32(reIsetkeyds.SetKeyId);
                                int newSetKeyId = curSetKeyId + setKeyVariant;
                                reIsetkeyds.SetKeyId = newSetKeyId.ToString();
                            }
                        }
                        ret = true;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// セットキー移動
        /// </summary>		
        public Result SetKeyMove(string setKey1,
                                 string setKey2,
                                 string opSetKeyId,
                                 string majorDivSetKeyId,
                                 string groupSetKeyId)
        {
            // Moves set key setKey1 to position setKey2 and shifts every other key in the range by
            // iVariant. For example, if iVariant is -1 and the range is 2..5 when moving 2 to 5,
            // keys 3, 4 and 5 become 2, 3 and 4, and key 2 becomes 5. Once the loop finishes, the
            // method returns Success. Conversion errors are thrown as exceptions rather than
            // returned.
            Result ret = Result.NullReferenceError;
            ISetKeyNumber[] setKeyNumberList;
            ISetKeyNumber FromSetKeyNumber = null;
            int StartSetKeyID = 0, EndSetKeyID = 0;

            //移動元、移動先のＳｅｔＫＥＹ数値を求める
            int iSetKey1 = Convert.ToInt32(setKey1);
            // Both keys must be numeric text, because Convert.ToInt32 throws FormatException
            // otherwise.
            int iSetKey2 = Convert.ToInt32(setKey2);

            int iVariant = 0;
            iVariant = CalculateMoveVariant(iSetKey1, iSetKey2);
            // Only keys whose number lies between StartSetKeyID and EndSetKeyID, both ends
            // included, are renumbered below.
            GetMoveStartEndSetKeyID(out EndSetKeyID, out StartSetKeyID, iSetKey1, iSetKey2);

            //ＳｅｔＫＥＹ数値一覧を取得する
            GetSetKeyNumberList(out setKeyNumberList,
                                opSetKeyId,
                                majorDivSetKeyId,
                                groupSetKeyId);

            List<ISetKeyNumber> workKeyList = setKeyNumberList.ToList<ISetKeyNumber>();
            // The sort direction follows iVariant: -1 sorts ascending and any other value sorts
            // descending. The sort only sets the order in which entries are visited. Each entry's
            // range test reads its number before that entry is rewritten.
            if (-1 == iVariant)
            {
                workKeyList.Sort(new AscendingSetKeySort());
            }
            else
            {
                workKeyList.Sort(new DescendingSetKeySort());
            }

            setKeyNumberList = workKeyList.ToArray();

            foreach (ISetKeyNumber num in setKeyNumberList)
            {
                // The number is read before any rewrite of this entry, so every entry is tested
                // against its original position.
                int currentSetKeyId = Convert.ToInt32(num.SetKeyId);
                if ((currentSetKeyId >= StartSetKeyID) && (currentSetKeyId <= EndSetKeyID))
                {
                    // The moving key is matched by exact string, so "05" does not match "5". It is
                    // held back rather than shifted and gets its target number after the loop.
                    if (num.SetKeyId == setKey1)
                    {
                        FromSetKeyNumber = num;
                    }
                    else
                    {
                        num.SetKeyId = Convert.ToString(currentSetKeyId + iVariant);
                    }
                }
            }
            // When setKey1 is not in the list or lies outside the range, no entry takes setKey2,
            // and only the other keys are shifted.
            if (null != FromSetKeyNumber)
            {
                FromSetKeyNumber.SetKeyId = setKey2;
            }


            ret = Result.Success;
            return ret;
        }
        /// <summary>
        /// 条件キー番号リスト設定
        /// </summary>		
        public Result SetConditionKeyNumberList(IConditionKeyNumber[] conditionKeyList,
                                                string opSetKey,
                                                string majorDivSetKey,
                                                string groupSetKey,
                                                string setKey)
        {
            // Replaces the condition keys of the first set key whose id equals setKey with copies
            // of conditionKeyList. When no entry matches, the list is empty, or the entry is not a
            // SetKeyNumber, nothing changes and Success is still returned.
            Result ret = Result.NullReferenceError;
            //ＳｅｔＫＥＹ数値一覧を取得する
            ISetKeyNumber[] setKeyNumberList;
            GetSetKeyNumberList(out setKeyNumberList, opSetKey, majorDivSetKey, groupSetKey);
            if ((null != setKeyNumberList) && (0 < setKeyNumberList.Length))
            {
                foreach (ISetKeyNumber numDS in setKeyNumberList)
                {
                    if (numDS.SetKeyId == setKey)
                    {
                        SetKeyNumber ds = numDS as SetKeyNumber;
                        if (null != ds)
                        {
                            // Existing children are cleared first, so the stored list ends up
                            // equal to the given one instead of growing by appending.
                            ds.RemoveAllDataSource("DataSourceConditionKeyNumber");
                            foreach (IConditionKeyNumber numberds in conditionKeyList)
                            {
                                // A new ConditionKeyNumber is built for each item. Only the id,
                                // group name and name are copied, and the caller's objects are not
                                // stored.
                                ConditionKeyNumber CondK = new ConditionKeyNumber();
                                CondK.ConditionKeyId = numberds.ConditionKeyId;
                                CondK.ConditionKeyGroupName = numberds.ConditionKeyGroupName;
                                CondK.ConditionKeyName = numberds.ConditionKeyName;
                                ds.AddDataSource("DataSourceConditionKeyNumber", CondK);
                            }
                        }
                        break;
                    }
                }
            }
            ret = Result.Success;
            return ret;
        }
        /// <summary>
        /// Collects the condition keys of the first set key whose id equals setKey. Children that
        /// are not IConditionKeyNumber, or that have a null ConditionKeyId, are skipped. The stored
        /// objects are returned, not copies, and the output is an empty array, never null, when
        /// nothing is found.
        /// </summary>
        public Result GetConditionKeyNumberList(out IConditionKeyNumber[] conditionKeyList, string opSetKey, string majorDivSetKey, string groupSetKey, string setKey)
        {
            conditionKeyList = null;
            Result ret = Result.NullReferenceError;
            List<IConditionKeyNumber> lstCondkN = new List<IConditionKeyNumber>();
            //ＳｅｔＫＥＹ数値一覧を取得する
            ISetKeyNumber[] setKeyNumberList;
            GetSetKeyNumberList(out setKeyNumberList, opSetKey, majorDivSetKey, groupSetKey);
            if ((null != setKeyNumberList) && (0 < setKeyNumberList.Length))
            {
                foreach (ISetKeyNumber setKeyDS in setKeyNumberList)
                {
                    if (setKeyDS.SetKeyId == setKey)
                    {
                        SetKeyNumber ds = setKeyDS as SetKeyNumber;
                        if (null != ds)
                        {
                            List<Dradevio.Platform.Frameworks.Datas.DataSource> dataSourceList = ds.GetDataSourceList("DataSourceConditionKeyNumber");
                            if ((null != dataSourceList) && (0 < dataSourceList.Count))
                            {
                                foreach (Dradevio.Platform.Frameworks.Datas.DataSource condDS in dataSourceList)
                                {
                                    IConditionKeyNumber condkDS = condDS as IConditionKeyNumber;
                                    if ((null != condkDS) && (null != condkDS.ConditionKeyId))
                                    {
                                        lstCondkN.Add(condkDS);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            conditionKeyList = lstCondkN.ToArray();

            ret = Result.Success;
            return ret;
        }
        public Result DeleteConditionKey(ISetKeyInfo setKeyInfo)
        {
            // The set key, its parent triple and the condition key to delete all come from
            // setKeyInfo.
            string OpSetKey = setKeyInfo.OperationID, 
                BodySetKey = setKeyInfo.BodyPartID, GroupKey = setKeyInfo.GroupID;
            string SetKey = setKeyInfo.SetKeyID, ConditionKey = setKeyInfo.ConditionKeyID;
            //削除前の条件キー数
            int workSetKeyNum = 0;
            Result ret = Result.NullReferenceError;

            //ＳｅｔＫＥＹ数値一覧を取得する
            ISetKeyNumber[] setKeyNumberList;
            GetSetKeyNumberList(out setKeyNumberList, OpSetKey, BodySetKey, GroupKey);
            if ((null != setKeyNumberList) && (0 < setKeyNumberList.Length))
            {
                foreach (ISetKeyNumber setKeyDS in setKeyNumberList)
                {
                    //seteKey が一致しない場合は、無視する。
                    if (setKeyDS.SetKeyId == SetKey)
                    {
                        SetKeyNumber ds = setKeyDS as SetKeyNumber;
                        if (null != ds)
                        {
                            // Only the first set-key entry with a matching id is searched, because
                            // of the break further down.
                            List<Dradevio.Platform.Frameworks.Datas.DataSource> dataSourceList = ds.GetDataSourceList("DataSourceConditionKeyNumber");
                            if ((null != dataSourceList) && (0 < dataSourceList.Count))
                            {
                                Dradevio.Platform.Frameworks.Datas.DataSource work = null;
                                foreach (Dradevio.Platform.Frameworks.Datas.DataSource condDS in dataSourceList)
                                {
                                    IConditionKeyNumber condkDS = condDS as IConditionKeyNumber;
                                    if (null != condkDS)
                                    {
                                        //削除対象の条件キーを取得
                                        if (condkDS.ConditionKeyId == ConditionKey)
                                        {
                                            work = condDS;
                                            // Only the first condition key with a matching id is
                                            // removed, even if there are duplicates.
                                            break;
                                        }
                                    }
                                }
                                if (null != work)
                                {
                                    // The count before the removal: the set key goes only when
                                    // its last condition key is deleted.
                                    workSetKeyNum = dataSourceList.Count;
                                    //削除
                                    dataSourceList.Remove(work);
                                }
                            }
                        }

                        break;
                    }
                }
            }

            //条件キーが１つしかない場合、項目を削除します
            if (1 == workSetKeyNum)
            {
                // workSetKeyNum stays 0 when nothing was removed. It holds the count before
                // removal otherwise. For example, a set key holding one condition key gives 1, so
                // the whole set key is deleted. One holding three gives 3, so it is kept with two.
                DeleteSetKey(SetKey, OpSetKey, BodySetKey, GroupKey);
            }

            // Success is returned whether or not a condition key was found.
            ret = Result.Success;
            return ret;
        }

        /// <summary>
        /// ＩＨＤ（付加情報ヘッダ）ファイルを読み込む
        /// </summary>
        /// <param name="filePath">IHDファイルパス</param>
        /// <param name="dicomDataSource">取得したIHB型のデータ構造</param>		
        private Result LoadIHDFile(string filePath, out Dradevio.Platform.Frameworks.Datas.DataSource dicomDataSource)
        {
            // The extender is created on first use, and a failed initialisation result is passed
            // back unchanged. A missing file leaves dicomDataSource null and returns
            // NullReferenceError.
            dicomDataSource = null;
            Result result = Result.NullReferenceError;

            if (null == _DicomExtender)
            {
                Result initResult = InitDicomExtender();
                if (initResult != Result.Success)
                {
                    return initResult;
                }
            }

            if (File.Exists(filePath))
            {
                ExposureConditionDetail detail;
                // The ExposureConditionDetail is created up front and passed by ref, so
                // DicomFileRead fills an object of the expected class.
                dicomDataSource = detail = new ExposureConditionDetail();

                // Unlike ReadDicomData, this read uses the ihdBaseType4Read type dictionary
                // instead of the per-kind dictionary.
                result = _DicomExtender.DicomFileRead(filePath, typeof(ExposureConditionDetail), ihdBaseType4Read, ref dicomDataSource);
            }
            return result;
        }
        /// <summary>
        /// ＤＩＣＯＭデータを読み込む
        /// </summary>
        /// <typeparam name="DicomIfType">読み込むデータの型</typeparam>
        /// <param name="type">マスターデータ種別</param>
        /// <param name="itemKey">読み込むデータのキー</param>
        /// <param name="dicomDataSource">取得結果</param>
        /// <returns>処理結果</returns>
        private Result ReadDicomData<DicomIfType>(
            EnumNameListType type,
            string itemKey,
            out Dradevio.Platform.Frameworks.Datas.DataSource dicomDataSource
            )
        {
            // The folder path comes from the master data kind and is worked out before the
            // extender check.
            string dicomFilePath = ConstMasterFileData.GetMasterDataPath(type, true, false, false);
            dicomDataSource = null;

            Result result = Result.NullReferenceError;
            if (null == _DicomExtender)
            {
                Result initResult = InitDicomExtender();
                if (initResult != Result.Success)
                {
                    return initResult;
                }
            }

            string strFilePath = String.Empty;
            // The parts are joined with no separator. The folder returned above must therefore
            // already end with one, so that folder "dir/" and key "K1" give "dir/K1" followed by
            // the kind's extension.
            strFilePath = String.Format("{0}{1}{2}", dicomFilePath, itemKey, _fileExtensionList[type]);
            if (File.Exists(strFilePath))
            {
                // The instance type comes from GetDicomTypeInfo(type), not from DicomIfType. The
                // cast throws InvalidCastException if that type is not a DicomIfType.
                DicomIfType dicomData = (DicomIfType)
                    Activator.CreateInstance(GetDicomTypeInfo(type));
                // If the instance is not a DataSource, "as" yields null, and null is then passed
                // by ref to DicomFileRead.
                dicomDataSource = dicomData as Dradevio.Platform.Frameworks.Datas.DataSource;

                result = _DicomExtender.DicomFileRead(strFilePath, GetDicomTypeInfo(type), _typeDictionaryList4Read[type], ref dicomDataSource);
            }
            return result;
        }

        /// <summary>
        /// Does the same as the overload above, except that the caller supplies the folder and
        /// DicomIfType itself sets both the created class and the type passed to DicomFileRead.
        /// Activator.CreateInstance&lt;DicomIfType&gt;() requires a public parameterless
        /// constructor.
        /// </summary>
        private Result ReadDicomData<DicomIfType>(EnumNameListType type, string rootPath, string codeValue, out Dradevio.Platform.Frameworks.Datas.DataSource dataSource)
        {
            dataSource = null;
            Result result = Result.NullReferenceError;
            if (null == _DicomExtender)
            {
                Result initResult = InitDicomExtender();
                if (initResult != Result.Success)
                {
                    return initResult;
                }
            }

            string strFilePath = String.Format("{0}{1}{2}", rootPath, codeValue, _fileExtensionList[type]);
            if (File.Exists(strFilePath))
            {
                DicomIfType dicomData = Activator.CreateInstance<DicomIfType>();
                dataSource = dicomData as Dradevio.Platform.Frameworks.Datas.DataSource;
                result = _DicomExtender.DicomFileRead(strFilePath, typeof(DicomIfType), _typeDictionaryList4Read[type], ref dataSource);
            }
            return result;
        }
        /// <summary>
        /// ＤＩＣＯＭファイルを読み込む
        /// </summary>
        /// <param name="type">マスターデータ種別</param>
        /// <param name="itemKey">読み込むデータのキー</param>
        /// <param name="dataSource">取得結果</param>
        public Result GetDicomData(EnumNameListType type, string itemKey, out Dradevio.Platform.Frameworks.Datas.DataSource dataSource)
        {
            // Routes each supported master data kind to ReadDicomData with its data class. Any
            // other kind returns NullReferenceError without touching the file system.
            dataSource = null;
            
            switch (type)
            {
                case EnumNameListType.BodyParts:
                    return this.ReadDicomData<BodyParts>(type, itemKey, out dataSource);

                case EnumNameListType.Contrast:
                    return ReadDicomData<Contrast>(type, itemKey, out dataSource);

                case EnumNameListType.XrayExposeInfo:
                    return ReadDicomData<XrayExposeInfo>(type, itemKey, out dataSource);

                case EnumNameListType.ExposureCondition:
                    // Reads the same class that LoadIHDFile builds, but through the per-kind path
                    // and type dictionary.
                    return ReadDicomData<ExposureConditionDetail>(type, itemKey, out dataSource);

                case EnumNameListType.FilterMaterialDefinition:
                    return ReadDicomData<FilterMaterial>(type, itemKey, out dataSource);

                case EnumNameListType.GridMaterialDefinition:
                    return ReadDicomData<GridMaterial>(type, itemKey, out dataSource);

                case EnumNameListType.ImageProcessyDefinition:
                    // This kind and SpineNumberConfirmationDefinition are both read as opd.
                    return ReadDicomData<opd>(type, itemKey, out dataSource);

                case EnumNameListType.ImageProcessing_IMAGE_PRO_1:
                    return ReadDicomData<Ipprmtr>(type, itemKey, out dataSource);

                case EnumNameListType.LateralityDefinition:
                    return ReadDicomData<LateralityInfo>(type, itemKey, out dataSource);

                case EnumNameListType.OrientationDefinition:
                    return ReadDicomData<OrientInfo>(type, itemKey, out dataSource);

                case EnumNameListType.OverlayDefinition:
                    return ReadDicomData<Overlay>(type, itemKey, out dataSource);

                case EnumNameListType.SpineNumberConfirmationDefinition:
                    return this.ReadDicomData<opd>(type, itemKey, out dataSource);

                default:
                    return Result.NullReferenceError;
            }
        }
    }
}
