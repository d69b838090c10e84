/*
 * Loads the examination set master from ExpSet.xml and ExpName.xml into a tree of operation,
 * major-division, group, set-key and condition-key data sources, lets callers read and edit that
 * tree, and writes it back to ExpSet.xml. GetExpSetKeyInfo must run first. It fills the shared
 * fields _xmlExpSetRoot and _xmlExpName, builds the working tree in _umKeySetParent and builds a
 * second tree in _umOriginalKeySetParent. The flattening, save, lookup and add methods reach the
 * working tree through named data-source lists, and most of them skip entries of the wrong
 * interface type. CancelSetKeyChanges swaps the second tree back in, and saving takes body-part
 * settings from the loaded XML by category position.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Interfaces;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Consoles.DataAccessors.Datas.Orders;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>                                                                                        
    /// マスター情報を更新する機能を持つクラス
    /// </summary>
    public partial class MasterDataAccessorExtender : IMasterDataAccessorExtender
    {
        #region IMasterDataAccessorExtender メンバ

        /// <summary>
        /// SetKey情報を取得する
        /// </summary>
        /// <param name="expMakerMasterSetKey">ユーザーマスター情報</param>
        /// <returns>結果</returns>
        public Result GetExpSetKeyInfo(out DataSource expMakerMasterSetKey)
        {
            // A key set loaded earlier does not stop the reload: the null written to the out
            // parameter here is overwritten at the end, and both stored trees are replaced.
            if (this._umKeySetParent != null)
            {
                expMakerMasterSetKey = null;
            }

            // ユーザーキーセット情報
            IUserMasterKeySet userMasterKeySet = null;

            // The file names are appended with no separator added, so the returned folder path
            // must already end in one for the two files to be found.
            string masterFolderPath = ConstMasterFileData.GetMasterDataPath(EnumNameListType.ExpSetFileNameList, true);

            // ######## iPhoto Dual and IQuBoy の共通マスターファイルを読み込む ########
            // iPhoto+の機能追加でマスターを丸ごと読み込む
            var serializer = new XmlSerializer(typeof(ExpSetRoot));
            // FileMode.Open throws if a file is missing, and a bad document makes Deserialize
            // throw. If ExpSet.xml fails, nothing is changed. If ExpName.xml fails, _xmlExpSetRoot
            // is already replaced while _xmlExpName and both trees keep their old values.
            using (var fstream = new FileStream(masterFolderPath + "ExpSet.xml", FileMode.Open))
            {
                // These two fields feed every later CreateUserMasterKeySet call, and
                // SaveExpSetKeyInfo reads body parts from _xmlExpSetRoot, so they must stay as
                // loaded.
                _xmlExpSetRoot = serializer.Deserialize(fstream) as ExpSetRoot;
            }
            serializer = new XmlSerializer(typeof(ExpName));
            using (var fstream = new FileStream(masterFolderPath + "ExpName.xml", FileMode.Open))
            {
                _xmlExpName = serializer.Deserialize(fstream) as ExpName;
            }

            // This is the tree handed to the caller, so edits the caller makes through the out
            // value change _umKeySetParent directly.
            userMasterKeySet = CreateUserMasterKeySet();

            // 処理終了時が帰りの処理
            expMakerMasterSetKey = userMasterKeySet as DataSource;
            // The original is a second tree built from the same files, so edits made through
            // _umKeySetParent leave it as loaded for CancelSetKeyChanges.
            this._umKeySetParent = userMasterKeySet as UserMasterKeySet;
            this._umOriginalKeySetParent = CreateUserMasterKeySet();
            return Result.Success;
        }

        /// <summary>
        /// 読み込んだExpSet.xmlとExpName.xmlからSetKey情報を作成する
        /// </summary>
        private UserMasterKeySet CreateUserMasterKeySet()
        {
            // Reads only the two XML fields, so GetExpSetKeyInfo must have loaded them. Each call
            // creates new node objects, so two calls give trees that share no nodes.
            ExpName exp = _xmlExpName;
            IUserMasterKeySet userMasterKeySet = new UserMasterKeySet();
            // Maps the XML levels category, class, group, set and key code onto OperationSetKey,
            // MajorDivisionSetKey, GroupSetKey, SetKeyNumber and ConditionKeyNumber. Each integer
            // Number becomes its string id, so Number 3 becomes "3".
            foreach (ExpSetCategory expSetCategory in _xmlExpSetRoot.ExpSetCategoryList)
            {
                OperationSetKey operationSetKey = new OperationSetKey() 
                { 
                    OperationSetKeyId = expSetCategory.Number.ToString(), 
                    OperationSetKeyName = expSetCategory.Name 
                };
                // 大分類
                foreach(ExpSetClass expSetClass in expSetCategory.List)
                {
                    MajorDivisionSetKey masterDivisionSetKey = new MajorDivisionSetKey() 
                    { 
                        MajorDivisionSetKeyId = expSetClass.Number.ToString(), 
                        MajorDivisionSetKeyName = expSetClass.Name,
                    };
                    // グループ
                    foreach(ExpSetGroup expSetGroup in expSetClass.List)
                    {
                        GroupSetKey groupSetKey = new GroupSetKey() 
                        { 
                            GroupSetKeyId = expSetGroup.Number.ToString(), 
                            GroupSetKeyName = expSetGroup.Name 
                        };
                        // セット
                        foreach (ExpSet expSet in expSetGroup.List)
                        {
                            SetKeyNumber setKeyNumber = new SetKeyNumber();
                            setKeyNumber.SetKeyId = expSet.Number.ToString();
                            setKeyNumber.SetKeyName = expSet.Name;
                            setKeyNumber.IQueBoyExpSetName = expSet.IQueBoyExpSetName;
                            setKeyNumber.IconNumber = expSet.IconNumber;
                            // MappedCode from the XML is kept as RISCode, and SaveExpSetKeyInfo
                            // writes RISCode back to MappedCode.
                            setKeyNumber.RISCode = expSet.MappedCode;
                            // 条件キー
                            foreach (ExpKeyCode expKeyCode in expSet.List)
                            {
                                ConditionKeyNumber conditionKeyNumber = new ConditionKeyNumber();
                                bool isFound = false;
                                // Linear search of the whole name list for each key code; the
                                // first entry whose CodeValue equals the file name with the
                                // extension removed wins. Replace removes every occurrence of the
                                // extension text, not only a trailing one.
                                foreach (Exp xmlExp in exp.ExpList)
                                {
                                    if (xmlExp.CodeValue == expKeyCode.ConditionKeyFileName.Replace(ConstMasterFileData.EXT_EXP, ""))
                                    {
                                        conditionKeyNumber.ConditionKeyId = xmlExp.CodeValue;
                                        conditionKeyNumber.ConditionKeyGroupName = xmlExp.CodeMeaning.GroupName;
                                        conditionKeyNumber.ConditionKeyName = xmlExp.CodeMeaning.KeyName;
                                        isFound = true;
                                        break;
                                    }
                                }

                                // An unmatched key is still added below, with its id but no
                                // names, so saving it writes the same file name again.
                                if (isFound == false)
                                {
                                    Platform.Log.WarnFormat("ConditionKey is Not Found -> {0}", expKeyCode.ConditionKeyFileName);
                                    conditionKeyNumber.ConditionKeyId = expKeyCode.ConditionKeyFileName.Replace(ConstMasterFileData.EXT_EXP, "");
                                }

                                // キーセットにコード番号リストを追加
                                setKeyNumber.AddConditionKeyNumber(conditionKeyNumber);
                            }
                            // Each level is filled first and then attached to its parent, and the
                            // category is added to the key set only after its body parts are
                            // linked.
                            groupSetKey.AddSetKeyNumber(setKeyNumber);
                        }
                        masterDivisionSetKey.AddGroupSetKey(groupSetKey);
                    }
                    operationSetKey.AddMajorDivisionSetKey(masterDivisionSetKey);
                 
                }
                // 部位
                foreach (BodyPart bodyPart in expSetCategory.BodyPartList)
                {
                    BodyPartsSetKey bodyPartsSetKey = new BodyPartsSetKey();
                    bodyPartsSetKey.BosyPartsSetKeyId = bodyPart.Number.ToString();
                    bodyPartsSetKey.BosyPartsSetKeyName = bodyPart.Name;
                    foreach (ExpSetClassNumber expSetClassNumber in bodyPart.List)
                    {
                        List<DataSource> dataSourceMajorDivisionSetKeyList = operationSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");
                        if (dataSourceMajorDivisionSetKeyList != null)
                        {
                            foreach (DataSource dataSourceMajorDivisionSetKey in dataSourceMajorDivisionSetKeyList)
                            {
                                if (dataSourceMajorDivisionSetKey != null)
                                {
                                    // The same MajorDivisionSetKey object is added to the body
                                    // part, so it is reachable both from the operation and from
                                    // the body part, and an edit made through one path shows on
                                    // the other.
                                    MajorDivisionSetKey majorDivisionSetKey = dataSourceMajorDivisionSetKey as MajorDivisionSetKey;
                                    if (majorDivisionSetKey.MajorDivisionSetKeyId == expSetClassNumber.ClassNumber.ToString())
                                    {
                                        bodyPartsSetKey.AddMajorDivisionSetKey(majorDivisionSetKey);
                                    }
                                }
                            }
                        }
                    }
                    operationSetKey.AddBodyPatrs(bodyPartsSetKey);
                }
                userMasterKeySet.AddOperationSetKey(operationSetKey);
            }
            return userMasterKeySet as UserMasterKeySet;
        }

        /// <summary>
        /// 登録済みSETキー情報を取得する
        /// </summary>
        /// <param name="registeredExpList">DataSource型のリスト</param>
        /// <returns>結果</returns>
        public Result GetRegisteredExpSerialNumber(out List<DataSource> registeredExpList)
        {
            // The out list is always a new list and stays empty when the method fails.
            registeredExpList = new List<DataSource>();
            Result ret_Result = Result.Failure;// 戻り値

            // 引数で指定されたデータチェック
            if (null == this._umKeySetParent)
            {// 親キーセットが無い場合

                // Fails when no key set has been loaded. It also fails when the tree has no
                // operation list or that list is empty, because the result only changes to Success
                // inside the check below.
                ret_Result = Result.Failure;
            }
            else
            {
                // 大分類の一覧を取得する
                List<DataSource> dataSourceOperationSetKeyList = _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");
                if (dataSourceOperationSetKeyList != null && dataSourceOperationSetKeyList.Count != 0)
                {
                    int count = 0;
                    // Success is set once at least one operation entry exists, even if no
                    // condition key is found and the list stays empty.
                    ret_Result = Result.Success;

                    // Flattens the tree depth first into one SetKeyInfo per condition key,
                    // carrying its ancestors' ids. For example, operation "1", division "2", group
                    // "3" and set "4" holding keys A and B give two entries that differ only in
                    // ConditionKeyID.
                    foreach (DataSource dataSourceMajorSetKey in dataSourceOperationSetKeyList)
                    {
                        
                        IOperationSetKey operationSetKey = dataSourceMajorSetKey as IOperationSetKey;
                        if (null == operationSetKey)
                        {// 大分類の取得に失敗
                            continue;
                        }

                        // 中分類の一覧を取得する
                        List<DataSource> dataSourceMajorDivisionSetKeyList = dataSourceMajorSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");
                        if (null != dataSourceMajorDivisionSetKeyList)
                        {

                            foreach (DataSource dataSourceMajorDivisionSetKey in dataSourceMajorDivisionSetKeyList)
                            {
                                IMajorDivisionSetKey majorDivisionSetKey = dataSourceMajorDivisionSetKey as IMajorDivisionSetKey;
                                if (null == majorDivisionSetKey)
                                {// 中分類の取得に失敗

                                    continue;
                                }

                                // グループリストを取得する
                                List<DataSource> dataSourceGroupSetKeyList = dataSourceMajorDivisionSetKey.GetDataSourceList("DataSourceGroupSetKey");
                                if (null != dataSourceGroupSetKeyList)
                                {
                                    foreach (DataSource dataSourceGroupSetKey in dataSourceGroupSetKeyList)
                                    {
                                        IGroupSetKey groupSetKey = dataSourceGroupSetKey as IGroupSetKey;
                                        if (null == groupSetKey)
                                        {// グループの取得に失敗

                                            continue;
                                        }

                                        // 条件キー一覧を取得する
                                        List<DataSource> dataSourceSetKeyNumberKeyList = dataSourceGroupSetKey.GetDataSourceList("DataSourceSetKeyNumber");
                                        if (null != dataSourceSetKeyNumberKeyList)
                                        {
                                            foreach (DataSource dataSourceSetKeyNumber in dataSourceSetKeyNumberKeyList)
                                            {
                                                ISetKeyNumber setKeyNumber = dataSourceSetKeyNumber as ISetKeyNumber;
                                                if (null == setKeyNumber)
                                                {// 条件キーの取得に失敗
                                                    continue;
                                                }

                                                // 条件コードリストを取得する
                                                List<DataSource> dataSourceConditionKeyNumberList = dataSourceSetKeyNumber.GetDataSourceList("DataSourceConditionKeyNumber");
                                                if (null != dataSourceConditionKeyNumberList)
                                                {
                                                    foreach (DataSource dataSourceConditionKeyNumber in dataSourceConditionKeyNumberList)
                                                    {
                                                        IConditionKeyNumber condition = dataSourceConditionKeyNumber as IConditionKeyNumber;
                                                        if (null == condition)
                                                        {// 条件コードの取得に失敗
                                                            continue;
                                                        }

                                                        SetKeyInfo setKeyInfo = new SetKeyInfo();
                                                        setKeyInfo.OperationID = operationSetKey.OperationSetKeyId;
                                                        // BodyPartID receives the major division id; the
                                                        // tree's body-part entries are not walked here.
                                                        setKeyInfo.BodyPartID = majorDivisionSetKey.MajorDivisionSetKeyId;
                                                        setKeyInfo.GroupID = groupSetKey.GroupSetKeyId;
                                                        setKeyInfo.SetKeyID = setKeyNumber.SetKeyId;
                                                        setKeyInfo.ConditionKeyID = condition.ConditionKeyId;
                                                        registeredExpList.Add(setKeyInfo);

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        count++;
                    }
                }
            }

            return ret_Result;
        }

        /// <summary>
        /// SetKey情報を保存する
        /// </summary>
        /// <returns>結果</returns>
        public Result SaveExpSetKeyInfo()
        {
            // Without a loaded tree nothing is written and the file on disk is left as it is.
            if (null == this._umKeySetParent)
            {
                return Result.Failure;
            }
            else
            {
                // Rebuilds an ExpSetRoot from the working tree; only ExpSet.xml is written, and
                // ExpName.xml is never changed by saving.
                ExpSetRoot expSetRoot = new ExpSetRoot();
                List<ExpSetCategory> expSetCategoryList = new List<ExpSetCategory>();
                // 大分類の一覧を取得する
                List<DataSource> dataSourceOperationSetKeyList = _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");
                if (dataSourceOperationSetKeyList != null && dataSourceOperationSetKeyList.Count != 0)
                {
                    int count = 0;
                    foreach (DataSource dataSourceMajorSetKey in dataSourceOperationSetKeyList)
                    {
                        IOperationSetKey operationSetKey = dataSourceMajorSetKey as IOperationSetKey;
                        // The root's list is re-created for each operation entry, so categories
                        // are gathered in expSetCategoryList and copied into the root only after
                        // the loop.
                        expSetRoot.ExpSetCategoryList = new List<ExpSetCategory>();
                        if (null == operationSetKey)
                        {// 大分類の取得に失敗
                            continue;
                        }

                        ExpSetCategory expSetCategory = new ExpSetCategory();
                        // Convert.ToInt32 throws FormatException for a non-numeric id and turns a
                        // null id into 0. Ids added through AddCategorySetKey or other edits must
                        // therefore be numeric strings for the save to succeed.
                        expSetCategory.Number = Convert.ToInt32(operationSetKey.OperationSetKeyId);
                        expSetCategory.Name = operationSetKey.OperationSetKeyName;
                        expSetCategory.List = new List<ExpSetClass>();
                        // 中分類の一覧を取得する
                        List<DataSource> dataSourceMajorDivisionSetKeyList = dataSourceMajorSetKey.GetDataSourceList("DataSourceMajorDivisionSetKey");
                        if (null != dataSourceMajorDivisionSetKeyList)
                        {

                            foreach (DataSource dataSourceMajorDivisionSetKey in dataSourceMajorDivisionSetKeyList)
                            {
                                IMajorDivisionSetKey majorDivisionSetKey = dataSourceMajorDivisionSetKey as IMajorDivisionSetKey;
                                if (null == majorDivisionSetKey)
                                {// 中分類の取得に失敗

                                    continue;
                                }

                                ExpSetClass expSetClass = new ExpSetClass();
                                expSetClass.Number = Convert.ToInt32(majorDivisionSetKey.MajorDivisionSetKeyId);
                                expSetClass.Name = majorDivisionSetKey.MajorDivisionSetKeyName;
                                expSetClass.List = new List<ExpSetGroup>();
                                // グループリストを取得する
                                List<DataSource> dataSourceGroupSetKeyList = dataSourceMajorDivisionSetKey.GetDataSourceList("DataSourceGroupSetKey");
                                if (null != dataSourceGroupSetKeyList)
                                {
                                    foreach (DataSource dataSourceGroupSetKey in dataSourceGroupSetKeyList)
                                    {
                                        IGroupSetKey groupSetKey = dataSourceGroupSetKey as IGroupSetKey;
                                        if (null == groupSetKey)
                                        {// グループの取得に失敗

                                            continue;
                                        }

                                        ExpSetGroup expSetGroup = new ExpSetGroup();
                                        expSetGroup.Number = Convert.ToInt32(groupSetKey.GroupSetKeyId);
                                        expSetGroup.Name = groupSetKey.GroupSetKeyName;
                                        expSetGroup.List = new List<ExpSet>();
                                        // 条件キー一覧を取得する
                                        List<DataSource> dataSourceSetKeyNumberKeyList = dataSourceGroupSetKey.GetDataSourceList("DataSourceSetKeyNumber");
                                        if (null != dataSourceSetKeyNumberKeyList)
                                        {
                                            foreach (DataSource dataSourceSetKeyNumber in dataSourceSetKeyNumberKeyList)
                                            {
                                                ISetKeyNumber setKeyNumber = dataSourceSetKeyNumber as ISetKeyNumber;
                                                if (null == setKeyNumber)
                                                {// 条件キーの取得に失敗
                                                    continue;
                                                }

                                                ExpSet expSet = new ExpSet();
                                                expSet.MappedCode = setKeyNumber.RISCode;
                                                // Set ids, like category, class and group ids, must
                                                // parse as integers because the XML stores them as
                                                // numbers.
                                                expSet.Number = Convert.ToInt32(setKeyNumber.SetKeyId);
                                                expSet.Name = setKeyNumber.SetKeyName;
                                                expSet.IconNumber = setKeyNumber.IconNumber;
                                                expSet.IQueBoyExpSetName = setKeyNumber.IQueBoyExpSetName;
                                                expSet.List = new List<ExpKeyCode>();
                                                // 条件コードリストを取得する
                                                List<DataSource> dataSourceConditionKeyNumberList = dataSourceSetKeyNumber.GetDataSourceList("DataSourceConditionKeyNumber");
                                                if (null != dataSourceConditionKeyNumberList)
                                                {
                                                    // RegOrder numbers the keys 1, 2, 3 in list order,
                                                    // and skipped entries take no number. For example,
                                                    // if the second of three entries is not an
                                                    // IConditionKeyNumber, the other two get 1 and 2.
                                                    int registeedOrder = 1;
                                                    foreach (DataSource dataSourceConditionKeyNumber in dataSourceConditionKeyNumberList)
                                                    {
                                                        IConditionKeyNumber condition = dataSourceConditionKeyNumber as IConditionKeyNumber;
                                                        if (null == condition)
                                                        {// 条件コードの取得に失敗
                                                            continue;
                                                        }
                                                        ExpKeyCode expKeyCode = new ExpKeyCode();
                                                        // Adding the extension back restores the file name
                                                        // that loading removed, so a key with no names in
                                                        // ExpName.xml is written under the same name again.
                                                        expKeyCode.ConditionKeyFileName = condition.ConditionKeyId + ConstMasterFileData.EXT_EXP;
                                                        expKeyCode.RegOrder = registeedOrder++;
                                                        expSet.List.Add(expKeyCode);
                                                    }
                                                }
                                                expSetGroup.List.Add(expSet);
                                            }
                                        }
                                        expSetClass.List.Add(expSetGroup);
                                    }
                                }
                                expSetCategory.List.Add(expSetClass);
                            }
                        }

                        // Smart の部位の設定はこのユーザーマスターが作られた時の大分類しかないので
                        // ここで部位の設定を継承させます
                        if (count < _xmlExpSetRoot.ExpSetCategoryList.Count)
                        {
                            expSetCategory.BodyPartList = _xmlExpSetRoot.ExpSetCategoryList[count].BodyPartList;
                        }
                        expSetCategoryList.Add(expSetCategory);

                        count++;
                    }
                }

                foreach (ExpSetCategory expSetCat in expSetCategoryList)
                {
                    expSetRoot.ExpSetCategoryList.Add(expSetCat);
                }
               
                // 何かマスター情報が残っていたら保存をする
                if (null != expSetRoot)
                {
                    // Saves to the same folder the load read from, and FileMode.Create creates the
                    // file or truncates an existing one before the new content is written.
                    string masterFolderPath = ConstMasterFileData.GetMasterDataPath(EnumNameListType.ExpSetFileNameList, true);

                    var fstream = new FileStream(masterFolderPath + "ExpSet.xml", FileMode.Create);
                    var serializer = new XmlSerializer(typeof(ExpSetRoot));
                    serializer.Serialize(fstream, expSetRoot);
                    fstream.Close();
                }

                return Result.Success;
            }
        }

        /// <summary>
        /// SETキーの変更点を破棄する
        /// </summary>
        /// <returns>結果</returns>
        public Result CancelSetKeyChanges()
        {
            Result ret = Result.Failure;
            // The tree built on load comes back and a new build of the loaded files becomes the
            // original for the next cancel; with no prior load both fields are null and the key set
            // becomes null.
            this._umKeySetParent = this._umOriginalKeySetParent;
            if (null != this._umOriginalKeySetParent)
            {
                this._umOriginalKeySetParent = CreateUserMasterKeySet();
            }
            // Success is returned whether or not a key set was ever loaded.
            ret = Result.Success;

            return ret;
        }

        /// <summary>
        /// 操作種別を扱うオブジェクトの一覧を取得する
        /// </summary>
        /// <param name="opSetKeyList">操作種別を扱うオブジェクトの一覧</param>
        /// <returns>結果</returns>
        public Result GetOperationSetKeyList(out IOperationSetKey[] opSetKeyList)
        {
            // Returns the top-level operation entries of the working tree as an array of the same
            // objects, so changes made through them change the tree. The array is empty when there
            // are none.
            opSetKeyList = null;
            Result ret = Result.Failure;

            // GetAllOpe reads _umKeySetParent directly, so a key set must be loaded before this
            // call.
            var expSetRoot = this.GetAllOpe();
            opSetKeyList = expSetRoot.ToArray();

            ret = Result.Success;
            return ret;
        }

        /// <summary>
        /// 操作種別を扱うオブジェクトの一覧を取得する
        /// </summary>
        private List<IOperationSetKey> GetAllOpe()
        {
            // Entries that are not IOperationSetKey are dropped without a warning. The warning
            // below is logged only when the list is missing or empty.
            var results = new List<IOperationSetKey>();

            // キーセットを取得するデータソースリストの取得
            List<DataSource> dataSourceOperationSetKeyList = _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");
            if (dataSourceOperationSetKeyList != null && dataSourceOperationSetKeyList.Count != 0)
            {
                // 大分類Setキー情報の取得
                foreach (DataSource dataSourceOperationSetKey in dataSourceOperationSetKeyList)
                {
                    IOperationSetKey operationSetKey = dataSourceOperationSetKey as IOperationSetKey;
                    if (null != operationSetKey)
                    {
                        // 配列に格納
                        results.Add(operationSetKey);
                    }
                }
            }
            else
            {
                Platform.Log.Warn("There is no ExpSetCategory List.");
            }

            return results;
        }

        /// <summary>
        /// カテゴリ名を設定する
        /// </summary>
        /// <param name="categoryId">カテゴリID</param>
        /// <param name="categoryName">カテゴリ名</param>
        /// <returns>結果</returns>
        public Result SetCategoryName(string categoryId, string categoryName)
        {
            Result ret = Result.Failure;
            eCreateType isNew = eCreateType.Failed;

            // 対象のカテゴリがあるかの確認
            isNew = this.IsCategoryExists(categoryId);

            if (eCreateType.New == isNew)
            {// 対象が無い場合 

                // カテゴリ情報の登録
                ret = this.AddCategorySetKey(categoryName, categoryId);
            }
            else
            {// 対象がある場合 

                // カテゴリ名の更新
                ret = this.SetCategorySetKey(categoryName, categoryId);
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// 操作種別のカテゴリ名を取得する
        /// </summary>
        /// <param name="opSetKeyName">操作種別のカテゴリ名</param>
        /// <param name="opSetKeyId">操作種別のカテゴリID</param>
        /// <returns>結果</returns>
        public Result GetOperationSetKeyName(out string opSetKeyName, string opSetKeyId)
        {
            // Returns Success even when no entry matches, and opSetKeyName is then null. Ids are
            // compared as exact strings and the first match wins. A loaded key set is required
            // because _umKeySetParent is read directly.
            opSetKeyName = null;
            string operationSetKeyName = null;
            Result ret = Result.Failure;

            List<DataSource> dataSourceOperationList = _umKeySetParent.GetDataSourceList("DataSourceOperationSetKey");
            if (dataSourceOperationList != null && dataSourceOperationList.Count != 0)
            {
                // 大分類Setキー情報の取得
                foreach (DataSource dataSourceOperationSetKey in dataSourceOperationList)
                {
                    IOperationSetKey operationSetKey = dataSourceOperationSetKey as IOperationSetKey;
                    if (null != operationSetKey)
                    {
                        if (operationSetKey.OperationSetKeyId == opSetKeyId)
                        {
                            operationSetKeyName = operationSetKey.OperationSetKeyName;
                            break;
                        }
                    }
                }
            }

            opSetKeyName = operationSetKeyName;
            ret = Result.Success;

            return ret;
        }

        /// <summary>
        /// カテゴリのSetKeyを追加を行う
        /// </summary>
        /// <param name="opSetKeyName">カテゴリ名</param>
        /// <param name="opSetKeyId">カテゴリID</param>
        /// <returns>結果</returns>
        public Result AddCategorySetKey(string opSetKeyName, string opSetKeyId)
        {
            // 大分類オブジェクトの作成
            OperationSetKey operationSetKey = new OperationSetKey();
            // Creates an operation entry with no divisions, groups or body parts. There is no
            // duplicate check here, so an id that already exists gives a second entry with the
            // same id.
            operationSetKey.OperationSetKeyId = opSetKeyId;
            operationSetKey.OperationSetKeyName = opSetKeyName;

            // 作ったオブジェクトをデータソースリストに追加
            this._umKeySetParent.AddDataSource("DataSourceOperationSetKey", operationSetKey);

            return Result.Success;
        }
    }
}
