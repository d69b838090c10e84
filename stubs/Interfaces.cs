// Stand-in for the host's extender interface library (Dradevio.Consoles.Extenders.Interfaces):
// the enums and interfaces through which the platform and its screens use the plug-in.
using System;
using System.Collections.Generic;
using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Datas;

namespace Dradevio.Consoles.Extenders.Interfaces
{
    /// <summary>
    /// The code names each master type differently in different places; all names of one master
    /// type share one value, so every lookup of that type meets.
    /// </summary>
    public enum EnumNameListType
    {
        TYPE_B_BDY = 1, Body = TYPE_B_BDY, BodyParts = TYPE_B_BDY, BodyPart = TYPE_B_BDY,
        TYPE_A_CNT = 2, Contrast = TYPE_A_CNT,
        TYPE_C_EPM = 3, EffectParam = TYPE_C_EPM, XrayExposeInfo = TYPE_C_EPM, Epm = TYPE_C_EPM,
        TYPE_B_EXP = 4, ExposureParam = TYPE_B_EXP, ExpMaster = TYPE_B_EXP, ExposureCondition = TYPE_B_EXP, Exp = TYPE_B_EXP, ExpSetFileNameList = TYPE_B_EXP,
        TYPE_B_FMT = 5, Film = TYPE_B_FMT, FilterMaterial = TYPE_B_FMT, FilterMaterialDefinition = TYPE_B_FMT, Filter = TYPE_B_FMT,
        TYPE_A_GRD = 6, Grid = TYPE_A_GRD, GridMaterial = TYPE_A_GRD, GridMaterialDefinition = TYPE_A_GRD,
        TYPE_B_HST = 7, Histogram = TYPE_B_HST, Opd = TYPE_B_HST, ImageProcessyDefinition = TYPE_B_HST, Hst = TYPE_B_HST,
        TYPE_A_IPP = 8, InputIPP = TYPE_A_IPP, Ipprmtr = TYPE_A_IPP, ImageProcessing_IMAGE_PRO_1 = TYPE_A_IPP, Ipp = TYPE_A_IPP, IpprmtrList = TYPE_A_IPP,
        TYPE_B_LTR = 9, Latitude = TYPE_B_LTR, LateralityInfo = TYPE_B_LTR, LateralityDefinition = TYPE_B_LTR, Ltr = TYPE_B_LTR,
        TYPE_B_ORN = 10, Orientation = TYPE_B_ORN, OrientInfo = TYPE_B_ORN, OrientationDefinition = TYPE_B_ORN, Orn = TYPE_B_ORN,
        TYPE_A_OVR = 11, Overlay = TYPE_A_OVR, OverlayDefinition = TYPE_A_OVR, Ovr = TYPE_A_OVR,
        TYPE_A_PRT = 12, Presentation = TYPE_A_PRT, MrFilter = TYPE_A_PRT, SpineNumberConfirmationDefinition = TYPE_A_PRT, Prt = TYPE_A_PRT,
        PostProcess = 13,
    }

    public enum LicenseType
    {
        CS3,
        CS5,
        Others,
    }

    public enum ExamTagRowState
    {
        Origin,
        Clean,
        UnModified,
    }

    public interface INameListBase
    {
    }

    public interface IExpMasterNameInfo
    {
        string ConditionKeyId { get; }
        string ConditionKeyBodyPartName { get; }
        string ConditionKeyGroupName { get; }
        string ConditionKeyName { get; }
    }

    public interface IExpMasterNameInfoList
    {
        SortedList<string, IExpMasterNameInfo> masterNameInfoList { get; }
    }

    /// <summary>A name list as LoadMasterNamesLists hands it out, read by the host.</summary>
    public interface IMasterNameInfoList<T>
    {
        SortedList<string, T> masterNameInfoList { get; }
    }

    public interface IKeyName
    {
        string CodeValue { get; set; }
        string CodeMeaning { get; set; }
    }

    public interface IKeyNameInfo
    {
        string ConditionKeyName { get; }
    }

    public interface ICodeDescription
    {
        string DL { get; set; }
        string DH { get; set; }
        string Gamma { get; set; }
    }

    public interface IIPPMasterNameInfo
    {
        string ConditionKeyName { get; }
        ICodeDescription ConditionKeyCodeDescription { get; }
    }

    public interface ISetKeyInfo
    {
        string OperationID { get; }
        string BodyPartID { get; }
        string GroupID { get; }
        string SetKeyID { get; }
        string ConditionKeyID { get; }
    }

    public interface IImageAreaDetailForIpp
    {
        IExposureConditionDetail ImageHeader { get; set; }
        uint OrderLID { get; set; }
        string ConditionKey { get; set; }
        string ExposedDateTime { get; set; }
        string PatientNameSingle { get; set; }
        string PatientNameIdeo { get; set; }
        string PatientNamePhono { get; set; }
    }

    /// <summary>The plug-in's public job methods, as the platform and its screens call them.</summary>
    public interface IMasterDataAccessorExtender
    {
        void SetExamTagLicenseType(LicenseType licenseType);
        void Clean();

