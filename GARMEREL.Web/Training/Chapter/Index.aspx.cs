/*
 * Renders the custom-exam menu and answers the fragment requests that fill it, all from one page.
 * On a normal load or postback, GetCustomExam writes one menu item per custom exam into
 * CustomExam. Each item carries a script that calls this same page back with action=zdyks and the
 * exam id. That call goes through GetliStr and returns only a list of paper links, then ends the
 * response. GetErrList and GetNanList build the cishu and nandu fragments in the same way, and
 * GetErrList sorts through HanZiSort.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using RM.Common.DotNetJson;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Chapter
{
    #region GARMEREL.Web.Training.Chapter.Index
    public partial class Index : System.Web.UI.Page
    {
        /// <summary>
        /// These public strings start empty on each request and are filled as HTML fragments by the
        /// methods below.
        /// </summary>
        public string nandu = "";
        public string cishu = "";
        public string userid = "";
        public string CustomExam = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request because GetErrList falls back to it.
            userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + "";
            if (!Page.IsPostBack)
            {
                string action = Request["action"];
                // The zdyks branch serves the script-driven fragment request; Response.End stops
                // the page so only the list items go back.
                if (action == "zdyks")
                {
                    string thistStr = System.Web.HttpUtility.UrlDecode(Request["key"]);
                    string showStr = GetliStr(thistStr);
                    Response.Write(showStr);
                    Response.End();
                }
                else
                {
                    GetCustomExam();
                }
            }
            else
            {
                GetCustomExam();
            }
        }
        /// <summary>
        /// 获取自定义考试下的试卷列表
        /// </summary>
        private string GetliStr(string _key)
        {
            // Course types are limited to the session user's open course types when the lookup
            // returns any.
            string userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + "";
            string open = RM.Common.DotNetBean.RequestSession.GetSessionUser().Open + "";
            ADOTKS_ChapterPlanChap temppcp = new ADOTKS_ChapterPlanChap();
            DataTable dt = temppcp.GetUserCourseTypeName(userid, open);
            // Builds a quoted, comma-separated id list for the SQL IN clause; rows a and b give
            // 'a','b'.
            string strKey = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (strKey == "")
                    {
                        strKey = strKey + "'" + dr["coursewaretype_ctid"] + "'";
                    }
                    else
                    {
                        strKey = strKey + ",'" + dr["coursewaretype_ctid"] + "'";
                    }
                }
            }
            else
            {
                strKey = "''";
            }
            // With no user course types, the IN list becomes a subquery over every course type
            // flagged deletemark=1, istrial=1 and ischapter=1.
            if (strKey == "" || strKey == "''")
            {
                strKey = @" select coursewaretype_ctid from  dbo.PRINOVIO_CoursewareType where deletemark=1 and istrial=1 and ischapter=1 ";
            }
            string parentStrs = "";
            // Doubling single quotes keeps the key inside its SQL string literal, so O'B becomes
            // O''B; a null key becomes an empty string.
            string safeKey = (_key ?? "").Replace("'", "''");
            // The type condition drops a paper only when both its type name and its type id match
            // the excluded pair. Results sort by last update ascending, then creation date
            // descending.
            StringBuilder strsql = new StringBuilder(@" SELECT CustomName,PRINOVIO_Exam_Custom.CustomExam_ID,PRINOVIO_ExaminationPaper.Examination_EpId,Examination_ExamTypeId,Examination_Name,Examination_TypeName FROM PRINOVIO_Exam_Custom  left join  PRINOVIO_ExaminationPaper on PRINOVIO_ExaminationPaper.examination_epid=PRINOVIO_Exam_Custom.examination_epid left join PRINOVIO_CustomExam on PRINOVIO_CustomExam.customexam_id=PRINOVIO_Exam_Custom.customexam_id WHERE PRINOVIO_ExaminationPaper.DELETEMARK=1 AND (Examination_TypeName<>'问卷' or Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62')AND PRINOVIO_Exam_Custom.CustomExam_ID='" + safeKey + "' AND PRINOVIO_ExaminationPaper.EXAMINATION_EXAMTYPE IN (" + strKey + ")  ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC ");
            DataTable dtkeChild = DataFactory.SqlDataBase().GetDataTableBySQL(strsql, "", "", 300);
            if (dtkeChild != null && dtkeChild.Rows.Count > 0)
            {
                foreach (DataRow dr in dtkeChild.Rows)
                {
                    // A paper counts as practice if either its type name or its type id matches;
                    // every other paper is handled as an exam.
                    if (dr["Examination_TypeName"].ToString() == "练习" || dr["Examination_ExamTypeId"].ToString() == "bafd1a75-5143-4210-acb5-2072002820e2")
                    {
                        //练习
                        parentStrs = parentStrs + "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Golianxi('" + dr["Examination_EpId"].ToString() + "')\" >" + HttpUtility.HtmlEncode(dr["Examination_Name"].ToString()) + "</a></li>";
                    }
                    else
                    {
                        //考试
                        parentStrs = parentStrs + "<li><a href=\"javascript:void(0);\" onclick=\"javascript:getExamList('" + dr["Examination_EpId"].ToString() + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["CustomName"].ToString())) + "')\" >" + HttpUtility.HtmlEncode(dr["Examination_Name"].ToString()) + "</a></li>";
                    }

                }
            }
            else
            {
                // With no papers, a single localized "Null" item is returned, so the target list
                // is never left empty.
                parentStrs = "<li><span>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null") + "</span></li>";
            }
            return parentStrs;
        }
        /// <summary>
        /// 自定义考试
        /// </summary>
        private void GetCustomExam()
        {

            StringBuilder strsql = new StringBuilder(@"select CustomExam_ID,CustomName,Customdes,CustomIco from PRINOVIO_CustomExam where DELETEMARK=1 ");
            DataTable dtkeChild = DataFactory.SqlDataBase().GetDataTableBySQL(strsql, "", "", 300);
            if (dtkeChild != null && dtkeChild.Rows.Count > 0)
            {
                foreach (DataRow dr in dtkeChild.Rows)
                {
                    // Used when the stored icon is null or empty.
                    string thisIco = "/Themes/Images/32/275.png";
                    if (!string.IsNullOrEmpty(dr["CustomIco"].ToString()))
                    {
                        thisIco = dr["CustomIco"].ToString();
                    }
                    // The id is inserted into the ul id, the jQuery selector and the callback URL
                    // as is. jQuery's load then fills the ul with the zdyks fragment for that
                    // exam.
                    CustomExam += "<li><a href=\"javascript:void(0);\"><img src=\"" + HttpUtility.HtmlAttributeEncode(thisIco) + "\" width=\"32\" height=\"32\" />" + HttpUtility.HtmlEncode(dr["CustomName"].ToString()) + "<br /><span>" + HttpUtility.HtmlEncode(dr["Customdes"].ToString()) + "</span></a><ul id=\"zdy_" + dr["CustomExam_ID"] + "\"><script>$(\"#zdy_" + dr["CustomExam_ID"] + "\").load(\"/Training/Chapter/Index.aspx?action=zdyks&key=" + dr["CustomExam_ID"] + "&ctKey=\"); </script></ul></li>";
                }
            }
        }
        /// <summary>
        /// 得到错题
        /// </summary>
        public void GetErrList()
        {
            if (string.IsNullOrEmpty(userid))
            {
                userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + "";
            }

            Hashtable ht = new Hashtable();
            Hashtable hd = new Hashtable();
            // Reads the user's own XML file, named after the user id. Each ErrQuesion node gives a
            // question key from its queKey attribute and a value from its inner text.
            if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
            {
                System.Xml.XmlDocument doc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                System.Xml.XmlNode node = doc.DocumentElement;
                System.Xml.XmlNodeList xnl = node.SelectNodes("/Exam/ErrQuesion");
                string[] qids = new string[xnl.Count];
                for (int i = 0; i < xnl.Count; i++)
                {
                    // The keys are quoted so they can be joined into an IN-style list for the
                    // lookup.
                    qids[i] = string.Format("'{0}'", xnl[i].Attributes["queKey"].Value);
                    string s = xnl[i].InnerText;
                    // Hashtable.Add throws if the same queKey appears twice in the file.
                    hd.Add(xnl[i].Attributes["queKey"].Value, s);
                }
                var errque = ADOTKS_Questions.GetErrorQuesListByWhere("", string.Join(",", qids));
                // ht counts the returned questions per inner-text value. Texts 2, 2 and 3 give {2:
                // 2, 3: 1}.
                foreach (var item in errque)
                {
                    if (hd.ContainsKey(item.Questions_Id))
                    {
                        if (!ht.ContainsKey(hd[item.Questions_Id]))
                        {
                            // The first count is stored as the string "1"; Convert.ToInt32 accepts
                            // it, so later increments still work.
                            ht.Add(hd[item.Questions_Id], "1");
                        }
                        else
                        {
                            ht[hd[item.Questions_Id]] = Convert.ToInt32(ht[hd[item.Questions_Id]]) + 1;
                        }
                    }
                }
                if (ht != null && ht.Count > 0)
                {
                    DataView sortview = HanZiSort(ht);
                    for (int i = 0; i < sortview.Count; i++)
                    {
                        // Each link passes the grouping value to the client-side cishu function
                        // and shows how many questions share it.
                        cishu = cishu + "<li><a href=\"javascript:void(0);\" onclick=\"javascript:cishu('" + sortview[i]["Key"] + "');\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterList_cy") + " " + sortview[i]["Key"] + " " + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterIndex_ci") + "(" + sortview[i]["Value"] + " " + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterList_ti") + ")</a></li>";
                    }
                }
                else
                {
                    // Either a missing file or no matching questions ends in the same localized
                    // "Null" item.
                    cishu = "<li><span>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null") + "</span></li>";
                }
            }
            else
            {
                cishu = "<li><span>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null") + "</span></li>";
            }


        }

        /// <summary>
        /// Copies the hashtable into a two-column table and returns its default view sorted by key
        /// descending. The columns are strings, so the sort is textual: "9" comes before "10".
        /// Column lookups by "Key" and "Value" still resolve because DataTable column names ignore
        /// case.
        /// </summary>
        public static DataView HanZiSort(Hashtable ht)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("key");
            dt.Columns.Add("value");
            //把哈希表的数据全部插入数据表中，并返回一个dataview
            IDictionaryEnumerator idEnumerator = ht.GetEnumerator();
            DataRow dr;
            while (idEnumerator.MoveNext())
            {
                dr = dt.NewRow();
                dr["key"] = idEnumerator.Key.ToString();
                dr["value"] = idEnumerator.Value.ToString();
                dt.Rows.Add(dr);
            }
            DataView dvSort = dt.DefaultView;
            dvSort.Sort = "key desc";
            return dvSort;//返回该dataview
        }
        /// <summary>
        /// 获取试题难度列表
        /// </summary>
        /// <returns></returns>
        public void GetNanList()
        {
            // Each row is expected to carry a difficulty column and a count column, read under
            // their literal names.
            ADOTKS_QuestionsErr tempque = new ADOTKS_QuestionsErr();
            DataTable dt = tempque.GetErrList();
            // An empty table adds nothing, so nandu stays an empty string.
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    nandu = nandu + "<li><a href=\"javascript:void(0);\" onclick=\"javascript:nandu('" + dt.Rows[i]["难度"].ToString() + "');\">" + dt.Rows[i]["难度"].ToString() + "(" + dt.Rows[i]["数量"].ToString() + ")</a></li>";
                }
            }
        }
    }
    #endregion
}
