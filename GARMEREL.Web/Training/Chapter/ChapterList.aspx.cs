/*
 * Renders question lists for a logged-in user as HTML and answers a few Ajax-style requests, with
 * the case chosen by the "action" query value. Each listing case first works out a comma-separated
 * list of quoted course-type ids, either from the request, from a plan, or from GetCtids. GetCtids
 * builds that list from paid orders, trial chapters and the user's course types, and uses
 * GetTreeNode2 to add every chapter below a top node. The matching questions are then loaded, and
 * each top-level one is passed to GetQuesionHtml, which recurses into child questions and calls
 * GetOpHTML for option lists; the result builds up in QuestionHtml. Per-user progress for a
 * chapter key is read, reset or created in an XML file under ~/Resources/ExamXml named after the
 * user id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Chapter
{
    /// <summary> 需要登录权限
    /// 水平 章节练习/我的作业/专项考核
    /// </summary>
    public class ChapterList : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the HTML of every rendered question, appended in display order; the fallback case
        /// replaces it with a prompt message instead.
        /// </summary>
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// Number of top-level questions in the current listing, after material sub-questions are
        /// filtered out; it is also written to the progress XML as sumCount.
        /// </summary>
        public int SumCount = 0;
        /// <summary>
        /// Redis hash accessor; it is used only to read the user's wrong-answer records in the
        /// "cishu" case.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        /// <summary>
        /// Empty string when there is no session user; Page_Load sets it before any branch uses it
        /// to name the XML file or the Redis key.
        /// </summary>
        public string userid = "";
        private string _key;
        /// <summary>
        /// Chapter key used as the queKey attribute of the Chapte node in the progress XML.
        /// </summary>
        public string resultKey;
        /// <summary>
        /// Set to true by each listing loop except "cishu" before it renders a question; while it
        /// is false, GetQuesionHtml may choose the alternate header for some composite questions.
        /// </summary>
        public bool fs = false;
        private ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        /// <summary>
        /// Favourites of the question bank; it is loaded only in the "znct" and "scstlx" cases, and
        /// while it is null every star in GetQuesionHtml is drawn black.
        /// </summary>
        private IList<PRINOVIO_QuestionsCollect> list_collent = null;
        /// <summary>
        /// Running display number for top-level questions, starting at 1 and shared across all
        /// GetQuesionHtml calls in a request, so it keeps counting up through the whole page.
        /// </summary>
        private int indexStr = 1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        protected void Page_Load(object sender, EventArgs e)
        {

            // GetSessionUser is called again for the id, so a missing session gives an empty
            // userid instead of a null dereference.
            userid = RequestSession.GetSessionUser() == null ? "" : RequestSession.GetSessionUser().UserId.ToString();
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                // Passes the current script URL so that the index page can send the user back
                // after login.
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                // Each branch below handles one value of "action"; the "anslv" and "clear" cases
                // write a short reply and end the response, while the others only fill
                // QuestionHtml for the page to render.
                if (Request["action"] == "chapter")
                {
                    // 整卷内容、用来传值
                    _key = Request["id"];
                    // Whole-chapter practice: loads the chapter and its sub-chapters, and records
                    // or refreshes the progress node for this chapter key.
                    PageDataBind(_key);
                }
                else if (Request["action"] == "anslv")
                {
                    //材料解析
                    resultKey = Request["resultKey"];

                    // The user's exam XML is only read when GetXmlByRedis returns non-empty
                    // content for its path; otherwise the reply falls back to "0|0".
                    if (!string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml",userid)))))
                    {
                        XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml",userid)));
                        XmlNode root = xmlDoc.DocumentElement;
                        // An empty root returns from Page_Load before Response.End, so nothing is
                        // written here and the normal page lifecycle carries on.
                        if (!root.HasChildNodes)
                        {
                            return;
                        }
                        // Finds the progress node of one chapter by its queKey attribute, for
                        // example /Exam/Chapte[@queKey='abc'].
                        XmlNode resultEntity = root.SelectSingleNode(string.Format("/Exam/Chapte[@queKey='{0}']", resultKey));

                        if (resultEntity != null)
                        {
                            // Replies with "answered|correct" taken from the node's attributes,
                            // for example "12|9" when AnsNum is 12 and corNum is 9.
                            Response.Write(resultEntity.Attributes["AnsNum"].Value + "|" + resultEntity.Attributes["corNum"].Value);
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

                    // Ends the response so that only the short reply is sent, not the page markup.
                    Response.End();
                }
                else if (Request["action"] == "clear")
                {
                    resultKey = Request["resultKey"];
                    // Reads the user id straight from the session; this case has no null check of
                    // its own and relies on the login test above.
                    userid = RequestSession.GetSessionUser().UserId.ToString();
                    //清除已答题

                    if (!string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)))))
                    {
                        XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                        XmlNode root = xmlDoc.DocumentElement;
                        if (!root.HasChildNodes)
                        {
                            return;
                        }
                        XmlNode resultEntity = root.SelectSingleNode(string.Format("/Exam/Chapte[@queKey='{0}']", resultKey));
                        // Every counter is set back to zero and answerData is set to the current
                        // time, so the chapter shows as not yet answered.
                        Hashtable htable = new Hashtable();
                        htable.Add("queKey", resultKey);
                        htable.Add("answerData", DateTime.Now.ToString());
                        htable.Add("corNum", 0);
                        htable.Add("errNum", 0);
                        htable.Add("AnsNum", 0);
                        htable.Add("sumCount", 0);
                        // Writes the reset values through the same queKey XPath used in the read
                        // case; the call is made only when the XML had content and a non-empty
                        // root.
                        int type = XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)), "Chapte", htable, string.Empty, string.Format("/Exam/Chapte[@queKey='{0}']", resultKey), null);

                    }
                    
                    // Ends the response with no body; the client gets an empty reply whether or
                    // not a reset was written.
                    Response.End();

                }
                else if (Request["action"] == "cishu")
                {
                    // The course type name comes HTML-encoded in the request and is decoded before
                    // it is compared with quesTypeId.
                    var courtypename = Server.HtmlDecode(Request["courtypename"]);
                    IList<PRINOVIO_Questions> list = null;
                    if (!string.IsNullOrEmpty(courtypename))
                    {
                        // Takes the user's wrong-answer records from the Redis hash
                        // "ADOTKS_QuestionsErrList" + userid and keeps those of this type that
                        // have at least one error.
                        var quesList = adoredis.GetAll<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + userid).Where(p => p.quesTypeId == courtypename && p.ErrCount > 0).ToList();

                        string[] strList;
                        strList = new string[quesList.Count];
                        for (int i = 0; i < quesList.Count; i++)
                        {
                            // Each id is wrapped in single quotes so that the joined string is a
                            // list such as 'id1','id2'.
                            strList[i] = string.Format("'{0}'", quesList[i].Questions_Id);

                        }
                        // With no matching records the joined key list is an empty string.
                        list = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", strList),"");
                    }
                    if (list != null && list.Count > 0)
                    {
                        // Keeps only top-level questions, those whose parent id is "0", empty, or
                        // contains "nbsp" after its first character; child questions stay in list
                        // so that GetQuesionHtml can find them.
                        var zhongheList = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID) || p.Questions_FID.IndexOf("nbsp") > 0).ToList();
                        
                        SumCount = zhongheList.Count;
                        if (zhongheList != null && zhongheList.Count > 0)
                        {
                            for (int i = 0; i < zhongheList.Count; i++)
                            {
                                // Clears the stored reply so that no option is shown pre-selected
                                // when the wrong answers are practised again.
                                zhongheList[i].Reply = "";
                                QuestionHtml.Append(GetQuesionHtml(zhongheList[i], (i + 1).ToString(), list, null));
                            }
                        }
                    }

                }
                else if (Request["action"] == "nandu")
                {
                    // This case only stores the id and reads "kemu"; QuestionHtml stays empty.
                    _key = Request["id"];

                    var courtypename = Request["kemu"];
                }
                else if (Request["action"] == "znct")
                {
                    string cids = "";

                    if (!string.IsNullOrEmpty(Request["ctid"]))
                    {
                        // Single quotes are doubled before the id is placed inside the quoted
                        // list.
                        string ctid = Request["ctid"].Replace("'", "''");
                        DataTable dt = user_idao.GetAllTable();
                        // GetTreeNode2 returns every chapter below ctid, each written as ",'id'",
                        // so a non-empty result starts with a comma.
                        string tar = GetTreeNode2(Request["ctid"], dt);
                        if (string.IsNullOrEmpty(tar))
                        {
                            cids = "'" + ctid + "'";
                        }
                        else
                        {
                            // Adds a comma between ctid and the descendants only when the
                            // descendant string does not already begin with one.
                            int num = tar.IndexOf(',');
                            if (num == 0)
                            {
                                // Example: ctid x with children y and z gives "'x'" + ",'y','z'" =
                                // "'x','y','z'".
                                cids = "'" + ctid + "'" + tar;
                            }
                            else
                            {
                                cids = "'" + ctid + "'," + tar;
                            }
                        }

                    }
                    else if (!string.IsNullOrEmpty(Request["plan_type"]) && Request["plan_type"] != "-1")
                    {
                        ADOTKS_ChapterPlanChap pland = new ADOTKS_ChapterPlanChap();
                        // Reads the chapters linked to the chosen plan; a plan_type of "-1" counts
                        // as no plan.
                        IList list_p = pland.GetAll(" and CP_id ='" + Request["plan_type"].Trim().Replace("'", "''") + "'");
                        if (list_p != null && list_p.Count > 0)
                        {
                            foreach (PRINOVIO_ChapterPlanChap model in list_p)
                            {
                                cids = cids + "'" + model.CoursewareType_CtId + "',";
                            }
                            // Removes the trailing comma left by the loop, so "'a','b'," becomes
                            // "'a','b'".
                            cids = cids.Substring(0, cids.LastIndexOf(","));
                        }
                        else
                        {
                            // A plan with no linked chapters falls back to every chapter the user
                            // may see.
                            cids = GetCtids("");
                        }
                    }
                    else
                    {
                        // With neither a chapter nor a plan selected, every chapter the user may
                        // see is used.
                        cids = GetCtids("");
                    }

                    var queNum = Request["queNum"];
                    var rank = Request["rank"];
                    var items_type = Request["items_type"];
                    var tags = Request["tags"];
                    // The count, rank, item type and tags come from the request as they are and
                    // are passed on as filters with the chapter list.
                    IList<PRINOVIO_Questions> list = CalroTra.Dal.ADOTKS_Questions.GetQuesListByWhere(cids, queNum, rank, items_type, tags);
                    // Favourites are loaded before rendering so that GetQuesionHtml can mark the
                    // star of each collected question.
                    list_collent = (IList<PRINOVIO_QuestionsCollect>)new ADOTKS_QuestionsCollect().GetAll();
                    if (list != null && list.Count > 0)
                    {
                        // Same top-level filter as the other cases, except that it tests for
                        // "&nbsp" and so needs at least one character before the ampersand.
                        var lsit2 = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID) || p.Questions_FID.IndexOf("&nbsp") > 0).ToList();
                        SumCount = lsit2.Count;
                        if (lsit2 != null && lsit2.Count > 0)
                        {
                            for (int i = 0; i < lsit2.Count; i++)
                            {
                                fs = true;
                                QuestionHtml.Append(GetQuesionHtml(lsit2[i], (i + 1).ToString(), list, null));
                            }
                        }
                    }
                    else
                    {
                        // With no questions found, a no-data image is shown in place of the list.
                        QuestionHtml.Append("<center><img src=\"../../Template/default/Images/nodata.gif\" /></center>");
                    }
                }
                else if (Request["action"] == "scstlx")
                {
                    // Favourites practice: the collected records drive both the star colour and
                    // the emptiness check below.
                    list_collent = (IList<PRINOVIO_QuestionsCollect>)new ADOTKS_QuestionsCollect().GetAll();
                    // Loads the question rows for the collected items; the empty test below is
                    // made on list_collent, not on this list.
                    var list = new ADOTKS_Questions().GetCollentAll();
                    if (list_collent != null && list_collent.Count > 0)
                    {
                        var lsit2 = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID) || p.Questions_FID.IndexOf("&nbsp") > 0).ToList();
                        SumCount = lsit2.Count;
                        if (lsit2 != null && lsit2.Count > 0)
                        {
                            for (int i = 0; i < lsit2.Count; i++)
                            {
                                fs = true;
                                QuestionHtml.Append(GetQuesionHtml(lsit2[i], (i + 1).ToString(), list, null));
                            }
                        }
                    }
                    else
                    {
                        QuestionHtml.Append("<center><img src=\"../../Template/default/Images/nodata.gif\" /></center>");
                    }
                }

                else
                {
                    // Any other or missing action shows a localized prompt and nothing else.
                    QuestionHtml = new StringBuilder("<center>" + LanguageHelper.GetKey("ChapterPlan_Form_xzzj") + "</center>");
                }
            }

        }
        /// <summary>
        /// 获取章节的ID得字符串
        /// </summary>
        /// <returns></returns>
        public static string GetCtids(string ctid)
        {
            // A local data object is needed because a static method cannot use the page's
            // user_idao field.
            ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();

            // This string accumulates the quoted, comma-separated ids; it is a local of its own
            // and is unrelated to the page's numeric indexStr field.
            string indexStr = "";
            //判断用户是否付费
            StringBuilder sql = new StringBuilder(" select distinct(d.coursewaretype_ctid),d.* from Finance_Order a left join Finance_OrderInfo b on a.order_id=b.order_id left join PRINOVIO_CoursewareType d on d.coursewaretype_ctid=b.product_id where a.order_userid='" + RequestSession.GetSessionUser().UserId.ToString() + "'  and b.deletemark=1 and a.order_complete=1 and d.coursewaretype_ctid is not null ");
            DataTable dt_qk = DataFactory.SqlDataBase().GetDataTableBySQL(sql, "ChapterListGetCtids", ctid, 300);
            if (dt_qk != null && dt_qk.Rows.Count > 0)
            {
                foreach (DataRow model in dt_qk.Rows)
                {
                    // With a non-empty ctid, only an id equal to ctid is added; with an empty
                    // ctid, every row is added, comma-separated after the first.
                    if (!string.IsNullOrEmpty(ctid))
                    {
                        if (ctid == model["coursewaretype_ctid"].ToString())
                            indexStr = indexStr + "'" + model["coursewaretype_ctid"].ToString() + "'";
                    }
                    else
                    {
                        if (indexStr == "")
                        {
                            indexStr = indexStr + "'" + model["coursewaretype_ctid"].ToString() + "'";
                        }
                        else
                        {
                            indexStr = indexStr + ",'" + model["coursewaretype_ctid"].ToString() + "'";
                        }

                    }

                }
            }

            // The whole course-type table is loaded once and then filtered in memory through
            // DataViews for the trial and subscribed chapters.
            DataTable user_idtable = user_idao.GetAllTable();
            string userid2 = RequestSession.GetSessionUser().UserId.ToString();
            string openID = RequestSession.GetSessionUser().Open.ToString();
            // Rows of course types linked to this user and their open value; each row is matched
            // against the course-type table in the loop further down.
            DataTable dt = new ADOTKS_ChapterPlanChap().GetUserCourseTypeName(userid2, openID);
            // Trial chapters: top-level trial chapters come with all their descendants; only when
            // there are none are flat trial chapters taken without descendants.
            if (DataTableHelper.IsExistRows(user_idtable))
            {
                DataView dv = new DataView(user_idtable);
                // A parent id of '0' marks a top-level node; isChapter=1 and isTrial='1' limit the
                // view to trial chapters.
                dv.RowFilter = " CoursewareType_ParentId = '0' and isChapter=1 and isTrial= '1'";
                if (dv.Count > 0)
                {
                    foreach (DataRowView user_v in dv)
                    {
                        if (!string.IsNullOrEmpty(ctid))
                        {
                            if (ctid == user_v["coursewaretype_ctid"].ToString())
                            {
                                if (indexStr == "")
                                {
                                    indexStr = indexStr + "'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                }
                                else
                                {
                                    indexStr = indexStr + ",'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                }
                                // Adds the descendants returned by GetTreeNode2, which already
                                // start with a comma.
                                indexStr = indexStr + GetTreeNode2(user_v["CoursewareType_CtId"].ToString(), user_idtable);
                            }
                        }
                        else
                        {
                            if (indexStr == "")
                            {
                                indexStr = indexStr + "'" + user_v["coursewaretype_ctid"].ToString() + "'";
                            }
                            else
                            {
                                indexStr = indexStr + ",'" + user_v["coursewaretype_ctid"].ToString() + "'";
                            }
                            indexStr = indexStr



                                + GetTreeNode2(user_v["CoursewareType_CtId"].ToString(), user_idtable);
                        }
                    }
                }
                else
                {
                    // Fallback when no top-level trial chapter exists: every trial chapter at any
                    // depth, added without its descendants.
                    dv.RowFilter = " isTrial= '1' and isChapter=1 ";
                    foreach (DataRowView user_vp in dv)
                    {
                        if (!string.IsNullOrEmpty(ctid))
                        {
                            if (ctid == user_vp["coursewaretype_ctid"].ToString())
                            {
                                indexStr = indexStr + "'" + user_vp["coursewaretype_ctid"].ToString() + "'";
                            }
                        }
                        else
                        {
                            if (indexStr == "")
                            {
                                indexStr = indexStr + "'" + user_vp["coursewaretype_ctid"].ToString() + "'";
                            }
                            else
                            {
                                indexStr = indexStr + ",'" + user_vp["coursewaretype_ctid"].ToString() + "'";
                            }
                        }
                    }
                }

            }
            // No de-duplication is done across the three sources, so an id that is both paid and
            // on trial appears more than once.
            if (DataTableHelper.IsExistRows(dt))
            {
                foreach (DataRow item in dt.Rows)
                {
                    if (DataTableHelper.IsExistRows(user_idtable))
                    {
                        DataView dv = new DataView(user_idtable);
                        // Looks first for the user's course type as a top-level chapter, which
                        // then brings its descendants along.
                        dv.RowFilter = " CoursewareType_ParentId = '0' and isChapter=1 and CoursewareType_CtId= '" + item["coursewaretype_ctid"].ToString() + "' ";
                        if (dv.Count > 0)
                        {
                            foreach (DataRowView user_v in dv)
                            {
                                if (!string.IsNullOrEmpty(ctid))
                                {
                                    if (ctid == user_v["coursewaretype_ctid"].ToString())
                                    {
                                        if (indexStr == "")
                                        {
                                            indexStr = indexStr + "'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                        }
                                        else
                                        {
                                            indexStr = indexStr + ",'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                        }
                                        indexStr = indexStr + GetTreeNode2(user_v["CoursewareType_CtId"].ToString(), user_idtable);
                                    }
                                }
                                else
                                {
                                    if (indexStr == "")
                                    {
                                        indexStr = indexStr + "'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                    }
                                    else
                                    {
                                        indexStr = indexStr + ",'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                    }
                                    indexStr = indexStr + GetTreeNode2(user_v["CoursewareType_CtId"].ToString(), user_idtable);
                                }
                            }
                        }
                        else
                        {
                            // If it is not top-level, the same id is tried as a chapter at any
                            // depth and added on its own.
                            dv.RowFilter = " isChapter=1 and CoursewareType_CtId= '" + item["coursewaretype_ctid"].ToString() + "'";
                            if (dv.Count > 0)
                            {
                                foreach (DataRowView user_v in dv)
                                {
                                    if (!string.IsNullOrEmpty(ctid))
                                    {
                                        if (ctid == user_v["coursewaretype_ctid"].ToString())
                                        {
                                            indexStr = indexStr + "'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                        }
                                    }
                                    else
                                    {
                                        if (indexStr == "")
                                        {
                                            indexStr = indexStr + "'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                        }
                                        else
                                        {
                                            indexStr = indexStr + ",'" + user_v["coursewaretype_ctid"].ToString() + "'";
                                        }
                                    }


                                }
                            }

                        }
                    }
                }
            }
            // Example with an empty ctid: paid 'a' and a trial top node 'b' that has child 'c'
            // give "'a','b','c'"; when nothing matches, the result is an empty string.
            return indexStr;
        }

        /// <summary>
        /// 递归得到树结构
        /// </summary>
        /// <param name="parentID"></param>
        public static string GetTreeNode2(string parentID, DataTable dtNode)
        {
            // Collects every chapter below parentID, depth first, with children listed before
            // their parent.
            StringBuilder tree = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // Only rows with isChapter=1 are followed, so a node with isChapter other than 1 hides
            // its whole subtree.
            dv.RowFilter = " isChapter=1 and CoursewareType_ParentId = '" + parentID + "' ";
            if (dv.Count > 0)
            {
                foreach (DataRowView user_v in dv)
                {
                    // Recurses before the parent id is appended; for P → C1, C2 → G the result is
                    // ",'C1','G','C2'".
                    string a = GetTreeNode2(user_v["CoursewareType_CtId"].ToString(), dtNode);
                    if (!string.IsNullOrEmpty(a))
                    {
                        tree.Append(a);

                    }
                    // Each id carries a leading comma, so a caller can append the string directly
                    // after a quoted id.
                    tree.Append(",'" + user_v["CoursewareType_CtId"].ToString() + "'");
                }
            }
            // Returns an empty string when parentID has no chapter children.
            return tree.ToString();

        }
        /// <summary>
        /// 递归得到树结构
        /// </summary>
        /// <param name="parentID"></param>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder tree = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // Unlike GetTreeNode2 this filter has no isChapter condition, so every course-type row
            // below the parent is included.
            dv.RowFilter = " CoursewareType_ParentId = '" + parentID + "' ";
            if (dv.Count > 0)
            {
                foreach (DataRowView user_v in dv)
                {
                    // Pre-order: the child is written before its own descendants, for example
                    // ",'C2','G'".
                    tree.Append(",'" + user_v["CoursewareType_CtId"].ToString() + "'");
                    // Skipping a row whose id equals its parent id stops endless recursion on a
                    // self-referencing row.
                    if (user_v["CoursewareType_CtId"].ToString() != parentID)
                    {
                        tree.Append(GetTreeNode(user_v["CoursewareType_CtId"].ToString(), dtNode));

                    }

                }
            }
            return tree.ToString();

        }

        #region 整卷练习页面

        /// <summary>
        /// Builds the whole-chapter practice page for one course-type key. It collects the chapter
        /// and all its descendants, loads their questions sorted by question-type order and renders
        /// each top-level one, and it refreshes the per-user progress XML or creates it with a
        /// Chapte node for this key. An empty key only registers a client-side warning message.
        /// </summary>
        protected void PageDataBind(string hashKey)
        {

            if (string.IsNullOrEmpty(hashKey))
            {
                // Registers a startup script that calls showTipsMsg with a localized message and
                // the values 4000 and 5; no questions are rendered.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);
            }
            else
            {
                ///问卷答题   
                resultKey = hashKey;

                DataTable user_idtable = new ADOTKS_CoursewareType().GetAllTable();
                string cids = "";
                if (user_idtable != null && user_idtable.Rows.Count > 0)
                {
                    // Checks whether the key has any chapter children; if so, the descendants are
                    // added below.
                    DataRow [] dt =user_idtable.Select(" isChapter=1 and CoursewareType_ParentId = '" + hashKey + "' ");
                    if (dt != null && dt.Length > 0)
                    {

                        // The key itself is always the first entry of the list, with single quotes
                        // doubled.
                        cids = cids + "'" + hashKey.Replace("'", "''") + "'";

                        // The ParentId of the first child equals hashKey, so this appends every
                        // course type below the key, chapters or not.
                        cids = cids + GetTreeNode(dt[0]["CoursewareType_ParentId"].ToString(), user_idtable);
                    }
                    else
                    {
                        // A key with no chapter children stands alone, for example "'k1'".
                        cids = "'" + hashKey.Replace("'", "''") + "'";
                    }
                }

                // If the course-type table is empty, cids stays "" and only resultKey narrows the
                // query.
                IList<PRINOVIO_Questions> list = ADOTKS_Questions.GetQuestionListByPage(cids, resultKey);
                if (list != null && list.Count > 0)
                {
                    // Same top-level filter as in Page_Load, so material sub-questions are left to
                    // their parent.
                    var lsit2 = list.Where(p => p.Questions_FID == "0" || string.IsNullOrEmpty(p.Questions_FID) || p.Questions_FID.IndexOf("nbsp") > 0).ToList();
                    // Orders top-level questions by their question type's sort code, so questions
                    // of one type sit together on the page.
                    lsit2 = lsit2.OrderBy(s => s.PRINOVIO_QuestionTypes.QuestionTypes_SortCode).ToList();
                    SumCount = lsit2.Count;

                    string userid2 = RequestSession.GetSessionUser().UserId.ToString();

                    // If the user's progress XML has content, this chapter's node is refreshed;
                    // otherwise the file is created with a new node.
                    if (!string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid2)))))
                    {
                        XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid2)));
                        XmlNode root = xmlDoc.DocumentElement;
                        // Only answerData, corNum and sumCount are written here; an existing
                        // answered count stays as it was. A root with no children is left
                        // unchanged.
                        if (root.HasChildNodes)
                        {
                            Hashtable htable = new Hashtable();
                            htable.Add("answerData", DateTime.Now.ToString());
                            htable.Add("corNum", 0);
                            htable.Add("sumCount", SumCount);
                            // Addresses the node by queKey = hashKey, the same XPath used by the
                            // "anslv" and "clear" cases.
                            int type = XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid2)), "Chapte", htable, string.Empty, string.Format("/Exam/Chapte[@queKey='{0}']", hashKey), null);
                        }
                    }
                    else
                    {
                        // Root attributes of a new progress file; examKey is the user id and
                        // endDate and overplusDate start empty.
                        Hashtable htable2 = new Hashtable();
                        htable2.Add("owner", userid2);
                        htable2.Add("createDate", DateTime.Now.ToString());
                        htable2.Add("startDate", DateTime.Now);
                        htable2.Add("endDate", "");
                        htable2.Add("overplusDate", "");
                        htable2.Add("examKey", userid2);//真题练习
                        // If the file cannot be created, an empty string is written and the code
                        // still goes on to add the node.
                        if (!XMLHelper.CreateExamlXml(string.Format(Server.MapPath("~/Resources/ExamXml/{0}.xml"), userid2), "Exam", htable2))
                        {
                            Response.Write("");
                        }

                        // The new chapter node starts with zero answered, correct and wrong counts
                        // and the freshly counted total.
                        Hashtable htable = new Hashtable();
                        htable.Add("queKey", hashKey);
                        htable.Add("answerData", DateTime.Now.ToString());
                        htable.Add("errNum", 0);
                        htable.Add("corNum", 0);
                        htable.Add("AnsNum", 0);
                        htable.Add("sumCount", SumCount);
                        string a = XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid2)), "Chapte", htable, string.Empty, string.Format("/Exam/Chapte[@queKey='{0}']", hashKey), null).ToString();
                    }
                    // Rendering happens after the progress update, in sort-code order, with
                    // numbering from the shared indexStr counter.
                    if (lsit2 != null && lsit2.Count > 0)
                    {
                        for (int i = 0; i < lsit2.Count; i++)
                        {
                            fs = true;

                            QuestionHtml.Append(GetQuesionHtml(lsit2[i], (i + 1).ToString(), list, null));
                        }
                    }
                }
                else
                {

                    QuestionHtml.Append("<center><img src=\"../../Template/default/Images/nodata.gif\" /></center>");
                   
                }
            }
        }

        #endregion








        #region HTML封装


        #region 具体题--活动解析页面
        /// <summary>
        /// 问题字符串
        /// </summary>
        /// <param name="item">具体题目</param>
        /// <param name="index">下标</param>
        /// <param name="list">材料和小题</param>
        /// <param name="zhonghe">是否是材料或者小题</param>
        /// <returns></returns>
        protected string GetQuesionHtml(PRINOVIO_Questions item, string index, IList<PRINOVIO_Questions> list, string zhonghe, bool flag = true)
        {
            // A null question gives a localized error block instead of throwing.
            if (item == null)
                return "<div>" + LanguageHelper.GetKey("ChapterList_dqtmfsyc") + "</div>";
            bool isA3 = false;
            bool yesorno = false;
            StringBuilder str = new StringBuilder();

            string[] ico = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
            string[] ico2 = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

            // The paper score comes first and the question's default score is used when it is 0; a
            // score of 0 in the end hides the score label.
            int score = item.ExamDetail_Fen;
            if (item.ExamDetail_Fen == 0)
            {
                score = Convert.ToInt32(item.Questions_DefaultScore);
            }
            // Example: a score of 5 gives "[5" + localized unit + "]"; the unit text comes from
            // the language key.
            string zf = score != 0 ? "[" + score + LanguageHelper.GetKey("ChapterList_fen") + "]" : "";
            // For this type every parenthesised segment of the title becomes a text box.
            if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "ae393b43-9163-4c1a-8ae7-33c8c3b12")
            {
                // Matches the shortest text between an opening and a closing bracket, either
                // half-width or full-width, for example "(  )" or "（答案）".
                MatchCollection matches = Regex.Matches(item.Questions_Title, @"[\(|\（](.| )+?[\）|\)]", RegexOptions.Multiline
                                     | RegexOptions.IgnoreCase);
                if (matches != null && matches.Count > 0)
                {
                    for (int i = 0; i < matches.Count; i++)
                    {
                        // Each box is named by the question id and given the id tk_{id}_{i}, with
                        // the stored reply as its value, so several blanks of one question share
                        // one name.
                        var tigan = string.Format("<input type=\"text\" class=\"exam_result_input_text\" name=\"{0}\" value=\"{1}\" id=\"tk_{0}_" + (i) + "\" data=\"\" />", item.Questions_Id, item.Reply);
                        item.Questions_Title = item.Questions_Title.Replace(matches[i].Value, tigan);
                    }
                }
            }
            string picture = string.Empty;
            // The star is gold when the question id is among the loaded favourites and black
            // otherwise; the hidden attr element carries the id for shoucangq.
            if (list_collent != null && list_collent.Count > 0)
            {
                var collents = list_collent.Where(p => p.Questions_Id == item.Questions_Id).ToList();

                if (collents != null && collents.Count > 0)
                {
                    picture = "<span style=\"color:gold;\" id=\"shoucang\" onclick=\"shoucangq(this)\"><i class=\"icon-star\"><attr style=\"display:none;\">" + item.Questions_Id + "</attr></i>收藏</span>";
                }
                else
                {
                    picture = "<span style=\"color:black;\" id=\"shoucang\" onclick=\"shoucangq(this)\"><i class=\"icon-star\"><attr style=\"display:none;\">" + item.Questions_Id + "</attr></i>收藏</span>";
                }
            }
            else
            {
                picture = "<span style=\"color:black;\" id=\"shoucang\" onclick=\"shoucangq(this)\"><i class=\"icon-star\"><attr style=\"display:none;\">" + item.Questions_Id + "</attr></i>收藏</span>";
            }

            // zhonghe, Btype and A3 are the labels that parents pass when they render child
            // questions; these use ques_Context2 and show the index passed in.
            if (zhonghe == "zhonghe")
            {
                if (flag)
                {
                    // flag decides whether the favourite star is shown in the header; the child
                    // calls from the group branch further down pass false to hide it.
                    str.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：" + picture + "</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                }
                else
                {
                    str.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                }
            }
            else if (zhonghe == "Btype")
            {
                if (flag)
                {
                    str.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：" + picture + "</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                }
                else
                {
                    str.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                }
            }
            else if (zhonghe == "A3")
            {
                if (flag)
                {
                    str.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：" + picture + "</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                }
                else
                {
                    str.AppendFormat("<div class=\"ques_Context2\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                }

            }
            else
            {
                // Top-level path: for the two composite type ids, listD gets the child questions
                // whose parent id is this question's id.
                IList<PRINOVIO_Questions> listD = null;
                if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp" || item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")
                {
                    listD = list.Where(p => item.Questions_Id == p.Questions_FID).ToList();

                }
                if (listD != null && listD.Count > 0)
                {
                    int len = 0;
                    // Counts the children of one given type and, in len, how many of them have a
                    // fifth option filled in.
                    var list3 = listD.Where(p => "ae393b43-9163-4c1a-8ae7-33c8c3b19271" == p.PRINOVIO_QuestionTypes.QuestionTypes_QtId).ToList();

                    if (list3 != null)
                    {
                        foreach (var s in list3)
                        {
                            if (s.Questions_OptionFive != null && s.Questions_OptionFive.ToString().Trim() != "")
                            {
                                len++;
                            }
                        }
                    }
                    if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                    {
                        // The group header shows a range such as "3.1~3.4" for indexStr 3 and four
                        // children, and then the counter moves on to 4.
                        str.AppendFormat("<div class=\"ques_Context\"><div class=\"cor5\">（" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + LanguageHelper.GetKey("Examinaton_gybxda") + "&nbsp;" + zf + "）</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", indexStr + ".1~" + indexStr + "." + listD.Count, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                        indexStr++;
                    }
                    else if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")
                    {
                        // The alternate header is used only when every child is of that type,
                        // every child has a fifth option, and fs is still false.
                        if (list3.Count == listD.Count && len == listD.Count && !fs)
                        {
                            //问卷显示材料和小题
                            isA3 = true;
                            str.AppendFormat("<div class=\"ques_Context\"><div class=\"cor5\">（" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + LanguageHelper.GetKey("Examinaton_gybxtigan") + "&nbsp;" + zf + "）</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", indexStr + ".1~" + indexStr + "." + listD.Count, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                            indexStr++;
                        }
                        else
                        {
                            // Default group header, with the star placed after the title instead
                            // of in the prompt line.
                            str.AppendFormat("<div class=\"ques_Context\"><div class=\"cor5\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;{1}&nbsp;" + zf + "</div><div class=\"exam_Title\">{2}" + picture + "</div><ul class=\"exam_result\">", indexStr + ".1~" + indexStr + "." + listD.Count, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                            flag = false;
                            indexStr++;
                        }

                    }
                }
                else
                {
                    // Plain top-level question: numbered from indexStr, which is then advanced for
                    // the next question.
                    str.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]&nbsp;" + zf + "：" + picture + "</div><div class=\"exam_Title\">{2}</div><ul class=\"exam_result\">", indexStr, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                    indexStr++;
                }
            }
            // Chooses the answer area by question type id; GetOpHTML's third argument picks the
            // input style.
            switch (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
            {
                // Mode 3: radio buttons labelled by letter only, without option text.
                case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                    str.Append(GetOpHTML(item, ico, 3));
                    break;
                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                    str.Append(GetOpHTML(item, ico, 1));
                    break;
                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                    str.Append(GetOpHTML(item, ico, 2));
                    break;
                case "33404960-f317-4fdc-8d4b-ede53436afe3":
                    str.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\">{1}</textarea><br /><a href=\"javascript:mathshow('{0}')\"><img src='/Themes/Images/16/text_superscript.png' /> " + LanguageHelper.GetKey("ChapterList_crgs") + "</a></li>", item.Questions_Id, item.Reply);
                    break;
                case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                    // True/false: the stored reply "Y" or "N" decides which radio is pre-checked;
                    // any other value leaves both unchecked.
                    if (item.Reply == "Y")
                    {
                        str.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_Y\" data=\"Y\"/><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("Train_dui") + "</label></li>", item.Questions_Id, item.Questions_OptionOne);
                        str.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_N\" data=\"N\"/><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("Chapter_cuo") + "</label></li>", item.Questions_Id, item.Questions_OptionTwo);
                    }
                    else if (item.Reply == "N")
                    {
                        str.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_Y\" data=\"Y\"/><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("Train_dui") + "</label></li>", item.Questions_Id, item.Questions_OptionOne);
                        str.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_N\" data=\"N\"/><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("Chapter_cuo") + "</label></li>", item.Questions_Id, item.Questions_OptionTwo);
                    }
                    else
                    {
                        str.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_Y\" data=\"Y\"/><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("Train_dui") + "</label></li>", item.Questions_Id, item.Questions_OptionOne);
                        str.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_N\" data=\"N\"/><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("Chapter_cuo") + "</label></li>", item.Questions_Id, item.Questions_OptionTwo);
                    }
                    break;
                // Options are numbered 1 to 10 through ico2, with a small text box for typing the
                // answer.
                case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                    str.Append(GetOpHTML(item, ico2, 4));
                    // The stored reply goes both into the text box and right after the hint text.
                    str.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\" style='width:100px;height:18px;'>{1}</textarea>(" + LanguageHelper.GetKey("ChapterList_bzqsrzqdsx") + "){1}</li>", item.Questions_Id, item.Reply);
                    break;
                case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                    break;
                // Group of child questions: yesorno suppresses the answer block of the parent,
                // because each child carries its own.
                case "bb393b43-9162-5e6b-8ae7-33c8z12":
                    yesorno = true;
                    if (list != null)
                    {
                        int i = 1;
                        foreach (var it in list.Where(p => p.Questions_FID == item.Questions_Id).ToList())
                        {
                            // A row listing itself as its own parent is skipped so the recursion
                            // cannot loop forever.
                            if (item.Questions_Id == it.Questions_Id)
                            {
                                continue;
                            }
                            var list2 = list.Where(p => p.Questions_FID == it.Questions_Id).ToList();
                            if (isA3)
                            {
                                //a3
                                str.Append(GetQuesionHtml(it, indexStr + "." + i, list.Where(p => p.Questions_FID == it.Questions_Id).ToList(), "A3"));
                            }
                            else
                            {
                                // indexStr was already advanced for this group, so indexStr - 1
                                // gives children the group's number, for example "3.1" and "3.2".
                                str.Append(GetQuesionHtml(it, (indexStr - 1) + "." + i, list.Where(p => p.Questions_FID == it.Questions_Id).ToList(), "zhonghe", false));
                            }

                            i++;
                        }
                    }
                    break;
                // The children are numbered from the index argument and rendered in the Btype
                // style.
                case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                    if (list != null)
                    {
                        int i = 1;
                        foreach (var it in list.Where(p => p.Questions_FID == item.Questions_Id).ToList())
                        {
                            if (item.Questions_Id == it.Questions_Id)
                            {
                                continue;
                            }
                            var list2 = list.Where(p => p.Questions_FID == it.Questions_Id).ToList();
                            // Grandchildren of this child are passed down as its list, so further
                            // nesting can be resolved.
                            str.Append(GetQuesionHtml(it, index + "." + i, list.Where(p => p.Questions_FID == it.Questions_Id).ToList(), "Btype"));
                            i++;
                        }
                    }
                    break;
                default:
                    break;

            }
            // Closes the options list opened by every header variant above.
            str.Append("</ul>");

            // The answer text always holds the correct answer, and the explanation is added only
            // when there is one.
            var daan = LanguageHelper.GetKey("ChapterList_zqda") + "：" + item.Questions_Answer + "<br />";

            if (!string.IsNullOrEmpty(item.Questions_Discription))
            {
                daan += LanguageHelper.GetKey("ChapterList_zssm") + "：" + item.Questions_Discription;
            }
            // Group parents skip this; other questions emit a plain answer span and two panels
            // that differ only in the correct or wrong image.
            if (!yesorno)
            {

                // Dots in the index become underscores in the element ids, so "3.2" gives a_3_2,
                // a1_3_2 and a2_3_2.
                str.Append("<span class=\"answer\" id=a_" + (index.Contains(".") ? (index.Replace(".", "_")) : index) + ">" + item.Questions_Answer + "</span>");
                str.Append("<div class=\"answer1\" id=a1_" + (index.Contains(".") ? (index.Replace(".", "_")) : index) + "><img src=\"Timu_zhengque.gif\" class=\"ansImg\" />" + daan + "<div class=\"clear\"></div></div>");
                str.Append("<div class=\"answer2\" id=a2_" + (index.Contains(".") ? (index.Replace(".", "_")) : index) + "><img src=\"Timu_cuowu.gif\" class=\"ansImg\" />" + daan + "<div class=\"clear\"></div></div>");
            }

            str.Append("</div>");
            return str.ToString();
        }

        /// <summary>
        /// 选项字符串
        /// </summary>
        /// <param name="item">具体题目</param>
        /// <param name="ico">选项库</param>
        /// <returns></returns>
        public StringBuilder GetOpHTML(PRINOVIO_Questions item, string[] ico, int itemtype)
        {
            // Builds one list item per filled option, using ico for the labels in order: the first
            // label goes with OptionOne, the second with OptionTwo, and so on.
            StringBuilder builder = new StringBuilder();
            // A null reply becomes empty, so it never matches a label and no option is
            // pre-checked.
            string answer = string.IsNullOrEmpty(item.Reply) ? "" : item.Reply;
            string Questions_Id = item.Questions_Id;
            string itemstr = null;
            string inputstr = "";
            // itemid picks which of the ten option fields goes with the current label; a label
            // list longer than ten keeps the tenth option.
            int itemid = 1;
            foreach (string ssi in ico)
            {
                if (itemid == 1)
                {
                    itemstr = item.Questions_OptionOne;
                }
                else if (itemid == 2)
                {
                    itemstr = item.Questions_OptionTwo;
                }
                else if (itemid == 3)
                {
                    itemstr = item.Questions_OptionThree;
                }
                else if (itemid == 4)
                {
                    itemstr = item.Questions_OptionFour;
                }
                else if (itemid == 5)
                {
                    itemstr = item.Questions_OptionFive;
                }
                else if (itemid == 6)
                {
                    itemstr = item.Questions_OptionSix;
                }
                else if (itemid == 7)
                {
                    itemstr = item.Questions_OptionSeven;
                }
                else if (itemid == 8)
                {
                    itemstr = item.Questions_OptionEight;
                }
                else if (itemid == 9)
                {
                    itemstr = item.Questions_OptionNine;
                }
                else if (itemid == 10)
                {
                    itemstr = item.Questions_OptionTen;
                }
                // The option list ends at the first option that is empty or contains "nbsp" after
                // its first character; options after such a gap are not shown.
                try
                {
                    // When itemstr is null, IndexOf throws before IsNullOrEmpty is reached, and
                    // the catch below ends the loop the same way.
                    if (itemstr.IndexOf("nbsp") > 0 || string.IsNullOrEmpty(itemstr))
                    {
                        itemid++;
                        break;
                    }
                }
                catch
                {
                    itemid++;
                    break;
                }
                if (!string.IsNullOrEmpty(itemstr))
                {
                    string checkedstr = "";
                    string checkclass = "";
                    // A reply is compared with the whole label, so only a reply equal to a single
                    // label such as "B" marks an option.
                    if (answer == ssi)
                    {
                        checkedstr = "checked=\"checked\"";
                        checkclass = " class=\"checkedInput\"";
                    }


                    // Modes 1 and 3 give radio buttons and mode 2 gives checkboxes; any other mode
                    // leaves inputstr empty, so only the label is shown.
                    if (itemtype == 1)
                    {
                        inputstr = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + ssi + "\" " + checkedstr + " data=\"" + ssi + "\" />";
                    }
                    else if (itemtype == 2)
                    {
                        inputstr = "<input type=\"checkbox\" name=\"{0}\" id=\"{0}_" + ssi + "\" " + checkedstr + " data=\"" + ssi + "\" />";
                    }
                    else if (itemtype == 3)
                    {
                        inputstr = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + ssi + "\" " + checkedstr + " data=\"" + ssi + "\" />";
                    }
                    // The input is given the id {questionId}_{label}, and the label's for
                    // attribute points at it, so clicking the text selects the input.
                    if (itemtype == 1 || itemtype == 2)
                    {
                        builder.AppendFormat("<li " + checkclass + ">" + inputstr + "<label for=\"{0}_" + ssi + "\">" + ssi + "、{1}</label></li>", Questions_Id, itemstr);
                    }
                    else if (itemtype == 3)
                    {
                        // Mode 3 replaces any checked class with checkedInput2 and shows only the
                        // label letter.
                        checkclass = " class=\"checkedInput2\"";
                        builder.AppendFormat("<li " + checkclass + ">" + inputstr + "<label for=\"{0}_" + ssi + "\">" + ssi + "</label></li>", Questions_Id);
                    }
                    else
                    {
                        // Mode 4 and other modes list the label and option text without an input.
                        builder.AppendFormat("<li " + checkclass + ">" + inputstr + "<label for=\"{0}_" + ssi + "\">" + ssi + "、{1}</label></li>", Questions_Id, itemstr);
                    }
                }
                itemid++;
            }
            // The caller appends the builder to its own HTML; an empty first option gives an empty
            // builder.
            return builder;
        }
        #endregion


        #endregion
    }
}
