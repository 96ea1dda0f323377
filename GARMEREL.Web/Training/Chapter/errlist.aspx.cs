/*
 * Shows the current user's wrong-question history grouped by courseware type. It reads the user's
 * XML file under ~/Resources/ExamXml and collects the queKey attribute of every /Exam/ErrQuesion
 * node. It loads those questions and counts them per CoursewareType_CtName. The counts are written
 * into cishu as list items that call the client cishu function with the type name. When the file
 * or the nodes are absent, cishu holds a single item with the localized Null text. HanZiSort is a
 * separate helper that copies a Hashtable into a DataView ordered by key descending.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using RM.Common.DotNetFile;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using System.Collections.Generic;


namespace GARMEREL.Web.Training.Chapter
{
    public partial class errlist : System.Web.UI.Page
    {
        /// <summary>
        /// User id naming the XML file. It is read from the session only while it is still empty.
        /// </summary>
        public string userid = "";
        /// <summary>
        /// HTML list items produced by GetErrList for output on the page.
        /// </summary>
        public string cishu = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is built only on the first request, not on postbacks.
            if (!this.Page.IsPostBack)
            {
                GetErrList();
            }
        }
        /// <summary>
        /// 错题历史列表（1近期,分类）
        /// </summary>
        public void GetErrList()
        {
            // A userid already set is kept. Otherwise it comes from the session user, and it stays
            // empty if there is none.
            if (string.IsNullOrEmpty(userid))
            {
                var sessionUser = RequestSession.GetSessionUser();
                if (sessionUser != null)
                {
                    userid = Convert.ToString(sessionUser.UserId);
                }
            }

            // hss counts questions per type name; htvalue maps each queKey to its node's inner
            // text.
            Hashtable hss = new Hashtable();
            Hashtable htvalue = new Hashtable();
            if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
            {
                XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                XmlNode node = xmlDoc.DocumentElement;
                XmlNodeList erroQue = node.SelectNodes("/Exam/ErrQuesion");
                if (erroQue != null && erroQue.Count > 0)
                {
                    //为了操作的中文存储，选择Hashtable来做记录操作
                    string[] strSqlWhere = new string[erroQue.Count];
                    for (int i = 0; i < erroQue.Count; i++)
                    {
                        // Keys are single-quoted and later joined with commas, e.g. keys A and B
                        // give 'A','B' for the question query.
                        strSqlWhere[i] = string.Format("'{0}'", erroQue[i].Attributes["queKey"].Value);
                        string strValue = erroQue[i].InnerText;
                        // Hashtable.Add throws ArgumentException if two ErrQuesion nodes carry the
                        // same queKey.
                        htvalue.Add(erroQue[i].Attributes["queKey"].Value, strValue);
                    }
                    IList<PRINOVIO_Questions> recordsModel = ADOTKS_Questions.GetErrorQuesListByWhere2(string.Join(",", strSqlWhere));
                    // When the query returns no questions, cishu stays empty rather than showing
                    // the Null item.
                    if (recordsModel != null && recordsModel.Count > 0)
                    {
                        foreach (PRINOVIO_Questions model in recordsModel)
                        {
                            // The first question of a type stores the string "1" and later ones
                            // store an int, e.g. three questions of type X give "1", then 2, then
                            // 3. ToString below reads either form.
                            if (!hss.ContainsKey(model.CoursewareType_CtName))
                            {
                                hss.Add(model.CoursewareType_CtName, "1");
                            }
                            else
                            {
                                hss[model.CoursewareType_CtName] = Convert.ToInt32(hss[model.CoursewareType_CtName]) + 1;
                            }
                        }
                        // Hashtable enumeration order is unspecified, so the types appear in no
                        // set order.
                        foreach (DictionaryEntry dean in hss)
                        {
                            // Each item shows the type name, its count and the localized
                            // ChapterList_ti word.
                            this.cishu += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:cishu('" + dean.Key.ToString() + "');\">" + dean.Key.ToString() + "( " + dean.Value.ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></li>";
                        }
                    }
                }
                else
                {
                    // The file exists but has no ErrQuesion nodes.
                    this.cishu = "<li><span>" + LanguageHelper.GetKey("Null") + "</span></li>";
                }

            }
            else
            {
                // No XML file exists for this user.
                this.cishu = "<li><span>" + LanguageHelper.GetKey("Null") + "</span></li>";
            }
        }
        /// <summary>
        /// 编写比较器HanZiSort()对Hashtalbe中的汉字按拼音排序 
        /// </summary>
        /// <param name="ht">放要排序HashTable</param>
        /// <returns></returns>
        public static DataView HanZiSort(Hashtable ht)
        {
            // Both columns are untyped, so keys and values are stored as their string forms.
            DataTable dt = new DataTable();
            dt.Columns.Add("key");
            dt.Columns.Add("value");
            IDictionaryEnumerator id = ht.GetEnumerator();
            //把键值添加入DataTable中
            while (id.MoveNext())
            {
                DataRow dr = dt.NewRow();
                dr["key"] = id.Key.ToString();
                dr["value"] = id.Value.ToString();
                dt.Rows.Add(dr);
            }
            //对表格按键进行排序 
            DataView dv = dt.DefaultView;
            // The view is ordered by the key text in descending order; rows themselves are not
            // moved.
            dv.Sort = "key desc";//Desc 降序 
            //返回值以dataview形式返回 
            return dv;
        }
    }
}
