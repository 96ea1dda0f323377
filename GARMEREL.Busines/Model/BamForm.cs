/*
 * Plain holder for one name/value pair with no checks or defaults, so both properties read null
 * until set.
 */
namespace GARMEREL.Busines.Model{
	/// <summary>
	/// 对象实体类
	/// </summary>
	public class BamForm{
        private string m_BF_Name;
        private string m_BF_Value;
        public string BF_Name
        {
            get { return m_BF_Name; }
            set { m_BF_Name = value; }
        }
        public string BF_Value
        {
            get { return m_BF_Value; }
            set { m_BF_Value = value; }
        }
    }
}
