/*
 * Holds one photo record as a plain serializable object. Each of its six private fields is exposed
 * by a property whose getter and setter only read and write that field. There is no validation and
 * no default beyond the language's own: null strings, 0 for the sort value and DateTime.MinValue
 * for the date.
 */
using System;
using System.Web;
namespace CalroTra.Models
{
    /// <summary>
    /// Base_AppendPhoto 的摘要说明
    /// </summary>
    [Serializable]
    public class Base_AppendPhoto
    {
        private string appendPhoto_ID;
        private string appendPhoto_Key;
        private string appendPhoto_Path;
        private int appendPhoto_Sort;
        private string appendPhoto_ObjID;
        /// <summary>
        /// The field and its property both spell the name as appendPhot_/AppendPhot_CreateDate, so
        /// any reference to the property must use that exact spelling.
        /// </summary>
        private DateTime appendPhot_CreateDate;
        public string AppendPhoto_ID
        {
            get { return appendPhoto_ID; }
            set { appendPhoto_ID = value; }
        }

        public string AppendPhoto_Key
        {
            get { return appendPhoto_Key; }
            set { appendPhoto_Key = value; }
        }

        public string AppendPhoto_Path
        {
            get { return appendPhoto_Path; }
            set { appendPhoto_Path = value; }
        }

        public int AppendPhoto_Sort
        {
            get { return appendPhoto_Sort; }
            set { appendPhoto_Sort = value; }
        }

        public string AppendPhoto_ObjID
        {
            get { return appendPhoto_ObjID; }
            set { appendPhoto_ObjID = value; }
        }

        public DateTime AppendPhot_CreateDate
        {
            get { return appendPhot_CreateDate; }
            set { appendPhot_CreateDate = value; }
        }
    }
}
