/*
 * Builds the HTML for a training practice home page as strings. On every load it reads the
 * template path and fills CustomChar with the user's custom course plans. When the request carries
 * a non-empty "action" parameter, it writes only the matching fragment and ends the response:
 * "zdyks" gives the papers of one custom exam, and "cthg" gives a summary of wrongly answered
 * questions. InitInfo renders the chapter list and uses GetTreeNode to nest child chapters
 * recursively. Both methods total per-chapter statistics from the user's error records in Redis,
 * and GetState turns an accuracy figure into a grade label.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetRedis;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using System.Collections;
using GARMEREL.Busines;

namespace GARMEREL.Web.Training.Chapter
{
    public partial class Que_home : System.Web.UI.Page
    {
        /// <summary>
        /// Courseware type access; GetAllTable supplies the whole chapter table, which InitInfo,
        /// GetTreeNode and GetErrList filter in memory.
        /// </summary>
        private ADOTKS_CoursewareType ado_cwtype = new ADOTKS_CoursewareType();
        /// <summary>
        /// Redis hash helper shared by all methods, both for the per-user error records and for the
        /// HTML fragments cached by GetCustomExam and GetCustomInfo.
        /// </summary>
        private RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Read from the session user on every access; it is part of every Redis key used here, so
        /// error lists and cached fragments are kept apart per user.
        /// </summary>
        public string userid { get { return RequestSession.GetSessionUser().UserId.ToString(); } }
        /// <summary>
        /// Holds list-item HTML for custom exams, built by GetCustomExam or taken from its cache.
        /// </summary>
        public string CustomExam = "";
        /// <summary>
        /// List-item HTML for the user's course plans; GetCustomChar appends to it, and it starts
        /// empty because ASP.NET creates a new page instance for each request.
        /// </summary>
        public string CustomChar = "";
        public string Templatename = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Template folder path built from the "Template" app setting.
            Templatename = "/Template/" + RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            // Runs before the action check, so course plans are also queried on action requests,
            // even though those branches write only their own fragment.
            GetCustomChar();
            // Any non-empty action leads to Response.End below, so an unrecognised action returns
            // an empty body.
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                string _key;
                string _result;
                if (Request["action"] == "zdyks")
                {
                    // The key is passed through as is; GetCustomInfo escapes quotes before it goes
                    // into SQL and uses the raw key in its cache key.
                    _key = Request["key"];
                    // May be served from the per-user Redis cache rather than the database.
                    _result = GetCustomInfo(_key);
                    Response.Write(_result);
                }
                else if (Request["action"] == "cthg")
                {
                    // Lists only chapters that have records with ErrCount above zero.
                    _result = GetErrList();
                    Response.Write(_result);
                }
                // Stops page processing so that only the fragment reaches the client and no page
                // markup follows it.
                Response.End();
            }
        }
        /// <summary>
        /// 章节练习列表
        /// </summary>
        /// <returns></returns>
        public string InitInfo()
        {
            StringBuilder strhtml = new StringBuilder();
            // Every error record for this user, from the Redis hash named by the prefix plus
            // userid; each record carries quesTypeId, ErrCount, SumCount and YesCount, which are
            // totalled per chapter below.
            List<PRINOVIO_QuestionsErr> errList = adoredis.GetAll<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + userid);
            // Full chapter table, loaded once and reused by every DataView filter and by the
            // recursive GetTreeNode calls.
            DataTable cwtList = ado_cwtype.GetAllTable();//章节
            // Chapters assigned to the user; when this has no rows, the user is treated as a trial
            // user and trial chapters are shown instead.
            DataTable dtPlanChap = new ADOTKS_ChapterPlanChap().GetUserCourseTypeName(userid, ""); //获取章节
            if (!DataTableHelper.IsExistRows(dtPlanChap))
            {
                DataView dv = new DataView(cwtList);
                // Top-level trial chapters only: parent '0', marked as chapter and as trial.
                dv.RowFilter = "CoursewareType_ParentId = '0' and isChapter=1  and isTrial='1'";
                dv.Sort = "CoursewareType_SortCode asc";
                if (dv.Count > 0)
                {
                    foreach (DataRowView dr in dv)
                    {
                        // Chapter-wide figures from Redis: total question count and stored
                        // accuracy, both shown as "0" when their text is empty.
                        PRINOVIO_CoursewareTypepartRedis waretypes = new ADOTKS_QuestionspartRedis().GetType(dr["CoursewareType_CtId"].ToString());
                        string accuracy = waretypes.CoursewareType_accuracy.ToString() == "" ? "0" : waretypes.CoursewareType_accuracy.ToString();
                        
                        strhtml.Append("<div class=\"the_tit\">");
                        strhtml.Append("<ul class=\"p_tit clear\">");
                        // The ctnode argument "ct_" + id matches the id of the hidden div emitted
                        // below for this chapter's children; the chapter name is HTML-encoded.
                        strhtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + dr["CoursewareType_CtId"].ToString() + "\')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "（" + LanguageHelper.GetKey("Learn_gong", "") + "" + (waretypes.CoursewareType_QuestionsCount.ToString() == "" ? "0" : waretypes.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti", "") + ","+LanguageHelper.GetKey("Que_zql","")+accuracy+"%</a>）</li>");
                        strhtml.Append("<li class=\"right fr\">");
                        string errNum = "0";
                        int count = 0;
                        int sum = 0;
                        int yesCount = 0;
                        string precis = "0";
                        // Totals the user's records for this chapter; for example, two records
                        // with SumCount 10 and 6 and YesCount 8 and 4 give sum 16 and yesCount 12,
                        // so precis becomes "75.00".
                        foreach (PRINOVIO_QuestionsErr item in errList)
                        {
                            PRINOVIO_QuestionsErr rewrong = item;
                            //未掌握
                            if (rewrong.quesTypeId == dr["CoursewareType_CtId"].ToString())
                            {
                                count += rewrong.ErrCount;
                                sum += rewrong.SumCount;
                                yesCount += rewrong.YesCount;
                            }

                        }
                        // With no attempts, precis stays "0", which avoids dividing by zero and
                        // puts the chapter in GetState's lowest band.
                        if (sum != 0)
                        {
                            precis = Convert.ToString(Convert.ToDouble((Convert.ToDouble(yesCount) / Convert.ToDouble(sum)) * 100.0).ToString("0.00"));
                        }
                        errNum = count.ToString();
                        // The user's own counts: attempts, errors and accuracy, preceded by the
                        // grade label from GetState.
                        strhtml.Append(GetState(precis) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo", "") + sum + LanguageHelper.GetKey("ChapterIndex_ci", "") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount", "") + errNum + LanguageHelper.GetKey("ChapterIndex_ci", "")+","+LanguageHelper.GetKey("Que_zql","")+precis + "%</p>");
                        strhtml.Append("<input type=\"button\"onclick=\"znxt('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_znct", "") + "\"/>");
                        strhtml.Append("<input type=\"button\"onclick=\"questionNum('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_sxxx", "") + "\"/>");
                        strhtml.Append("</li></ul>");
                        // Hidden container whose id is the target of the ctnode link above; the
                        // children are rendered into it.
                        strhtml.Append("<div style=\"display:none;\" id=\"ct_" + dr["CoursewareType_CtId"].ToString() + "\"> ");
                        // Renders every chapter descendant of this chapter, sorted by sort code at
                        // each level.
                        strhtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), cwtList, errList, ref count));
                        strhtml.Append("</div></div>");
                    }
                }
                //试听章节
                else
                {
                    // Fallback when there is no top-level trial chapter: every trial chapter at
                    // any depth is listed as its own top-level entry, and its children are nested
                    // under it.
                    DataView dv1 = new DataView(cwtList);
                    dv1.RowFilter = "  isTrial= '1' and isChapter=1 ";
                    dv1.Sort = "CoursewareType_SortCode asc";
                    if (dv1.Count > 0)
                    {
                        foreach (DataRowView dr in dv1)
                        {
                            PRINOVIO_CoursewareTypepartRedis waretypes = new ADOTKS_QuestionspartRedis().GetType(dr["CoursewareType_CtId"].ToString());
                            string accuracy = waretypes.CoursewareType_accuracy.ToString() == "" ? "0" : waretypes.CoursewareType_accuracy.ToString();

                            strhtml.Append("<div class=\"the_tit\">");
                            strhtml.Append("<ul class=\"p_tit clear\">");
                            strhtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + dr["CoursewareType_CtId"].ToString() + "\')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "（" + LanguageHelper.GetKey("Learn_gong", "") + "" + (waretypes.CoursewareType_QuestionsCount.ToString() == "" ? "0" : waretypes.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti", "") + ","+LanguageHelper.GetKey("Que_zql","")+accuracy+"%</a>）</li>");
                            strhtml.Append("<li class=\"right fr\">");
                            string errNum = "0";
                            int count = 0;
                            int sum = 0;
                            int yesCount = 0;
                            string precis = "0";
                            foreach (PRINOVIO_QuestionsErr item in errList)
                            {
                                PRINOVIO_QuestionsErr rewrong = item;
                                //未掌握
                                if (rewrong.quesTypeId == dr["CoursewareType_CtId"].ToString())
                                {
                                    count += rewrong.ErrCount;
                                    sum += rewrong.SumCount;
                                    yesCount += rewrong.YesCount;
                                }

                            }
                            if (sum != 0)
                            {
                                precis = Convert.ToString(Convert.ToDouble((Convert.ToDouble(yesCount) / Convert.ToDouble(sum)) * 100.0).ToString("0.00"));
                            }
                            errNum = count.ToString();
                            strhtml.Append(GetState(precis) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo", "") + sum + LanguageHelper.GetKey("ChapterIndex_ci", "") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount", "") + errNum + LanguageHelper.GetKey("ChapterIndex_ci", "")+","+LanguageHelper.GetKey("Que_zql","") + precis + "%</p>");
                            strhtml.Append("<input type=\"button\"onclick=\"znxt('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_znct", "") + "\"/>");
                            strhtml.Append("<input type=\"button\"onclick=\"questionNum('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_sxxx", "") + "\"/>");
                            strhtml.Append("</li></ul>");
                            strhtml.Append("<div style=\"display:none;\" id=\"ct_" + dr["CoursewareType_CtId"].ToString() + "\"> ");
                            strhtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), cwtList, errList, ref count));
                            strhtml.Append("</div></div>");
                        }
                    }
                    else
                    {
                        // No trial chapter exists at all, so a single no-data row is returned.
                        strhtml.Append("<div class=\"the_tit\">");
                        strhtml.Append("<ul class=\"p_tit clear\">");
                        strhtml.Append("<li class=\"fl\"style=\"align:center;\">　"+ LanguageHelper.GetKey("Nodata", "") +"</li>");
                        strhtml.Append("</ul></div>");
                    }
                }
            }
            //授权
            else
            {
                if (DataTableHelper.IsExistRows(dtPlanChap))
                {
                    // Becomes true once any assigned chapter produces a row; if none of the
                    // assigned ids match a chapter, a no-data row is appended after the loop.
                    bool isTrue = false;

                    // Output follows the row order of dtPlanChap, because each view below holds at
                    // most the rows for a single id, so the sort code only orders rows within one
                    // id.
                    foreach (DataRow itemes in dtPlanChap.Rows)
                    {


                        DataView dv1 = new DataView(cwtList);
                        // First tries the assigned id as a top-level chapter; the id is placed
                        // inside quotes in the filter expression.
                        dv1.RowFilter = "CoursewareType_ParentId = '0' and isChapter=1 and CoursewareType_CtId= '" + itemes["CoursewareType_CtId"].ToString() + "'";
                        dv1.Sort = "CoursewareType_SortCode asc";
                        if (dv1.Count > 0)
                        {
                            foreach (DataRowView dr in dv1)
                            {
                                PRINOVIO_CoursewareTypepartRedis waretypes = new ADOTKS_QuestionspartRedis().GetType(dr["CoursewareType_CtId"].ToString());
                                string accuracy = waretypes.CoursewareType_accuracy.ToString() == "" ? "0" : waretypes.CoursewareType_accuracy.ToString();

                                strhtml.Append("<div class=\"the_tit\">");
                                strhtml.Append("<ul class=\"p_tit clear\">");
                                strhtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + dr["CoursewareType_CtId"].ToString() + "\')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "（" + LanguageHelper.GetKey("Learn_gong", "") + "" + (waretypes.CoursewareType_QuestionsCount.ToString() == "" ? "0" : waretypes.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti", "") + ","+LanguageHelper.GetKey("Que_zql","")+accuracy+"%</a>）</li>");
                                strhtml.Append("<li class=\"right fr\">");
                                string errNum = "0";
                                int count = 0;
                                int sum = 0;
                                var yesCount = 0;
                                string precis = "0";
                                foreach (PRINOVIO_QuestionsErr item in errList)
                                {
                                    PRINOVIO_QuestionsErr rewrong = item;
                                    //未掌握
                                    if (rewrong.quesTypeId == dr["CoursewareType_CtId"].ToString())
                                    {
                                        count += rewrong.ErrCount;
                                        sum += rewrong.SumCount;
                                        yesCount += rewrong.YesCount;
                                    }

                                }
                                if (sum != 0)
                                {
                                    precis = Convert.ToString(Convert.ToDouble((Convert.ToDouble(yesCount) / Convert.ToDouble(sum)) * 100.0).ToString("0.00"));
                                }
                                errNum = count.ToString();
                                isTrue = true;
                                strhtml.Append(GetState(precis) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo", "") + sum + LanguageHelper.GetKey("ChapterIndex_ci", "") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount", "") + errNum + LanguageHelper.GetKey("ChapterIndex_ci", "") + "," + LanguageHelper.GetKey("Que_zql", "") + "" + precis + "%</p>");
                                strhtml.Append("<input type=\"button\"onclick=\"znxt('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_znct", "") + "\"/>");
                                strhtml.Append("<input type=\"button\"onclick=\"questionNum('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_sxxx", "") + "\"/>");
                                strhtml.Append("</li></ul>");
                                strhtml.Append("<div style=\"display:none;\" id=\"ct_" + dr["CoursewareType_CtId"].ToString() + "\"> ");
                                strhtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), cwtList, errList, ref count));
                                strhtml.Append("</div></div>");   
                            }
                        }
                        else
                        {

                            DataView dv12 = new DataView(cwtList);
                            // Second try: the assigned id as a chapter at any depth, rendered as a
                            // top-level entry with its own subtree; the lower-case column name
                            // still resolves because DataRow falls back to a case-insensitive
                            // column lookup.
                            dv12.RowFilter = "isChapter=1 and CoursewareType_CtId= '" + itemes["coursewaretype_ctid"].ToString() + "'";
                            dv12.Sort = "CoursewareType_SortCode asc";
                            if (dv12.Count > 0)
                            {
                                foreach (DataRowView dr in dv12)
                                {
                                    PRINOVIO_CoursewareTypepartRedis waretypes = new ADOTKS_QuestionspartRedis().GetType(dr["CoursewareType_CtId"].ToString());
                                    string accuracy = waretypes.CoursewareType_accuracy.ToString() == "" ? "0" : waretypes.CoursewareType_accuracy.ToString();

                                    strhtml.Append("<div class=\"the_tit\">");
                                    strhtml.Append("<ul class=\"p_tit clear\">");
                                    strhtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + dr["CoursewareType_CtId"].ToString() + "\')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "（" + LanguageHelper.GetKey("Learn_gong", "") + "" + (waretypes.CoursewareType_QuestionsCount.ToString() == "" ? "0" : waretypes.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti", "") + ","+LanguageHelper.GetKey("Que_zql","")+accuracy+"%</a>）</li>");
                                    strhtml.Append("<li class=\"right fr\">");
                                    string errNum = "0";
                                    int count = 0;
                                    int sum = 0;
                                    int yesCount = 0;
                                    string precis = "0";
                                    foreach (PRINOVIO_QuestionsErr item in errList)
                                    {
                                        PRINOVIO_QuestionsErr rewrong = item;
                                        //未掌握
                                        if (rewrong.quesTypeId == dr["CoursewareType_CtId"].ToString())
                                        {
                                            count += rewrong.ErrCount;
                                            sum += rewrong.SumCount;
                                            yesCount += rewrong.YesCount;
                                        }

                                    }
                                    if (sum != 0)
                                    {
                                        precis = Convert.ToString(Convert.ToDouble((Convert.ToDouble(yesCount) / Convert.ToDouble(sum)) * 100.0).ToString("0.00"));
                                    }
                                    errNum = count.ToString();
                                    isTrue = true;
                                    strhtml.Append(GetState(precis) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo", "") + sum + LanguageHelper.GetKey("ChapterIndex_ci", "") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount", "") + errNum + LanguageHelper.GetKey("ChapterIndex_ci", "") + "," + LanguageHelper.GetKey("Que_zql", "") + "" + precis + "%</p>");
                                    strhtml.Append("<input type=\"button\"onclick=\"znxt('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_znct", "") + "\"/>");
                                    strhtml.Append("<input type=\"button\"onclick=\"questionNum('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_sxxx", "") + "\"/>");
                                    strhtml.Append("</li></ul>");
                                    strhtml.Append("<div style=\"display:none;\" id=\"ct_" + dr["CoursewareType_CtId"].ToString() + "\"> ");
                                    strhtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), cwtList, errList, ref count));
                                    strhtml.Append("</div></div>");
                                }
                            }
                        }
                    }

                    // Every assigned id failed both filters, so a no-data row replaces the empty
                    // list.
                    if (!isTrue)
                    {
                        strhtml.Append("<div class=\"the_tit\">");
                        strhtml.Append("<ul class=\"p_tit clear\">");
                        strhtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata", "") + "</li>");
                        strhtml.Append("</ul></div>");
                    }
                }
                else
                {
                    strhtml.Append("<div class=\"the_tit\">");
                    strhtml.Append("<ul class=\"p_tit clear\">");
                    strhtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata", "") + "</li>");
                    strhtml.Append("</ul></div>");
                }
            }
            return strhtml.ToString();
        }
        /// <summary>
        /// 构造树形菜单
        /// </summary>
        /// <param name="parentID">父ID</param>
        /// <param name="dtNode">源数据</param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode, List<PRINOVIO_QuestionsErr> dtErr, ref int errNum)
        {
            // Returns an empty string when the parent has no chapter children, which ends the
            // recursion at leaf chapters.
            StringBuilder strhtml = new StringBuilder();
            DataView dv1 = new DataView(dtNode);
            // Direct chapter children of parentID only; deeper levels come from the recursive call
            // below.
            dv1.RowFilter = "isChapter=1 and CoursewareType_ParentId = '" + parentID + "' ";
            dv1.Sort = "CoursewareType_SortCode asc";
            if (dv1.Count > 0)
            {
                foreach (DataRowView dr in dv1)
                {
                    // Chapter-wide question count and accuracy from Redis, with an empty value
                    // shown as "0", as in InitInfo.
                    PRINOVIO_CoursewareTypepartRedis waretypes = new ADOTKS_QuestionspartRedis().GetType(dr["CoursewareType_CtId"].ToString());
                    string accuracy = waretypes.CoursewareType_accuracy.ToString() == "" ? "0" : waretypes.CoursewareType_accuracy.ToString();
                    strhtml.Append("<div class=\"the_tit\">");
                    strhtml.Append("<ul class=\"p_tit clear\">");
                    // Child headers link to "#" rather than ctnode, so they have no toggle target
                    // of their own, and the accuracy text sits outside the link.
                    strhtml.Append("<li class=\"left fl\"><a href=\"#\"><img class=\"img\"src=\"iamges/t5.png\"/>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "（" + LanguageHelper.GetKey("Learn_gong", "") + "" + (waretypes.CoursewareType_QuestionsCount.ToString() == "" ? "0" : waretypes.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti", "") + "</a>,"+LanguageHelper.GetKey("Que_zql","")+accuracy+"%</li>");
                    strhtml.Append("<li class=\"right fr\">");
                    string errText = "0";
                    
                    int count = 0;
                    int sum = 0;
                    int yesCount = 0;
                    string precis = "0";
                    // Same per-chapter totals as in InitInfo, taken from the user's error records.
                    foreach (PRINOVIO_QuestionsErr item in dtErr)
                    {


                        //未掌握
                        if (item.quesTypeId == dr["CoursewareType_CtId"].ToString())
                        {
                            count += item.ErrCount;
                            sum += item.SumCount;
                            yesCount += item.YesCount;
                        }

                    }
                    if (sum != 0)
                    {
                        precis = Convert.ToString(Convert.ToDouble((Convert.ToDouble(yesCount) / Convert.ToDouble(sum)) * 100.0).ToString("0.00"));
                    }
                    errText = count.ToString();

                    // User statistics paragraph, graded from the user's own accuracy, precis.
                    strhtml.Append(GetState(precis) + "<p class=\"fl\">"+LanguageHelper.GetKey("que_yizuo","")+sum + LanguageHelper.GetKey("ChapterIndex_ci","") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount", "") + "" + errText + LanguageHelper.GetKey("ChapterIndex_ci","")+","+LanguageHelper.GetKey("Que_zql","")+precis+"%</p>");


                    // A second paragraph graded by the chapter-wide accuracy from Redis, repeating
                    // the error count.
                    strhtml.Append( GetState(accuracy) + "<p class=\"fl\">" + LanguageHelper.GetKey("ExamPersonalData_errnumberCount", "") + "" + errText + LanguageHelper.GetKey("ChapterIndex_ci", "") + "</p>");
                    strhtml.Append("<input type=\"button\"onclick=\"znxt('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_znct", "") + "\"/>");
                    strhtml.Append("<input type=\"button\"onclick=\"questionNum('" + dr["CoursewareType_CtId"].ToString() + "\')\"value=\"" + LanguageHelper.GetKey("Que_sxxx", "") + "\"/>");
                    strhtml.Append("</li>");


                    // Grandchildren are appended inside this child's ul before it closes, so the
                    // HTML nesting follows the ParentId chain.
                    strhtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), dtNode, dtErr, ref errNum));

                    strhtml.Append("</ul></div>");

                }
            }
            return strhtml.ToString();
        }

        /// <summary>
        /// 熟练度
        /// </summary>
        /// <param name="accuracyStr"></param>
        /// <returns></returns>
        private string GetState(string accuracyStr)
        {
            double accuracy = Convert.ToDouble( accuracyStr);
            // Bands: above 80 up to 100 gives the top label, above 60 up to 80 the middle one, and
            // everything else the lowest; for example, 80 gives the middle label, 80.01 the top,
            // and 0 or 100.5 the lowest.
            if (accuracy <= 100 && accuracy > 80)
            {
                return "<p class=\"r fl\">优</p>";
            }
            else if (accuracy <= 80 && accuracy > 60)
            {
                return "<p class=\"g fl\">良</p>";
            }
            else
            {
                return "<p class=\"b fl\">差</p>";
            }
        }
        private static string JsArg(object value)
        {
            // Escapes the value for a JavaScript string literal, then for the HTML attribute that
            // wraps the onclick code; a null value becomes an empty string through
            // Convert.ToString.
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(value)));
        }
        /// <summary>
        /// 自定义课程
        /// </summary>
        private void GetCustomChar()
        {
            ADOTKS_ChapterPlanChap adotksplam = new ADOTKS_ChapterPlanChap();
            // Prefix put in front of every plan icon path, both the default and any stored CP_ico.
            string DistributedUrl=ConfigHelper.GetAppSettings("DistributedUrl");
            // Plans for the current user; no data is added when the table is null or empty, so
            // CustomChar stays empty.
            DataTable dtCharList = adotksplam.getuserplan();
            if (dtCharList != null && dtCharList.Rows.Count > 0)
            {
                foreach (DataRow dr in dtCharList.Rows)
                {
                    // Default icon, replaced when the row has a non-empty CP_ico.
                    string imgUrl = "/Training/Chapter/iamges/t4.png";
                    if (!string.IsNullOrEmpty(dr["CP_ico"].ToString()))
                    {
                        imgUrl = dr["CP_ico"].ToString();
                    }
                    // Each plan becomes one list item whose click passes the encoded CP_id to
                    // customcharinfo; the description goes into the title attribute and the name
                    // is HTML-encoded.
                    CustomChar += "<li><a href=\"javascript:void(0);\"  title=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(dr["CP_Describe"])) + "\" onclick=\"customcharinfo('" + JsArg(dr["CP_id"]) + "')\"><p><img width=\"33\"height=\"33\" src=\"" + HttpUtility.HtmlAttributeEncode(DistributedUrl + imgUrl) + "\"/></p>" + HttpUtility.HtmlEncode(Convert.ToString(dr["CP_name"])) + "</a></li>";
                }
            }
        }
        /// <summary>
        /// 自定义考试
        /// </summary>
        private void GetCustomExam()
        {
            StringBuilder strSql = new StringBuilder("select CustomExam_ID,CustomName,Customdes,CustomIco from PRINOVIO_CustomExam where DELETEMARK=1 ");
            // Undeleted custom exams, fetched through the data layer with a cache name and a value
            // of 300.
            DataTable dtExamList = DataFactory.SqlDataBase().GetDataTableBySQL(strSql, "Que_homeGetCustomExamGetDataTableBySQL", strSql.ToString(), 300);
            // A cached fragment under userid + "GetCustomExam" takes precedence over the query
            // result above.
            CustomExam = adoredis.Get<string>("Que_home", userid + "GetCustomExam");
            if (!string.IsNullOrEmpty(CustomExam))
            {
                return;
            }
            if (dtExamList != null && dtExamList.Rows.Count > 0)
            {
                
                foreach (DataRow dr in dtExamList.Rows)
                {
                    // Relative default icon; unlike GetCustomChar, no DistributedUrl prefix is
                    // added here.
                    string imgUrl = "iamges/t4.png";
                    if (!string.IsNullOrEmpty(dr["CustomIco"].ToString()))
                    {
                        imgUrl = dr["CustomIco"].ToString();
                    }
                    // The exam id reaches custominfo through JsArg, and the name is HTML-encoded.
                    CustomExam += "<li><a href=\"javascript:void(0);\"onclick=\"custominfo('" + JsArg(dr["CustomExam_ID"]) + "')\"><p><img width=\"33\"height=\"33\" src=\"" + HttpUtility.HtmlAttributeEncode(imgUrl) + "\"/></p>" + HttpUtility.HtmlEncode(Convert.ToString(dr["CustomName"])) + "</a></li>";
                }

                //写入缓存
                adoredis.Set<string>("Que_home", userid + "GetCustomExam", CustomExam, 300);
            }
        }

        /// <summary>
        /// 自定义考试试卷信息
        /// </summary>
        private string GetCustomInfo(string _key)
        {
            // Cache entry per user and per exam key; a hit skips every query below.
            string cacheHtml = adoredis.Get<string>("Que_home", userid + "GetCustomInfo" + _key);
            if (!string.IsNullOrEmpty(cacheHtml))
            {
                return cacheHtml;
            }
            DataTable dtPlanChap = new ADOTKS_ChapterPlanChap().GetUserCourseTypeName(userid, ""); //获取章节
            string strDt = "";
            DataRow dr;
            string _result = "";
            DataTable dt;
            if (dtPlanChap != null && dtPlanChap.Rows.Count > 0)
            {
                
                foreach (DataRow item in dtPlanChap.Rows)
                {
                    dr = item;
                    if (strDt == "")
                    {
                        strDt = strDt + "'" + dr["coursewaretype_ctid"] + "'";
                    }
                    else
                    {
                        strDt = strDt + ",'" + dr["coursewaretype_ctid"] + "'";
                    }

                }
            }
            else
            {
                strDt = "''";
            }
            if (strDt == "" || strDt == "''")
            {
                strDt = "select coursewaretype_ctid from  dbo.PRINOVIO_CoursewareType where deletemark=1 and istrial=1 and ischapter=1 ";
            }

            // Doubles single quotes so the key stays inside the quoted literal in the WHERE
            // clause; a null key becomes an empty string and matches no normal id.
            string safeKey = (_key ?? "").Replace("'", "''");
            // Links custom exams to their papers and keeps undeleted papers; because the test is
            // an OR of two inequalities, a paper is dropped only when its type name and its type
            // id both equal the listed values. Rows are ordered by last update ascending, then by
            // creation date descending.
            StringBuilder strSql1 = new StringBuilder("SELECT CustomName,PRINOVIO_Exam_Custom.CustomExam_ID,PRINOVIO_ExaminationPaper.Examination_EpId,Examination_ExamTypeId,Examination_Name,Examination_TypeName FROM PRINOVIO_Exam_Custom  left join  PRINOVIO_ExaminationPaper on PRINOVIO_ExaminationPaper.examination_epid=PRINOVIO_Exam_Custom.examination_epid left join PRINOVIO_CustomExam on PRINOVIO_CustomExam.customexam_id=PRINOVIO_Exam_Custom.customexam_id WHERE PRINOVIO_ExaminationPaper.DELETEMARK=1 AND (Examination_TypeName<>'问卷' or Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62')AND PRINOVIO_Exam_Custom.CustomExam_ID='" + safeKey + "'ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC ");
            // Run through the data layer with its own cache name and a value of 300.
            dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql1, "Que_homeGetCustomInfoGetDataTableBySQL", strSql1.ToString(), 300);
            if (dt != null && dt.Rows.Count > 0)
            {
                
                foreach (DataRow item in dt.Rows)
                {
                    dr = item;
                    // A paper counts as practice if its type name or its type id matches the
                    // listed value; practice papers open through Golianxi, and all other papers
                    // through getExamList.
                    if (dr["Examination_TypeName"].ToString() == "练习"|| dr["Examination_ExamTypeId"].ToString() == "bafd1a75-5143-4210-acb5-2072002820e2")
                    {
                        _result += "<div class=\"the_tit\">";
                        _result += "<ul class=\"p_tit clear\">";
                        _result += "<li class=\"left fl\">　" + HttpUtility.HtmlEncode(Convert.ToString(dr["Examination_Name"])) + "</li>";
                        _result += "<li class=\"right fr\">";
                        _result += "<input type=\"button\"onclick=\"javascript:Golianxi('" + JsArg(dr["Examination_EpId"]) + "')\"value=\"开始练习\"/>";
                        _result += "</li></ul></div>";
                    }
                    else
                    {
                        _result += "<div class=\"the_tit\">";
                        _result += "<ul class=\"p_tit clear\">";
                        _result += "<li class=\"left fl\">　" + HttpUtility.HtmlEncode(Convert.ToString(dr["Examination_Name"])) + "</li>";
                        _result += "<li class=\"right fr\">";
                        // getExamList also receives the custom exam name; both arguments are
                        // encoded for the onclick attribute.
                        _result += "<input type=\"button\"onclick=\"javascript:getExamList('" + JsArg(dr["Examination_EpId"]) + "','" + JsArg(dr["CustomName"]) + "')\"value=\"开始考试\"/>";
                        _result += "</li></ul></div>";
                    }
                }
            }
            else
            {
                // No papers for this key: a single no-data row, which is cached below like a
                // normal result.
                _result += "<div class=\"the_tit\">";
                _result += "<ul class=\"p_tit clear\">";
                _result += "<li class=\"fl\"style=\"align:center;\">　"+ LanguageHelper.GetKey("Nodata", "") +"</li>";
                _result += "</ul></div>";
            }

            //写入缓存
            adoredis.Set<string>("Que_home", userid + "GetCustomInfo" + _key, _result, 300);
            return _result;
        }
        /// <summary>
        /// 试题汇总
        /// </summary>
        public string GetErrList()
        {
            
            string _result ="";
            // Only records with at least one error count toward the summary.
            List<PRINOVIO_QuestionsErr> errList = adoredis.GetAll<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + userid).Where(p => p.ErrCount > 0).ToList();
            DataTable cwtList = ado_cwtype.GetAllTable();//章节
            try
            {

                List<string> typeIds = new List<string>();
                PRINOVIO_QuestionsErr err;
                foreach (PRINOVIO_QuestionsErr item in errList)
                {
                    err = item;
                    typeIds.Add(err.quesTypeId);
                }

                // Removes duplicate chapter ids; HashSet does not define the order in which the
                // chapter blocks are emitted.
                HashSet<string> typeSet = new HashSet<string>(typeIds);//去重章节
                typeIds = typeSet.ToList<string>();
                int infnum;
                foreach (string item in typeIds)
                {
                    // Counts records, not ErrCount, per chapter: three records for one chapter
                    // with ErrCount 1, 4 and 2 show as 3.
                    infnum = 0;
                    foreach (PRINOVIO_QuestionsErr item1 in errList)
                    {
                        err = item1;
                        if (item == err.quesTypeId)
                        {
                            infnum++;
                        }
                    }

                    _result += "<div class=\"the_tit\">";
                    _result += "<ul class=\"p_tit clear\">";
                    // The chapter name comes from the first row of the chapter table with that id;
                    // a missing id makes the [0] index throw, which the catch below handles.
                    _result += "<li class=\"left fl\"><a href=\"javascript:void(0);\"onclick=\"javascript:cishu('" + item + "');\">　" + HttpUtility.HtmlEncode(Convert.ToString(cwtList.Select("coursewaretype_ctid='" + item + "'")[0]["CoursewareType_CtName"])) + "（" + infnum + LanguageHelper.GetKey("ChapterList_ti", "") + "）</a></li>";
                    _result += "<li class=\"right fr\">";
                    // The chapter id is put into the cishu call without encoding.
                    _result += "<p class=\"fl\"><input type=\"button\"onclick=\"javascript:cishu('" + item + "');\"value=\"试题回顾\"/></p>";
                    _result += "</li></ul></div>";
                }
                
                

            }
            catch (Exception)
            {
                
                // On any exception the no-data row is appended after the rows already built, and
                // any remaining chapters are skipped.
                _result += "<div class=\"the_tit\">";
                _result += "<ul class=\"p_tit clear\">";
                _result += "<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata", "") + "</li>";
                _result += "</ul></div>";
            }
            return _result;
        }

        #region  将Hashtable转化为DataView，按key降序排序
        /// <summary>
        /// Copies each Hashtable entry into string key and value columns; a null value would throw
        /// on ToString.
        /// </summary>
        public static DataView HanZiSort(Hashtable ht)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("key");
            dt.Columns.Add("value");
            IDictionaryEnumerator ide = ht.GetEnumerator();
            while (ide.MoveNext())
            {
                DataRow dr = dt.NewRow();
                dr["key"] = ide.Key.ToString();
                dr["value"] = ide.Value.ToString();
                dt.Rows.Add(dr);
            }
            DataView dv = dt.DefaultView;
            // Keys are compared as text, not as numbers, so in descending order "9" comes before
            // "10"; the sort is set on the table's DefaultView, which is then returned.
            dv.Sort = "key desc";
            return dv;
        }
        #endregion  将Hashtable转化为DataView，按key降序排序
    }
}
