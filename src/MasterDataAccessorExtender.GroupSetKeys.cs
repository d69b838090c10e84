/*
 * Moves a major division to a new position within an operation, and reads, creates, renames and
 * deletes the group entries under a division. Every method walks the same tree again by id
 * strings. The operation's major divisions come from GetMajorDivisionSetKeyList or GetAllOpe, each
 * division's groups from its "DataSourceGroupSetKey" list, and each group's numbered set keys from
 * "DataSourceSetKeyNumber". MajorDivisionSetKeyMove renumbers the divisions between the source and
 * the destination, shifting their groups by a multiple of Max_SetKey_In_Class. Only then does it
 * give the source division its new id and shift its own groups. SetGroupSetKey and
 * DeleteGroupSetKey first ask IsGroupSetKeyExists, so the check and the change each make their own
 * walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Platform.Frameworks.Datas;


namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>		
    /// マスター管理アクセスエクステンダです。
    /// </summary>		
    /// <remarks>
    /// <para>
    /// 機能概要：  	マスター管理アクセスエクステンダです。
    /// </para>
    /// </remarks>		
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {
        /// <summary>
        /// 部位の階層移動
        /// </summary>
        /// <param name="mjrDivisionSetKeyId1">変更対象部位セットキー</param>
        /// <param name="mjrDivisionSetKeyId2">階層移動先部位セットキー</param>
        /// <param name="opSetKeyId">オペレーションセットキーID</param>
        /// <returns>処理結果</returns>
        public Result MajorDivisionSetKeyMove(string mjrDivisionSetKeyId1, string mjrDivisionSetKeyId2, string opSetKeyId)
        {
            // Starts as Failure, but the only return sets Success, so apart from an exception
            // thrown by a conversion or a helper the caller always sees Success.
            Result ret = Result.Failure;

            // Holds the moving division, found by its original id before any renumbering. The two
            // ids below are parsed with Convert.ToInt32, which turns null into 0 and throws
            // FormatException for non-numeric text.
            DataSource bodyPart1DS;

            //変更対象部位セットキー
            int majorDivSetKey1 = Convert.ToInt32(mjrDivisionSetKeyId1);

            //階層移動先部位セットキー
            int majorDivSetKey2 = Convert.ToInt32(mjrDivisionSetKeyId2); ;
            //斜位値
            int majorDivVariant = CalculateMoveVariant(majorDivSetKey1, majorDivSetKey2);

            // The whole division list of the operation is fetched once; the loop below renumbers
            // this list.
            IMajorDivisionSetKey[] majorDiVSetKeyArry;
            GetMajorDivisionSetKeyList(out majorDiVSetKeyArry, opSetKeyId);

            // Both bounds start at 0 and are filled by GetMoveStartEndSetKeyID, whose first out
            // argument receives the end and whose second receives the start.
            int majorDivSetKeyStartId = 0;
            int majorDivSetKeyEndId = 0;
            // The start and end of the renumbering range come from the source and destination
            // keys.
            GetMoveStartEndSetKeyID(out majorDivSetKeyEndId, out majorDivSetKeyStartId, majorDivSetKey1, majorDivSetKey2);
            //変更対象部位を取得
            GetMajorDivisionSetKeyDataSource(out bodyPart1DS, opSetKeyId, mjrDivisionSetKeyId1);

            List<IMajorDivisionSetKey> unOrderBodyPartSetKyeList = majorDiVSetKeyArry.ToList<IMajorDivisionSetKey>();

            // The processing order depends on direction. A variant of -1 sorts with
            // AscendingSetKeySort and any other value with DescendingSetKeySort, and the loop
            // below moves groups and rewrites ids in that order.
            if (majorDivVariant == -1)
                unOrderBodyPartSetKyeList.Sort(new AscendingSetKeySort());
            else
                unOrderBodyPartSetKyeList.Sort(new DescendingSetKeySort());

            // The array is replaced by the sorted copy so that the foreach walks the sorted order.
            majorDiVSetKeyArry = unOrderBodyPartSetKyeList.ToArray();

            foreach (IMajorDivisionSetKey movingBodyPartObject in majorDiVSetKeyArry)
            {
                // Every division id of the operation is parsed here, not just those in range, so
                // every id must be numeric or Convert.ToInt32 throws.
                int setKey = Convert.ToInt32(movingBodyPartObject.MajorDivisionSetKeyId);
                // Both bounds are inclusive. For example, with start 2, end 5 and a variant of 1,
                // the division with key 3 passes and becomes "4", while keys 1 and 6 are left as
                // they are.
                if (setKey >= majorDivSetKeyStartId && setKey <= majorDivSetKeyEndId)
                {
                    // The source division also falls inside the range. It is matched by its
                    // original id string and skipped here, because it receives the destination id
                    // after the loop.
                    if (movingBodyPartObject.MajorDivisionSetKeyId != mjrDivisionSetKeyId1)
                    {
                        // Groups are shifted while the division still carries its old id, since
                        // OnMoveBodyPartSetKeyIds finds them by that id. The group offset is the
                        // division step times Max_SetKey_In_Class, so a variant of -1 moves each
                        // group by -Max_SetKey_In_Class.
                        OnMoveBodyPartSetKeyIds(opSetKeyId, movingBodyPartObject.MajorDivisionSetKeyId, majorDivVariant * Max_SetKey_In_Class);
                        // The new id is the parsed key plus the variant, reformatted as a plain
                        // number, so an id of "03" with a variant of 1 becomes "4".
                        movingBodyPartObject.MajorDivisionSetKeyId = Convert.ToString(setKey + majorDivVariant);
                    }

                }
            }

            //移動する部位の計算
            int variant = CalculateSetKeyVariant(majorDivSetKey2, majorDivSetKey1, Max_SetKey_In_Class);

            // bodyPart1DS was looked up before the loop, when only the source division could carry
            // its original id; after renumbering, a neighbour may hold that id. If it was not
            // found it is null, and OnShiftBodyPartSetKeyIds does nothing. The variant here comes
            // from CalculateSetKeyVariant rather than the per-division step.
            OnShiftBodyPartSetKeyIds(ref bodyPart1DS, mjrDivisionSetKeyId2, variant);

            // Success is reported whatever the boolean results of the move and shift helpers were.
            ret = Result.Success;
            return ret;
        }

        #region OnMoveBodyPartSetKeyIds(セットキーIDの移動/シフト)
        /// <summary>
        /// 選択グループの移動に従い値を計算
        /// </summary>
        /// <param name="opSetKeyId">選択オペレーションセットキー</param>
        /// <param name="majorDivSetKeyId">選択部位セットキー</param>
        /// <param name="setKeyVariant">移動分析地（部位セットキー）</param>
        private bool OnMoveBodyPartSetKeyIds(string opSetKeyId, string majorDivSetKeyId, int setKeyVariant)
        {
            // Becomes true once the group list for the division has been obtained, whether or not
            // any group was moved.
            bool res = false;
            IGroupSetKey[] groups;
            //グループセットキー取得
            GetGroupSetKeyList(out groups, opSetKeyId, majorDivSetKeyId);
            // GetGroupSetKeyList always assigns an array, possibly empty, so this test passes and
            // the method returns true even for a division with no groups.
            if (groups != null)
            {
                foreach (IGroupSetKey _group in groups)
                {
                    // Each group is passed by id with the operation and the division's current id,
                    // and every group receives the same offset.
                    OnMoveGroupSetKeyIds(opSetKeyId, majorDivSetKeyId, _group.GroupSetKeyId, setKeyVariant);
                }
                res = true;//完了
            }
            return res;
        }
        #endregion

        #region OnShiftBodyPartSetKeyIds

        /// <summary>
        /// 部位セットキーIDを変更し、配下のグループセットキーIDをシフトする
        /// </summary>
        /// <param name="bodyPartSetkeyDS">対象部位のデータソース</param>
        /// <param name="bodyPartSetKey">新しい部位セットキーID</param>
        /// <param name="setKeyVariant">セットキーの移動量</param>
        /// <returns>処理結果</returns>
        private bool OnShiftBodyPartSetKeyIds(ref DataSource bodyPartSetkeyDS, string bodyPartSetKey, int setKeyVariant)
        {
            // True only when the division has at least one group entry. A null data source or an
            // empty group list returns false, although a non-null division still gets its new id
            // first.
            bool res = false;
            MajorDivisionSetKey majorBodyPSetKey;
            IMajorDivisionSetKey majorDivSetKey;
            List<DataSource> groupSetkeys;
            IGroupSetKey questGroupSetKey;

            if (bodyPartSetkeyDS != null)
            {
                majorBodyPSetKey = bodyPartSetkeyDS as MajorDivisionSetKey;
                majorDivSetKey = bodyPartSetkeyDS as IMajorDivisionSetKey;
                // The new division id is written before any group is shifted, through the
                // IMajorDivisionSetKey view of the same data source.
                majorDivSetKey.MajorDivisionSetKeyId = bodyPartSetKey;

                if (bodyPartSetkeyDS != null)
                {
                    // The groups are read from the data source itself rather than fetched again by
                    // id, so they are still found after the division's id has changed.
                    groupSetkeys = bodyPartSetkeyDS.GetDataSourceList("DataSourceGroupSetKey");

                    if (groupSetkeys != null && 0 < groupSetkeys.Count)
                    {

                        foreach (DataSource _grpsetKey in groupSetkeys)
                        {

                            // A foreach iteration variable cannot be passed by ref, so each entry
                            // is copied into a local for OnShiftGroupSetKeyIds.
                            DataSource groupSetKeyDs = _grpsetKey;

                            //グループセットキー取得
                            questGroupSetKey = _grpsetKey as IGroupSetKey;

                            // Entries that are not IGroupSetKey are skipped, but they still count
                            // toward res being true.
                            if (questGroupSetKey != null)
                            {
                                OnShiftGroupSetKeyIds(ref groupSetKeyDs, questGroupSetKey.GroupSetKeyId, setKeyVariant);
                            }

                        }
                        res = true;
                    }
                }
            }

            return res;
        }
        #endregion

        #region GetMajorDivisionSetKeyDataSource
        /// <summary>
        /// Finds the DataSource of one major division by operation id and division id. It returns
        /// it with Success, or returns null with Failure. Only the first operation with a matching
        /// id is searched: the outer loop breaks after it whether or not the division was found,
        /// and also when that operation is not an OperationSetKey.
        /// </summary>
        private Result GetMajorDivisionSetKeyDataSource(out DataSource bodyPart1Ds, string opSetKeyId, string majorDivSetKeyId)
        {
            bodyPart1Ds = null;
            Result ret = Result.Failure;

            List<IOperationSetKey> opsetKeys = GetAllOpe();

            if (opsetKeys != null && 0 < opsetKeys.Count)
            {
                foreach (IOperationSetKey _opSetKey in opsetKeys)
                {

                    if (_opSetKey.OperationSetKeyId == opSetKeyId)
                    {
                        OperationSetKey opSetKey = _opSetKey as OperationSetKey;

                        if (opSetKey == null)
                        {
                            break;
                        }

                        List<DataSource> bodyPartSetkeys = opSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");

                        if (bodyPartSetkeys != null && 0 < bodyPartSetkeys.Count)
                        {
                            foreach (DataSource _bodyPartSetKey in bodyPartSetkeys)
                            {
                                // Entries that are not IMajorDivisionSetKey are skipped, and the
                                // first division whose id string equals the given one wins.
                                IMajorDivisionSetKey bodyPartsetKey = _bodyPartSetKey as IMajorDivisionSetKey;
                                if (bodyPartsetKey == null)
                                {
                                    continue;
                                }

                                if (bodyPartsetKey.MajorDivisionSetKeyId == majorDivSetKeyId)//グループセットキー位一致する場合
                                {
                                    bodyPart1Ds = _bodyPartSetKey;
                                    ret = Result.Success;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }

            return ret;
        }



        #endregion

        #region GetGroupSetKeyList
        /// <summary>
        /// Collects the groups of a major division. It always returns Success with a non-null
        /// array, which is empty when the operation has no divisions or none of them matches.
        /// </summary>
        public Result GetGroupSetKeyList(out IGroupSetKey[] groupSetKeyList, string opSetKey, string majorDivSetKey)
        {
            groupSetKeyList = null;
            Result ret = Result.Failure;


            List<IGroupSetKey> groups = new List<IGroupSetKey>();

            IMajorDivisionSetKey[] majorDivSetKeyList;

            GetMajorDivisionSetKeyList(out majorDivSetKeyList, opSetKey);

            if (majorDivSetKeyList != null && 0 < majorDivSetKeyList.Length)
            {
                foreach (IMajorDivisionSetKey _majorDivSetKey in majorDivSetKeyList)
                {
                    // There is no break after a match, so if several divisions share the id their
                    // groups are concatenated in list order. A match that is not a
                    // MajorDivisionSetKey is passed over.
                    if (_majorDivSetKey.MajorDivisionSetKeyId == majorDivSetKey)
                    {
                        MajorDivisionSetKey majorDivSetKeyClass = _majorDivSetKey as MajorDivisionSetKey;
                        if (majorDivSetKeyClass == null)
                        {
                            continue;
                        }
                        List<DataSource> groupSetkeys = majorDivSetKeyClass.GetDataSourceList("DataSourceGroupSetKey");
                        if (groupSetkeys != null && 0 < groupSetkeys.Count)
                        {
                            foreach (DataSource _grpsetKey in groupSetkeys)
                            {
                                IGroupSetKey groupSetKey = _grpsetKey as IGroupSetKey;
                                if (groupSetKey != null)
                                {
                                    groups.Add(groupSetKey);
                                }
                            }
                        }
                    }
                }
            }



            groupSetKeyList = groups.ToArray();
            ret = Result.Success;

            return ret;
        }
        #endregion

        #region GetGroupSetKeyName
        /// <summary>
        /// Looks up a group's display name. It returns Success even when nothing matches and leaves
        /// groupSetKeyName null, so callers must check the name rather than the result.
        /// </summary>
        public Result GetGroupSetKeyName(out string groupSetKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            groupSetKeyName = null;
            string groupName = null;
            Result ret = Result.Failure;


            IMajorDivisionSetKey[] majorDivSetKeyList;

            GetMajorDivisionSetKeyList(out majorDivSetKeyList, opSetKeyId);

            if (majorDivSetKeyList != null && 0 < majorDivSetKeyList.Length)
            {
                foreach (IMajorDivisionSetKey _majorDivSetKey in majorDivSetKeyList)
                {
                    // Only the first division with the id is searched: the outer loop breaks after
                    // it, and also when it is not a MajorDivisionSetKey.
                    if (_majorDivSetKey.MajorDivisionSetKeyId == majorDivSetKeyId)
                    {
                        MajorDivisionSetKey majorDivSetKeyClass = _majorDivSetKey as MajorDivisionSetKey;
                        if (majorDivSetKeyClass == null)
                        {
                            break;
                        }
                        List<DataSource> groupSetkeys = majorDivSetKeyClass.GetDataSourceList("DataSourceGroupSetKey");
                        if (groupSetkeys != null && 0 < groupSetkeys.Count)
                        {
                            foreach (DataSource _grpsetKey in groupSetkeys)
                            {
                                IGroupSetKey groupSetKey = _grpsetKey as IGroupSetKey;
                                if (groupSetKey != null)
                                {
                                    if (groupSetKey.GroupSetKeyId == groupSetKeyId)
                                    {
                                        groupName = groupSetKey.GroupSetKeyName;
                                        break;
                                    }
                                }
                                
                            }
                        }
                        break;
                    }
                }
            }

            groupSetKeyName = groupName;
            ret = Result.Success;

            return ret;
        }
        #endregion

        #region GetSetKeyName
        /// <summary>
        /// Follows the same pattern one level deeper. It finds the group through
        /// GetGroupSetKeyList, then the entry in its "DataSourceSetKeyNumber" list whose SetKeyId
        /// matches, and returns its SetKeyName; a miss gives null with Success.
        /// </summary>
        public Result GetSetKeyName(out string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId)
        {
            setKeyName = null;
            // Despite its name, groupName holds the set key's name here.
            string groupName = null;
            Result ret = Result.Failure;

            IGroupSetKey[] groupSetKeyList;

            GetGroupSetKeyList(out groupSetKeyList, opSetKeyId, majorDivSetKeyId);

            if (groupSetKeyList != null && 0 < groupSetKeyList.Length)
            {
                foreach (IGroupSetKey _groupSetKey in groupSetKeyList)
                {
                    if (_groupSetKey.GroupSetKeyId == groupSetKeyId)
                    {
                        GroupSetKey groupSetKeyClass = _groupSetKey as GroupSetKey;
                        // Unlike the division lookups, a group that is not a GroupSetKey is
                        // skipped with continue, so a later group with the same id can still be
                        // searched. The first castable match ends the loop.
                        if (groupSetKeyClass == null)
                        {
                            continue;
                        }
                        List<DataSource> setKeys = groupSetKeyClass.GetDataSourceList("DataSourceSetKeyNumber");
                        if (setKeys != null && 0 < setKeys.Count)
                        {
                            foreach (DataSource _setKey in setKeys)
                            {
                                ISetKeyNumber setKeyNumber = _setKey as ISetKeyNumber;
                                if (setKeyNumber != null)
                                {
                                    if (setKeyNumber.SetKeyId == setKeyId)
                                    {
                                        groupName = setKeyNumber.SetKeyName;
                                        break;
                                    }
                                }
                                
                            }
                        }
                        break;
                    }
                }
            }

            setKeyName = groupName;
            ret = Result.Success;

            return ret;
        }
        #endregion

        #region SetGroupSetKey
        /// <summary>
        /// Stores a group name either way. Existing renames it through ModifyGroupSetKey, and any
        /// other answer adds a new one. IsGroupSetKeyExists answers Failed when the operation has
        /// no divisions, so that case also goes to AddGroupSetKey.
        /// </summary>
        public Result SetGroupSetKey(string groupSetKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            Result ret = Result.Failure;

            eCreateType eCheckResult = IsGroupSetKeyExists(opSetKeyId, majorDivSetKeyId, groupSetKeyId);

            if (eCheckResult == eCreateType.Existing)
            {
                ret = ModifyGroupSetKey(groupSetKeyName, opSetKeyId, majorDivSetKeyId, groupSetKeyId);
            }
            else
            {
                ret = AddGroupSetKey(groupSetKeyName, opSetKeyId, majorDivSetKeyId, groupSetKeyId);
            }
            return ret;
        }

        /// <summary>
        /// Renames the first group with the id under the first division with the id. It fails only
        /// when the operation has no divisions; a missing division or group still gives Success
        /// without any change.
        /// </summary>
        private Result ModifyGroupSetKey(string groupSetKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            Result ret = Result.Failure;

            IMajorDivisionSetKey[] majorDivSetKeyList;

            GetMajorDivisionSetKeyList(out majorDivSetKeyList, opSetKeyId);
            
            if (majorDivSetKeyList == null ||  0 == majorDivSetKeyList.Length)
            {
                return Result.Failure;
            }
            foreach (IMajorDivisionSetKey _majorDivSetKey in majorDivSetKeyList)
            {
                if (_majorDivSetKey.MajorDivisionSetKeyId == majorDivSetKeyId)
                {
                    MajorDivisionSetKey majorDivSetKeyClass = _majorDivSetKey as MajorDivisionSetKey;
                    if (majorDivSetKeyClass == null)
                    {
                        break;
                    }
                    List<DataSource> groupSetkeys = majorDivSetKeyClass.GetDataSourceList("DataSourceGroupSetKey");
                    if (groupSetkeys != null && 0 < groupSetkeys.Count)
                    {
                        foreach (DataSource _grpsetKey in groupSetkeys)
                        {
                            IGroupSetKey groupSetKey = _grpsetKey as IGroupSetKey;
                            if (groupSetKey != null)
                            {
                                if (groupSetKey.GroupSetKeyId == groupSetKeyId)
                                {
                                    // The name is written through the IGroupSetKey view of the
                                    // entry held in the division's group list.
                                    groupSetKey.GroupSetKeyName = groupSetKeyName;
                                    break;
                                }
                            }
                            
                        }
                    }
                    break;
                }
            }

            ret = Result.Success;

            return ret;

             
        }
        #region AddGroupSetKey

        /// <summary>
        /// グループセットキーの追加
        /// </summary>
        /// <param name="groupSetKeyName">グループセットキー名称</param>
        /// <param name="opSetKeyId">オペレーションセットキー選択部位</param>
        /// <param name="majorDivSetKeyId">部位のセットキー選択部位</param>
        /// <param name="groupSetKeyId">グループキー選択部位</param>
        /// <returns>処理結果</returns>
        private Result AddGroupSetKey(string groupSetKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {

            Result ret = Result.Failure;
            IMajorDivisionSetKey[] majorDivSetKeyList;
            // If the division is missing, it is created with an empty name through
            // SetMajorDivisionSetKey. The list is fetched only after that, so the new division is
            // there for the loop below to find.
            eCreateType addMajorBodyPart = IsMajorBodyPartSetKeyExists(opSetKeyId, majorDivSetKeyId);

            //変更対象部位が追加された場合
            if (addMajorBodyPart == eCreateType.New)
                SetMajorDivisionSetKey("", opSetKeyId, majorDivSetKeyId);

            GetMajorDivisionSetKeyList(out majorDivSetKeyList, opSetKeyId);

            if (majorDivSetKeyList != null && 0 < majorDivSetKeyList.Length)
            {
                foreach (IMajorDivisionSetKey _majorDivSetKey in majorDivSetKeyList)
                {
                    if (_majorDivSetKey.MajorDivisionSetKeyId == majorDivSetKeyId)
                    {
                        MajorDivisionSetKey majorDivSetKeyClass = _majorDivSetKey as MajorDivisionSetKey;
                        if (majorDivSetKeyClass == null)
                        {
                            continue;
                        }
                        // A new GroupSetKey with the given id and name is attached to the first
                        // matching division that is a MajorDivisionSetKey. No duplicate check is
                        // made here; SetGroupSetKey routes existing ids to ModifyGroupSetKey
                        // instead.
                        GroupSetKey groupSetKey = new GroupSetKey();
                        groupSetKey.GroupSetKeyId = groupSetKeyId;
                        groupSetKey.GroupSetKeyName = groupSetKeyName;
                        majorDivSetKeyClass.AddGroupSetKey(groupSetKey);
                        break;
                    }
                }
            }
            // Success is returned even when no matching division received the group.
            ret = Result.Success;
            return ret;
        }

        #endregion
        #endregion

        #region DeleteGroupSetKey
        /// <summary>
        /// Removes a group only when IsGroupSetKeyExists reports Existing; otherwise nothing
        /// changes and Success is still returned.
        /// </summary>
        public Result DeleteGroupSetKey(string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            Result ret = Result.Failure;

            IMajorDivisionSetKey[] majorDivSetKeyList;

            eCreateType eCheckResult = IsGroupSetKeyExists(opSetKeyId, majorDivSetKeyId, groupSetKeyId);

            if (eCheckResult == eCreateType.Existing)
            {

                GetMajorDivisionSetKeyList(out majorDivSetKeyList, opSetKeyId);

                if (majorDivSetKeyList != null && 0 < majorDivSetKeyList.Length)
                {
                    foreach (IMajorDivisionSetKey _majorDivSetKey in majorDivSetKeyList)
                    {
                        // There is no break after a match, so each division with that id loses its
                        // first group with the given id.
                        if (_majorDivSetKey.MajorDivisionSetKeyId == majorDivSetKeyId)
                        {
                            MajorDivisionSetKey majorBodyPartSetKey = _majorDivSetKey as MajorDivisionSetKey;
                            if (majorBodyPartSetKey == null)
                            {
                                continue;
                            }

                            List<DataSource> groupSetkeys = majorBodyPartSetKey.GetDataSourceList("DataSourceGroupSetKey");

                            DataSource groupSetKeyDS=null;

                            // The match is remembered and removed after the loop, because removing
                            // from a List while enumerating it makes the enumerator throw
                            // InvalidOperationException.
                            foreach (DataSource grpSetKey in groupSetkeys)
                            {
                                IGroupSetKey grpSetKeyObject = grpSetKey as IGroupSetKey;

                                if (grpSetKeyObject.GroupSetKeyId == groupSetKeyId)
                                {
                                    groupSetKeyDS = grpSetKey;
                                    break;
                                }

                            }

                            // Only the first group with the id is removed from each division's
                            // list; later duplicates stay.
                            if (null != groupSetKeyDS)
                                groupSetkeys.Remove(groupSetKeyDS);
                        }
                    }
                }
            }
            ret = Result.Success;
            return ret;

        }
        #region IsGroupSetKeyExists
        /// <summary>
        /// 新規セットキー番号の検知
        /// </summary>
        /// <param name="opSetKeyId">オペレーションセットキーid</param>
        /// <param name="majorDivSetKeyId">部位セットキー番号</param>
        /// <param name="groupSetKeyId">グループセットキーID</param>
        /// <returns>作成区分</returns>
        private eCreateType IsGroupSetKeyExists(string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            //新規の場合
            bool res = true;

            IMajorDivisionSetKey[] majorDivArry;

            GetMajorDivisionSetKeyList(out majorDivArry, opSetKeyId);

            // Failed is returned only when the operation has no divisions at all. A missing
            // division, or a match that is not a MajorDivisionSetKey, leaves res true and reports
            // New. For example, with divisions "1" and "2", asking for division "3" gives New, and
            // asking for an existing group under "1" gives Existing.
            if (majorDivArry == null || 0 == majorDivArry.Length)
            {
                return eCreateType.Failed;
            }

            foreach (IMajorDivisionSetKey _majorDiv in majorDivArry)
            {
                if (_majorDiv.MajorDivisionSetKeyId == majorDivSetKeyId)
                {
                    MajorDivisionSetKey majorDivSetKey = _majorDiv as MajorDivisionSetKey;
                    if (majorDivSetKey == null)
                    {
                        break;
                    }

                    List<DataSource> groupSetkeys = majorDivSetKey.GetDataSourceList("DataSourceGroupSetKey");
                    if (groupSetkeys != null && 0 < groupSetkeys.Count)
                    {
                        foreach (DataSource _grpsetKey in groupSetkeys)
                        {
                            IGroupSetKey groupSetKey = _grpsetKey as IGroupSetKey;
                            if (groupSetKey == null)
                            {
                                continue;
                            }
                            // The first matching group ends both loops, and the outer loop also
                            // stops after the first division with the id.
                            if (groupSetKey.GroupSetKeyId == groupSetKeyId)
                            {
                                res = false;
                                break;
                            }

                        }
                    }
                    break;
                }
            }

            if (res == true)
            {
                return eCreateType.New;
            }
            else
                return eCreateType.Existing;

        }
        #endregion
        #endregion
    }
}
