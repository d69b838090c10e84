// The start: does the host's part, and no more. It creates the stand-in platform, loads the file
// service plug-in and the MasterDataAccessorExtender plug-in, moves into <console>/Bin as on a
// console, asks the platform for IMasterDataAccessorExtender and makes the calls a screen makes
// first: load the set-key tree and the exposure names, then prints what came back.
// Usage: dotnet run --project example [console folder, default ./console]
using System;
using System.Collections.Generic;
using System.IO;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender;
using Dradevio.Consoles.Extenders.DicomFileIO;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;
using Dradevio.Platform.Frameworks.Infos;

// The folder is made absolute here, before the working directory changes below, so a relative
// argument is read against the directory the program started in.
string consoleRoot = Path.GetFullPath(args.Length > 0 ? args[0] : "console");
var platform = new StandInPlatform();
platform.LoadPlugin(new DicomFileIOExtenderPlugin());
platform.LoadPlugin(new MasterDataAccessorExtenderPlugin());
Directory.SetCurrentDirectory(Path.Combine(consoleRoot, "Bin"));

// Only the first creator is used. If the platform lists none for IMasterDataAccessorExtender,
// infos[0] throws IndexOutOfRangeException. If it lists several, the others are ignored.
InstanceInfo[] infos = platform.RequestInstanceInfoList(typeof(IMasterDataAccessorExtender));
var extender = (IMasterDataAccessorExtender)platform.RequestInstance(infos[0]);

DataSource keySet;
// The Result is only printed, and the walk below runs whatever it is.
Console.WriteLine("GetExpSetKeyInfo: {0}", extender.GetExpSetKeyInfo(out keySet));
IOperationSetKey[] categories;
extender.GetOperationSetKeyList(out categories);
// The tree is read from the top down, and each level's ids are passed on to the next call. A group
// list needs the category and class ids, and a set-key list also needs the group id.
foreach (IOperationSetKey category in categories)
{
    string categoryId = category.OperationSetKeyId;
    Console.WriteLine("Category {0} {1}", categoryId, category.OperationSetKeyName);
    IMajorDivisionSetKey[] classes;
    extender.GetMajorDivisionSetKeyList(out classes, categoryId);
    foreach (IMajorDivisionSetKey setClass in classes)
    {
        string classId = setClass.MajorDivisionSetKeyId;
        Console.WriteLine("  Class {0} {1}", classId, setClass.MajorDivisionSetKeyName);
        IGroupSetKey[] groups;
        extender.GetGroupSetKeyList(out groups, categoryId, classId);
        foreach (IGroupSetKey group in groups)
        {
            Console.WriteLine("    Group {0} {1}", group.GroupSetKeyId, group.GroupSetKeyName);
            ISetKeyNumber[] setKeys;
            extender.GetSetKeyNumberList(out setKeys, categoryId, classId, group.GroupSetKeyId);
            foreach (ISetKeyNumber setKey in setKeys)
            {
                Console.WriteLine("      Set key {0} {1} ({2}, RIS {3})", setKey.SetKeyId, setKey.SetKeyName, setKey.IQueBoyExpSetName, setKey.RISCode);
                IConditionKeyNumber[] conditionKeys;
                // Condition keys are addressed by all four ids together, the set key's own id
                // being the last.
                extender.GetConditionKeyNumberList(out conditionKeys, categoryId, classId, group.GroupSetKeyId, setKey.SetKeyId);
                foreach (IConditionKeyNumber conditionKey in conditionKeys)
                {
                    Console.WriteLine("        Condition key {0} {1} {2}", conditionKey.ConditionKeyId, conditionKey.ConditionKeyGroupName, conditionKey.ConditionKeyName);
                }
            }
        }
    }
    // Body parts are not fetched through the extender. The category is cast to DataSource and its
    // "DataSourceBodyPartsSetKey" children are read directly. The cast throws InvalidCastException
    // if the category is not a DataSource, and the loop's cast throws if a child is not a
    // BodyPartsSetKey.
    foreach (BodyPartsSetKey bodyPart in ((DataSource)category).GetDataSourceList("DataSourceBodyPartsSetKey"))
    {
        var linked = new List<string>();
        // A body part's linked classes are its own "DataSourceMajorDivisionSetKey" children, and
        // only their ids are kept. When a part has none, string.Join prints an empty list.
        foreach (IMajorDivisionSetKey setClass in bodyPart.GetDataSourceList("DataSourceMajorDivisionSetKey"))
        {
            linked.Add(setClass.MajorDivisionSetKeyId);
        }
        Console.WriteLine("  Body part {0} {1}: classes {2}", bodyPart.BosyPartsSetKeyId, bodyPart.BosyPartsSetKeyName, string.Join(", ", linked));
    }
}

DataSource makerNames, userNames;
// TYPE_B_EXP shares its value with ExpMaster, Exp and the other exposure names, so any of them
// selects the same list.
Console.WriteLine("LoadMasterNamesLists(TYPE_B_EXP): {0}", extender.LoadMasterNamesLists(EnumNameListType.TYPE_B_EXP, out makerNames, out userNames));
PrintNames("Maker", makerNames);
PrintNames("User", userNames);

static void PrintNames(string title, DataSource names)
{
    Console.WriteLine("{0} exposure names:", title);
    // The cast only fits a list of IExpMasterNameInfo, which matches the exposure lists loaded
    // with TYPE_B_EXP. Entries come out in the SortedList's key order.
    foreach (KeyValuePair<string, IExpMasterNameInfo> entry in ((IMasterNameInfoList<IExpMasterNameInfo>)names).masterNameInfoList)
    {
        Console.WriteLine("  {0} {1} / {2} / {3}", entry.Key, entry.Value.ConditionKeyBodyPartName, entry.Value.ConditionKeyGroupName, entry.Value.ConditionKeyName);
    }
}
