using System.Collections.Generic;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
	// 小分類　Start

	public class ExpSetName
	{
		/// <summary>
		/// Getter And Setter to ExSetCategoryList Property
		/// </summary>
		private List<ExpSetCategory> _expSetCategoryList;
        /// <summary>
        /// Top of the exam set hierarchy: category, class, group, exam set, then key codes.
        /// </summary>
        public List<ExpSetCategory> ExpSetCategoryList
        {
            get { return _expSetCategoryList; }
            set { _expSetCategoryList = value; }
        }
	}

	/// OrganCategory
	public class ExpSetCategory
	{
		/// <summary>
		/// Getter And Setter to Number Property
		/// </summary>
		private int _number;
		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>
		/// Getter And Setter to Name Property
		/// </summary>
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Getter And Setter to List Property
		/// </summary>
		private List<ExpSetClass> _expSetClassList;
		/// <summary>
		/// Classes under this category; null until set, as no list is created.
		/// </summary>
		public List<ExpSetClass> List
		{
			get { return _expSetClassList; }
			set { _expSetClassList = value; }
		}

		/// <summary>
		/// Getter And Setter to BodyPartList Property
		/// </summary>
		private List<BodyPart> _bodyPartList;
		/// <summary>
		/// Body parts are held beside the class list at the category level.
		/// </summary>
		public List<BodyPart> BodyPartList
		{
			get { return _bodyPartList; }
			set { _bodyPartList = value; }
		}
	}

	// OrganClass
	public class ExpSetClass
	{
		/// <summary>
		/// Getter And Setter to Number Property
		/// </summary>
		private int _number;
		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>
		/// Getter And Setter to Name Property
		/// </summary>
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Getter And Setter to List Property
		/// </summary>
		private List<ExpSetGroup> _expSetGroupList;
		/// <summary>
		/// Groups under this class; null until set.
		/// </summary>
		public List<ExpSetGroup> List
		{
			get { return _expSetGroupList; }
			set { _expSetGroupList = value; }
		}
	}

	// OrganGroup
	public class ExpSetGroup
	{
		/// <summary>
		/// Getter And Setter to Number Property
		/// </summary>
		private int _number;
		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>
		/// Getter And Setter to Name Property
		/// </summary>
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Getter And Setter to List Property
		/// </summary>
		private List<ExpSet> _expSetList;
		/// <summary>
		/// Exam sets under this group; null until set.
		/// </summary>
		public List<ExpSet> List
		{
			get { return _expSetList; }
			set { _expSetList = value; }
		}
	}

	/// <summary>
	/// Exam tag model class.
	/// </summary>
	public class ExpSet
	{
		#region Variables.

		/// <summary>
		/// Getter And Setter to Number Property
		/// </summary>
		private int _number;
		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>
		/// Getter And Setter to Name Property
		/// </summary>
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Getter And Setter to IQueBoyExpSetName Property
		/// </summary>
		private string _iqBoyExpSetName;
		public string IQueBoyExpSetName
		{
			get { return this._iqBoyExpSetName; }
			set { this._iqBoyExpSetName = value; }
		}

		/// <summary>
		///  Getter And Setter to IconNumber
		/// </summary>
		private string _iconNumber;
		/// <summary>
		/// Kept as a string, so leading zeros or non-numeric values survive serialization.
		/// </summary>
		public string IconNumber
		{
			get { return _iconNumber; }
			set { _iconNumber = value; }
		}

		/// <summary>
		/// Getter And Setter to List Property
		/// </summary>
		private List<ExpKeyCode> _expKeyCodeList;
		/// <summary>
		/// Key codes for this set; the leaf level of the hierarchy.
		/// </summary>
		public List<ExpKeyCode> List
		{
			get { return _expKeyCodeList; }
			set { _expKeyCodeList = value; }
		}

		/// <summary>
		///  Getter And Setter to MappedCode
		/// </summary>
		private string _mappedCode;
		public string MappedCode
		{
			get { return _mappedCode; }
			set { _mappedCode = value; }
		}

		#endregion
	}

	// 小分類　End
}
