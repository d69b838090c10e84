
/*
 * Holds string keys naming the items of the exam-tag maker and user masters. Several values equal
 * the literal keys ExpMasterNameInfo passes to GetValue and SetValue, so changing a value here
 * without changing those literals breaks the match.
 */
namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
	/// <summary>
	/// Item code for exam tag editor master (user master and maker master).
	/// </summary>
	public static class ExamTagItemCodeUserMaster
	{
		#region Maker

		public const string BodyPartsSetKeyId = "DataSourceBodyPartsSetKeyId";
		public const string BodyPartsSetKeyName = "DataSourceBodyPartsSetKeyName";
		public const string ConditionKeyId = "ConditionKeyId";
		/// <summary>
		/// The value, not the constant name, is the key ExpMasterNameInfo uses for
		/// ConditionKeyBodyPartName.
		/// </summary>
		public const string ConditionKeyBodyPartName = "DataSourceBodyPartName";
		public const string ConditionKeyGroupName = "ConditionKeyGroupName";
		public const string ConditionKeyName = "ConditionKeyName";
		public const string DataSourceBodyPartsSetKey = "DataSourceBodyPartsSetKey";
		public const string DataSourceConditionKeyNumber = "DataSourceConditionKeyNumber";
		public const string DataSourceGroupSetKey = "DataSourceGroupSetKey";
		public const string DataSourceMajorDivisionSetKey = "DataSourceMajorDivisionSetKey";
		public const string DataSourceOperationSetKey = "DataSourceOperationSetKey";
		public const string DataSourceSetKeyNumber = "DataSourceSetKeyNumber";

		#region Constants 
		/// <summary>
		/// Group set key.
		/// </summary>
		public const string GroupSetKeyId = "unknownGroupID";
		/// <summary>
		/// Each Id/Name pair here is a fixed default key and name for its set key.
		/// </summary>
		public const string GroupSetKeyName = "00311003";
		/// <summary>
		/// Major division setKey.
		/// </summary>
		public const string MajorDivisionSetKeyId = "unknownMajorID";
		public const string MajorDivisionSetKeyName = "00311002";
		// -------
		/// <summary>
		/// Operation setkey.
		/// </summary>
		public const string OperationSetKeyId = "unknownOpeID";
		public const string OperationSetKeyName = "unknownOpeName";
		// -------
		public const string RISCode = "unknownRISCode";
		/// <summary>
		/// Setkey number ※RIS code.
		/// </summary>
		public const string SetKeyId = "00311001";
		public const string SetKeyName = "00311004";
		#endregion
		public const string ConditionKeyIPPCodeMeaning = "IppCodeMeaning";
		public const string ConditionKeyIPPCodeDescription = "IppCodeDescription";
		public const string ConditionKeySubMasterCodeMeaning = "SubMasterCodeMeaning";
		/// <summary>
		/// Same key ExpMasterNameInfo stores RowState under.
		/// </summary>
		public const string ITEMCODE_ROWSTATE = "RowState";
		/// <summary>
		/// ExpMasterNameInfo stores an int link count under this key, and IsLinked is derived from
		/// it being above zero.
		/// </summary>
		public const string ITEMCODE_ISLINKED = "LinkedState";
		#endregion

		#region User

		public const string ExpSet_OpKey = "ExpSet_OpKey";
		public const string ExpSet_BodyPartID = "ExpSet_BodyPartID";
		public const string ExpSet_GroupID = "ExpSet_GroupID";
		public const string ExpSet_SetKeyID = "ExpSet_SetKeyID";
		public const string ExpSet_ConditionKeyId = "ExpSet_ConditionKeyId";
		public const string IconNumber = "IconNumber";
		/// <summary>
		/// Lookups use the value, which differs from the constant's name.
		/// </summary>
		public const string IQueBoyExpSetName = "IQBoySetName";

		#endregion

		#region Common
		/// <summary>
		/// ExpMasterNameInfo stores its array of edited flags under this key.
		/// </summary>
		public const string Modified_ItemCode = "IsModified";
		#endregion
	}
}
