/*
 * Builds HTML fragments for a practice page's chapter list, and each fragment's per-chapter
 * figures come from the current user's answer records held in a Redis hash. ProcessRequest picks
 * one builder from the "action" parameter. The first builder lists the courseware chapters the
 * user has bought, or trial chapters when nothing was bought. The second lists the chapters of one
 * chapter plan, and the third lists the chapter types that appear in the user's error records. The
 * first two append into the shared strHtml field, and both call the recursive GetTreeNode to nest
 * sub-chapters under each heading. GetState turns an accuracy percentage into a grade badge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using CalroTra.Models;
using RM.Common.DotNetRedis;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.DataBase;
using RM.Common.DotNetData;
namespace GARMEREL.Web.Training.Chapter
{
    /// <summary>
    /// 练习（里面一块）
    /// </summary>
    public class Que_home1 : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// 数据库操作
        /// </summary>
        IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        /// <summary>
        /// 当前用户
        /// </summary>
        public string userid { get { return RequestSession.GetSessionUser().UserId.ToString(); } }

        /// <summary>
        /// Supplies the full courseware type table through GetAllTable. InitInfo uses it as a
        /// fallback, charstring uses it for plan lookups, and GetErrList uses it to resolve chapter
        /// names.
        /// </summary>
        ADOTKS_CoursewareType ado_cwtype = new ADOTKS_CoursewareType();
        /// <summary>
        /// Reads the per-user answer records. Every builder calls GetAll on the key
        /// "ADOTKS_QuestionsErrList" followed by the user id, so all three work from the same
        /// per-user data.
        /// </summary>
        RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();
        /// <summary>
        /// Dispatches on the "action" request value and writes one HTML fragment. An action that
        /// matches no case writes nothing, so the client gets an empty body.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            // The body is HTML markup, although it is sent under a text/plain content type.
            context.Response.ContentType = "text/plain";
            // The HttpRequest indexer looks in the query string, form, cookies and server
            // variables. So action and cp_id may arrive by GET or POST. cp_id is read on every
            // request but is used only by "getcharpterplan".
            string action = context.Request["action"];
            string cp_id = context.Request["cp_id"];
            switch (action)
            {
                case "getchapter":
                    string resultHtml = InitInfo();
                    context.Response.Write(resultHtml);
                    break;
                case "getcharpterplan":
                    // The plan id is passed through unchecked. When charstring finds no plan rows
                    // or no matching chapters, it writes a no-data block.
                    context.Response.Write(charstring(cp_id));
                    break;
                case "cthg":
                    // Unlike the other two actions, this one builds its HTML in a local string and
                    // does not touch strHtml.
                    context.Response.Write(GetErrList());
                    break;
            }
            // Ends the response once the single fragment has been written, so nothing else is
            // appended to the body.
            context.Response.End();
        }
        /// <summary>
        /// Output buffer shared by InitInfo and charstring. A new handler instance serves each
        /// request (IsReusable is false), so the buffer starts empty. Calling both builders on one
        /// instance would concatenate their output.
        /// </summary>
        StringBuilder strHtml = new StringBuilder();
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public string InitInfo()
        {
            // Each record carries a chapter type id (quesTypeId) with error, total and correct
            // counts. The builder filters these records per chapter further down.
            List<PRINOVIO_QuestionsErr> list = adoredis.GetAll<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + userid);
            // Collects the distinct courseware types the user bought. It takes order lines whose
            // order belongs to this user and has order_complete=1, whose line has deletemark=1,
            // and whose product id matches a courseware type.
            StringBuilder strAcc = new StringBuilder(@"select distinct(d.coursewaretype_ctid),d.* from Finance_Order a 
            left join Finance_OrderInfo b on a.order_id=b.order_id 
            left join PRINOVIO_CoursewareType d on d.coursewaretype_ctid=b.product_id
            where a.order_userid='" + userid + @"'  and b.deletemark=1 and a.order_complete=1 and d.coursewaretype_ctid is not null ");
            DataTable dtCwtype = new DataTable();
            // The query result comes back as a typed list and is then turned into a DataTable.
            // This lets DataTable.Select and DataView filters below work on the purchased set.
            List<PRINOVIO_CoursewareType> listType = (List<PRINOVIO_CoursewareType>)idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strAcc, "Que_homeInitInfo");
            dtCwtype = new DataTableHelper().ConvertToDataTable<PRINOVIO_CoursewareType>(listType);
            // A non-empty purchased set drives the first branch. An empty one falls through to the
            // trial chapters from the full table.
            if (dtCwtype != null && dtCwtype.Rows.Count > 0)
            {
                DataTable dt = dtCwtype;
                if (dt != null && dt.Rows.Count > 0)
                {
                    //遍历业务大类
                    DataRow[] rows1 = dt.Select("isChapter=1 and CoursewareType_ParentId = '0' ");
                    // rows1 holds the purchased top-level chapters, those with ParentId '0'.
                    // DataTable.Select gives no sort here, so headings follow the query's row
                    // order.
                    if (rows1 != null && rows1.Length > 0)
                    {
                        foreach (DataRow row1 in rows1)
                        {
                            DataRow row = row1;
                            // Per-chapter totals: question count and overall accuracy. They are
                            // shown in the heading and are separate from the user's own figures
                            // computed below.
                            PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                            // An empty accuracy value is shown as 0 instead of a blank before the
                            // percent sign.
                            string accuracy = wuyouxian.CoursewareType_accuracy.ToString() == "" ? "0" : wuyouxian.CoursewareType_accuracy.ToString();
                            strHtml.Append("<div class=\"the_tit\">");
                            strHtml.Append("<ul class=\"p_tit clear\">");
                            // The heading link calls ctnode with "ct_" plus the chapter id. That
                            // is the id of the hidden div written below, so clicking the heading
                            // can reveal its sub-chapters.
                            strHtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + row["CoursewareType_CtId"].ToString() + "')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "," + LanguageHelper.GetKey("Que_zql") + accuracy + "%）</a></li>");
                            strHtml.Append("<li class=\"right fr\">");
                            string cishu1 = "0";
                            int ss = 0;
                            int sze = 0; //总数
                            int dzze = 0; //正确
                            string percent = "0";
                            // Sums the user's records for this chapter id. For example, records
                            // {Err 2, Sum 5, Yes 3} and {Err 1, Sum 4, Yes 4} give ss=3, sze=9 and
                            // dzze=7.
                            foreach (var item in list)
                            {
                                PRINOVIO_QuestionsErr chatpter = item;
                                if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                                {
                                    ss += chatpter.ErrCount;
                                    sze += chatpter.SumCount;
                                    dzze += chatpter.YesCount;
                                }
                            }
                            // The guard keeps the division from running with zero attempts, so an
                            // unattempted chapter shows 0 and gets the lowest badge. With dzze=7
                            // and sze=9, the result is 77.777… formatted as "77.78".
                            if (sze != 0)
                            {
                                percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                            }
                            cishu1 = ss.ToString();//文字
                            // Right-hand side: grade badge, attempts, errors and the user's
                            // accuracy. Both count labels use the same localized unit key.
                            strHtml.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");
                            strHtml.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                            strHtml.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                            strHtml.Append("</li></ul>");
                            // Starts hidden. Its id must stay equal to the ctnode argument in the
                            // heading link, or the toggle will not find it.
                            strHtml.Append("<div style=\"display:none;\" id=\"ct_" + row["CoursewareType_CtId"].ToString() + "\"> ");
                            // Sub-chapters come from dt, the purchased table. So a child appears
                            // here only if it was bought as well.
                            strHtml.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dt, list, ref ss));
                            strHtml.Append("</div></div>");
                        }
                    }
                    else
                    {
                        // No purchased row is top-level, so every purchased chapter row is listed
                        // as its own heading. GetTreeNode still nests any purchased children under
                        // it, which can show a child both as a heading and nested.
                        if (rows1 != null && dtCwtype.Rows.Count > 0)
                        {
                            DataRow[] rows = dt.Select("isChapter=1 ");
                            foreach (DataRow row1 in rows)
                            {
                                DataRow row = row1;
                                PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                                string accuracy = (wuyouxian.CoursewareType_accuracy.ToString() == "") ? "0" : wuyouxian.CoursewareType_accuracy.ToString();
                                strHtml.Append("<div class=\"the_tit\">");
                                strHtml.Append("<ul class=\"p_tit clear\">");
                                strHtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + row["CoursewareType_CtId"].ToString() + "')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "）," + LanguageHelper.GetKey("Que_zql") + accuracy + "%</a></li>");
                                strHtml.Append("<li class=\"right fr\">");
                                string cishu1 = "0";
                                int ss = 0;
                                int sze = 0; //总数
                                int dzze = 0; //正确
                                string percent = "0";
                                foreach (var item in list)
                                {
                                    PRINOVIO_QuestionsErr chatpter = item;
                                    if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                                    {
                                        ss += chatpter.ErrCount;
                                        sze += chatpter.SumCount;
                                        dzze += chatpter.YesCount;
                                    }
                                }
                                if (sze != 0)
                                {
                                    percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                                }
                                cishu1 = ss.ToString();//文字
                                strHtml.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");
                                strHtml.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                                strHtml.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                                strHtml.Append("</li></ul>");
                                strHtml.Append("<div style=\"display:none;\" id=\"ct_" + row["CoursewareType_CtId"].ToString() + "\"> ");
                                strHtml.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dt, list, ref ss));
                                strHtml.Append("</div></div>");
                            }
                        }
                        else
                        {
                            strHtml.Append("<div class=\"the_tit\">");
                            strHtml.Append("<ul class=\"p_tit clear\">");
                            // The full-width space before the localized no-data text is part of
                            // the literal and is kept as written.
                            strHtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata") + "</li>");
                            strHtml.Append("</ul></div>");
                        }
                    }
                }
                else
                {
                    strHtml.Append("<div class=\"the_tit\">");
                    strHtml.Append("<ul class=\"p_tit clear\">");
                    strHtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata") + "</li>");
                    strHtml.Append("</ul></div>");

                }
            }
            else
            {
                // Nothing purchased, so the page falls back to the full type table and shows only
                // rows flagged as trial.
                DataTable dtChapter1 = ado_cwtype.GetAllTable();
                if (dtChapter1 != null && dtChapter1.Rows.Count > 0)
                {
                    DataView dv = new DataView(dtChapter1);
                    // isTrial is compared as the string '1', while isChapter is compared as a
                    // number. The filter text has to match how each column is typed in the table.
                    dv.RowFilter = "CoursewareType_ParentId = '0' and isChapter=1  and isTrial='1'";//试玩
                    // Unlike the purchased branch, trial headings are ordered by sort code.
                    dv.Sort = "CoursewareType_SortCode asc";
                    if (dv.Count > 0)
                    {
                        foreach (DataRowView row in dv)
                        {
                            PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                            string accuracy = wuyouxian.CoursewareType_accuracy.ToString() == "" ? "0" : wuyouxian.CoursewareType_accuracy.ToString();
                            strHtml.Append("<div class=\"the_tit\">");
                            strHtml.Append("<ul class=\"p_tit clear\">");
                            strHtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + row["CoursewareType_CtId"].ToString() + "')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "," + LanguageHelper.GetKey("Que_zql") + accuracy + "%</a>）</li>");
                            strHtml.Append("<li class=\"right fr\">");

                            string cishu1 = "0";
                            int ss = 0;
                            int sze = 0; //总数
                            int dzze = 0; //正确
                            string percent = "0";
                            foreach (var item in list)
                            {
                                PRINOVIO_QuestionsErr chatpter = item;
                                if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                                {
                                    ss += chatpter.ErrCount;
                                    sze += chatpter.SumCount;
                                    dzze += chatpter.YesCount;
                                }
                            }
                            if (sze != 0)
                            {
                                percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                            }
                            cishu1 = ss.ToString();//文字
                            strHtml.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");

                            strHtml.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                            strHtml.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                            strHtml.Append("</li></ul>");
                            strHtml.Append("<div style=\"display:none;\" id=\"ct_" + row["CoursewareType_CtId"].ToString() + "\"> ");
                            // Children are looked up in the full table, so a trial chapter's
                            // sub-chapters are shown even when they are not flagged as trial.
                            strHtml.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dtChapter1, list, ref ss));
                            strHtml.Append("</div></div>");
                        }
                    }
                    else
                    {
                        // No trial chapter is top-level, so every trial chapter row becomes its
                        // own heading, still ordered by sort code.
                        dv = new DataView(dtChapter1);
                        dv.RowFilter = "  isTrial= '1' and isChapter=1 ";
                        dv.Sort = "CoursewareType_SortCode asc";
                        if (dv.Count > 0)
                        {
                            foreach (DataRowView row in dv)
                            {
                                PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                                string accuracy = wuyouxian.CoursewareType_accuracy.ToString() == "" ? "0" : wuyouxian.CoursewareType_accuracy.ToString();
                                strHtml.Append("<div class=\"the_tit\">");
                                strHtml.Append("<ul class=\"p_tit clear\">");

                                strHtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + row["CoursewareType_CtId"].ToString() + "')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "," + LanguageHelper.GetKey("Que_zql") + accuracy + "%</a>）</li>");
                                strHtml.Append("<li class=\"right fr\">");

                                string cishu1 = "0";
                                int ss = 0;
                                int sze = 0; //总数
                                int dzze = 0; //正确
                                string percent = "0";
                                foreach (var item in list)
                                {
                                    PRINOVIO_QuestionsErr chatpter = item;
                                    if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                                    {
                                        ss += chatpter.ErrCount;
                                        sze += chatpter.SumCount;
                                        dzze += chatpter.YesCount;
                                    }
                                }
                                if (sze != 0)
                                {
                                    percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                                }
                                cishu1 = ss.ToString();//文字
                                strHtml.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");

                                strHtml.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                                strHtml.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                                strHtml.Append("</li></ul>");
                                strHtml.Append("<div style=\"display:none;\" id=\"ct_" + row["CoursewareType_CtId"].ToString() + "\"> ");
                                strHtml.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dtChapter1, list, ref ss));
                                strHtml.Append("</div></div>");
                            }
                        }
                        else
                        {
                            strHtml.Append("<div class=\"the_tit\">");
                            strHtml.Append("<ul class=\"p_tit clear\">");
                            strHtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata") + "</li>");
                            strHtml.Append("</ul></div>");
                        }
                    }
                }
            }

            // The whole strHtml buffer is returned, including anything appended earlier on this
            // instance.
            return strHtml.ToString();
        }

        /// <summary>
        /// 计划
        /// </summary>
        /// <returns></returns>
        public string charstring(string cp_id)
        {

            // Plan chapters are resolved against the full type table, not the purchased set, so a
            // plan can list chapters the user has not bought.
            DataTable dtChapter = ado_cwtype.GetAllTable();

            List<PRINOVIO_QuestionsErr> list = adoredis.GetAll<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + userid);

            // One row per chapter in the plan, each carrying a courseware type id. Headings follow
            // this table's row order.
            DataTable dtplan = new ADOTKS_ChapterPlanChap().GeybyCpid(cp_id);
            if (DataTableHelper.IsExistRows(dtplan))//如果为真
            {

                // Set once any heading is written. It decides whether the no-data block is added
                // after all plan rows are processed.
                bool flag = false;
                foreach (DataRow p in dtplan.Rows)
                {
                    DataView dv = new DataView(dtChapter);
                    // First tries the plan's chapter as a top-level chapter. The id is embedded in
                    // the filter text as a quoted string.
                    dv.RowFilter = "CoursewareType_ParentId = '0' and isChapter=1 and CoursewareType_CtId= '" + p["CoursewareType_CtId"] + "'";
                    dv.Sort = "CoursewareType_SortCode asc";
                    if (dv.Count > 0)
                    {
                        //遍历业务大类
                        foreach (DataRowView row in dv)
                        {
                            PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                            string accuracy = wuyouxian.CoursewareType_accuracy.ToString() == "" ? "0" : wuyouxian.CoursewareType_accuracy.ToString();
                            strHtml.Append("<div class=\"the_tit\">");
                            strHtml.Append("<ul class=\"p_tit clear\">");
                            strHtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + row["CoursewareType_CtId"].ToString() + "')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "," + LanguageHelper.GetKey("Que_zql") + accuracy + "%</a>）</li>");
                            strHtml.Append("<li class=\"right fr\">");

                            string cishu1 = "0";
                            int ss = 0;
                            int sze = 0; //总数
                            int dzze = 0; //正确
                            string percent = "0";
                            foreach (var item in list)
                            {
                                PRINOVIO_QuestionsErr chatpter = item;
                                if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                                {
                                    ss += chatpter.ErrCount;
                                    sze += chatpter.SumCount;
                                    dzze += chatpter.YesCount;
                                }
                            }
                            if (sze != 0)
                            {
                                percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                            }
                            cishu1 = ss.ToString();//文字
                            flag = true;
                            strHtml.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");

                            strHtml.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                            strHtml.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                            strHtml.Append("</li></ul>");
                            strHtml.Append("<div style=\"display:none;\" id=\"ct_" + row["CoursewareType_CtId"].ToString() + "\"> ");
                            strHtml.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dtChapter, list, ref ss));
                            strHtml.Append("</div></div>");
                        }
                    }
                    else
                    {
                        dv = new DataView(dtChapter);
                        // Falls back to the same id at any depth. DataRow lookup by column name
                        // ignores case when unambiguous, so "coursewaretype_ctid" reads the same
                        // column as above. A plan row matching neither filter adds nothing.
                        dv.RowFilter = "isChapter=1 and CoursewareType_CtId= '" + p["coursewaretype_ctid"] + "'";
                        dv.Sort = "CoursewareType_SortCode asc";
                        if (dv.Count > 0)
                        {
                            //遍历业务大类
                            foreach (DataRowView row in dv)
                            {
                                PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                                string accuracy = wuyouxian.CoursewareType_accuracy.ToString() == "" ? "0" : wuyouxian.CoursewareType_accuracy.ToString();
                                strHtml.Append("<div class=\"the_tit\">");
                                strHtml.Append("<ul class=\"p_tit clear\">");
                                strHtml.Append("<li class=\"left fl\"><a href=\"javascript:ctnode('ct_" + row["CoursewareType_CtId"].ToString() + "')\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "," + LanguageHelper.GetKey("Que_zql") + accuracy + "%</a>）</li>");
                                strHtml.Append("<li class=\"right fr\">");

                                string cishu1 = "0";
                                int ss = 0;
                                int sze = 0; //总数
                                int dzze = 0; //正确
                                string percent = "0";
                                foreach (var item in list)
                                {
                                    PRINOVIO_QuestionsErr chatpter = item;
                                    if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                                    {
                                        ss += chatpter.ErrCount;
                                        sze += chatpter.SumCount;
                                        dzze += chatpter.YesCount;
                                    }
                                }
                                if (sze != 0)
                                {
                                    percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                                }
                                cishu1 = ss.ToString();//文字
                                flag = true;
                                strHtml.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");
                                strHtml.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                                strHtml.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                                strHtml.Append("</li></ul>");
                                strHtml.Append("<div style=\"display:none;\" id=\"ct_" + row["CoursewareType_CtId"].ToString() + "\"> ");
                                strHtml.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dtChapter, list, ref ss));
                                strHtml.Append("</div></div>");
                            }
                        }
                    }
                }
                // Plan rows existed but none matched a chapter in the type table.
                if (!flag)
                {
                    strHtml.Append("<div class=\"the_tit\">");
                    strHtml.Append("<ul class=\"p_tit clear\">");
                    strHtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata") + "</li>");
                    strHtml.Append("</ul></div>");
                }

            }
            else {
                // No plan rows for this cp_id, including when cp_id is missing from the request.
                strHtml.Append("<div class=\"the_tit\">");
                strHtml.Append("<ul class=\"p_tit clear\">");
                strHtml.Append("<li class=\"fl\"style=\"align:center;\">　" + LanguageHelper.GetKey("Nodata") + "</li>");
                strHtml.Append("</ul></div>");
            }
            return strHtml.ToString();
        }
        #region 章节树
        /// <summary>
        /// 章
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        /// <param name="dtErr"></param>
        /// <param name="errNum"></param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode, List<PRINOVIO_QuestionsErr> dtErr, ref int errNum)
        {
            // Builds into its own local buffer, not strHtml. The caller, or the parent level when
            // recursing, can then append the returned string where it needs it.
            StringBuilder sb = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // Selects direct children of parentID that are chapters, ordered by sort code. The
            // data must form a tree: a row that is its own ancestor would recurse without end.
            dv.RowFilter = "isChapter=1 and CoursewareType_ParentId = '" + parentID + "' ";
            dv.Sort = "CoursewareType_SortCode asc";
            //获取章信息
            if (dv.Count > 0)
            {
                // Each child gets the same heading and statistics as a top-level chapter. The
                // counting is traced at the aggregation loop in InitInfo.
                foreach (DataRowView row in dv)
                {
                    PRINOVIO_CoursewareTypepartRedis wuyouxian = new ADOTKS_QuestionspartRedis().GetType(row["CoursewareType_CtId"].ToString());
                    string accuracy = wuyouxian.CoursewareType_accuracy.ToString() == ""?"0": wuyouxian.CoursewareType_accuracy.ToString();
                    sb.Append("<div class=\"the_tit\">");
                    sb.Append("<ul class=\"p_tit clear\">");
                    // Child headings link to "#" and are not wrapped in a hidden div, so they
                    // cannot be toggled. The accuracy text falls outside the link here.
                    sb.Append("<li class=\"left fl\"><a href=\"#\"><img class=\"img\"src=\"iamges/t5.png\"/>" + row["CoursewareType_CtName"].ToString() + "（" + LanguageHelper.GetKey("Learn_gong") + "" + ((wuyouxian.CoursewareType_QuestionsCount.ToString() == "") ? "0" : wuyouxian.CoursewareType_QuestionsCount.ToString()) + LanguageHelper.GetKey("ChapterList_ti") + "</a>," + LanguageHelper.GetKey("Que_zql") + accuracy + "%</li>");
                    sb.Append("<li class=\"right fr\">");
                    string cishu1 = "0";
                    int ss = 0;
                    int sze = 0; //总数
                    int dzze = 0; //正确
                    string percent = "0";
                    foreach (var item in dtErr)
                    {
                        PRINOVIO_QuestionsErr chatpter = item;
                        if (chatpter.quesTypeId == row["CoursewareType_CtId"].ToString())
                        {
                            ss += chatpter.ErrCount;
                            sze += chatpter.SumCount;
                            dzze += chatpter.YesCount;
                        }
                    }
                    if (sze!=0) {
                        percent = Convert.ToDouble(Convert.ToDouble(dzze) / Convert.ToDouble(sze) * 100).ToString("0.00");
                    }
                    cishu1 = ss.ToString();//文字
                    sb.Append(GetState(percent) + "<p class=\"fl\">" + LanguageHelper.GetKey("que_yizuo") + sze + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + cishu1 + LanguageHelper.GetKey("ChapterIndex_ci") + "," + LanguageHelper.GetKey("Que_zql") + percent + "%</p>");
                    // Adds a second badge, graded from the chapter-wide accuracy and not from the
                    // user's percent. It also repeats the error count ss.
                    sb.Append(GetState(accuracy) + "<p class=\"fl\">" + LanguageHelper.GetKey("ExamPersonalData_errnumberCount") + ss + LanguageHelper.GetKey("ChapterIndex_ci") + "</p>");
                    sb.Append("<input type=\"button\"onclick=\"znxt('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_znct") + "\"/>");
                    sb.Append("<input type=\"button\"onclick=\"questionNum('" + row["CoursewareType_CtId"].ToString() + "')\"value=\"" + LanguageHelper.GetKey("Que_sxxx") + "\"/>");
                    // After closing the statistics item, the call recurses with this child's id.
                    // Its grandchildren land inside the same list before it is closed, giving one
                    // nested level per depth.
                    sb.Append("</li>");
                    //获取节信息

                    sb.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dtNode, dtErr, ref errNum));
                   
                    sb.Append("</ul></div>");

                }

            }
            // Returns an empty string for a leaf, so callers append nothing and the hidden div
            // stays empty.
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// 等级
        /// </summary>
        /// <param name="accuracyStr"></param>
        /// <returns></returns>
        private string GetState(string accuracyStr)
        {
            // Parses the percentage string, for example "77.78" from the statistics code or the
            // accuracy value read from Redis.
            Double accuracy = Convert.ToDouble(accuracyStr);
            // Grades: above 80 up to 100 is 优, above 60 up to 80 is 良. For example, 77.78 gives 良
            // and 80.00 also gives 良.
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
                // Everything else falls here: 60 or below, including an unattempted 0, and any
                // value above 100.
                return "<p class=\"b fl\">差</p>";
            }
        }

        /// <summary>
        /// 回顾
        /// </summary>
        /// <returns></returns>
        public string GetErrList()
        {
            // Lists each chapter type in the user's records with the number of records for it. It
            // builds plain string concatenation rather than using strHtml.
            string html = "";
            List<PRINOVIO_QuestionsErr> list = adoredis.GetAll<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + userid);
            DataTable dtchater = ado_cwtype.GetAllTable();

            try
            {
                List<string> str = new List<string>();

                // Collects every record's type id, with duplicates, as the basis for grouping.
                foreach (var item in list)
                {
                    PRINOVIO_QuestionsErr error = item;
                    str.Add(error.quesTypeId);
                }
                // The HashSet removes duplicates. List order then follows HashSet enumeration, not
                // sort codes. An empty record list yields an empty string, not a no-data block.
                var distinctIds = new HashSet<string>(str);
                str = distinctIds.ToList();


                foreach (var item in str)
                {
                    // Counts records, not questions or attempts. For example, three records where
                    // two carry id A show A with 2.
                    int count = 0;
                    foreach (var items in list)
                    {
                        PRINOVIO_QuestionsErr error = items;
                        if (item == error.quesTypeId)
                        {
                            count++;
                        }
                    }
                    html += "<div class=\"the_tit\">";
                    html += "<ul class=\"p_tit clear\">";
                    // The name comes from the first type row with this id. If no row matches,
                    // indexing [0] throws, and the catch appends a no-data block after the entries
                    // already built.
                    html += "<li class=\"left fl\"><a href=\"javascript:void(0);\"onclick=\"javascript:cishu('" + item + "');\">　" +  dtchater.Select("coursewaretype_ctid='" + item + "'")[0]["CoursewareType_CtName"].ToString() + "（"+count + LanguageHelper.GetKey("ChapterList_ti") + "）</a></li>";
                    html += "<li class=\"right fr\">";
                 // The button label is a fixed literal, not a LanguageHelper key, and calls the
                 // same cishu function as the link.
                 html += "<p class=\"fl\"><input type=\"button\"onclick=\"javascript:cishu('" + item + "');\"value=\"试题回顾\"/></p>";
                    html += "</li></ul></div>";
                }
            }
            catch (Exception)
            {
                // Any exception in the loop ends the listing. Partial entries stay in html and the
                // no-data block follows them.
                html += "<div class=\"the_tit\">";
                html += "<ul class=\"p_tit clear\">";
                html += "<li class=\"fl\"style=\"align:center;\">　"+LanguageHelper.GetKey("Nodata") + "</li>";
                html += "</ul></div>";
            }
            return html;
        }
        /// <summary>
        /// False makes ASP.NET create a new handler for each request. That is what gives every
        /// request an empty strHtml buffer.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
    }
