/*
 * Holds one Schedule record linking a user id and name to a courseware id and name, plus numeric
 * and text fields; properties only store and return values.
 */
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_Schedule:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PRINOVIO_Schedule
	{
		public PRINOVIO_Schedule()
		{}
		#region Model
		private string schedule_ID;
		/// <summary>
		/// The backing fields are spelled uSER_ID and uSER_Name, so anything keyed on field names,
		/// such as the runtime serializer, uses these spellings rather than the property names.
		/// </summary>
		private string uSER_ID;
		private string uSER_Name;
		/// <summary>
		/// Both the courseware id and its name are stored; nothing here keeps the name in step with
		/// the id.
		/// </summary>
		private string courseware_CsID;
		private string courseware_CsName;
		private int schedule_Time;
		/// <summary>
		/// Schedule_Fen is a double while Schedule_Time and Schedule_Exam are ints, so only
		/// Schedule_Fen keeps fractions.
		/// </summary>
		private double schedule_Fen;
		private int schedule_Exam;
		private string schedule_Process;
		public string Schedule_ID
		{
			set{ schedule_ID=value;}
			get{return schedule_ID;}
		}
		public string USER_ID
		{
			set{ uSER_ID=value;}
			get{return uSER_ID;}
		}
		public string USER_Name
		{
			set{ uSER_Name=value;}
			get{return uSER_Name;}
		}
		public string Courseware_CsID
		{
			set{ courseware_CsID=value;}
			get{return courseware_CsID;}
		}
		public string Courseware_CsName
		{
			set{ courseware_CsName=value;}
			get{return courseware_CsName;}
		}
		public int Schedule_Time
		{
			set{ schedule_Time=value;}
			get{return schedule_Time;}
		}
		public double Schedule_Fen
		{
			set{ schedule_Fen=value;}
			get{return schedule_Fen;}
		}
		public int Schedule_Exam
		{
			set{ schedule_Exam=value;}
			get{return schedule_Exam;}
		}
		public string Schedule_Process
		{
			set{ schedule_Process=value;}
			get{return schedule_Process;}
		}
		#endregion Model

        /// <summary>
        /// Schedule_LastDate is DateTime.MinValue until assigned.
        /// </summary>
        private DateTime schedule_LastDate;
        public DateTime Schedule_LastDate
        {
            get { return schedule_LastDate; }
            set { schedule_LastDate = value; }
        }
    }
}