        // Name lists and per-key data files
        Result LoadMasterNamesLists(EnumNameListType type, out DataSource makerMasterNamesList, out DataSource userMastserNameList);
        Result SaveUserMasterNames(EnumNameListType type, ref DataSource userMastserNameList);
        Result SaveUserMaster(ref DataSource userMaster, EnumNameListType type);
        void CreateCopyOfUserMasterItem(ref IExpMasterNameInfo selMasterItem, out IExpMasterNameInfo newMasterItem, string newKeyID, short copyNum);
        Result LoadImageAreaDetailsListForIpp(string ippUNo, out List<IImageAreaDetailForIpp> imageAreaDetailsList);
        Result SetExpMaster(string conditionKeyId, DataSource expMaster);
        Result SaveDicomData(EnumNameListType type, string itemKey, DataSource dataSource);
        Result GetDicomData(EnumNameListType type, string itemKey, out DataSource dataSource);
        void SetDicomData(EnumNameListType type, ref DataSource getDataSource, ref DataSource setDataSource);
        Type GetDicomTypeInfo(EnumNameListType type);
        Result ReadIppMasterFileData(string codeValue, out DataSource dataSource);
        Result RegisterUserMasterItem(EnumNameListType type, string selectedItemKey, string targetItemKey, bool addNew);
        Result RemoveRegisteredUserMasterItem(EnumNameListType type, string selectedItemKey);
        Result CreateBodyPart(out DataSource bodyPart);

        // Set-key tree
        Result GetExpSetKeyInfo(out DataSource expMakerMasterSetKey);
        Result SaveExpSetKeyInfo();
        Result CancelSetKeyChanges();
        Result GetRegisteredExpSerialNumber(out List<DataSource> registeredExpList);

        Result GetOperationSetKeyList(out IOperationSetKey[] opSetKeyList);
        Result GetOperationSetKeyName(out string opSetKeyName, string opSetKeyId);
        Result SetCategoryName(string categoryId, string categoryName);
        Result AddCategorySetKey(string opSetKeyName, string opSetKeyId);
        Result SetCategorySetKey(string opSetKeyName, string opSetKeyId);
        Result DeleteCategoryList(string opSetKeyId);
        Result CategoryDeleteMove(string opSetKeyId);
        Result CategoryMove(int tabItemSourceId, int tabItemTargetId);

        Result GetMajorDivisionSetKeyList(out IMajorDivisionSetKey[] majorDivSetKeyList, string opSetKey);
        Result GetMajorDivisionSetKeyName(out string mjrDivisionSetKeyName, string opSetKeyId, string mjrDivisionSetKeyId);
        Result SetMajorDivisionSetKey(string mjrDivisionSetKeyName, string opSetKeyId, string mjrDivisionSetKeyId);
        Result DeleteMajorDivisionSetKey(string opSetKeyId, string mjrDivisionSetKeyId);
        Result MajorDivisionSetKeyMove(string mjrDivisionSetKeyId1, string mjrDivisionSetKeyId2, string opSetKeyId);

        Result GetGroupSetKeyList(out IGroupSetKey[] groupSetKeyList, string opSetKey, string majorDivSetKey);
        Result GetGroupSetKeyName(out string groupSetKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId);
        Result SetGroupSetKey(string groupSetKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId);
        Result DeleteGroupSetKey(string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId);
        Result GroupSetKeyMove(string groupSetKeyId1, string groupSetKeyId2, string opSetKeyId, string majorDivSetKeyId);
        Result SetKeyPageMove(int pageNo1, int pageNo2, string opSetKeyId, string majorDivSetKeyId);

        Result GetSetKeyNumberList(out ISetKeyNumber[] setKeyList, string opSetKey, string majorDivSetKey, string groupSetKey);
        Result GetSetKeyName(out string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId);
        Result SetSetKeyName(string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId);
        Result ModifySetKeyName(string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId);
        Result AddSetKeyName(string setKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId, string setKeyId);
        Result AddSetKey(string setKeyNo, string conditionKeyId, string conditionKeyGropName, string conditionKeyName, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId);
        Result DeleteSetKey(string setKeyNo, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId);
        Result SetKeyMove(string setKey1, string setKey2, string opSetKeyId, string majorDivSetKeyId, string groupSetKeyId);

        Result GetConditionKeyNumberList(out IConditionKeyNumber[] conditionKeyList, string opSetKey, string majorDivSetKey, string groupSetKey, string setKey);
        Result SetConditionKeyNumberList(IConditionKeyNumber[] conditionKeyList, string opSetKey, string majorDivSetKey, string groupSetKey, string setKey);
        Result DeleteConditionKey(ISetKeyInfo setKeyInfo);
    }
}

namespace Dradevio.Consoles.Extenders.Interfaces.DicomFileIO
{
    /// <summary>The platform's DICOM file service (stand-in: stubs/DicomFileIOExtender.cs).</summary>
    public interface IDicomFileIOExtender
    {
        Result DicomFileRead(string filePath, Type dataType, Dictionary<string, Type> typeDictionary, ref DataSource dataSource);
        Result DicomFileWrite(string filePath, Dictionary<string, Type> typeDictionary, DataSource dataSource);
    }
}
