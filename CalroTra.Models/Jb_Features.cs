/*
 * Holds one feature entry as a serializable set of properties without logic: its key, a linked
 * currency ID, a name, a delete mark and a sort position.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class Jb_Features
    {
        private string feat_id;
        /// <summary>
        /// 主键
        /// </summary>
        public string Feat_id
        {
            get { return feat_id; }
            set { feat_id = value; }
        }

        /// <summary>
        /// Currency_id is stored as a string reference, and nothing here checks it against another
        /// record.
        /// </summary>
        private string currency_id;
         /// <summary>
        /// 货币ID
         /// </summary>
        public string Currency_id
        {
            get { return currency_id; }
            set { currency_id = value; }
        }

        private string feat_Name;
        /// <summary>
        /// 背景名
        /// </summary>
        public string Feat_Name
        {
            get { return feat_Name; }
            set { feat_Name = value; }
        }
        private int deleteMark;
        /// <summary>
        /// 删除标记
        /// </summary>   
        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }

        /// <summary>
        /// FeatSort is a plain int that defaults to 0, so ordering and ties are left to whatever
        /// code does the sorting.
        /// </summary>
        private int featSort;
        /// <summary>
        /// 排序
        /// </summary>
        public int FeatSort
        {
            get { return featSort; }
            set { featSort = value; }
        }  
    }
}
