/*
 * Carries one Affichet record as plain data: each private field is read and written only through
 * its matching property, with no validation or side effects, and [Serializable] lets the runtime
 * serializer copy every field, Affichet_UserGroup included.
 */
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_Affichet:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PRINOVIO_Affichet
	{
		public PRINOVIO_Affichet()
		{}
		#region Model
		private string affichet_Id;
		private string affichet_Name;
		/// <summary>
		/// A DateTime cannot be null; until assigned it holds DateTime.MinValue, which callers get
		/// back as a real value.
		/// </summary>
		private DateTime affichet_Date;
		private string affichet_Content;
		private string affichet_UserId;
		private string affichet_UserName;
		/// <summary>
		/// Starts at 0 on every new instance; the class gives no meaning to any value and accepts
		/// any integer.
		/// </summary>
		private int deleteMark;
		public string Affichet_Id
		{
			set{ affichet_Id=value;}
			get{return affichet_Id;}
		}
		public string Affichet_Name
		{
			set{ affichet_Name=value;}
			get{return affichet_Name;}
		}
		public DateTime Affichet_Date
		{
			set{ affichet_Date=value;}
			get{return affichet_Date;}
		}
		public string Affichet_Content
		{
			set{ affichet_Content=value;}
			get{return affichet_Content;}
		}
		public string Affichet_UserId
		{
			set{ affichet_UserId=value;}
			get{return affichet_UserId;}
		}
		public string Affichet_UserName
		{
			set{ affichet_UserName=value;}
			get{return affichet_UserName;}
		}
		public int DeleteMark
		{
			set{ deleteMark=value;}
			get{return deleteMark;}
		}
		#endregion Model

        private string affichet_UserGroup;
        public string Affichet_UserGroup
        {
            get { return affichet_UserGroup; }
            set { affichet_UserGroup = value; }
        }

	}
}
