/*
 * Holds one exam master name entry whose values are stored by string key in the DataSource base
 * through GetValue and SetValue. The keys match constants in ExamTagItemCodeUserMaster, so both
 * must change together. The constructor seeds a link count of zero, the Origin row state and sixty
 * edited flags. Clone copies the names, link count and row state, leaves DicomData empty and
 * starts fresh edited flags.
 */
using System;

using Dradevio.Platform.Frameworks.Datas;

using Dradevio.Consoles.DataAccessors.Datas.Orders;
using Dradevio.Consoles.Extenders.Interfaces;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
	public class ExpMasterNameInfo : DataSource , IExpMasterNameInfo, INameListBase, ICloneable
	{
		#region Constructor.
		public ExpMasterNameInfo() {
			LinkedItemCount = 0;
			RowState = ExamTagRowState.Origin;
			// Sixty flags, all false; Clone does not copy them, so a clone starts unedited.
			IsModified = new bool[60];
		}
		#endregion

		#region Dicom data.
		/// <summary>
		/// Get and Set Dicom data.
		/// </summary>
		public IExposureConditionDetail DicomData
		{
			get { return (IExposureConditionDetail)GetValue("DicomData"); }
			set { SetValue("DicomData", value); }
		}
		#endregion

		#region KeyID.
		/// <summary>
		/// KeyId.
		/// </summary>
		public string ConditionKeyId
		{
			get { return (string)GetValue("ConditionKeyId"); }
			set { SetValue("ConditionKeyId", value); }
		}
		#endregion
		#region DataSourceBodyPartName.
		/// <summary>
		/// DataSourceBodyPartName.
		/// </summary>
		public string ConditionKeyBodyPartName
		{
			get { return (string)GetValue("DataSourceBodyPartName"); }
			set { SetValue("DataSourceBodyPartName", value); }
		}
		#endregion
		#region GroupName.
		/// <summary>
		/// GroupName.
		/// </summary>
		public string ConditionKeyGroupName
		{
			get { return (string)GetValue("ConditionKeyGroupName"); }
			set { SetValue("ConditionKeyGroupName", value); }
		}
		#endregion
		#region KeyName.
		/// <summary>
		/// KeyName.
		/// </summary>
		public string ConditionKeyName
		{
			get { return (string)GetValue("ConditionKeyName"); }
			set { SetValue("ConditionKeyName", value); }
		}
		#endregion
		#region RowState.
		/// <summary>
		/// RowState. (Maker master only)
		/// </summary>
		public ExamTagRowState RowState
		{
			get {
				ExamTagRowState state = ExamTagRowState.Origin;
				try {
					// If the stored value cannot be unboxed to the enum, for example when nothing
					// is stored, the exception is logged and Origin is returned.
					state = (ExamTagRowState)GetValue("RowState"); 
				}
				catch (Exception ex) {
					state = ExamTagRowState.Origin;
                    Platform.Logger.Log(Dradevio.Platform.Frameworks.Creators.LogLevel.Error, 0, "ExamTagDE", string.Format("Error Log [{0}] : {1}====================>{1}{2}{1}<===================={1}", ex.Message, Environment.NewLine, ex.StackTrace), null);
				}
				return state;
			}
			set { SetValue("RowState", value); }
		}
		#endregion
		#region IsLinked.
		/// <summary>
		/// IsLinked.
		/// </summary>
		public bool IsLinked
		{
			get {
				bool isLinked = false;
				try {
					// Convert.ToInt32 turns a null stored value into 0, so an unset count reads as
					// not linked; a non-numeric value throws and is logged as false.
					isLinked = (this.LinkedItemCount > 0);
				}
				catch (Exception ex) {
					isLinked = false;
                    Platform.Logger.Log(Dradevio.Platform.Frameworks.Creators.LogLevel.Error, 0, "ExamTagDE", string.Format("Error Log [{0}] : {1}====================>{1}{2}{1}<===================={1}", ex.Message, Environment.NewLine, ex.StackTrace), null);
				}
				return isLinked; 
			}
		}
		#endregion
		#region LinkedItemCount
		/// <summary>
		/// LinkedItemCount.
		/// </summary>
		public int LinkedItemCount
		{
			// The count is stored under the LinkedState key, though that key's name reads like a
			// flag.
			get { return Convert.ToInt32(GetValue("LinkedState")); }
			set { SetValue("LinkedState", value); }
		}
		#endregion

		#region ICloneable メンバ

		public object Clone()
		{
			ExpMasterNameInfo newNameInfo = new ExpMasterNameInfo();
			newNameInfo.ConditionKeyId = this.ConditionKeyId;
			newNameInfo.ConditionKeyBodyPartName = this.ConditionKeyBodyPartName;
			newNameInfo.ConditionKeyGroupName = this.ConditionKeyGroupName;
			newNameInfo.ConditionKeyName = this.ConditionKeyName;
			newNameInfo.LinkedItemCount = this.LinkedItemCount;
			newNameInfo.RowState = this.RowState;
			// The clone does not share the source's DICOM detail.
			newNameInfo.DicomData = null;
			return newNameInfo;
		}

		#endregion

		#region Edited flag.
		/// <summary>
		/// Edited flag of items.
		/// </summary>
		public bool[] IsModified
		{
			get { return (bool[])GetValue("IsModified"); }
			set { SetValue("IsModified", value); }
		}
		#endregion
	}

}
