/*
 * Holds one Interacts record as plain data plus three object references that sit beside the
 * matching id and name strings. Nothing links a reference to its id: setting Interacts_AnswerId
 * leaves Interacts_AnswerMember as it was, and the reverse, so callers must keep each pair
 * consistent themselves. Every property only stores and returns what was last assigned.
 */
using GARMEREL.Member.Models;
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_Interacts:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PRINOVIO_Interacts
	{
		public PRINOVIO_Interacts()
		{}
		#region Model
		private string interacts_ItId;
		private DateTime interacts_Datetime;
		private string interacts_CsId;
		private string interacts_AnswerId;
		private string interacts_AnswerName;
		private string interacts_ToAnswerId;
		private string interacts_ToAnswerName;
		/// <summary>
		/// Stored as an int, not a bool, so any integer is accepted; nothing here limits it to 0
		/// and 1.
		/// </summary>
		private int interacts_IsRead;
		private int deleteMark;
		private string shares_AnswerContext;
		/// <summary>
		/// A float keeps about seven significant digits, so large values round, e.g. 16777217 is
		/// stored as 16777216.
		/// </summary>
		private float playTime;
		private string coursewareDetail_CdId;
		private string interacts_ToItId;
		private string part;
		public string Interacts_ItId
		{
			set{ interacts_ItId=value;}
			get{return interacts_ItId;}
		}
		public DateTime Interacts_Datetime
		{
			set{ interacts_Datetime=value;}
			get{return interacts_Datetime;}
		}
		public string Interacts_CsId
		{
			set{ interacts_CsId=value;}
			get{return interacts_CsId;}
		}
		public string Interacts_AnswerId
		{
			set{ interacts_AnswerId=value;}
			get{return interacts_AnswerId;}
		}
		public string Interacts_AnswerName
		{
			set{ interacts_AnswerName=value;}
			get{return interacts_AnswerName;}
		}
		public string Interacts_ToAnswerId
		{
			set{ interacts_ToAnswerId=value;}
			get{return interacts_ToAnswerId;}
		}
		public string Interacts_ToAnswerName
		{
			set{ interacts_ToAnswerName=value;}
			get{return interacts_ToAnswerName;}
		}
		public int Interacts_IsRead
		{
			set{ interacts_IsRead=value;}
			get{return interacts_IsRead;}
		}
		public int DeleteMark
		{
			set{ deleteMark=value;}
			get{return deleteMark;}
		}
		public string Shares_AnswerContext
		{
			set{ shares_AnswerContext=value;}
			get{return shares_AnswerContext;}
		}
		public float PlayTime
		{
			set{ playTime=value;}
			get{return playTime;}
		}
		public string CoursewareDetail_CdId
		{
			set{ coursewareDetail_CdId=value;}
			get{return coursewareDetail_CdId;}
		}
		public string Interacts_ToItId
		{
			set{ interacts_ToItId=value;}
			get{return interacts_ToItId;}
		}
		public string Part
		{
			set{ part=value;}
			get{return part;}
		}

		#endregion Model
		/// <summary>
		/// Serializing an instance with the runtime serializer walks into any non-null Member_Main
		/// or PRINOVIO_Courseware it holds, so those types must be serializable too whenever these
		/// are set.
		/// </summary>
		private Member_Main interacts_AnswerMember;
		public Member_Main Interacts_AnswerMember
		{
			get { return interacts_AnswerMember; }
			set { interacts_AnswerMember = value; }
		}

		private Member_Main interacts_ToAnswerMember;
		public Member_Main Interacts_ToAnswerMember
		{
			get { return interacts_ToAnswerMember; }
			set { interacts_ToAnswerMember = value; }
		}

		/// <summary>
		/// The property has the same name as its type; C# allows this and resolves
		/// PRINOVIO_Courseware to the type or the property by context.
		/// </summary>
		private PRINOVIO_Courseware courseware;
		public PRINOVIO_Courseware PRINOVIO_Courseware
		{
			get { return courseware; }
			set { courseware = value; }
		}
	}
}
