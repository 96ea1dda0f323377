/*
 * Holds one ResourceLibrary record as plain data. Every property but Resource_TypeName stores and
 * returns its field unchanged; that getter passes the value through Convert.IsDBNull first. The
 * class carries no [Serializable] attribute, so the runtime binary serializer rejects its
 * instances with a SerializationException.
 */
using System;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_ResourceLibrary:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class PRINOVIO_ResourceLibrary
	{
		public PRINOVIO_ResourceLibrary()
		{}
		#region Model
		private string resource_ID;
		private string resource_Name;
		private string resource_Dis;
		private string resource_Url;
		/// <summary>
		/// An int caps the size at 2,147,483,647 in whatever unit callers store, and a negative
		/// value is kept as given.
		/// </summary>
		private int resource_FileSize;
		private string resource_FilePostfix;
		private string resource_TypeID;
		private string resource_TypeName;
		private string resource_UserId;
		private string resource_UserName;
		/// <summary>
		/// The three counters are plain ints with no increment logic here; callers read, change and
		/// write them back, and in default unchecked code a value past int.MaxValue wraps to a
		/// negative number.
		/// </summary>
		private int resource_UseCount;
		private int resource_DownCount;
		private int resource_DownCredit;
		private DateTime resource_Date;
		/// <summary>
		/// Resource_IsShow is an int with no range check; any integer is kept.
		/// </summary>
		private int resource_IsShow;
		private int deleteMark;
		public string Resource_ID
		{
			set{ resource_ID=value;}
			get{return resource_ID;}
		}
		public string Resource_Name
		{
			set{ resource_Name=value;}
			get{return resource_Name;}
		}
		public string Resource_Dis
		{
			set{ resource_Dis=value;}
			get{return resource_Dis;}
		}
		public string Resource_Url
		{
			set{ resource_Url=value;}
			get{return resource_Url;}
		}
		public int Resource_FileSize
		{
			set{ resource_FileSize=value;}
			get{return resource_FileSize;}
		}
		public string Resource_FilePostfix
		{
			set{ resource_FilePostfix=value;}
			get{return resource_FilePostfix;}
		}
		public string Resource_TypeID
		{
			set{ resource_TypeID=value;}
			get{return resource_TypeID;}
		}
		public string Resource_TypeName
		{
			set{ resource_TypeName=value;}
			get{
                // Convert.IsDBNull is true only for DBNull.Value, so a null field is returned as
                // null here, not as an empty string.
                if (Convert.IsDBNull(resource_TypeName))
                    return "";
                else
                    return resource_TypeName;
            }
		}
		public string Resource_UserId
		{
			set{ resource_UserId=value;}
			get{return resource_UserId;}
		}
		public string Resource_UserName
		{
			set{ resource_UserName=value;}
			get{return resource_UserName;}
		}
		public int Resource_UseCount
		{
			set{ resource_UseCount=value;}
			get{return resource_UseCount;}
		}
		public int Resource_DownCount
		{
			set{ resource_DownCount=value;}
			get{return resource_DownCount;}
		}
		public int Resource_DownCredit
		{
			set{ resource_DownCredit=value;}
			get{return resource_DownCredit;}
		}
		public DateTime Resource_Date
		{
			set{ resource_Date=value;}
			get{return resource_Date;}
		}
		public int Resource_IsShow
		{
			set{ resource_IsShow=value;}
			get{return resource_IsShow;}
		}
		public int DeleteMark
		{
			set{ deleteMark=value;}
			get{return deleteMark;}
		}
		#endregion Model

        /// <summary>
        /// Declared outside the Model region but behaves like the other ints: 0 until assigned.
        /// </summary>
        private int resource_Code;
        public int Resource_Code
        {
            get { return resource_Code; }
            set { resource_Code = value; }
        }
    }
}
