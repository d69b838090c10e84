/*
 * Maintains the category ("operation set key") entries held in the parent's
 * "DataSourceOperationSetKey" data source list, and the major division set keys nested under each
 * category. Categories are matched by their string id, and CategoryMove and CategoryDeleteMove
 * treat those ids as integer positions that they renumber. The major division methods first find a
 * category through GetAllOpe, cast it to the concrete OperationSetKey to reach its
 * "DataSourceMajorDivisionSetKey" list, and then read, rename, add to or remove from that list.
 * SetMajorDivisionSetKey is the public upsert that picks between the private add and modify paths
 * via IsMajorBodyPartSetKeyExists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Consoles.DataAccessors.Datas.Orders;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
	public partial class MasterDataAccessorExtender: Dradevio.Consoles.Extenders.Interfaces.IMasterDataAccessorExtender
	{
		#region Public Method

		#region Operation Setkey

        #region Set Key

        /// <summary>
        /// カテゴリセットキー名を設定する。
        /// </summary>
        /// <param name="opSetKeyName"></param>
        /// <param name="opSetKeyId"></param>
        /// <returns></returns>
        public Result SetCategorySetKey(string opSetKeyName, string opSetKeyId)
        {
            // Starts as InvalidArgument and becomes Success only if at least one category id
            // matches. The loop does not break, so every entry with that id is renamed. A null or
            // empty list also leaves InvalidArgument.
            Result res = Result.InvalidArgument;

            // Entries in this list that do not implement IOperationSetKey are skipped by the cast
            // below.
            List<DataSource> lstDataSourceOpe =
                _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");

            if (lstDataSourceOpe != null && lstDataSourceOpe.Count != 0)
            {
                foreach (DataSource ds in lstDataSourceOpe)
                {
                    IOperationSetKey opeSetKey = ds as IOperationSetKey;

                    if (null != opeSetKey)
                    {
                        if (opeSetKey.OperationSetKeyId == opSetKeyId)
                        {
                            opeSetKey.OperationSetKeyName = opSetKeyName;
                            res = Result.Success;
                        }
                    }
                }
            }
            return res;
        }
        #endregion

        #region Check

        /// <summary>
        /// Add and modify called to chech whether the dataset key id is already exist
        /// </summary>
        /// <param name="opSetKeyId"></param>
        /// <returns></returns>
        private eCreateType IsCategoryExists(string opSetKeyId)
        {
            // Returns Existing on the first entry whose id equals opSetKeyId, otherwise New. C#
            // string == is an ordinal comparison, so "01" and "1" count as different ids.
            List<IOperationSetKey> lstOpSetKeys = GetAllOpe();

            foreach (IOperationSetKey opeSetKey in lstOpSetKeys)
            {
                if (opeSetKey.OperationSetKeyId == opSetKeyId)
                {
                    return eCreateType.Existing;
                }
            }
            return eCreateType.New;
        }
        #endregion

        #region Move Method

        /// <summary>
        /// To resort the operation set keys after move 
        /// </summary>
        /// <param name="tabItemSourceId"></param>
        /// <param name="tabItemTargetId"></param>
        /// <returns></returns>
        public Result CategoryMove(int tabItemSourceId, int tabItemTargetId)
        {
            // Moves the category at id tabItemSourceId to id tabItemTargetId. Categories between
            // the two positions shift by one to close the gap, and the moved entry then takes the
            // target id. Ids must parse as integers. The result is set to Success whenever the
            // method returns normally.
            Result res = Result.InvalidArgument;

            //interface for dataset key
            IOperationSetKey opeSetKey = null;

            //to fimd whether the target index is greater than source index or not
            int iGreaterThanSource = CalculateMoveVariant(tabItemSourceId, tabItemTargetId);

            IOperationSetKey[] allOpeSetKeysOrderedById = null;

            //oset key id for start and end
            int opSetKeyStartId = 0;
            int opSetKeyEndId = 0;

            //calculation the scops of sort orders
            GetMoveStartEndSetKeyID(out opSetKeyEndId, out opSetKeyStartId
                , tabItemSourceId, tabItemTargetId);

            GetOperationSetKeyList(out allOpeSetKeysOrderedById);

            List<IOperationSetKey> lstallOpeSetKeysOrderedById =
                                                    allOpeSetKeysOrderedById.ToList<IOperationSetKey>();

            List<DataSource> allOperationSetKeysDs = _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");

            DataSource tempMoveDs = null;

            // The source entry is captured before any renumbering. After the shift, another entry
            // can take the source id (for example 3 becomes 2), so looking it up afterwards could
            // pick the wrong entry. If several entries share the id, the last one wins.
            foreach (DataSource ds in allOperationSetKeysDs)
            {

                IOperationSetKey temp = ds as IOperationSetKey;

                if (null != temp)
                {
                    if (temp.OperationSetKeyId == tabItemSourceId.ToString())
                    {
                        tempMoveDs = ds;
                    }
                }
            }

            // With a variant of -1 the keys are processed in ascending id order, otherwise in
            // descending order. The sorted list holds the same key objects, so the id changes
            // below act on the stored entries.
            if (iGreaterThanSource == -1)
                //to sort
                lstallOpeSetKeysOrderedById.Sort(new AscendingSetKeySort());
            else
                //to sort
                lstallOpeSetKeysOrderedById.Sort(new DescendingSetKeySort());

            allOpeSetKeysOrderedById =
                //To get the sorted list
                lstallOpeSetKeysOrderedById.ToArray();

            foreach (IOperationSetKey OpeSetKey in allOpeSetKeysOrderedById)
            {

                // Convert.ToInt32 throws FormatException for a non-numeric id. A null id converts
                // to 0.
                int tempId = Convert.ToInt32(OpeSetKey.OperationSetKeyId);

                // Only ids inside the inclusive range move, and the source itself is skipped.
                // Example: with a range of 3..5 and a variant of -1, ids 3, 4 and 5 become 2, 3
                // and 4. A source of 2 is then given target id 5.
                if (tempId >= opSetKeyStartId && tempId <= opSetKeyEndId)
                {
                    if (tempId != tabItemSourceId)
                    {
                        //resorting the set keys
                        OpeSetKey.OperationSetKeyId = (tempId + iGreaterThanSource).ToString();
                    }
                }
            }

            // If no entry had the source id, the other entries have still been shifted, but no
            // entry receives the target id.
            if (null != tempMoveDs)
            {
                //to change the id of the dataset key to target id
                opeSetKey = tempMoveDs as IOperationSetKey;

                opeSetKey.OperationSetKeyId = tabItemTargetId.ToString();
            }

            // Reached regardless of whether the source entry was found.
            res = Result.Success;

            return res;
        }

        #endregion

        #region Delete Method

        /// <summary>
        /// To resort the operation set keys after deletion 
        /// </summary>
        /// <param name="opSetKeyId"></param>
        /// <returns></returns>
        public Result CategoryDeleteMove(string opSetKeyId)
        {
            // Closes the gap left by a deleted category by decrementing every id at or above
            // opSetKeyId. Call it after the entry is removed (for example by DeleteCategoryList);
            // otherwise the deleted id's own entry is decremented too.
            Result res = Result.InvalidArgument;

            IOperationSetKey[] allOpeSetKeysOrderedById = null;

            GetOperationSetKeyList(out allOpeSetKeysOrderedById);

            List<IOperationSetKey> lstallOpeSetKeysOrderedById =
                                allOpeSetKeysOrderedById.ToList<IOperationSetKey>();

            lstallOpeSetKeysOrderedById.Sort(new AscendingSetKeySort());


            foreach (IOperationSetKey OpeSetKey in allOpeSetKeysOrderedById)
            {
                //Id of current set key
                int iCurrOpSetId = Convert.ToInt32(OpeSetKey.OperationSetKeyId);

                // Inside the loop the array is non-empty, so the test reduces to "current id >=
                // deleted id". Example: deleting 3 with remaining ids 1, 2, 4, 5 gives 1, 2, 3, 4.
                // opSetKeyId is parsed on every iteration and must be numeric.
                if (!((Convert.ToInt32(opSetKeyId) > iCurrOpSetId) || 
                        !(allOpeSetKeysOrderedById.Length > 0)))
                {
                    OpeSetKey.OperationSetKeyId = Convert.ToString(iCurrOpSetId - 1);
                }
            }

            res = Result.Success;

            return res;
        }

        #endregion

        #region Get Method

        /// <summary>
        /// Collects the major division set keys of the category with id opSetKey. The out array is
        /// empty rather than null when nothing matches, and the result is Success in every case.
        /// </summary>
        public Result GetMajorDivisionSetKeyList(out IMajorDivisionSetKey[] majorDivSetKeyList, string opSetKey)
        {
            majorDivSetKeyList = null;

            Result res = Result.InvalidArgument;

            List<IMajorDivisionSetKey> lstmajSetKeys = new List<IMajorDivisionSetKey>();

            List<IOperationSetKey> allopeSetKeys = GetAllOpe();

            if (allopeSetKeys != null && allopeSetKeys.Count != 0)
            {
                foreach (IOperationSetKey opeSetKey in allopeSetKeys)
                {
                    if (opeSetKey.OperationSetKeyId == opSetKey)
                    {

                        // The cast to the concrete OperationSetKey is needed to reach
                        // GetDataSourceList. A matching key that only implements the interface is
                        // skipped, and the search continues.
                        OperationSetKey OpeSetKey = opeSetKey as OperationSetKey;

                        if (null != OpeSetKey)
                        {

                            List<DataSource> allMajSetKeys = OpeSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");

                            if (allMajSetKeys != null && allMajSetKeys.Count != 0)
                            {
                                foreach (DataSource dataSet in allMajSetKeys)
                                {
                                    IMajorDivisionSetKey majorDivSetKey = dataSet as IMajorDivisionSetKey;
                                    if (null != majorDivSetKey)
                                    {
                                        lstmajSetKeys.Add(majorDivSetKey);
                                    }
                                }

                                // The loop ends only after a category with a non-empty list is
                                // found. A matching category with an empty list lets the search
                                // continue to later entries with the same id.
                                break;
                            }
                        }
                    }
                }
            }

            majorDivSetKeyList = lstmajSetKeys.ToArray();
            res = Result.Success;

            return res;
        }

        /// <summary>
        /// Looks up the name of one major division within one category. The out name stays null
        /// when the category or division is not found, and Success is returned either way.
        /// </summary>
        public Result GetMajorDivisionSetKeyName
            (out string mjrDivisionSetKeyName, string opSetKeyId, string mjrDivisionSetKeyId)
        {
            mjrDivisionSetKeyName = null;

            string mjrDivisonSetKeyName = null;

            Result res = Result.InvalidArgument;

            List<IOperationSetKey> allopeSetKeys = GetAllOpe();

            if (allopeSetKeys != null && allopeSetKeys.Count != 0)
            {
                foreach (IOperationSetKey opeSetKey in allopeSetKeys)
                {
                    if (opeSetKey.OperationSetKeyId == opSetKeyId)
                    {

                        OperationSetKey OpeSetKey = opeSetKey as OperationSetKey;

                        if (null != OpeSetKey)
                        {

                            List<DataSource> allMajSetKeys = OpeSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");

                            if (allMajSetKeys != null && allMajSetKeys.Count != 0)
                            {
                                foreach (DataSource dataSet in allMajSetKeys)
                                {
                                    IMajorDivisionSetKey majorDivSetKey = dataSet as IMajorDivisionSetKey;

                                    if (null != majorDivSetKey)
                                    {
                                        if (majorDivSetKey.MajorDivisionSetKeyId == mjrDivisionSetKeyId)
                                        {
                                            mjrDivisonSetKeyName = majorDivSetKey.MajorDivisionSetKeyName;
                                            break;
                                        }
                                    }
                                }
                            }

                        }

                        // Only the first category with a matching id is searched, even if its cast
                        // or lookup found nothing.
                        break;
                    }
                }
            }


            mjrDivisionSetKeyName = mjrDivisonSetKeyName;
            res = Result.Success;

            return res;
        }

        #endregion

        #region Set Method

        /// <summary>
        /// Upsert entry point. Existing renames the division; New, and also Failed (no categories
        /// at all), go to the add path, which creates the category when it is missing.
        /// </summary>
        public Result SetMajorDivisionSetKey(string mjrDivisionSetKeyName
                                    , string opSetKeyId
                                    , string mjrDivisionSetKeyId)
        {
            Result res = Result.InvalidArgument;

            eCreateType ifDataSetKeyExist = IsMajorBodyPartSetKeyExists(opSetKeyId, mjrDivisionSetKeyId);

            if (eCreateType.Existing == ifDataSetKeyExist)
            {
                //major division key is already exist, go to modify
                res = ModifyMajorDivisionSetKey(mjrDivisionSetKeyName, opSetKeyId, mjrDivisionSetKeyId);
            }
            else
            {
                //add method for major division set key
                res = AddMajorDivisionSetKey(mjrDivisionSetKeyName, opSetKeyId, mjrDivisionSetKeyId);
            }
            return res;
        }

        #endregion

        #region Add

        private Result AddMajorDivisionSetKey(string mjrDivisionSetKeyName
                                    , string opSetKeyId
                                    , string mjrDivisionSetKeyId)
        {
            Result res = Result.InvalidArgument;

            List<IOperationSetKey> allopeSetKeys = null;

            // A missing category is created first with an empty name, so the division always has a
            // parent to attach to.
            if (IsCategoryExists(opSetKeyId) == eCreateType.New)
            {
                //to add a default set key
                AddCategorySetKey(string.Empty, opSetKeyId);
            }

            // The list is fetched again after the possible add, so the newly created category is
            // included.
            allopeSetKeys = GetAllOpe();

            if (allopeSetKeys != null && allopeSetKeys.Count != 0)
            {
                foreach (IOperationSetKey opeSetKey in allopeSetKeys)
                {
                    if (opeSetKey.OperationSetKeyId == opSetKeyId)
                    {

                        OperationSetKey OpeSetKey = opeSetKey as OperationSetKey;

                        if (null != OpeSetKey)
                        {
                            // No duplicate check is done here. Callers rely on
                            // SetMajorDivisionSetKey, which routes ids that already exist to the
                            // modify path instead.
                            MajorDivisionSetKey SetKey = new MajorDivisionSetKey();

                            SetKey.MajorDivisionSetKeyId = mjrDivisionSetKeyId;
                            SetKey.MajorDivisionSetKeyName = mjrDivisionSetKeyName;


                            OpeSetKey.AddMajorDivisionSetKey(SetKey);

                            break;
                        }
                    }
                }
            }
            res = Result.Success;

            return res;
        }

        #endregion

        #region Modify

        /// <summary>
        /// Renames the first major division whose id matches, within the first category with a
        /// matching id. Returns Success even if nothing was renamed.
        /// </summary>
        private Result ModifyMajorDivisionSetKey(string mjrDivisionSetKeyName
                                    , string opSetKeyId
                                    , string mjrDivisionSetKeyId)
        {

            Result res = Result.InvalidArgument;

            List<IOperationSetKey> allopeSetKeys = GetAllOpe();

            if (allopeSetKeys != null && allopeSetKeys.Count != 0)
            {
                foreach (IOperationSetKey opeSetKey in allopeSetKeys)
                {
                    if (opeSetKey.OperationSetKeyId == opSetKeyId)
                    {

                        OperationSetKey OpeSetKey = opeSetKey as OperationSetKey;

                        if (null != OpeSetKey)
                        {
                            List<DataSource> allMajSetKeys = OpeSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");

                            if (allMajSetKeys != null && allMajSetKeys.Count != 0)
                            {
                                foreach (DataSource dataSet in allMajSetKeys)
                                {
                                    IMajorDivisionSetKey majorDivSetKey = dataSet as IMajorDivisionSetKey;

                                    if (null == majorDivSetKey)
                                    {
                                        continue;
                                    }

                                    if (majorDivSetKey.MajorDivisionSetKeyId == mjrDivisionSetKeyId)
                                    {
                                        majorDivSetKey.MajorDivisionSetKeyName = mjrDivisionSetKeyName;
                                        break;
                                    }
                                }
                            }
                        }
                        break;

                    }
                }
            }

            res = Result.Success;

            return res;
        }

        #endregion

        #region Check

        /// <summary>
        /// Returns Existing if the category holds a division with this id, New if it does not, and
        /// Failed only when there are no categories at all. The loop keeps going after a match, so
        /// the result is the same as with an early exit.
        /// </summary>
        private eCreateType IsMajorBodyPartSetKeyExists(string opSetKeyId, string mjrDivisionSetKeyId)
        {
            bool ifDoesnotExist = true;

            List<IOperationSetKey> allopeSetKeys = GetAllOpe();

            if (allopeSetKeys == null || allopeSetKeys.Count == 0)
            {
                return eCreateType.Failed;
            }
            foreach (IOperationSetKey opeSetKey in allopeSetKeys)
            {
                if (opeSetKey.OperationSetKeyId == opSetKeyId)
                {

                    OperationSetKey OpeSetKey = opeSetKey as OperationSetKey;

                    if (null != OpeSetKey)
                    {
                        List<DataSource> allMajSetKeys = OpeSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");

                        if (allMajSetKeys != null && allMajSetKeys.Count != 0)
                        {
                            foreach (DataSource dataSet in allMajSetKeys)
                            {
                                IMajorDivisionSetKey majorDivSetKey = dataSet as IMajorDivisionSetKey;

                                if (null != majorDivSetKey)
                                {
                                    if (majorDivSetKey.MajorDivisionSetKeyId == mjrDivisionSetKeyId)
                                    {
                                        ifDoesnotExist = false;
                                    }
                                }
                            }
                        }

                        // The break sits inside the successful cast, so a matching key that is not
                        // an OperationSetKey lets the search move on to later entries.
                        break;
                    }
                }
            }

            if (ifDoesnotExist)
            {
                return eCreateType.New;
            }
            else
            {
                return eCreateType.Existing;
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Removes one major division from a category, but only when IsMajorBodyPartSetKeyExists
        /// reports Existing. Success is returned whether or not anything was removed.
        /// </summary>
        public Result DeleteMajorDivisionSetKey(string opSetKeyId, string mjrDivisionSetKeyId)
        {
            Result res = Result.InvalidArgument;

            List<IOperationSetKey> allopeSetKeys = GetAllOpe();

            eCreateType isMajorBodySetKeyExists =
                                 IsMajorBodyPartSetKeyExists(opSetKeyId, mjrDivisionSetKeyId);

            if (eCreateType.Existing == isMajorBodySetKeyExists)
            {
                if (allopeSetKeys != null && allopeSetKeys.Count != 0)
                {
                    foreach (IOperationSetKey opeSetKey in allopeSetKeys)
                    {
                        if (opeSetKey.OperationSetKeyId == opSetKeyId)
                        {

                            OperationSetKey OpeSetKey = opeSetKey as OperationSetKey;

                            if (null != OpeSetKey)
                            {

                                List<DataSource> allMajSetKeys = OpeSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");

                                if (allMajSetKeys != null && allMajSetKeys.Count != 0)
                                {
                                    // The match is remembered and removed after the loop, because
                                    // removing from a List during foreach makes the enumerator
                                    // throw InvalidOperationException.
                                    DataSource toBeRemoved = null;

                                    foreach (DataSource dataSet in allMajSetKeys)
                                    {
                                        IMajorDivisionSetKey majorDivSetKey = dataSet as IMajorDivisionSetKey;

                                        if (null != majorDivSetKey)
                                        {
                                            if (majorDivSetKey.MajorDivisionSetKeyId == mjrDivisionSetKeyId)
                                            {
                                                toBeRemoved = dataSet;
                                                break;
                                            }
                                        }
                                    }

                                    if (null != toBeRemoved)
                                    {
                                        allMajSetKeys.Remove(toBeRemoved);
                                    }

                                }

                            }

                            break;
                        }
                    }
                }

            }

            res = Result.Success;

            return res;
        }

        /// <summary>
        /// Removes the first category entry with this id from the parent's list. The remaining ids
        /// are not renumbered here; that is what CategoryDeleteMove does. Success is returned even
        /// when no entry matched.
        /// </summary>
        public Result DeleteCategoryList(string opSetKeyId)
        {
            Result res = Result.InvalidArgument;

            List<DataSource> lstDataSourceOpe =
                        _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");

            if (lstDataSourceOpe != null && lstDataSourceOpe.Count != 0)
            {
                // The entry is held and removed after the loop for the same enumerator reason as
                // in DeleteMajorDivisionSetKey.
                DataSource catDataSTb = null;

                foreach (DataSource ds in lstDataSourceOpe)
                {
                    IOperationSetKey opeSetKey = ds as IOperationSetKey;

                    if (null != opeSetKey)
                    {
                        if (opeSetKey.OperationSetKeyId == opSetKeyId)
                        {
                            catDataSTb = ds;
                            break;
                        }
                    }
                }

                if (null != catDataSTb)
                {
                    lstDataSourceOpe.Remove(catDataSTb);
                }
            }
            res = Result.Success;

            return res;
        }
        #endregion

        #endregion
       

        #endregion
    }
}
