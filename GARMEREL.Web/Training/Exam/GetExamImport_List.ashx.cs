/*
 * Manages questions whose deletemark is 2 for the exam import page, chosen by the "action" request
 * value. It lists them grouped by courseware type, deletes one or all of them, passes all of them
 * to UpdateDeletemark, or sets a new type on a comma-separated list of question ids.
 * GetQuesListDeletmark sorts the questions by Questions_ReferencePoint and walks them once,
 * building a list of types and a list of counts at matching indexes, so eachnum[k] counts the
 * questions of type[k]. Types that are unset or not found are shown through one shared placeholder
 * with id "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Collections;
using GARMEREL.Busines.DAL;
using System.Data;
using System.Data.SqlClient;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;


namespace GARMEREL.Web.Training.Exam
{
    public class GetExamImport_List : IHttpHandler
    {
        /// <summary>
        /// These objects are shared by the action methods; IsReusable returns false, so each
        /// request builds its own handler and data-access objects.
        /// </summary>
        CalroTra.Dal.ADOTKS_CoursewareType adotype = new CalroTra.Dal.ADOTKS_CoursewareType();
        CalroTra.Dal.ADOTKS_Questions ado = new CalroTra.Dal.ADOTKS_Questions();
        CalroTra.Models.PRINOVIO_Questions aqm = new CalroTra.Models.PRINOVIO_Questions();
        public void ProcessRequest(HttpContext context)
        {
            string action = context.Request["action"];
            string key = context.Request["key"];//传进来的key 为删除或提交使用 这里就是题的id 要转换成guid
            string swhere = "";
            switch (action)
            {
                case "Get":
                    context.Response.Write(GetQuesListDeletmark());
                    break;

                case "KeyDel":
                    // Deletes only the given question, and only while its deletemark is still 2;
                    // quotes in the key are doubled before it goes into the SQL literal.
                    swhere = " and deletemark=2 and Questions_Id='" + (key ?? "").Replace("'", "''") + "'";
                    context.Response.Write(DeleteQuesList(swhere));
                    break;

                case "Del":
                    // Without an id, the same filter matches every question with deletemark 2.
                    swhere = " and deletemark=2";
                    context.Response.Write(DeleteQuesList(swhere));
                    break;


                case "All":
                    swhere = " and deletemark=2";
                    context.Response.Write(AddUpdate(swhere));
                    break;
                case "updatetype":
                    context.Response.Write(Save_Click(context));
                    // Ends the response right after the "0" to "3" status from Save_Click, so
                    // nothing else is written.
                    context.Response.End();
                    break;
            }
        }

        public string GetQuesListDeletmark()
        {
            ADOTKS_CoursewareType ctype = new ADOTKS_CoursewareType();
            //数据量少  用Linq  按照章节则是
            ADOTKS_Questions quesiton = new CalroTra.Dal.ADOTKS_Questions();
            IList<PRINOVIO_Questions> list = quesiton.GetDeleteMark2(" order by Questions_SourceToDate desc");
            // OrderBy is stable, so within one reference point the questions keep the newest-first
            // order from the query; null reference points sort before all others.
            var listto = (from p in list orderby p.Questions_ReferencePoint select p).ToList();
            //获取所有的区块
            IList<PRINOVIO_CoursewareType> alltype = ctype.GetAll();
            //最终区块集合
            List<PRINOVIO_CoursewareType> cta = new List<PRINOVIO_CoursewareType>();
            //记录每个区块考题的个数
            List<int> cout = new List<int>();

            // This is the placeholder for questions with no reference point or one that matches no
            // courseware type; the same object is added to cta each time, so it can appear more
            // than once.
            PRINOVIO_CoursewareType c= new PRINOVIO_CoursewareType();
            c.CoursewareType_CtName=LanguageHelper.GetKey("ExamImport_List_type","");
            c.CoursewareType_CtId = "0";

            string type = "";
            int c1 = 0;
            JavaScriptSerializer js = new JavaScriptSerializer();
            string json = "";
            try
            {
                for (int i = 0; i < listto.Count; i++)
                {
                    //过滤空值
                    if (listto[i].Questions_ReferencePoint == null)
                    {
                        listto[i].Questions_ReferencePoint = "0";
                    }
                    //第一条数据
                    if (i == 0)
                    {
                        // The first question always opens a group: type is set to its own point,
                        // so the change test below does not fire for it.
                        type = listto[i].Questions_ReferencePoint;
                        if (type != "0")//不是未选择
                        {
                            if (alltype.Where(p => p.CoursewareType_CtId == listto[i].Questions_ReferencePoint).ToList().Count > 0)
                            {
                                //上一条的章节存在
                                cta.Add(alltype.Where(p => p.CoursewareType_CtId == listto[i].Questions_ReferencePoint).ToList()[0]);
                            }
                            else
                            {
                                cta.Add(c);
                            }
                        }
                        else
                        {
                            //未选择则直接添加没選擇
                            cta.Add(c);
                        }

                    }
                    else//第二条数据
                    {
                        // From the second question on, type is the previous question's point,
                        // which the loop has already turned from null into "0".
                        type = listto[i - 1].Questions_ReferencePoint;
                        if (listto[i - 1].Questions_ReferencePoint == null)
                        {
                            type = "0";
                        }
                    }
                    //如果两天章节不同 
                    if (type != listto[i].Questions_ReferencePoint)
                    {
                        //记录到前一个章节ID
                        cout.Add(c1);
                        //将次数归零
                        c1 = 0;
                        // A new group starts here, after the previous group's count was stored and
                        // reset. Example: points A, A, B give cta [A] with c1 at 2, then at B cout
                        // becomes [2] and cta [A, B]; after the loop cout is [2, 1].
                        if (alltype.Where(p => p.CoursewareType_CtId == listto[i].Questions_ReferencePoint).ToList().Count > 0)
                        {
                            //将下个章节添加进集合
                            cta.Add(alltype.Where(p => p.CoursewareType_CtId == listto[i].Questions_ReferencePoint).ToList()[0]);
                        }
                        else
                        {
                            cta.Add(c);
                        }
                    }
                    c1++;
                }
                // Stores the count of the last group. With no questions at all the loop never
                // runs, so eachnum is [0] while type is empty.
                cout.Add(c1);

                var all = new { eachnum = cout, type = cta, quest = listto };
                json = js.Serialize(all);
            }
            catch
            {
                // Any exception during grouping or serializing makes the method return the text
                // "no" instead of JSON.
                json = "no";
            }
            return json;
        }
        public int DeleteQuesList(string sqlwhere)
        {
            return ado.Deletemark2(sqlwhere);
        }

        public int AddUpdate(string sqlwhere)
        {
            return ado.UpdateDeletemark(sqlwhere);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns "0" when at least one id was updated, "1" when none was, and "2" when no key was
        /// posted. It returns "3" when anything throws, including a missing "type" value, whose
        /// ToString call fails on null.
        /// </summary>
        public string Save_Click(HttpContext context)
        {
            try
            {
                if (!string.IsNullOrEmpty(context.Request["key"]))
                {
                    string[] ids = context.Request["key"].Split(',');

                    string type = context.Request["type"].ToString().Trim();
                    //循环更新排序
                    int jg = 0;
                    // Each id is updated on its own; an id whose update affects no rows only
                    // lowers the count, so one success among many still yields "0".
                    for (int i = 0; i < ids.Count(); i++)
                    {
                        //是否执行成功
                        if (ado.UpdateQuestype(ids[i].ToString(), type) > 0)
                        {
                            jg++;
                        }
                    }

                    if (jg > 0)
                    {
                       
                        return "0";

                    }
                    else
                    {
                       
                        return "1";
                    }

                }
                else
                {
                   
                    return "2";
                }

            }
            catch (Exception)
            {
               
                return "3";
            }
        }
    }
}
