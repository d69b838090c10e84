/*
 * Moves set-key groups one at a time or a page at a time, and looks up, names, adds and deletes
 * the set keys inside a group, all within one operation and major-division pair. Each method first
 * fetches the group list with GetGroupSetKeyList and acts on the first group whose string id
 * matches exactly. Changes are made by editing the returned objects or the lists returned by
 * GetDataSourceList. Group ids are numeric strings; a move renumbers the groups in between and
 * shifts their set-key ids by Max_SetKey_In_Group for each step. Every Result-returning method
 * reports Success once it runs to its end.
 */
using System.Collections.Generic;
using System.Linq;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Creators;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// Master情報拡張アクセサ
    /// </summary>
    public partial class MasterDataAccessorExtender : Extenders.Interfaces.IMasterDataAccessorExtender
    {
        /// <summary>
        /// SetKey（IQueBoyのグループ）移動
        /// </summary>
        /// <param name="groupSetKeyId1">移動もとページ番号</param>
        /// <param name="groupSetKeyId2">移動先ページ番号</param>
        /// <returns>0-成功</returns>
        public Result GroupSetKeyMove(string groupSetKeyId1, string groupSetKeyId2, string opSetKeyId, string majorDivSetKeyId)
        {
            Result result = Result.Failure;

            DataSource group1Ds = null;

            int setKeyGroupHigh = 0;
            int setKeyGroupLow = 0;

            //ページ番号×6の数字を取得
            IGroupSetKey[] groupSetKeyData;
            GetGroupSetKeyList(out groupSetKeyData, opSetKeyId, majorDivSetKeyId);

            //以下取得したPageにある6つのSetKeyを取得
            GetGroupSetKeyDataSource(out group1Ds, opSetKeyId, majorDivSetKeyId, groupSetKeyId1);

            // Both ids must be numeric strings: Convert.ToInt32 throws FormatException otherwise
            // and returns 0 for null. The moved group's data source was captured just above,
            // before any id changes, so it still points at that group after a neighbour takes over
            // its old id.
            int group1 = System.Convert.ToInt32(groupSetKeyId1);//移動もと用取得
            int group2 = System.Convert.ToInt32(groupSetKeyId2);//移動先ページ番号

            // moveVariant is the sign of group1 − group2. For a move from 2 to 5 it is −1, so the
            // groups in between each step down one number. From 5 to 2 it is +1 and they step up.
            // Equal ids give 0.
            int moveVariant = CalculateMoveVariant(group1, group2);

            // The bounds are always the smaller and larger of the two ids, whichever way the move
            // goes. Both 2→5 and 5→2 give low 2 and high 5, so the moved group itself lies inside
            // the range.
            GetMoveStartEndSetKeyID(out setKeyGroupHigh, out setKeyGroupLow, group1, group2);

            //昇順に並び替え
            List<IGroupSetKey> groupSetKeys = groupSetKeyData.ToList();

            // The visiting order follows the direction because each step below looks a group up by
            // its current id and then renames it onto a neighbour's old id. For 2→5, visiting 3,
            // 4, 5 means "4" is still unique when it is looked up, even though 3 has already
            // become 2. The opposite order would rename 5 to 4 before "4" is looked up, and the
            // lookup could then hit the wrong group.
            if (moveVariant == -1)
            {
                groupSetKeys.Sort(new AscendingSetKeySort());
            }
            else
            {
                groupSetKeys.Sort(new DescendingSetKeySort());
            }

            // The sorted array holds the same group objects GetGroupSetKeyList returned, so
            // renaming them below changes those objects.
            groupSetKeyData = groupSetKeys.ToArray();

            //存在する場合のみSetKeyの入替を行う
            if (groupSetKeyData != null && groupSetKeyData.Length > 0)
            {
                foreach (IGroupSetKey key in groupSetKeyData)
                {
                    // Ids are parsed so the range test is numeric, not textual; a non-numeric
                    // group id throws here.
                    int groupSetKeyId = System.Convert.ToInt32(key.GroupSetKeyId);

                    // The range is inclusive. For 2→5 it matches 2, 3, 4 and 5. Group 2 is the
                    // moved one and is excluded by the exact string comparison below, so 3, 4 and
                    // 5 become 2, 3 and 4.
                    if (groupSetKeyId >= setKeyGroupLow && groupSetKeyId <= setKeyGroupHigh)
                    {
                        // Every key in range except the moved one is changed. Its set keys
                        // shift by 6 × moveVariant, and then its own id shifts by moveVariant.
                        if (key.GroupSetKeyId != groupSetKeyId1)
                        {
                            // The set keys are shifted before the group's own id changes because
                            // OnMoveGroupSetKeyIds finds the group by the id it still has at this
                            // moment.
                            OnMoveGroupSetKeyIds(opSetKeyId, majorDivSetKeyId, key.GroupSetKeyId, Max_SetKey_In_Group * moveVariant);
                            // For example, group "4" with moveVariant −1 is written back as "3".
                            key.GroupSetKeyId = System.Convert.ToString(groupSetKeyId + moveVariant);
                        }
                    }
                }
            }

            //移動元ページカウント数式生成
            int setKeyGroupVariant = CalculateSetKeyVariant(group2, group1, Max_SetKey_In_Group);

            //移動ページのSetKeyを含む、続くページのSetKeyのPage番号をずらす
            OnShiftGroupSetKeyIds(ref group1Ds, groupSetKeyId2, setKeyGroupVariant);

            // The moved group's own offset, (group2 − group1) × Max_SetKey_In_Group, was passed
            // with its captured data source and the destination id to OnShiftGroupSetKeyIds just
            // above. It has the opposite sign to the neighbours' shift: 2→5 gives +3 ×
            // Max_SetKey_In_Group, while groups 3, 4 and 5 each move by −1 × Max_SetKey_In_Group.
            result = Result.Success;

            return result;
        }

        /// <summary>
        /// 指定したIDのSetKeyを取得
        /// </summary>
        /// <param name="group1Ds">取得したSetKey（Result=0の場合）</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        private Result GetGroupSetKeyDataSource(out DataSource group1Ds, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            // The result stays Failure, and group1Ds stays null, unless a group with the exact id
            // is found.
            Result result = Result.Failure;

            List<DataSource> list;
            IGroupSetKey groupSetKey;
            MajorDivisionSetKey majorDivisionSetKey;

            group1Ds = null;

            IMajorDivisionSetKey[] majorDivisionSetKeys;
            // Major divisions are listed for the operation only and are filtered by id in the loop
            // below.
            GetMajorDivisionSetKeyList(out majorDivisionSetKeys, opSetKeyId);

            foreach (IMajorDivisionSetKey setKey in majorDivisionSetKeys)
            {
                if (setKey.MajorDivisionSetKeyId == majorDivSetKeyId)
                {
                    // If the matching entry is not a MajorDivisionSetKey, nothing is searched, and
                    // the break below still ends the outer loop.
                    majorDivisionSetKey = setKey as MajorDivisionSetKey;

                    if (majorDivisionSetKey != null)
                    {
                        //ページ番号取得
                        list = majorDivisionSetKey.GetDataSourceList("DataSourceGroupSetKey");

                        if (list != null && list.Count > 0)
                        {
                            foreach (DataSource data in list)
                            {
                                // Entries in the group list that are not IGroupSetKey are skipped.
                                groupSetKey = data as IGroupSetKey;

                                if (groupSetKey != null)
                                {
                                    if (groupSetKey.GroupSetKeyId == groupSetKeyId)
                                    {
                                        // The first group with the exact id wins. It is handed
                                        // back as its DataSource so the caller can pass it on by
                                        // ref.
                                        group1Ds = data;
                                        result = Result.Success;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Only the first major division with a matching id is ever searched; this
                    // break ends the outer loop whether or not the group was found.
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// SetKey（IQueBoyのグループ）をページ単位で移動
        /// </summary>
        /// <param name="pageNo1">移動もとページ番号</param>
        /// <param name="pageNo2">移動先ページ番号</param>
        /// <returns>0-成功</returns>
        public Result SetKeyPageMove(int pageNo1, int pageNo2, string opSetKeyId, string majorDivSetKeyId)
        {
            Result result = Result.Failure;

            //ページ番号×6の数字を取得
            IGroupSetKey[] groupSetKeyData;
            GetGroupSetKeyList(out groupSetKeyData, opSetKeyId, majorDivSetKeyId);

            // The loop below always runs exactly six times, once for each key slot on a page.
            int diffCounter = 0;

            // Page numbers start at 0 and group ids start at 1. Page p covers ids p ×
            // Max_Groups_In_Page + 1 through (p + 1) × Max_Groups_In_Page, so page 0 starts at id
            // 1 and page 2 starts at 2 × Max_Groups_In_Page + 1.
            int page1Min = pageNo1 * Max_Groups_In_Page + 1;
            int page1Max = (pageNo1 + 1) * Max_Groups_In_Page;
            int page2Min = pageNo2 * Max_Groups_In_Page + 1;
            // pageMax is the last id of the destination page, the counterpart of page1Max for the
            // source page.
            int pageMax = (pageNo2 + 1) * Max_Groups_In_Page;

            // The sign rule is the same as for single groups: moving page 0 to page 2 gives −1,
            // and moving page 2 to page 0 gives +1.
            int moveVariant = CalculateMoveVariant(pageNo1, pageNo2);

            // The page moves as Max_Groups_In_Page single-group moves. Each move renumbers the
            // groups it passes over, so the order of the moves has to keep the ids of the
            // not-yet-moved source groups unchanged.
            while(diffCounter < Max_Groups_In_Page)
            {
                   int move1;
                   int move2;
                
                if (moveVariant == -1)
                {
                    // Moving to a later page starts at the last slot and works backwards. Group
                    // page1Max goes to pageMax first, and only ids above the source shift down, so
                    // the unmoved source groups with smaller ids keep their numbers. The next pair
                    // is one lower on both sides.
                    move1 = page1Max - diffCounter;
                    move2 = pageMax - diffCounter;

                    //移動先の6つのPagetを昇降で後方に移動(重複ID)
                    GroupSetKeyMove(move1.ToString(), move2.ToString(), opSetKeyId, majorDivSetKeyId);
                }
                else
                {
                    // Moving to an earlier page, or within the same page, starts at the first slot
                    // and works forwards. Moving page1Min to page2Min shifts ids page2Min to
                    // page1Min − 1 up by one, and the next source, page1Min + 1, is untouched.
                    // When the two pages are the same, each group is moved onto itself.
                    move1 = page1Min + diffCounter;
                    move2 = page2Min + diffCounter;

                    //移動先の6つのPagetを昇降で後方に移動(重複ID)
                    GroupSetKeyMove(move1.ToString(), move2.ToString(), opSetKeyId, majorDivSetKeyId);
                }

                diffCounter++;
            }

            // The Results of the individual GroupSetKeyMove calls are not combined; Success is
            // returned once every slot has been visited.
            result = Result.Success;

            return result;
        }

        /// <summary>
        /// 指定したIDのSetKeyリストを取得
        /// </summary>
        /// <param name="setKeyList">取得したSetKeyリスト</param>
        /// <param name="opSetKey">業種ID</param>
        /// <param name="majorDivSetKey">業態ID</param>
        /// <param name="groupSetKey">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        public Result GetSetKeyNumberList(out ISetKeyNumber[] setKeyList, string opSetKey, string majorDivSetKey, string groupSetKey)
        {
            // On return setKeyList is always an array. It is empty when the group is missing, has
            // no entries, or is not a GroupSetKey.
            setKeyList = null;

            Result result = Result.Failure;

            // 戻りのデータ
            List<ISetKeyNumber> list1 = new List<ISetKeyNumber>();

            // Datasource
            List<DataSource> list2;

            IGroupSetKey[] gsList;

            //業種/業態/ページNoを指定してGroup(SetKey)を取得
            GetGroupSetKeyList(out gsList, opSetKey, majorDivSetKey);

            // 指定したページNoが存在する
            if (gsList != null && gsList.Length > 0)
            {
                // 指定したSetKeyIDが存在する
                foreach (IGroupSetKey gs in gsList)
                {
                    // Only the first group with the exact id is read. The break below ends the
                    // search even when that group is not a GroupSetKey.
                    if (gs.GroupSetKeyId == groupSetKey)
                    {
                        GroupSetKey gs2 = gs as GroupSetKey;
                        if (gs2 != null)
                        {
                            // Set keys are stored under the data-source key
                            // "DataSourceSetKeyNumber"; entries that are not ISetKeyNumber are
                            // left out.
                            list2 = gs2.GetDataSourceList("DataSourceSetKeyNumber");

                            if (list2 != null && list2.Count > 0)
                            {
                                foreach (DataSource li in list2)
                                {
                                    ISetKeyNumber ski = li as ISetKeyNumber;

                                    if (ski != null)
                                    {
                                        // The objects are added as they are, so callers such as
                                        // ModifySetKeyName and OnMoveGroupSetKeyIds change the
                                        // group's entries by editing this array's elements.
                                        list1.Add(ski);
                                    }
                                }
                            }
                        }

                        break;
                    }
                }
            }

            setKeyList = list1.ToArray();

            result = Result.Success;

            return result;
        }

        /// <summary>
        /// SetKeyの名前を設定
        /// </summary>
        /// <param name="setKeyName">SetKey名称</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <param name="setKeyId">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        public Result SetSetKeyName(string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId)
        {
            Result result = Result.Failure;

            IGroupSetKey[] gsList;
            // newFlag stays true until an entry with setKeyId is found and renamed. If it is still
            // true after the search, a new entry is created.
            bool newFlag = true;

            //既存設定チェック
            if (eCreateType.Existing != IsSetKeyExists(setKeyId, opSetKeyId, majorDivSetKeyId, groupSetKeyId))
            {
                //グループが存在しない場合空の名称を設定
                if (eCreateType.Existing != IsGroupSetKeyExists(opSetKeyId, majorDivSetKeyId, groupSetKeyId))
                {
                    // This branch is reached when the set key is missing (New) or no groups exist
                    // at all (Failed). If the group is also absent, it is first set up with an
                    // empty name so the search below has a group to add the entry to.
                    SetGroupSetKey("", opSetKeyId, majorDivSetKeyId, groupSetKeyId);
                }
            }

            //業種/業態/ページNoを指定してGroup(SetKey)を取得
            GetGroupSetKeyList(out gsList, opSetKeyId, majorDivSetKeyId);

            // 指定したページNoが存在する
            if (gsList != null && gsList.Length > 0)
            {
                // 指定したSetKeyIDが存在する
                foreach (IGroupSetKey gs in gsList)
                {
                    if (gs.GroupSetKeyId == groupSetKeyId)
                    {
                        GroupSetKey gs2 = gs as GroupSetKey;
                        if (gs2 != null)
                        {
                            List<DataSource> list2 = gs2.GetDataSourceList("DataSourceSetKeyNumber");

                            if (list2 != null && list2.Count > 0)
                            {
                                foreach (DataSource data in list2)
                                {
                                    ISetKeyNumber ski = data as ISetKeyNumber;

                                    if (ski != null)
                                    {
                                        if (ski.SetKeyId == setKeyId)
                                        {
                                            // The rename happens in place; only the first entry
                                            // with the id is touched.
                                            ski.SetKeyName = setKeyName;
                                            newFlag = false;
                                            break;
                                        }
                                    }
                                }
                            }

                            // This is also reached when the group has no entries at all, so an
                            // empty group receives its first entry here.
                            if(newFlag)
                            {
                                // New entries get an empty IQueBoyExpSetName, icon "0" and a null
                                // RISCode. AddSetKeyName, by contrast, copies the name into
                                // IQueBoyExpSetName.
                                SetKeyNumber skNumber = new SetKeyNumber();
                                skNumber.SetKeyId = setKeyId;
                                skNumber.SetKeyName = setKeyName;
                                skNumber.IQueBoyExpSetName = "";
                                skNumber.IconNumber = "0";
                                skNumber.RISCode = null;
                                gs2.AddSetKeyNumber(skNumber);
                            }
                           break;
                        }
                    }
                }
            }

            result = Result.Success;
            return result;
        }

        /// <summary>
        /// SetKeyの名前を変更する
        /// </summary>
        /// <param name="setKeyName">SetKey名称</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <param name="setKeyId">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        public Result ModifySetKeyName(string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId)
        {
            Result result = Result.Failure;

            ISetKeyNumber[] list;

            // GetSetKeyNumberList returns the group's own entry objects, so the rename below
            // reaches the group. A missing group gives an empty array, and nothing changes.
            GetSetKeyNumberList(out list, opSetKeyId, majorDivSetKeyId, groupSetKeyId);

            foreach (ISetKeyNumber ski in list)
            {
                if (ski.SetKeyId == setKeyId)
                {
                    // Only SetKeyName changes; IQueBoyExpSetName keeps its old value.
                    ski.SetKeyName = setKeyName;

                    break;
                }
            }

            // Success is returned even when no entry matched and nothing was renamed.
            result = Result.Success;

            return result;
        }

        /// <summary>
        /// SetKeyの名前を追加する
        /// </summary>
        /// <param name="setKeyName">SetKey名称</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <param name="setKeyId">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        public Result AddSetKeyName(string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId)
        {
            Result result = Result.Failure;

            IGroupSetKey[] gsList;

            //業種/業態/ページNoを指定してGroup(SetKey)を取得
            GetGroupSetKeyList(out gsList, opSetKeyId, majorDivSetKeyId);

            // 指定したページNoが存在する
            if (gsList != null && gsList.Length > 0)
            {
                // 指定したSetKeyIDが存在する
                foreach (IGroupSetKey gs in gsList)
                {
                    // If no group has this id, nothing is added and Success is still returned.
                    if (gs.GroupSetKeyId == groupSetKeyId)
                    {
                        GroupSetKey gs2 = gs as GroupSetKey;
                        if (gs2 != null)
                        {
                            // A new entry is appended without looking for an existing entry with
                            // the same setKeyId, so calling this twice gives two entries.
                            // IQueBoyExpSetName is set to the same text as the name.
                            SetKeyNumber skNumber = new SetKeyNumber();
                            skNumber.SetKeyId = setKeyId;
                            skNumber.SetKeyName = setKeyName;
                            skNumber.IQueBoyExpSetName = setKeyName;
                            skNumber.IconNumber = "0";
                            gs2.AddSetKeyNumber(skNumber);
                        }
                        break;
                    }
                }
            }

            result = Result.Success;
            return result;
        }

        /// <summary>
        /// SetKeyを追加する
        /// </summary>
        /// <param name="setKeyNo">SetKeyId</param>
        /// <param name="conditionKeyId">条件キーID</param>
        /// <param name="conditionKeyGropName">条件キーグループ名称</param>
        /// <param name="conditionKeyName">条件キー名称</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        public Result AddSetKey(string setKeyNo, string conditionKeyId, string conditionKeyGropName, string conditionKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            Result result = Result.Failure;

            // 対象GroupSetKeyリスト
            IGroupSetKey[] list11;
            // flag records that the group was just created. A new group has no entries yet, so the
            // existence check is skipped and createType2 stays New.
            var flag = false;

            eCreateType createType1 = IsGroupSetKeyExists(opSetKeyId, majorDivSetKeyId, groupSetKeyId);
            eCreateType createType2 = eCreateType.New;

            //既存設定チェック
            if (eCreateType.Existing != createType1)
            {
                // The new group takes conditionKeyGropName as its name. The Result from
                // AddGroupSetKey is overwritten before the method returns.
                result = AddGroupSetKey(conditionKeyGropName, opSetKeyId, majorDivSetKeyId, groupSetKeyId);
                flag = true;
            }

            if (!flag)
            {
                createType2 = IsSetKeyExists(setKeyNo, opSetKeyId, majorDivSetKeyId, groupSetKeyId);
            }

            //業種/業態/ページNoを指定してGroup(SetKey)を取得
            GetGroupSetKeyList(out list11, opSetKeyId, majorDivSetKeyId);

            if (list11 != null && list11.Length > 0)
            {
                foreach (IGroupSetKey groupSetKey in list11)
                {
                    if (groupSetKey.GroupSetKeyId == groupSetKeyId)
                    {
                        GroupSetKey groupSetKey2 = groupSetKey as GroupSetKey;

                        if (groupSetKey2 != null)
                        {
                            // Only New builds a fresh set-key entry. Existing, and also Failed,
                            // attach the condition key to the entries already in the group.
                            if (createType2 == eCreateType.New)
                            {
                                SetKeyNumber skNumber = new SetKeyNumber();
                                skNumber.SetKeyId = setKeyNo;
                                skNumber.SetKeyName = conditionKeyName;
                                // For a group name "A" and a key name "B", IQueBoyExpSetName
                                // becomes "A B".
                                skNumber.IQueBoyExpSetName = conditionKeyGropName + " " + conditionKeyName;
                                skNumber.IconNumber = "0";
                                
                                ConditionKeyNumber conditionKeyNumber = new ConditionKeyNumber();
                                conditionKeyNumber.ConditionKeyId = conditionKeyId;
                                conditionKeyNumber.ConditionKeyGroupName = conditionKeyGropName;
                                conditionKeyNumber.ConditionKeyName = conditionKeyName;
                                ConditionKeyNumber cKeyNumber = conditionKeyNumber;

                                // Condition keys hang under "DataSourceConditionKeyNumber" of
                                // their set-key entry, not directly under the group.
                                skNumber.AddDataSource("DataSourceConditionKeyNumber", cKeyNumber);

                                groupSetKey2.AddSetKeyNumber(skNumber);
                            }
                            else
                            {
                                //SetKey取得
                                List<DataSource> list2 = groupSetKey2.GetDataSourceList("DataSourceSetKeyNumber");

                                if (list2 != null && list2.Count > 0)
                                {
                                    // The loop does not stop at the first match, so every entry
                                    // with setKeyNo gets its own newly built ConditionKeyNumber.
                                    foreach (DataSource skn in list2)
                                    {
                                        //  対象SetKey
                                        ISetKeyNumber skNumberIF = skn as ISetKeyNumber;

                                        if (skNumberIF.SetKeyId == setKeyNo)
                                        {
                                            ConditionKeyNumber conditionKeyNumber = new ConditionKeyNumber();
                                            conditionKeyNumber.ConditionKeyId = conditionKeyId;
                                            conditionKeyNumber.ConditionKeyGroupName = conditionKeyGropName;
                                            conditionKeyNumber.ConditionKeyName = conditionKeyName;
                                            ConditionKeyNumber cKeyNumber = conditionKeyNumber;

                                            skn.AddDataSource("DataSourceConditionKeyNumber", cKeyNumber);
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                }
            }

            result = Result.Success;

            return result;
        }

        /// <summary>
        /// SetKeyを削除する
        /// </summary>
        /// <param name="setKeyNo">SetKeyId</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <returns>0：成功、0以外：失敗</returns>
        public Result DeleteSetKey(string setKeyNo, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            Result result = Result.Failure;

            // SetKeyNumber
            IGroupSetKey[] gsList;

            //業種/業態/ページNoを指定してGroup(SetKey)を取得

            if (null != setKeyNo)
            {
                // A null setKeyNo skips the whole lookup, and Success is still reported.
                GetGroupSetKeyList(out gsList, opSetKeyId, majorDivSetKeyId);

                // 指定したページNoが存在する
                if (gsList != null && gsList.Length > 0)
                {
                    // 指定したSetKeyIDが存在する
                    foreach (IGroupSetKey gs in gsList)
                    {
                        if (gs.GroupSetKeyId == groupSetKeyId)
                        {
                            GroupSetKey gs2 = gs as GroupSetKey;
                            if (gs2 != null)
                            {
                                List<DataSource> list2 = gs2.GetDataSourceList("DataSourceSetKeyNumber");

                                if (list2 != null && list2.Count > 0)
                                {
                                    // skn holds the first match. Removal waits until the
                                    // enumeration ends because changing a List<T> while a foreach
                                    // is enumerating it throws InvalidOperationException.
                                    DataSource skn = null;

                                    foreach (DataSource li in list2)
                                    {
                                        //  対象SetKey
                                        ISetKeyNumber skNumber = li as ISetKeyNumber;

                                        //  指定ID
                                        if (skNumber.SetKeyId == setKeyNo)
                                        {
                                            skn = li;
                                            break;
                                        }
                                    }

                                    // 対象を削除
                                    if(null != skn)
                                    {
                                        // Only this one entry leaves the list returned by
                                        // GetDataSourceList; any later entry with the same id
                                        // stays.
                                        list2.Remove(skn);
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }
        
            result = Result.Success;

            return result;
        }

        /// <summary>
        /// 指定したIDのSetKeyが存在するかを確認を取得
        /// </summary>
        /// <param name="setKeyNo">SetKeyId</param>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <returns>New：未登録、Existing：登録済、Failed：グループ取得不可</returns>
        public eCreateType IsSetKeyExists(string setKeyNo, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId)
        {
            IGroupSetKey[] gsList;

            //業種/業態/ページNoを指定してGroup(SetKey)を取得
            GetGroupSetKeyList(out gsList, opSetKeyId, majorDivSetKeyId);

            //  存在確認用
            bool flag = true;

            // 指定したページNoが存在しない
            if (gsList == null || gsList.Length == 0)
            {
                // Failed means there are no groups at all for this operation and major division. A
                // missing group id among existing groups yields New, not Failed.
                return eCreateType.Failed;
            }
            else
            {
                // 指定したSetKeyIDが存在する
                foreach (IGroupSetKey gs in gsList)
                {
                    if (gs.GroupSetKeyId == groupSetKeyId)
                    {
                        GroupSetKey gs2 = gs as GroupSetKey;
                        if (gs2 != null)
                        {
                            List<DataSource> list2 = gs2.GetDataSourceList("DataSourceSetKeyNumber");
                            if (list2 != null && list2.Count > 0)
                            {
                                foreach (DataSource li in list2)
                                {
                                    //  対象SetKey
                                    ISetKeyNumber skNumber = li as ISetKeyNumber;

                                    //  指定ID
                                    if (skNumber.SetKeyId == setKeyNo)
                                    {
                                        // flag is inverted: true means not found. Any matching
                                        // entry clears it, and the loop keeps running but never
                                        // sets it back.
                                        flag = false;
                                    }
                                }
                            }
                        }
                    }

                    // The search stops after the first group with the id, whether or not that
                    // group was a GroupSetKey.
                    if (gs.GroupSetKeyId == groupSetKeyId)
                    {
                        break;
                    }
                }

                //  結果返却
                if (flag)
                {
                    return eCreateType.New;
                }
                else
                {
                    return eCreateType.Existing;
                }
            }
        }

        /// <summary>
        /// 値を比較して、増減を判別
        /// </summary>
        /// <param name="Val1">設定値１</param>
        /// <param name="Val2">設定値２</param>
        /// <param name="maxSetKeys">最大SetKey保有数</param>
        /// <returns>増減値</returns>
        private int CalculateSetKeyVariant(int Val1, int Val2, int maxSetKeys)
        {
            int setKeyVariant;

            //増減数式生成
            setKeyVariant = (Val1 - Val2) * maxSetKeys;

            // For example, (5, 2, m) gives 3m and (2, 5, m) gives −3m. Equal values give 0.
            return setKeyVariant;
        }

        /// <summary>
        /// 値を比較して、増減を判別
        /// </summary>
        /// <param name="Val1">設定値１</param>
        /// <param name="Val2">設定値２</param>
        /// <returns>1：増加、-1：減少、0：同値</returns>
        private int CalculateMoveVariant(int Val1, int Val2)
        {
            int calcVariant = 0;

            // For example, (2, 5) gives −3, which becomes −1; (5, 2) becomes +1; equal values stay
            // 0.
            int result = Val1 - Val2;

            if (result > 0)
            {
                calcVariant = 1;
            }
            else if(result < 0)
            {
                calcVariant = - 1;
            }

            return calcVariant;
        }

        /// <summary>
        /// 値を比較して、増減を判別
        /// </summary>
        /// <param name="high">最大値</param>
        /// <param name="low">最少値</param>
        /// <param name="Val1">比較値１</param>
        /// <param name="Val2">比較値２</param>
        private void GetMoveStartEndSetKeyID(out int high, out int low, int Val1, int Val2)
        {
            //初期化
            high = 0;
            low = 0;

            int result = CalculateMoveVariant(Val1, Val2);

            // A result of 0, from equal values, also takes this branch, so both bounds are then
            // the same value.
            if (result > -1)
            {
                high = Val1;
                low = Val2;
            }
            else
            {
                high = Val2;
                low = Val1;
            }
        }

        /// <summary>
        /// グループSetKeyを移動先の番号に持つSetKeyを移動させる
        /// </summary>
        /// <param name="opSetKeyId">業種ID</param>
        /// <param name="majorDivSetKeyId">業態ID</param>
        /// <param name="groupSetKeyId">SetKeyID</param>
        /// <param name="setKeyVariant">SetKeyIDの増減値</param>
        /// <returns>true：移動あり、false：対象なし</returns>
        private bool OnMoveGroupSetKeyIds(string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, int setKeyVariant)
        {
            bool result = false;

            //移動先ページで保有しているSetKeyを取得
            ISetKeyNumber[] setKeyNumbers;

            // The entries come back as the group's own objects, so the id rewrites below change
            // the stored set keys.
            GetSetKeyNumberList(out setKeyNumbers, opSetKeyId, majorDivSetKeyId, groupSetKeyId);

            int setKeyId;
            int resultSetKeyId;

            if (setKeyNumbers != null && setKeyNumbers.Length > 0)
            {
                foreach (ISetKeyNumber key in setKeyNumbers)
                {
                    if (key != null)
                    {
                        // For example, "25" with setKeyVariant −8 becomes "17". A non-numeric
                        // set-key id throws FormatException.
                        setKeyId = System.Convert.ToInt32(key.SetKeyId);
                        resultSetKeyId = setKeyId + setKeyVariant;
                        key.SetKeyId = resultSetKeyId.ToString();
                    }
                }

                // true is returned whenever the group has any entries, even if every one of them
                // was null and nothing was changed.
                result = true;
            }

            return result;
        }
    }
}
