/*
 * Represents one detail entry of a courseware as a serializable holder. Each private field is
 * wrapped by a property that reads and writes it without checks. An auto-property can also carry a
 * related PRINOVIO_Courseware object. The string CoursewareDetail_CsId and that object are
 * separate, so filling one does not fill the other.
 */
using System;
using System.Web;

namespace CalroTra.Models
{
	/// <summary>
	/// PRINOVIO_CoursewareDetail 的摘要说明
	/// </summary>
	[Serializable]
	public class PRINOVIO_CoursewareDetail
	{
		private string _coursewaredetail_cdid;
		private string _coursewaredetail_name;
		private string _coursewaredetail_fileresource;
		private string _coursewaredetail_context;
		private DateTime _coursewaredetail_createdate;
		private int _coursewaredetail_cddate;
		private string _coursewaredetail_discription;
		/// <summary>
		/// File size is an int, so it tops out at int.MaxValue (2,147,483,647). This class does not
		/// define the unit of the value.
		/// </summary>
		private int _coursewaredetail_filesize;
		private string _coursewaredetail_filepostfix;
		private int _coursewaredetail_watchcount;
		private string _coursewaredetail_lastmembername;
		/// <summary>
		/// DeleteMark is a string here, unlike the int delete flags on the other models in this
		/// namespace, so comparisons against it must use string values.
		/// </summary>
		private string _deletemark;
		private string _coursewaredetail_csid;
		private string _coursewaredetail_chapters;
		private string _coursewaredetail_trysess;
		/// <summary>
		/// Sort order is an int that defaults to 0, so entries whose sort was never set all share 0
		/// and compare equal.
		/// </summary>
		private int _coursewaredetail_sort;
		/// <summary>
		/// The field and the property drop the l from Detail (CoursewareDetai_LibId), so code that
		/// refers to them must use that spelling.
		/// </summary>
		private string _coursewaredetai_libid;
		public string CoursewareDetail_CdId
		{
			get{ return _coursewaredetail_cdid;}
			set{ _coursewaredetail_cdid=value;}
		}
		public string CoursewareDetail_Name
		{
			get{ return _coursewaredetail_name;}
			set{ _coursewaredetail_name=value;}
		}
		public string CoursewareDetail_FileResource
		{
			get{ return _coursewaredetail_fileresource;}
			set{ _coursewaredetail_fileresource=value;}
		}
		public string CoursewareDetail_Context
		{
			get{ return _coursewaredetail_context;}
			set{ _coursewaredetail_context=value;}
		}
		public DateTime CoursewareDetail_CreateDate
		{
			get{ return _coursewaredetail_createdate;}
			set{ _coursewaredetail_createdate=value;}
		}
		public int CoursewareDetail_CdDate
		{
			get{ return _coursewaredetail_cddate;}
			set{ _coursewaredetail_cddate=value;}
		}
		public string CoursewareDetail_Discription
		{
			get{ return _coursewaredetail_discription;}
			set{ _coursewaredetail_discription=value;}
		}
		public int CoursewareDetail_FileSize
		{
			get{ return _coursewaredetail_filesize;}
			set{ _coursewaredetail_filesize=value;}
		}
		public string CoursewareDetail_FilePostfix
		{
			get{ return _coursewaredetail_filepostfix;}
			set{ _coursewaredetail_filepostfix=value;}
		}
		public int CoursewareDetail_WatchCount
		{
			get{ return _coursewaredetail_watchcount;}
			set{ _coursewaredetail_watchcount=value;}
		}
        public int CoursewareDetail_Sort
        {
            get { return _coursewaredetail_sort; }
            set { _coursewaredetail_sort = value; }
        }
        public string CoursewareDetail_LastMemberName
		{
			get{ return _coursewaredetail_lastmembername;}
			set{ _coursewaredetail_lastmembername=value;}
		}
		public string DeleteMark
		{
			get{ return _deletemark;}
			set{ _deletemark=value;}
		}
		public string CoursewareDetail_CsId
		{
			get{ return _coursewaredetail_csid;}
			set{ _coursewaredetail_csid=value;}
		}
		public string CoursewareDetail_Chapters
		{
			get{ return _coursewaredetail_chapters;}
			set{ _coursewaredetail_chapters=value;}
		}
		public string CoursewareDetail_TrySess
		{
			get{ return _coursewaredetail_trysess;}
			set{ _coursewaredetail_trysess=value;}
		}
		public string CoursewareDetai_LibId
		{
			get{ return _coursewaredetai_libid;}
			set{ _coursewaredetai_libid=value;}
		}
        public PRINOVIO_Courseware PRINOVIO_Courseware { get; set; }
	}
}
