/*
 * Plain data holder with an info number, two string arrays, Option and Qid, and a cid. Each
 * property only reads or writes its backing field, with no checks or defaults, so the arrays stay
 * null until set.
 */
using System.Web;

namespace GARMEREL.Web.jiabi
{
    public class Que_Obj
    {
        private string info_num;
        public string Info_num
        {
            get { return info_num; }
            set { info_num = value; }
        }
        private string[] option;
        /// <summary>
        ///option数组
        /// </summary>
        public string[] Option
        {
            get { return option; }
            set { option = value; }
        }
        private string[] qid;
        /// <summary>
        ///qid数组
        /// </summary>
        public string[] Qid
        {
            get { return qid; }
            set { qid = value; }
        }
        private string cid;
        /// <summary>
        /// cid嘉宾id
        /// </summary>
        public string Cid
        {
            get { return cid; }
            set { cid = value; }
        }
    }





}
