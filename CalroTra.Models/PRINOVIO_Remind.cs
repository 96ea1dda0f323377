/*
 * Holds one Remind record as plain data; every property just stores and returns its field,
 * including Rem_Type declared after the Model region.
 */
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_Remind:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PRINOVIO_Remind
	{
		public PRINOVIO_Remind()
		{}
		#region Model
		private string rem_ID;
		private string rem_GetUserID;
		private string rem_ToMemberID;
		/// <summary>
		/// Rem_Status and Rem_Type are plain ints defaulting to 0; the class assigns no meaning to
		/// their values and accepts any integer.
		/// </summary>
		private int rem_Status;
		private string rem_Context;
		/// <summary>
		/// Until set, Rem_Date is DateTime.MinValue, not null.
		/// </summary>
		private DateTime rem_Date;
		private int deletemark;
		public string Rem_ID
		{
			set{ rem_ID=value;}
			get{return rem_ID;}
		}
		public string Rem_GetUserID
		{
			set{ rem_GetUserID=value;}
			get{return rem_GetUserID;}
		}
		public string Rem_ToMemberID
		{
			set{ rem_ToMemberID=value;}
			get{return rem_ToMemberID;}
		}
		public int Rem_Status
		{
			set{ rem_Status=value;}
			get{return rem_Status;}
		}
		public string Rem_Context
		{
			set{ rem_Context=value;}
			get{return rem_Context;}
		}
		public DateTime Rem_Date
		{
			set{ rem_Date=value;}
			get{return rem_Date;}
		}
		public int Deletemark
		{
			set{ deletemark=value;}
			get{return deletemark;}
		}
		#endregion Model

        private int rem_Type;
        public int Rem_Type
        {
            get { return rem_Type; }
            set { rem_Type = value; }
        }
    }
}
