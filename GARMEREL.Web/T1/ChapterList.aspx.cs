/*
 * Serves a question-practice page and several small plain-text replies, chosen by the "action"
 * request value once a session user is present. It keeps a per-user XML file under
 * ~/Resources/ExamXml, named by user id. That file holds Chapte nodes keyed by queKey, which carry
 * answer counters, and ErrQuesion nodes, whose inner text ties a question key to a group. Question
 * lists come from ADOTKS_Questions, and each top-level question (FID "0" or empty) is rendered by
 * GetQuesionHtml. GetQuesionHtml recurses into child questions and calls GetOpHTML for option
 * lists. The results collect in the public QuestionHtml and SumCount fields, while indexStr
 * carries the displayed question number across every call in one request.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using System.Xml;
using System.Collections;
using System.Data;
namespace GARMEREL.Web.T1
{
    public partial class ChapterList : Page
    {
        /// <summary>
        /// Holds the "id" request value for the chapter, nandu and cishu (without courtypename)
        /// actions.
        /// </summary>
        private string _key;
        /// <summary>
        /// For chapter and nandu, PageDataBind sets this to the chapter key; for anslv and clear it
        /// comes from the request and selects the Chapte node by its queKey attribute.
        /// </summary>
        public string resultKey;
        /// <summary>
        /// Public so the page markup can emit it; each action appends to it, except the fallback
        /// branch, which replaces it outright.
        /// </summary>
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// Counts only top-level questions, those whose Questions_FID is "0" or empty; child
        /// questions of a group are not included.
        /// </summary>
        public int SumCount = 0;
        public string userid = "";
        /// <summary>
        /// Running displayed question number, starting at 1 and kept for the whole request.
        /// Example: a plain question is shown as 1 and leaves this at 2, so the next plain question
        /// shows 2. Group headers and their children advance it in the ways traced in
        /// GetQuesionHtml.
        /// </summary>
        private int indexStr = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no session user the session is dropped and the browser is redirected to
            // /Index.htm, with the current script URL passed as the url parameter;
            // Response.Redirect(string) ends the response there.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                // The chapter and nandu actions both render a chapter's questions through
                // PageDataBind using the id value.
                if (Request["action"] == "chapter")
                {
                    _key = Request["id"];
                    PageDataBind(_key);
                }
                //按照答题数量返回
                else if (Request["action"] == "anslv")
                {
                    // The anslv reply is "AnsNum|corNum" from the matching Chapte node, or "0|0"
                    // when the file or the node is missing; Response.End stops the page markup
                    // from following the reply.
                    resultKey = Request["resultKey"];
                    userid = RequestSession.GetSessionUser().UserId.ToString();
                    if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
                    {
                        XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                        XmlNode xmlNodeRoot = xmlDoc.DocumentElement;
                        // An XML root with no children returns before Response.End, so the normal
                        // page renders instead of a "0|0" reply.
                        if (!xmlNodeRoot.HasChildNodes)
                            return;
                        XmlNode xn = xmlNodeRoot.SelectSingleNode(string.Format("/Exam/Chapte[@queKey='{0}']", resultKey));
                        if (xn != null)
                        {
                            // Example: a node with AnsNum="5" and corNum="3" writes "5|3".
                            Response.Write(xn.Attributes["AnsNum"].Value + "|" + xn.Attributes["corNum"].Value);
                        }
                        else
                        {
                            Response.Write("0|0");
                        }
                    }
                    else
                    {
                        Response.Write("0|0");
                    }
                    Response.End();
                }
                else if (Request["action"] == "clear")
                {
                    // The clear action rewrites the Chapte node for resultKey through SetXmlNode,
                    // using the XPath built from the same key.
                    resultKey = Request["resultKey"];
                    userid = RequestSession.GetSessionUser().UserId.ToString();
                    if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
                    {
                        XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                        XmlNode xmlNodeRoot = xmlDoc.DocumentElement;
                        if (!xmlNodeRoot.HasChildNodes)
                            return;
                        XmlNode xn = xmlNodeRoot.SelectSingleNode(string.Format("/Exam/Chapte[@queKey='{0}']", resultKey));
                        // Resets corNum, errNum, AnsNum and sumCount to 0 and stamps answerData
                        // with the current time.
                        Hashtable htdoc = new Hashtable();
                        htdoc.Add("queKey", resultKey);
                        htdoc.Add("answerData", DateTime.Now.ToString());
                        htdoc.Add("corNum", 0);
                        htdoc.Add("errNum", 0);
                        htdoc.Add("AnsNum", 0);
                        htdoc.Add("sumCount", 0);
                        int i = XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)),
                                                   "Chapte", htdoc, string.Empty,
                                                   string.Format("/Exam/Chapte[@queKey='{0}']", resultKey), null);
                    }
                    // Runs even when the user has no XML file, so the client then gets an empty
                    // body.
                    Response.End();
                }
                else if (Request["action"] == "cishu")
                {
                    // The cishu action lists the user's wrongly answered questions taken from
                    // ErrQuesion nodes. When courtypename is present it filters by courseware type
                    // name; otherwise it selects nodes whose text equals id and queries with kemu.
                    IList<PRINOVIO_Questions> list = null;
                    userid = RequestSession.GetSessionUser().UserId.ToString();
                    if (Request["courtypename"] != null)
                    {
                        // An empty courtypename shows only the no-data image and renders no
                        // questions.
                        if (Request["courtypename"] == "")
                        {
                            QuestionHtml.Append("<center><img src=\"/Template/default/Images/nodata.gif\" /></center>");
                        }
                        else
                        {
                            Hashtable ht = new Hashtable();
                            // Decoded so that it can be compared with CoursewareType_CtName in the
                            // filter below.
                            string courtypename = Server.HtmlDecode(Request["courtypename"]);
                            if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
                            {
                                XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                                XmlNode xmlNodeRoot = xmlDoc.DocumentElement;
                                XmlNodeList xmlList = xmlNodeRoot.SelectNodes("/Exam/ErrQuesion");
                                // Each queKey is wrapped in single quotes so the joined ids form a
                                // comma list such as 'a','b'. Hashtable.Add throws
                                // ArgumentException if two ErrQuesion nodes share a queKey.
                                string[] ids = new string[xmlList.Count];
                                for (int i = 0; i < xmlList.Count; i++)
                                {
                                    ids[i] = string.Format("'{0}'", xmlList[i].Attributes["queKey"].Value);
                                    string nRes = xmlList[i].InnerText;
                                    ht.Add(xmlList[i].Attributes["queKey"].Value, nRes);
                                }
                                string flids = "";
                                // Keeps the first column of each returned row, skipping null,
                                // empty and "0" (the same markers the code uses for top-level
                                // Questions_FID). Each kept value gets a trailing comma so it
                                // joins directly onto the ids. Example: value P with keys a and b
                                // gives "'P','a','b'".
                                DataTable dt = ADOTKS_Questions.GetQuesFIDs(string.Join(",", ids));
                                if (dt != null && dt.Rows.Count > 0)
                                {

                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        if (dr[0] != null && dr[0].ToString() != "" && dr[0].ToString() != "0")
                                        {
                                            flids += "'" + dr[0].ToString() + "',";
                                        }
                                    }

                                }
                                // The full list is kept after the courseware-type filter because
                                // GetQuesionHtml searches it for the children of each top-level
                                // question.
                                list = ADOTKS_Questions.GetErrorQuesListByWhere2(flids + string.Join(",", ids));
                                if (list != null && list.Count > 0)
                                {
                                    list = list.Where(p => p.CoursewareType_CtName == courtypename).ToList();
                                    var clist = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID)).ToList();
                                    SumCount = clist.Count;
                                    if (clist != null && clist.Count > 0)
                                    {
                                        for (int i = 0; i < clist.Count; i++)
                                        {
                                            // Clears Reply so each rendered input starts
                                            // unanswered; GetOpHTML and the judgement case mark
                                            // inputs checked from Reply.
                                            clist[i].Reply = "";
                                            QuestionHtml.Append(GetQuesionHtml(clist[i], (i + 1).ToString(), list));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        _key = Request["id"];
                        // Single quotes are doubled because kemu is wrapped in quotes inside the
                        // query argument.
                        string kemu = (Request["kemu"] ?? "").Replace("'", "''");
                        if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
                        {
                            XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                            XmlNode xmlNodeRoot = xmlDoc.DocumentElement;
                            XmlNodeList xmlList = xmlNodeRoot.SelectNodes("/Exam/ErrQuesion");
                            string ids = "";
                            if (xmlList != null && xmlList.Count > 0)
                            {

                                for (int i = 0; i < xmlList.Count; i++)
                                {
                                    // Only nodes whose text equals id are kept. Each key is added
                                    // with a trailing comma, which Substring strips before the
                                    // query. Example: k1 and k2 build "'k1','k2',", which is
                                    // passed as "'k1','k2'".
                                    if (xmlList[i].InnerText == _key)
                                    {
                                        ids += "'" + xmlList[i].Attributes["queKey"].Value + "',";
                                    }
                                }
                                ;
                            }
                            string flids = "";
                            if (ids != "")
                            {
                                // Each returned first-column value is appended to ids as well, so
                                // the second query also fetches those rows. Unlike the
                                // courtypename branch, "0" and empty values are not skipped here.
                                DataTable dt = ADOTKS_Questions.GetQuesFIDs("'" + kemu + "'", ids.Substring(0, ids.Length - 1));
                                if (dt != null && dt.Rows.Count > 0)
                                {

                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        flids += "'" + dr[0].ToString() + "',";
                                        ids += "'" + dr[0].ToString() + "',";
                                    }

                                }

                                list = ADOTKS_Questions.GetErrorQuesListByWhere("'" + kemu + "'", ids.Substring(0, ids.Length - 1));
                            }
                        }
                        // Uses the same top-level filter as the other branch. When nothing is
                        // found, QuestionHtml stays empty and no no-data image is added.
                        if (list != null && list.Count > 0)
                        {
                            var clist = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID)).ToList();
                            SumCount = clist.Count;
                            if (clist != null && clist.Count > 0)
                            {
                                for (int i = 0; i < clist.Count; i++)
                                {
                                    clist[i].Reply = "";
                                    QuestionHtml.Append(GetQuesionHtml(clist[i], (i + 1).ToString(), list));
                                }
                            }
                        }
                    }
                }
                else if (Request["action"] == "nandu")
                {
                    _key = Request["id"];
                    PageDataBind(_key);
                }
                else if (Request["action"] == "znct")
                {
                    // The znct action queries by the courseware type ids from GetCtids plus the
                    // queNum, rank and items_type request values; Reply is not cleared here,
                    // unlike cishu.
                    string ids = GetCtids();
                    string queNum = Request["queNum"];
                    string rank = Request["rank"];
                    string items_type = Request["items_type"];

                    var list = ADOTKS_Questions.GetQuesListByWhere(ids, queNum, rank, items_type);
                    if (list != null && list.Count > 0)
                    {
                        var clist = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID)).ToList();
                        SumCount = clist.Count;
                        if (clist != null && clist.Count > 0)
                        {
                            for (int i = 0; i < clist.Count; i++)
                            {
                                QuestionHtml.Append(GetQuesionHtml(clist[i], (i + 1).ToString(), list));
                            }
                        }
                    }
                    else
                    {
                        // An empty or null result shows only the no-data image.
                        QuestionHtml.Append("<center><img src=\"../../Template/default/Images/nodata.gif\" /></center>");
                    }
                }
                else
                {
                    // A missing or unknown action replaces QuestionHtml with one centered
                    // localized message.
                    QuestionHtml = new StringBuilder("<center>" + LanguageHelper.GetKey("ChapterPlan_Form_xzzj") + "</center>");
                }

            }
        }

        /// <summary>
        /// Static helper that, for each student-info row of the session user, looks up courseware
        /// types whose name equals one of two names. Each name is built by joining three row
        /// columns with "-", with single quotes doubled. The matching CoursewareType_CtId values
        /// are returned quoted and comma-separated, or "" when nothing matches.
        /// </summary>
        public static string GetCtids()
        {
            ADOTKS_CoursewareType dao1 = new ADOTKS_CoursewareType();
            string ids = "";
            DataTable dt = T1Dal.studentInfo.GetStuInfo(RequestSession.GetSessionUser().UserId.ToString());
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var models = dao1.GetAll(3, " and CoursewareType_CtName in('" + (dr["per_feptletelanleee"] + "-" + dr["per_recordcode"] + "-" + dr["self_c1"]).Replace("'", "''") + "','" + (dr["per_feptletelanleee"] + "-" + dr["self_c4"] + "-" + dr["per_phone"]).Replace("'", "''") + "')") as IList<PRINOVIO_CoursewareType>;
                    if (models != null && models.Count > 0)
                    {
                        foreach (PRINOVIO_CoursewareType m in models)
                        {
                            // The first id gets no leading comma and later ones do. Example: ids X
                            // then Y give "'X','Y'".
                            if (ids == "")
                            {
                                ids = ids + "'" + m.CoursewareType_CtId + "'";
                            }
                            else
                            {
                                ids = ids + ",'" + m.CoursewareType_CtId + "'";
                            }
                        }
                    }

                }
            }
            return ids;
        }
        /// <summary>
        /// 页面数据绑定
        /// </summary>
        /// <param name="hashKey"></param>
        protected void PageDataBind(string hashKey)
        {
            // An empty key registers a startup script calling showTipsMsg with a localized message
            // and returns, leaving QuestionHtml empty.
            if (string.IsNullOrEmpty(hashKey))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true); //信息不完整
                return;
            }
            resultKey = hashKey;
            // The key has its quotes doubled for the first argument, while resultKey is passed as
            // it arrived.
            IList<PRINOVIO_Questions> qList = ADOTKS_Questions.GetQuestionListByPage("'" + hashKey.Replace("'", "''") + "'", resultKey);

            if (qList != null && qList.Count > 0)
            {
                // Only top-level questions are rendered directly; their children are found in
                // qList during rendering.
                var clist = qList.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID)).ToList();
                SumCount = clist.Count;
                //创建章节即节点

                string owner = RequestSession.GetSessionUser().UserId.ToString();

                // When the user's XML file exists, the Chapte node for this key gets a new
                // timestamp, corNum 0 and the current SumCount; AnsNum and errNum are not in this
                // table. A root without children returns before rendering, so QuestionHtml stays
                // empty.
                if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", owner))))
                {
                    XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", owner)));
                    XmlNode xmlNodeRoot = xmlDoc.DocumentElement;
                    if (!xmlNodeRoot.HasChildNodes)
                        return;
                    Hashtable htdoc = new Hashtable();
                    htdoc.Add("answerData", DateTime.Now.ToString());
                    htdoc.Add("corNum", 0);
                    htdoc.Add("sumCount", SumCount);
                    int i = XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", owner)),
                                               "Chapte", htdoc, string.Empty,
                                               string.Format("/Exam/Chapte[@queKey='{0}']", hashKey), null);
                }
                else
                {
                    // Without a file, it creates one whose Exam root carries owner and date
                    // attributes, then adds the Chapte node with every counter at 0 and sumCount
                    // set.
                    Hashtable ht = new Hashtable();
                    ht.Add("owner", owner);                                   //所有者
                    ht.Add("createDate", DateTime.Now.ToString());                  //创建时间
                    ht.Add("startDate", DateTime.Now);                 //开始时间
                    ht.Add("endDate", "");                         //结束时间
                    ht.Add("overplusDate", "");                //剩余时间        
                    ht.Add("examKey", owner);

                    if (!XMLHelper.CreateExamlXml(string.Format(Server.MapPath("~/Resources/ExamXml/{0}.xml"), owner), "Exam", ht))
                    {
                        // If creation reports failure, an empty string is written and the code
                        // still goes on to add the Chapte node.
                        Response.Write("");
                    }
                    //章节节点
                    Hashtable htdoc = new Hashtable();

                    htdoc.Add("queKey", hashKey);
                    htdoc.Add("answerData", DateTime.Now.ToString());
                    htdoc.Add("errNum", 0);
                    htdoc.Add("corNum", 0);
                    htdoc.Add("AnsNum", 0);
                    htdoc.Add("sumCount", SumCount);
                    XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", owner)),
                                               "Chapte", htdoc, string.Empty,
                                               string.Format("/Exam/Chapte[@queKey='{0}']", hashKey), null).ToString();
                }




                //存储输出页面的HTML布局
                if (clist != null && clist.Count > 0)
                {
                    // Each top-level question gets its 1-based position as index and the whole
                    // qList for finding its children.
                    for (int i = 0; i < clist.Count; i++)
                    {
                        QuestionHtml.Append(GetQuesionHtml(clist[i], (i + 1).ToString(), qList));
                    }
                }
            }
            else
            {
                QuestionHtml.Append("<center><img src=\"../../Template/default/Images/nodata.gif\" /></center>");
            }

        }

        /// <summary>
        /// 练习页获取本article指定题型HTML
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        protected string GetQuesionHtml(PRINOVIO_Questions item, string index, IList<PRINOVIO_Questions> list, string zhonghe = null)
        {
            // Builds one question block: a header with number, type name, title and score, then
            // inputs chosen by type, then answer and analysis elements. zhonghe is null for
            // top-level calls and "zhonghe", "A3" or "Btype" for the children of groups. okk
            // records that a joint group used the range header, which makes its children render as
            // "A3".
            bool okk = false;
            if (item == null)
                return "<div>" + LanguageHelper.GetKey("ChapterList_dqtmfsyc") + "</div>"; //当前题目发生意外，数据不合法
            //字母选项的图标
            string[] matrixIco = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
            string[] matrixIco2 = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
            // ExamDetail_Fen is used unless it is 0, in which case Questions_DefaultScore is used;
            // a score of 0 drops the bracket. Example: Fen 0 with default 2 shows "[2" plus the
            // localized unit and "]".
            int score = item.ExamDetail_Fen;
            if (item.ExamDetail_Fen == 0)
                score = Convert.ToInt32(item.Questions_DefaultScore);
            string temp = string.Empty;
            if (score != 0)
                temp = "[" + score + LanguageHelper.GetKey("ChapterList_fen") + "]";
            StringBuilder sb = new StringBuilder();
            //案例分析题：将标题中的括号替换为文本输入框
            if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "ae393b43-9163-4c1a-8ae7-33c8c3b12")
            {
                // For the type the comment names as case analysis, each parenthesised span (ASCII
                // or full-width) in the title becomes a text input named by the question id and
                // prefilled with Reply. Replace swaps every identical span at once, so repeated
                // spans all get the t of the first match.
                System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(item.Questions_Title, @"[\(|\（](.| )+?[\）|\)]", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
                if (mc != null && mc.Count > 0)
                {
                    for (int t = 0; t < mc.Count; t++)
                    {
                        string ret = string.Format("<input type=\"text\" class=\"exam_result_input_text\" name=\"{0}\" value=\"{1}\" id=\"tk_{0}_" + t + "\" data=\"\" />", item.Questions_Id, item.Reply);
                        item.Questions_Title = item.Questions_Title.Replace(mc[t].Value, ret);
                    }


                }
            }
            // The "zhonghe" header shows the passed index (for example "2.1") and leaves indexStr
            // alone. "Btype" shows indexStr and ignores index. "A3" shows index but still advances
            // indexStr.
            if (zhonghe == "zhonghe")
            {
                sb.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;{3}：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                              index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
            }
            else if (zhonghe == "Btype")
            {
                sb.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;{3}：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                             indexStr, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
                indexStr++;
            }
            else if (zhonghe == "A3")
            {
                sb.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;{3}：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                              index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
                indexStr++;
            }
            else
            {
                // Only the two group types collect children, meaning the items in list whose
                // Questions_FID equals this question's id; any other type leaves xx null.
                IList<PRINOVIO_Questions> xx = null;
                if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp" || item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")
                {
                    xx = list.Where(p => item.Questions_Id == p.Questions_FID).ToList();
                }
                if (xx != null && xx.Count > 0)
                {
                    // Counts children of the single-choice type (per the case label below) that
                    // have a non-blank OptionFive.
                    int NumType1 = 0;
                    var list1 = xx.Where(p => "ae393b43-9163-4c1a-8ae7-33c8c3b19271" == p.PRINOVIO_QuestionTypes.QuestionTypes_QtId).ToList();
                    if (list1 != null)
                    {
                        foreach (var ss in list1)
                        {
                            if (ss.Questions_OptionFive != null && ss.Questions_OptionFive.ToString().Trim() != "")
                            {
                                NumType1++;
                            }
                        }
                    }
                    if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                    {
                        // The group type handled in the last case shows a range without advancing
                        // indexStr, and its "Btype" children then advance it. Example: indexStr 3
                        // with 4 children shows "3~6" and ends at 7.
                        sb.AppendFormat("<div class=\"ques_Context\"><div class=\"cor5\">（" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + LanguageHelper.GetKey("Examinaton_gybxda") + "&nbsp;{3}）</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                                     String.Concat(indexStr, "~", (indexStr + xx.Count - 1)), item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
                    }
                    else if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")
                    {
                        // The range header needs every child to be single-choice with a fifth
                        // option, and it sets okk. Example: indexStr 5 with three such children
                        // shows "5~7". The children are then labelled "5.1", "6.2" and "7.3" as
                        // indexStr climbs to 8.
                        if (list1.Count == xx.Count && NumType1 == xx.Count)
                        {
                            okk = true;
                            sb.AppendFormat("<div class=\"ques_Context\"><div class=\"cor5\">（" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + LanguageHelper.GetKey("Examinaton_gybxtigan") + "&nbsp;{3}）</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                                   String.Concat(indexStr, "~", (indexStr + xx.Count - 1)),
                                                                   item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
                        }
                        else
                        {
                            // Otherwise the header reads "n.1~n.count", and indexStr advances once
                            // here. Example: indexStr 5 with 3 mixed children shows "5.1~5.3";
                            // indexStr becomes 6, and the "zhonghe" children are labelled 5.1, 5.2
                            // and 5.3.
                            sb.AppendFormat("<div class=\"ques_Context\"><div class=\"cor5\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;{1}&nbsp;{3}</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                                String.Concat(indexStr, ".1~", indexStr, ".", xx.Count),
                                                                item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
                            indexStr++;
                        }
                    }

                }
                else
                {
                    // Plain questions, and groups whose children list came back empty, are
                    // numbered from indexStr, which then advances; index is still used below for
                    // element ids.
                    sb.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;{3}：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">",
                                                                  indexStr, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, temp);
                    indexStr++;
                }

            }

            #region 判断选项字母序号
            // Set only by the joint-question case so that the group itself gets no answer or
            // analysis elements, leaving those to its children.
            bool isHB = false;
            switch (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
            {
                //填空题
                case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                    // GetOpHTML mode 3 shows letter-only radio items, mode 1 radio items with
                    // text, and mode 2 checkboxes with text.
                    sb.Append(GetOpHTML(item, matrixIco, 3));
                    break;
                //单选题
                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                    sb.Append(GetOpHTML(item, matrixIco, 1));
                    break;
                //多选题
                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                    sb.Append(GetOpHTML(item, matrixIco, 2));
                    break;
                //问答题
                case "33404960-f317-4fdc-8d4b-ede53436afe3":
                    // A textarea named by the question id, prefilled with Reply, plus a link that
                    // calls mathshow with that id.
                    sb.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\">{1}</textarea><br /><a href=\"javascript:mathshow('{0}')\"><img src='/Themes/Images/16/text_superscript.png' /> " + LanguageHelper.GetKey("ChapterList_crgs") + "</a></li>",
                        item.Questions_Id, item.Reply); //我的回答 插入公式
                    break;
                //判断题
                case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                    // A Reply of "Y" or "N" marks that radio checked; any other value leaves both
                    // unchecked.
                    if (item.Reply == "Y")
                    {
                        sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_Y\" data=\"Y\"/><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("ChapterList_zq") + "</label></li>", item.Questions_Id, item.Questions_OptionOne);
                        sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_N\" data=\"N\"/><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("ChapterList_cy") + "</label></li>", item.Questions_Id, item.Questions_OptionTwo);
                    }
                    else if (item.Reply == "N")
                    {
                        sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_Y\" data=\"Y\"/><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("ChapterList_zq") + "</label></li>", item.Questions_Id, item.Questions_OptionOne);
                        sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_N\" data=\"N\"/><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("ChapterList_cy") + "</label></li>", item.Questions_Id, item.Questions_OptionTwo);
                    }
                    else
                    {
                        sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_Y\" data=\"Y\"/><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("ChapterList_zq") + "</label></li>", item.Questions_Id, item.Questions_OptionOne);
                        sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_N\" data=\"N\"/><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("ChapterList_cy") + "</label></li>", item.Questions_Id, item.Questions_OptionTwo);
                    }
                    break;
                //填空计算题
                case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                    // Mode 4 makes GetOpHTML emit labels with numbers and text but no input. The
                    // textarea follows, and Reply appears both inside it and after the localized
                    // hint.
                    sb.Append(GetOpHTML(item, matrixIco2, 4));
                    sb.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\" style='width:100px;height:18px;'>{1}</textarea>(" + LanguageHelper.GetKey("ChapterList_bzqsrzqdsx") + "){1}</li>", item.Questions_Id, item.Reply);
                    break;
                //案例题
                case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                    // The inputs for this type were already placed into the title above, so no
                    // option markup is added.
                    break;
                //联合体题
                case "bb393b43-9162-5e6b-8ae7-33c8z12":
                    isHB = true;
                    if (list != null)
                    {
                        // Children are the items whose FID equals this id, skipping the item
                        // itself; i numbers them from 1. Each recursive call receives only that
                        // child list as its list.
                        var i = 1;
                        foreach (var aa in list.Where(p => item.Questions_Id == p.Questions_FID).ToList())
                        {
                            var aaa = aa;
                            if (item.Questions_Id == aaa.Questions_Id)
                                continue;
                            if (okk)
                            {
                                sb.Append(GetQuesionHtml(aaa, indexStr + "." + i, list.Where(p => item.Questions_Id == p.Questions_FID).ToList(), "A3"));
                            }
                            else
                            {
                                sb.Append(GetQuesionHtml(aaa, (indexStr - 1) + "." + i, list.Where(p => item.Questions_Id == p.Questions_FID).ToList(), "zhonghe"));
                            }

                            i++;
                        }
                    }
                    break;
                case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                    if (list != null)
                    {
                        var i = 1;
                        foreach (var aa in list.Where(p => item.Questions_Id == p.Questions_FID).ToList())
                        {
                            var aaa = aa;
                            if (item.Questions_Id == aaa.Questions_Id)
                                continue;
                            // The index passed is "index.i", but the Btype header displays
                            // indexStr instead, so only the answer element ids use this value.
                            sb.Append(GetQuesionHtml(aaa, index + "." + i, list.Where(p => item.Questions_Id == p.Questions_FID).ToList(), "Btype"));
                            i++;
                        }
                    }
                    break;
                default:
                    break;
            }

            #endregion
            // The analysis shows the correct answer, followed by the knowledge note when
            // Questions_Discription is not empty.
            sb.Append("</ul>");
            string analysis = LanguageHelper.GetKey("ChapterList_zqda") + "：" + item.Questions_Answer + "<br />";//正确答案
            if (!string.IsNullOrEmpty(item.Questions_Discription))
                analysis = analysis + LanguageHelper.GetKey("ChapterList_zssm") + "：" + item.Questions_Discription;//知识说明
            if (!isHB)
            {
                // Element ids come from index with dots replaced by underscores, so "2.1" gives
                // a_2_1, a1_2_1 and a2_2_1. Because ids follow index rather than the displayed
                // indexStr, the two can differ after a group has advanced indexStr.
                sb.Append("<span class=\"answer\" id=a_" + (index.Contains(".") ? index.Replace(".", "_") : index) + ">" + item.Questions_Answer + "</span>");
                sb.Append("<div class=\"answer1\" id=a1_" + (index.Contains(".") ? index.Replace(".", "_") : index) + "><img src=\"Timu_zhengque.gif\" class=\"ansImg\" />" + analysis + "<div class=\"clear\"></div></div>");
                sb.Append("<div class=\"answer2\" id=a2_" + (index.Contains(".") ? index.Replace(".", "_") : index) + "><img src=\"Timu_cuowu.gif\" class=\"ansImg\" />" + analysis + "<div class=\"clear\"></div></div>");
            }
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// 获取选项输出HTML
        /// </summary>
        /// <param name="item"></param>
        /// <param name="ico"></param>
        /// <returns></returns>
        public StringBuilder GetOpHTML(PRINOVIO_Questions item, string[] ico, int itemtype)
        {
            // Pairs the k-th label in ico with option k (up to ten, since both label arrays hold
            // ten). An empty option produces no item but still uses up its label, so an empty
            // OptionThree skips "C" and D stays D. An item is marked checked only when Reply
            // equals its single label, so a Reply of "AB" checks none.
            StringBuilder result = new StringBuilder();//返回值

            string myReply = string.IsNullOrEmpty(item.Reply) ? "" : item.Reply;//我的答案

            string name = item.Questions_Id;
            string text = null;//选项
            string input = ""; //选项HTML

            int k = 1;
            foreach (var c in ico)
            {
                if (k == 1)
                {
                    text = item.Questions_OptionOne;
                }
                else if (k == 2)
                {
                    text = item.Questions_OptionTwo;
                }
                else if (k == 3)
                {
                    text = item.Questions_OptionThree;
                }
                else if (k == 4)
                {
                    text = item.Questions_OptionFour;
                }
                else if (k == 5)
                {
                    text = item.Questions_OptionFive;
                }
                else if (k == 6)
                {
                    text = item.Questions_OptionSix;
                }
                else if (k == 7)
                {
                    text = item.Questions_OptionSeven;
                }
                else if (k == 8)
                {
                    text = item.Questions_OptionEight;
                }
                else if (k == 9)
                {
                    text = item.Questions_OptionNine;
                }
                else if (k == 10)
                {
                    text = item.Questions_OptionTen;
                }

                if (!string.IsNullOrEmpty(text))
                {
                    string item1 = "", item2 = "";

                    if (myReply == c)
                    {
                        item1 = "checked=\"checked\"";
                        item2 = " class=\"checkedInput\"";
                    }
                    // Modes 1 and 3 make radio inputs and mode 2 checkboxes, all named by the
                    // question id; any other mode leaves input empty.
                    if (itemtype == 1)
                        input = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + c + "\" " + item1 + " data=\"" + c + "\" />";
                    else if (itemtype == 2)
                        input = "<input type=\"checkbox\" name=\"{0}\" id=\"{0}_" + c + "\" " + item1 + " data=\"" + c + "\" />";
                    else if (itemtype == 3)
                        input = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + c + "\" " + item1 + " data=\"" + c + "\" />";
                    if (itemtype == 1 || itemtype == 2)
                        result.AppendFormat("<li " + item2 + ">" + input + "<label for=\"{0}_" + c + "\">" + c + "、{1}</label></li>", name, text);
                    else if (itemtype == 3)
                    {
                        // Mode 3 swaps every item's class to checkedInput2 (the checked attribute
                        // stays) and shows only the label, without option text.
                        item2 = " class=\"checkedInput2\"";
                        result.AppendFormat("<li " + item2 + ">" + input + "<label for=\"{0}_" + c + "\">" + c + "</label></li>", name);
                    }
                    else result.AppendFormat("<li " + item2 + ">" + input + "<label for=\"{0}_" + c + "\">" + c + "、{1}</label></li>", name, text);
                }
                k++;
            }
            return result;


        }
    }
}
