/*
 * Copies master data between DataSource objects and manages user master files on disk, each step
 * chosen by an EnumNameListType value. SetDicomData first makes sure a target exists, using
 * GetDicomTypeInfo to pick the concrete class. It then copies the flat keys listed for that type
 * in _typeDictionaryList4Write, and for some types rebuilds nested sequences or copies selected
 * fields. RegisterUserMasterItem and RemoveRegisteredUserMasterItem build each file path from
 * ConstMasterFileData.GetMasterDataPath, the item key and the extension in _fileExtensionList, and
 * CreateCopyOfKeyFile does the actual copy. Errors are logged through StandardLog instead of
 * thrown: SetDicomData and CreateCopyOfUserMasterItem return nothing, and the file methods return
 * Failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using static Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender.Platform;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// MasterDataのファイル処理を追加するExtender
    /// </summary>
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {
        /// <summary>
        /// MasterDataの値をDicomオブジェクトに設定する
        /// </summary>
        /// <param name="type">UserMasterの種類</param>
        /// <param name="getDataSource">MasterData元データオブジェクト</param>
        /// <param name="setDataSource">Dicomオブジェクト</param>
        public void SetDicomData(EnumNameListType type, ref DataSource getDataSource,
                                                      ref DataSource setDataSource)
        {
            // Every exception below is caught and only logged, so the caller gets no failure
            // signal. Check the target contents if success matters.
            try
            {
                // Because setDataSource is passed by ref, a target created here reaches the caller
                // even when a later step throws and leaves it only partly filled.
                if (setDataSource == null)
                {
                    // The "as" cast yields null if the mapped type is not a DataSource. The first
                    // SetValue then throws NullReferenceException, which the catch logs.
                    setDataSource = Activator.CreateInstance(GetDicomTypeInfo(type)) as DataSource;
                }

                // Only keys listed for this master type in the write dictionary are copied. A type
                // with no entry makes the indexer throw, and the catch below then logs it and ends
                // the call with the target possibly unchanged or half filled.
                Dictionary<string, Type> basicTypeDic = _typeDictionaryList4Write[type];

                // Each listed key is read from the source and written to the target under the same
                // name. Keys missing from the list are left untouched in the target, so the
                // dictionary decides what counts as a copyable field.
                foreach( var key in basicTypeDic.Keys )
                {
                    if( basicTypeDic.ContainsKey(key) )
                    {
                        // A null getDataSource throws here on the first key. That happens after
                        // the target may already have been created above.
                        setDataSource.SetValue(key, getDataSource.GetValue(key));

                    }
                }

                // After the flat copy, some types carry nested sequences, and these need more than
                // SetValue. Each such tag is cleared first and then refilled from the source, so
                // stale items in the target never survive. A null source item leaves the tag
                // empty.
                switch (type)
                {
                    case EnumNameListType.BodyParts:
                        // Example: if the target already holds entries under this tag and the
                        // source's EXIantmrgn is null, the target ends up with no entries under
                        // it.
                        setDataSource.RemoveAllDataSource("00082218");
                        // The source must really be a BodyParts here. Any other type throws an
                        // InvalidCastException, which the outer catch logs.
                        var exiAntimerge = (((BodyParts)(getDataSource)).EXIantmrgn) as DataSource;
                        if (exiAntimerge != null)
                        {
                            setDataSource.AddDataSource("00082218", exiAntimerge);
                        }
                        break;
                    // Contrast gets only the flat copy above. The same holds for every case whose
                    // only statement is break.
                    case EnumNameListType.Contrast:
                        break;
                    // XrayExposeInfo has four matrix properties, each mapped to its own tag. Each
                    // tag goes through its own remove-then-add, so a null matrix clears only its
                    // own tag and leaves the others as copied.
                    case EnumNameListType.XrayExposeInfo:
                        setDataSource.RemoveAllDataSource("003110E7");
                        var xrayExpMatrix_1 = (((XrayExposeInfo)(getDataSource)).XrayExpMatrix_1) as DataSource;
                        if (xrayExpMatrix_1 != null)
                        {
                            setDataSource.AddDataSource("003110E7", xrayExpMatrix_1);
                        }
                        
                        // Second matrix, handled the same way as the first but under its own tag.
                        setDataSource.RemoveAllDataSource("003110E8");
                        var xrayExpMatrix_2 = (((XrayExposeInfo)(getDataSource)).XrayExpMatrix_2) as DataSource;
                        if (xrayExpMatrix_2 != null)
                        {
                            setDataSource.AddDataSource("003110E8", xrayExpMatrix_2);
                        }
                        
                        // Third matrix, handled the same way under its own tag.
                        setDataSource.RemoveAllDataSource("003110E9");
                        var xrayExpMatrix_3 = (((XrayExposeInfo)(getDataSource)).XrayExpMatrix_3) as DataSource;
                        if (xrayExpMatrix_3 != null)
                        {
                            setDataSource.AddDataSource("003110E9", xrayExpMatrix_3);
                        }
                       
                        // Fourth matrix, handled the same way under its own tag.
                        setDataSource.RemoveAllDataSource("003110EA");
                        var xrayExpMatrix_4 = (((XrayExposeInfo)(getDataSource)).XrayExpMatrix_4) as DataSource;
                        if (xrayExpMatrix_4 != null)
                        {
                            setDataSource.AddDataSource("003110EA", xrayExpMatrix_4);
                        }
                        break;
                    // ExpMaster casts to ExposureConditionDetail, the class GetDicomTypeInfo
                    // returns for this type. A target created above therefore matches the cast.
                    case EnumNameListType.ExpMaster:
                        // Five properties, opdh_1 through opdh_4 and opdp_1, each get their own
                        // tag and their own remove-then-add.
                        setDataSource.RemoveAllDataSource("00311020");
                        var opdh_1 = (((ExposureConditionDetail)(getDataSource)).opdh_1) as DataSource;
                        if (opdh_1 != null)
                        {
                            setDataSource.AddDataSource("00311020", opdh_1);
                        }
                        setDataSource.RemoveAllDataSource("00311021");
                        var opdh_2 = (((ExposureConditionDetail)(getDataSource)).opdh_2) as DataSource;
                        if (opdh_2 != null)
                        {
                            setDataSource.AddDataSource("00311021", opdh_2);
                        }
                        setDataSource.RemoveAllDataSource("00311022");
                        var opdh_3 = (((ExposureConditionDetail)(getDataSource)).opdh_3) as DataSource;
                        if (opdh_3 != null)
                        {
                            setDataSource.AddDataSource("00311022", opdh_3);
                        }
                        setDataSource.RemoveAllDataSource("00311023");
                        var opdh_4 = (((ExposureConditionDetail)(getDataSource)).opdh_4) as DataSource;
                        if (opdh_4 != null)
                        {
                            setDataSource.AddDataSource("00311023", opdh_4);
                        }
                        // opdp_1 follows the same clear-then-refill pattern as the four opdh
                        // entries.
                        setDataSource.RemoveAllDataSource("00311028");
                        var opdp_1 = (((ExposureConditionDetail)(getDataSource)).opdp_1) as DataSource;
                        if (opdp_1 != null)
                        {
                            setDataSource.AddDataSource("00311028", opdp_1);
                        }
                        break;
                    case EnumNameListType.FilterMaterial:
                        break;
                    case EnumNameListType.GridMaterial:
                        break;
                    case EnumNameListType.Opd:
                        break;
                    // Ipprmtr copies individual fields of nested parameter objects on both sides
                    // instead of whole sequences. Those nested objects must already exist in the
                    // target, or the assignment throws and the catch logs it after the flat copy
                    // is done. Only elements 2 and 3 of IPIns1 and element 0 of IPIns3 are copied;
                    // the other elements keep the target's values.
                    case EnumNameListType.Ipprmtr:
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIf.IPIfmsk     = ((Ipprmtr)getDataSource).Param_Orginal_IPIf.IPIfmsk;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIe.IPIemsk     = ((Ipprmtr)getDataSource).Param_Orginal_IPIe.IPIemsk;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIh2.IPIhebh    = ((Ipprmtr)getDataSource).Param_Orginal_IPIh2.IPIhebh;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIh2.IPIhebl    = ((Ipprmtr)getDataSource).Param_Orginal_IPIh2.IPIhebl;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIeb.IPIebh     = ((Ipprmtr)getDataSource).Param_Orginal_IPIeb.IPIebh;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIeb.IPIebl     = ((Ipprmtr)getDataSource).Param_Orginal_IPIeb.IPIebl;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIh2.IPIhfb2    = ((Ipprmtr)getDataSource).Param_Orginal_IPIh2.IPIhfb2;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIh2.IPIhfb1    = ((Ipprmtr)getDataSource).Param_Orginal_IPIh2.IPIhfb1;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIfb.IPIfb1     = ((Ipprmtr)getDataSource).Param_Orginal_IPIfb.IPIfb1;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIfb.IPIfb2     = ((Ipprmtr)getDataSource).Param_Orginal_IPIfb.IPIfb2;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIrs.IPIrslut   = ((Ipprmtr)getDataSource).Param_Orginal_IPIrs.IPIrslut;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPInsLev         = ((Ipprmtr)getDataSource).Param_Orginal_IPInsLev;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIns1[2]        = ((Ipprmtr)getDataSource).Param_Orginal_IPIns1[2];
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIns1[3]        = ((Ipprmtr)getDataSource).Param_Orginal_IPIns1[3];
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIns3[0]        = ((Ipprmtr)getDataSource).Param_Orginal_IPIns3[0];
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIrs.IPIrsdh    = ((Ipprmtr)getDataSource).Param_Orginal_IPIrs.IPIrsdh;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIrs.IPIrsdl    = ((Ipprmtr)getDataSource).Param_Orginal_IPIrs.IPIrsdl;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIrs.IPIrsrr    = ((Ipprmtr)getDataSource).Param_Orginal_IPIrs.IPIrsrr;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIh.IPIhpf      = ((Ipprmtr)getDataSource).Param_Orginal_IPIh.IPIhpf;
                        ((Ipprmtr)setDataSource).Param_Orginal_IPIh.IPIhpe      = ((Ipprmtr)getDataSource).Param_Orginal_IPIh.IPIhpe;
                        break;
                    case EnumNameListType.LateralityInfo:
                        break;
                    case EnumNameListType.OrientInfo:
                        // OrientInfo rebuilds two tags, one from EXIviewcode and one from
                        // EXIViewmodcode, each with remove-then-add.
                        setDataSource.RemoveAllDataSource("00540220");
                        var exiviewcode = (((OrientInfo)(getDataSource)).EXIviewcode) as DataSource;
                        if (exiviewcode != null)
                        {
                            setDataSource.AddDataSource("00540220", exiviewcode);
                        }
                        setDataSource.RemoveAllDataSource("00540222");
                        var eXIViewmodcode = (((OrientInfo)(getDataSource)).EXIViewmodcode) as DataSource;
                        if (eXIViewmodcode != null)
                        {
                            setDataSource.AddDataSource("00540222", eXIViewmodcode);
                        }
                        break;
                    case EnumNameListType.Overlay:
                        break;
                    case EnumNameListType.MrFilter:
                        break;
                    // Any type not listed gets the flat copy only.
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                // Activator.CreateInstance wraps constructor exceptions in
                // TargetInvocationException, so the inner exception gives the real cause in the
                // message. The debug message keeps the outer type together with the master type.
                var exception = (exp.InnerException != null) ? exp.InnerException : exp;
                var message = string.Format("SetDicomData failed　[{0}][{1}]", exception.GetType().FullName, exception.Message);
                var debugMessage = string.Format("SetDicomData failed　[{0}]: type-[{1}]", exp.GetType().FullName, type);
                StandardLog.Log(LogLevel.Error, 1, "", debugMessage, message);
            }
        }

        #region "public"

        /// <summary>
        /// Type情報取得
        /// </summary>
        /// <param name="type">DataSourceの種類</param>
        /// <returns>DataSourceのType</returns>
        public Type GetDicomTypeInfo(EnumNameListType type)
        {
            // Maps each master type to the DataSource class used by SetDicomData, both to create a
            // target and to choose the nested handling.
            switch (type)
            {
                case EnumNameListType.BodyParts:
                    return typeof(BodyParts);
                case EnumNameListType.Contrast:
                    return typeof(Contrast);
                case EnumNameListType.XrayExposeInfo:
                    return typeof(XrayExposeInfo);
                case EnumNameListType.ExpMaster:
                    return typeof(ExposureConditionDetail);
                case EnumNameListType.FilterMaterial:
                    return typeof(FilterMaterial);
                case EnumNameListType.GridMaterial:
                    return typeof(GridMaterial);
                case EnumNameListType.Opd:
                    return typeof(opd);
                case EnumNameListType.Ipprmtr:
                    return typeof(Ipprmtr);
                case EnumNameListType.LateralityInfo:
                    return typeof(LateralityInfo);
                case EnumNameListType.OrientInfo:
                    return typeof(OrientInfo);
                case EnumNameListType.Overlay:
                    return typeof(Overlay);
                case EnumNameListType.MrFilter:
                    // MrFilter maps to opd, the same class as Opd, so both types create the same
                    // target class.
                    return typeof(opd);
                default:
                    // An unmapped type returns null. Activator.CreateInstance(null) then throws in
                    // SetDicomData, and the catch there logs it.
                    return null;
            }
        }

        #region "MasterData"

        /// <summary>
        /// 選択されたユーザーマスタのファイルをコピーして登録する。
        /// </summary>
        /// <param name="type">UserMasterタイプ</param>
        /// <param name="selectedItemKey">コピー元の条件ID</param>
        /// <param name="targetItemKey">登録先の条件ID</param>
        /// <param name="addNew">新規追加の場合はtrue</param>
        /// <returns>成功時はSuccess、失敗時はFailure</returns>
        public Result RegisterUserMasterItem( EnumNameListType type, string selectedItemKey, string targetItemKey, bool addNew)
        {
            // The source path passes addNew as the third GetMasterDataPath argument, while the
            // destination passes false. A new item and an existing one can therefore be read from
            // different places but are registered in one place. Both paths are built outside any
            // try, so an exception from a missing _fileExtensionList entry reaches the caller
            // instead of the log.
            string userFilePath = ( ConstMasterFileData.GetMasterDataPath( type, true, addNew, false ) + selectedItemKey + _fileExtensionList[type] );
            string registerFilePath = ( ConstMasterFileData.GetMasterDataPath( type, true, false, false ) + targetItemKey + _fileExtensionList[type] );

            // Example: selectedItemKey "A" and targetItemKey "B" copy file A with the type's
            // extension to B in the registered location, replacing any B already there.
            return CreateCopyOfKeyFile(userFilePath, registerFilePath);
        }

        /// <summary>
        /// 登録済みのユーザーマスタのファイルを削除する。
        /// </summary>
        /// <param name="type">UserMasterタイプ</param>
        /// <param name="selectedItemKey">削除する条件ID</param>
        /// <returns>成功時はSuccess、失敗時はFailure</returns>
        public Result RemoveRegisteredUserMasterItem(EnumNameListType type, string selectedItemKey)
        {
            // Starts as Failure, so every early exit reports failure unless the delete completes.
            var returnValue = Result.Failure;
            string removeFilePath = (ConstMasterFileData.GetMasterDataPath(type, true, false, false) + selectedItemKey + _fileExtensionList[type]);
            
            try
            {
                // A file that does not exist is reported as Failure without an exception or a log
                // entry. Callers cannot tell it apart from a failed delete by the return value.
                if ( string.IsNullOrEmpty(removeFilePath) || !File.Exists(removeFilePath) )
                {
                    return returnValue;
                }
                // Success is set only after File.Delete returns. An IOException or access error
                // goes to the catch instead.
                File.Delete( removeFilePath );
                returnValue = Result.Success;
            }
            catch (Exception exp)
            {
                // Logs the path that was tried, so a failed delete can be traced to its key and
                // type.
                var exception = (exp.InnerException != null) ? exp.InnerException : exp;
                var message = string.Format("ReamoveRegisteredUserMasterItem failed　[{0}][{1}]", exception.GetType().FullName, exception.Message);
                var debugMessage = string.Format("ReamoveRegisteredUserMasterItem failed　[{0}]: selectedUserMasterFile-[{1}]",exp.GetType().FullName,  removeFilePath);
                StandardLog.Log(LogLevel.Error,1, "", debugMessage, message);
                return returnValue;
            }
            return returnValue;
        }

        /// <summary>
        /// 「すでに登録済みのファイル」と「そのファイルをコピーして作成する新しいパス」を元にしたファイルを作成する。
        /// 登録時に使用する。
        /// </summary>
        /// <param name="sourceFile">元になるファイル</param>
        /// <param name="destinationFile">同じ情報で作成するファイル</param>
        /// <returns>ファイル作成に失敗した場合は Failure</returns>
        private Result CreateCopyOfKeyFile(string sourceFile, string destinationFile)
        {
            // Starts as Failure; only a completed copy turns it into Success.
            var returnValue = Result.Failure;
            
            try
            {
                // An empty source returns Failure before the destination is touched.
                if (string.IsNullOrEmpty(sourceFile))
                {
                    return Result.Failure;
                }
                // File.Copy overwrites an existing destination only once the source is open, so a
                // failed copy leaves the registered file in place.
                File.Copy(sourceFile, destinationFile, true);
                // Reached only when File.Copy returns, so Success means the destination now holds
                // the source contents.
                returnValue = Result.Success;       
            }
            catch (Exception exp)
            {
                // A missing source file or an unreachable destination ends here. Both paths are
                // written to the debug message.
                var exception = (exp.InnerException != null) ? exp.InnerException : exp;
                var message = string.Format("CreateCopyOfKeyFile failed　[{0}][{1}]", exception.GetType().FullName, exception.Message);
                var debugMessage = string.Format("CreateCopyOfKeyFile failed　[{0}]: sourceFile-[{1}], destinationFile-[{2}]", exp.GetType().FullName, sourceFile,destinationFile);
                StandardLog.Log(LogLevel.Error,1,"", debugMessage, message);
                // Failure is returned from the catch itself, so nothing after the try runs.
                return Result.Failure;
            }
           return returnValue;
        }

        /// <summary>
        /// ユーザーマスタをコピーする
        /// </summary>
        /// <param name="selMasterItem">選択されたマスタ情報</param>
        /// <param name="newMasterItem">新マスタ情報</param>
        /// <param name="newKeyID">新マスタID</param>
        /// <param name="copyNum">新マスタ情報（コピー数）</param>
        public void CreateCopyOfUserMasterItem(
            ref IExpMasterNameInfo selMasterItem,
            out IExpMasterNameInfo newMasterItem,
            string newKeyID,
            short copyNum)
        {
            // An out parameter must be assigned on every path. Setting null first means the caller
            // gets null when building the copy throws.
            newMasterItem = null;

            try
            {
                // The copy keeps the body part and group of the selected item, takes the key ID
                // from the caller and appends the copy number to the name. Example: name "Chest"
                // with copyNum 2 gives "Chest (2)". A null selMasterItem throws here and leaves
                // newMasterItem null.
                newMasterItem = new ExpMasterNameInfo
                {
                    ConditionKeyId = newKeyID,
                      ConditionKeyBodyPartName = selMasterItem.ConditionKeyBodyPartName,
                      ConditionKeyGroupName = selMasterItem.ConditionKeyGroupName,
                      ConditionKeyName = string.Format("{0} ({1})",
                      selMasterItem.ConditionKeyName,
                      copyNum)
                };
            }
            catch (Exception exp)
            {
                // Only the exception type is logged for debugging; no key or item data is
                // included.
                var exception = (exp.InnerException != null) ? exp.InnerException : exp;
                var message = string.Format("CreateCopyOfUserMasterItem failed　[{0}][{1}]", exception.GetType().FullName, exception.Message);
                var debugMessage = string.Format("CreateCopyOfUserMasterItem failed　[{0}]", exp.GetType().FullName);
                StandardLog.Log(LogLevel.Error, 1, "", debugMessage, message);
            }
        }

        #endregion

        #endregion
    }
}
