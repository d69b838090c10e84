// Stand-in for the host's shared order data classes (Dradevio.Consoles.DataAccessors.Datas.Orders):
// the exam set-key tree (category > class > group > set key > condition key, and body parts that
// link classes) and the exposure condition header. Each keeps its ids and names as values, under
// the item codes the plug-in's ExamTagItemCodeUserMaster names, and its children under the list
// keys the plug-in reads.
using Dradevio.Consoles.DataAccessors.Datas.Orders.HeaderDetailStructure;
using Dradevio.Platform.Frameworks.Datas;

namespace Dradevio.Consoles.DataAccessors.Datas.Orders
{
    public interface IOperationSetKey
    {
        string OperationSetKeyId { get; set; }
        string OperationSetKeyName { get; set; }
    }

    public interface IMajorDivisionSetKey
    {
        string MajorDivisionSetKeyId { get; set; }
        string MajorDivisionSetKeyName { get; set; }
    }

    public interface IGroupSetKey
    {
        string GroupSetKeyId { get; set; }
        string GroupSetKeyName { get; set; }
    }

    public interface ISetKeyNumber
    {
        string SetKeyId { get; set; }
        string SetKeyName { get; set; }
        string IconNumber { get; }
        string IQueBoyExpSetName { get; }
        string RISCode { get; }
    }

    public interface IConditionKeyNumber
    {
        string ConditionKeyId { get; }
        string ConditionKeyGroupName { get; }
        string ConditionKeyName { get; }
    }

    public interface IUserMasterKeySet
    {
        void AddOperationSetKey(OperationSetKey operationSetKey);
    }

    public class UserMasterKeySet : DataSource, IUserMasterKeySet
    {
        public void AddOperationSetKey(OperationSetKey operationSetKey)
        {
            AddDataSource("DataSourceOperationSetKey", operationSetKey);
        }
    }

    public class OperationSetKey : DataSource, IOperationSetKey
    {
        public string OperationSetKeyId
        {
            get { return (string)GetValue("unknownOpeID"); }
            set { SetValue("unknownOpeID", value); }
        }

        public string OperationSetKeyName
        {
            get { return (string)GetValue("unknownOpeName"); }
            set { SetValue("unknownOpeName", value); }
        }

        public void AddMajorDivisionSetKey(MajorDivisionSetKey majorDivisionSetKey)
        {
            AddDataSource("DataSourceMajorDivisionSetKey", majorDivisionSetKey);
        }

        public void AddBodyPatrs(BodyPartsSetKey bodyPartsSetKey)
        {
            AddDataSource("DataSourceBodyPartsSetKey", bodyPartsSetKey);
        }
    }

    public class MajorDivisionSetKey : DataSource, IMajorDivisionSetKey
    {
        public string MajorDivisionSetKeyId
        {
            get { return (string)GetValue("unknownMajorID"); }
            set { SetValue("unknownMajorID", value); }
        }

        public string MajorDivisionSetKeyName
        {
            get { return (string)GetValue("00311002"); }
            set { SetValue("00311002", value); }
        }

        public void AddGroupSetKey(GroupSetKey groupSetKey)
        {
            AddDataSource("DataSourceGroupSetKey", groupSetKey);
        }
    }

    public class GroupSetKey : DataSource, IGroupSetKey
    {
        public string GroupSetKeyId
        {
            get { return (string)GetValue("unknownGroupID"); }
            set { SetValue("unknownGroupID", value); }
        }

        public string GroupSetKeyName
        {
            get { return (string)GetValue("00311003"); }
            set { SetValue("00311003", value); }
        }

        public void AddSetKeyNumber(SetKeyNumber setKeyNumber)
        {
            AddDataSource("DataSourceSetKeyNumber", setKeyNumber);
        }
    }

    public class SetKeyNumber : DataSource, ISetKeyNumber
    {
        public string SetKeyId
        {
            get { return (string)GetValue("00311001"); }
            set { SetValue("00311001", value); }
        }

        public string SetKeyName
        {
            get { return (string)GetValue("00311004"); }
            set { SetValue("00311004", value); }
        }

        public string IQueBoyExpSetName
        {
            get { return (string)GetValue("IQBoySetName"); }
            set { SetValue("IQBoySetName", value); }
        }

        public string IconNumber
        {
            get { return (string)GetValue("IconNumber"); }
            set { SetValue("IconNumber", value); }
        }

        public string RISCode
        {
            get { return (string)GetValue("unknownRISCode"); }
            set { SetValue("unknownRISCode", value); }
        }

        public void AddConditionKeyNumber(ConditionKeyNumber conditionKeyNumber)
        {
            AddDataSource("DataSourceConditionKeyNumber", conditionKeyNumber);
        }
    }

    public class ConditionKeyNumber : DataSource, IConditionKeyNumber
    {
        public string ConditionKeyId
        {
            get { return (string)GetValue("ConditionKeyId"); }
            set { SetValue("ConditionKeyId", value); }
        }

        public string ConditionKeyGroupName
        {
            get { return (string)GetValue("ConditionKeyGroupName"); }
            set { SetValue("ConditionKeyGroupName", value); }
        }

        public string ConditionKeyName
        {
            get { return (string)GetValue("ConditionKeyName"); }
            set { SetValue("ConditionKeyName", value); }
        }
    }

    public class BodyPartsSetKey : DataSource
    {
        public string BosyPartsSetKeyId
        {
            get { return (string)GetValue("DataSourceBodyPartsSetKeyId"); }
            set { SetValue("DataSourceBodyPartsSetKeyId", value); }
        }

        public string BosyPartsSetKeyName
        {
            get { return (string)GetValue("DataSourceBodyPartsSetKeyName"); }
            set { SetValue("DataSourceBodyPartsSetKeyName", value); }
        }

        public void AddMajorDivisionSetKey(MajorDivisionSetKey majorDivisionSetKey)
        {
            AddDataSource("DataSourceMajorDivisionSetKey", majorDivisionSetKey);
        }
    }

    public interface IExposureConditionDetail
    {
    }

    /// <summary>An exposure condition (.exp) or image header (.ihd): the values under their tags.</summary>
    public class ExposureConditionDetail : DataSource, IExposureConditionDetail
    {
        public opd opdh_1 { get { return FirstDataSource<opd>("00311020"); } }
        public opd opdh_2 { get { return FirstDataSource<opd>("00311021"); } }
        public opd opdh_3 { get { return FirstDataSource<opd>("00311022"); } }
        public opd opdh_4 { get { return FirstDataSource<opd>("00311023"); } }
        public opd opdp_1 { get { return FirstDataSource<opd>("00311028"); } }
    }
}
