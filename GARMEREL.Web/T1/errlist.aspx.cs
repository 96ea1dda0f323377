/*
 * Builds a list of links that counts a user's recorded wrong questions per courseware type name.
 * The questions come from a per-user XML file at ~/Resources/ExamXml/{userid}.xml, whose
 * ErrQuesion nodes carry queKey attributes. The matching questions are loaded by those keys and
 * tallied by type name, and the result is written as li items into the public cishu field for the
 * markup. This runs only on the first load, not on postbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Xml;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetFile;
namespace GARMEREL.Web.T1
{
    public class errlist : System.Web.UI.Page
    {
        protected HtmlForm form1;
        public string userid = "";
        public string cishu = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                GetErrList();
            }

        }

        public void GetErrList()
        { 
            // The user ID comes from the session only when it is still empty. With no session user
            // it stays "", and the path becomes ~/Resources/ExamXml/.xml.
            if (string.IsNullOrEmpty(userid))
            {
                var sessionUser = RM.Common.DotNetBean.RequestSession.GetSessionUser();
                if (sessionUser != null)
                {
                    userid = Convert.ToString(sessionUser.UserId);
                }
            }

            Hashtable ht = new Hashtable();
            Hashtable htQuestion = new Hashtable();
            //1.读取xml
            if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
            {
                XmlDocument doc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                XmlNode xn = doc.DocumentElement;
                // The absolute path matches only ErrQuesion elements directly under a root element
                // named Exam.
                XmlNodeList Questions = xn.SelectNodes("/Exam/ErrQuesion");
                if (Questions != null && Questions.Count > 0)
                {
                    string[] queKeys = new string[Questions.Count];
                    for (int i = 0; i < Questions.Count; i++)
                    {
                        // Each key is wrapped in single quotes so the join gives "'a','b'" for the
                        // lookup. A key that repeats makes htQuestion.Add throw, because Hashtable
                        // rejects duplicate keys.
                        queKeys[i] = string.Format("'{0}'", Questions[i].Attributes["queKey"].Value);
                        string strQuestion = Questions[i].InnerText;
                        htQuestion.Add(Questions[i].Attributes["queKey"].Value, strQuestion);
                    }
                    IList<PRINOVIO_Questions> PRINOVIO_QuestionList = ADOTKS_Questions.GetErrorQuesListByWhere2(string.Join(",", queKeys));
                    if (PRINOVIO_QuestionList != null && PRINOVIO_QuestionList.Count > 0)
                    {
                        foreach (PRINOVIO_Questions item in PRINOVIO_QuestionList)
                        {
                            if (!ht.ContainsKey(item.CoursewareType_CtName))
                            {
                                // The first hit stores the string "1", and later hits parse and
                                // store an int, e.g. three questions of type A go "1", 2, 3.
                                ht.Add(item.CoursewareType_CtName, "1");
                            }
                            else {
                                ht[item.CoursewareType_CtName] = Convert.ToInt32(ht[item.CoursewareType_CtName]) + 1;
                            }
                        }
                        // Hashtable enumeration order is not defined, so the links may not follow
                        // the query order.
                        foreach (DictionaryEntry item in ht)
                        {
                            cishu += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:cishu('" + item.Key.ToString() + "');\">" + item.Key.ToString() + "( " + item.Value.ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></li>";
                        }
                    }
                }
                else {
                    // The "Null" item appears when the file exists but has no ErrQuesion nodes. If
                    // nodes exist but the lookup returns nothing, cishu stays empty.
                    cishu = "<li><span>" + LanguageHelper.GetKey("Null") + "</span></li>";
                }

            }
            else
            {
                cishu = "<li><span>" + LanguageHelper.GetKey("Null") + "</span></li>";
            }

        

        }
    }
}
