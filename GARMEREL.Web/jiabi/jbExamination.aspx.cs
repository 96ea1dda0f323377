/*
 * Serves a currency-inspection exam page and, when action is "saveque", scores and stores a
 * submission. Every request first reads two descriptions from app settings, and the exam time plus
 * the two expected counts from the first config row. For a submission, the handler reads the
 * entered numbers, the counts and a JSON array of answers. It writes the score or marker text,
 * saves a Jb_Result and a Jb_resultexam linked by Result_Id, and ends the response. Without an
 * action, it loads the option lists for categories 1–3 and fills two labels from the session
 * user's extra-info property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using GARMEREL.Busines;
using System.Data.SqlClient;
using GARMEREL.Busines.IDAO;
using CalroTra.Models;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.jiabi
{
    public partial class jbExamination : System.Web.UI.Page
    {
        /// <summary>
        /// Data-access objects created with each page instance. adooptin serves both the scoring
        /// lookups and the option lists shown on the page.
        /// </summary>
        ADOJb_info adoinfo = new ADOJb_info();
        ADOJb_Options adooptin = new ADOJb_Options();
        ADOJb_Result adoresult = new ADOJb_Result();
        ADOJb_resultexam adoresexam = new ADOJb_resultexam();
        RM_System_IDAO systemidao = new Busines.DAL.RM_System_Dal();
        /// <summary>
        /// Stays "0" when the config table has no rows.
        /// </summary>
        public string examtime = "0";
        public string wzbDesc = "";
        public string bzbDesc = "";
        /// <summary>
        /// The expected counts that a submission's zbnum and jbnum must equal before any scoring
        /// happens. Both stay 0 without config rows.
        /// </summary>
        private int zbNum_conf = 0;
        private int jbNum_conf = 0;
        protected Dictionary<string, DataTable> featOptions = new Dictionary<string, DataTable>(); //类别 (1 伪造币, 2 变造币, 3 准备状态) 的特征及其选项, 页面列出

        protected void Page_Load(object sender, EventArgs e)
        {
            wzbDesc = ConfigHelper.GetAppSettings("wzmDesc");
            bzbDesc = ConfigHelper.GetAppSettings("bzmDesc");
            // Loads every config row, but only the first one is used.
            DataTable configTable = new ADOJb_config().GetDataTable("");
            if (configTable != null)
            {
                if (configTable.Rows.Count > 0)
                {
                    examtime = configTable.Rows[0]["exam_time"].ToString();
                    zbNum_conf = Convert.ToInt32(configTable.Rows[0]["zbNum"]);
                    jbNum_conf = Convert.ToInt32(configTable.Rows[0]["jbNum"]);
                }
            }
            if (Request["action"] != null)
            {
                if (Request["action"] == "saveque")
                {
                    CalroTra.Models.Jb_resultexam jb_Resexam = new CalroTra.Models.Jb_resultexam();

                    // Stays 0 unless the scoring gate below passes. That 0 is then both written to
                    // the response and saved.
                    int temp_score = 0;
                    string jbstr = Request["jbstr"];
                    int zbnum = 0;
                    if (Request["zbnum"] != null && Request["zbnum"] != "")
                    {
                        zbnum = Convert.ToInt32(Request["zbnum"]);
                    }
                    int jbnum = 0;
                    if (Request["jbnum"] != null && Request["jbnum"] != "")
                    {
                        jbnum = Convert.ToInt32(Request["jbnum"]);
                    }

                    jb_Resexam.JbNumStr = jbstr;
                    if (Request["examNum"] != null && Request["examNum"] != "")
                    {
                        jb_Resexam.ExamNum = Request["examNum"];
                    }
                    // Entries are separated by newline characters. Empty entries, such as one left
                    // by a trailing newline, are skipped and not counted.
                    string[] nums = jbstr.Split('\n');
                    string numstr = "";
                    int jb_infonumCount = 0;
                    // Builds a quoted, comma-separated list for the SQL IN clause, doubling any
                    // quotes. For example, "A1\nB2" gives 'A1','B2' and a count of 2.
                    foreach (string num in nums)
                    {
                        string temp_num = num;
                        if (!string.IsNullOrEmpty(temp_num))
                        {
                            jb_infonumCount = jb_infonumCount + 1;
                            if (numstr == "")
                            {
                                numstr = numstr + "'" + temp_num.Replace("'", "''") + "'";
                            }
                            else
                            {
                                numstr = numstr + ",'" + temp_num.Replace("'", "''") + "'";
                            }
                        }
                    }
                    DataTable jbinfoTable = new DataTable();
                    if (numstr != "")
                    {
                        // With no numbers entered, jbinfoTable stays an empty new table. Its row
                        // count of 0 then fails the gate unless the configured count is also 0.
                        jbinfoTable = adoinfo.GetTableBywhere(" and info_Num in (" + numstr + ")");
                    }

                    //试题集合
                    string queObjStr = Request["array"];
                    IList<Que_Obj> queObj = new List<Que_Obj>();
                    JavaScriptSerializer jss = new JavaScriptSerializer();
                    // Each element carries Cid (the category), Info_num, and the parallel Option
                    // and Qid arrays used below.
                    queObj = jss.Deserialize(queObjStr, typeof(List<Que_Obj>)) as List<Que_Obj>;
                    if (queObj != null)
                    {
                        if (queObj.Count > 0)
                        {
                            // This first pass only records the raw answers on jb_Resexam. If
                            // several items share a category, each overwrites the previous one, so
                            // the last item wins.
                            foreach (var item in queObj)
                            {
                                Que_Obj temp_queobj = item;
                                if (temp_queobj.Cid == "1")//歼灭类
                                {
                                    string queids = "";
                                    if (temp_queobj.Option != null)
                                    {
                                        if (temp_queobj.Option.Length > 0)
                                        {
                                            for (int i = 0; i < temp_queobj.Option.Length; i++)
                                            {
                                                if (!string.IsNullOrEmpty(temp_queobj.Option[i]))
                                                {
                                                    queids = queids + temp_queobj.Option[i] + ",";
                                                }
                                            }
                                        }
                                    }
                                    jb_Resexam.WzNumStr = temp_queobj.Info_num;
                                    jb_Resexam.WzInfo = queids;
                                }
                                else if (temp_queobj.Cid == "2")//障碍类
                                {
                                    // Unlike category 1, categories 2 and 3 keep empty options, so
                                    // a stored list can look like "a,,b,".
                                    string queids = "";
                                    if (temp_queobj.Option != null)
                                    {
                                        if (temp_queobj.Option.Length > 0)
                                        {
                                            foreach (var item2 in temp_queobj.Option)
                                            {
                                                string temp_num = item2;
                                                queids = queids + temp_num + ",";
                                            }
                                        }
                                    }
                                    jb_Resexam.BzNumStr = temp_queobj.Info_num;
                                    jb_Resexam.BzInfo = queids;
                                }
                                else if (temp_queobj.Cid == "3")//准备状态
                                {
                                    string queids = "";
                                    if (temp_queobj.Option != null)
                                    {
                                        if (temp_queobj.Option.Length > 0)
                                        {
                                            foreach (var item2 in temp_queobj.Option)
                                            {
                                                string temp_num = item2;
                                                queids = queids + temp_num + ",";
                                            }
                                        }
                                    }
                                    jb_Resexam.BzProp = queids;
                                }
                            }
                        }
                    }
                    //进行计算
                    if (jbinfoTable != null && jbinfoTable.Rows.Count >= jbNum_conf && jbinfoTable.Rows.Count >= jb_infonumCount && jbnum == jbNum_conf && zbnum == zbNum_conf)
                    {
                        // Scoring starts from 80 and adds 2 for each correct category-1 option, 4
                        // for each category-2 match and 3 for each correct category-3 option. For
                        // example, 80 + 3×2 + 2×4 + 2×3 = 100.
                        temp_score = 80;
                        if (queObj != null && queObj.Count > 0)
                        {
                            foreach (var item in queObj)
                            {
                                Que_Obj temp_queObj = item;
                                // Each item's options are loaded by its own Info_num. The same
                                // table then serves every DataTable.Select check for that item.
                                DataTable optTable = adooptin.GetAllByWhere(" and info_num='" + (temp_queObj.Info_num ?? "").Replace("'", "''") + "' ");
                                if (optTable != null)
                                {
                                    if (temp_queObj.Cid == "1")//歼灭类
                                    {
                                        if (temp_queObj.Option != null)
                                        {
                                            if (temp_queObj.Option.Length > 0)
                                            {
                                                for (int i = 0; i < temp_queObj.Option.Length; i++)
                                                {
                                                    if (!string.IsNullOrEmpty(temp_queObj.Option[i]))
                                                    {
                                                        // An option counts when a row has the option_ID from
                                                        // Qid at the same index and a questions_answer equal
                                                        // to the option. Options beyond the length of Qid
                                                        // score nothing.
                                                        DataRow[] datarows = (temp_queObj.Qid == null || i >= temp_queObj.Qid.Length) ? null : optTable.Select(" option_ID='" + ("" + temp_queObj.Qid[i]).Replace("'", "''") + "' and questions_answer='" + temp_queObj.Option[i].Replace("'", "''") + "'");
                                                        if (datarows != null)
                                                        {
                                                            if (datarows.Length > 0)
                                                            {
                                                                temp_score = temp_score + 2;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (temp_queObj.Cid == "2")//障碍类
                                    {
                                        if (temp_queObj.Option != null)
                                        {
                                            if (temp_queObj.Option.Length > 0)
                                            {
                                                if (optTable != null)
                                                {
                                                    if (optTable.Rows.Count > 0)
                                                    {
                                                        // Each distinct submitted option is compared with
                                                        // each option row's comma-separated answer list. A
                                                        // hit adds 4 per row, so an option that appears in
                                                        // two rows' lists scores twice.
                                                        foreach (DataRow dr in optTable.Rows)
                                                        {
                                                            string temp_bznum = dr["questions_answer"].ToString();
                                                            if (!string.IsNullOrEmpty(temp_bznum))
                                                            {
                                                                foreach (var item3 in temp_queObj.Option.Distinct())
                                                                {
                                                                    string temp_num2 = item3;
                                                                    if (!string.IsNullOrEmpty(temp_num2) && !string.IsNullOrEmpty(temp_bznum))
                                                                    {
                                                                        if (temp_bznum.Split(',').Contains(temp_num2))
                                                                        {
                                                                            temp_score = temp_score + 4;
                                                                        }
                                                                    }


                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (temp_queObj.Cid == "3")//准备状态
                                    {
                                        if (temp_queObj.Option != null)
                                        {
                                            if (temp_queObj.Option.Length > 0)
                                            {
                                                for (int i = 0; i < temp_queObj.Option.Length; i++)
                                                {
                                                    if (!string.IsNullOrEmpty(temp_queObj.Option[i]))
                                                    {
                                                        // Category 3 uses the same index-matched option_ID
                                                        // and answer test as category 1, but scores 3 points
                                                        // per match.
                                                        DataRow[] datarows = (temp_queObj.Qid == null || i >= temp_queObj.Qid.Length) ? null : optTable.Select(" option_ID='" + ("" + temp_queObj.Qid[i]).Replace("'", "''") + "' and questions_answer='" + temp_queObj.Option[i].Replace("'", "''") + "'");
                                                        if (datarows != null)
                                                        {
                                                            if (datarows.Length > 0)
                                                            {
                                                                temp_score = temp_score + 3;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // "-2" is written for each item whose option table is null,
                                    // and scoring continues. The response text is therefore any
                                    // markers followed directly by the final score.
                                    this.Response.Write("-2");//某小题没有进入计算
                                }
                            }
                            //超过100分按100分计
                            if (temp_score >= 100)
                            {
                                temp_score = 100;
                            }
                            Response.Write(temp_score);
                        }
                        else
                        {
                            // The gate passed but no answer items arrived. The response is "-1",
                            // while temp_score remains 80 and is saved as 80.
                            Response.Write("-1");//试题数组小于1
                        }
                    }
                    else
                    {
                        // The gate failed, so the score written and saved is 0.
                        Response.Write(temp_score);
                    }
                    // A result record is saved on every submission path, whatever score or marker
                    // text was written.
                    CalroTra.Models.Jb_Result result = new CalroTra.Models.Jb_Result();
                    result.Result_Id = CommonHelper.GetGuid;
                    result.Result_CreateDate = DateTime.Now;
                    // The result is attributed to the current session user's id and name.
                    result.Result_ResultToMember = RequestSession.GetSessionUser().UserId.ToString();
                    result.Result_ToUserName = RequestSession.GetSessionUser().UserName.ToString();
                    result.Result_SumScore = temp_score;
                    result.Result_IsThrough = 0;
                    adoresult.Add(result);

                    // The answer record is linked to the result saved just above through its
                    // Result_Id.
                    jb_Resexam.Result_Id = result.Result_Id;
                    jb_Resexam.Resexam_id = CommonHelper.GetGuid;
                    jb_Resexam.ZbNum = zbnum;
                    jb_Resexam.JbNum = jbnum;
                    jb_Resexam.Result_CreateDate = DateTime.Now;
                    jb_Resexam.DeleteMark = 1;
                    adoresexam.Add(jb_Resexam);
                    // Ends the response so that the client receives only the score text, not the
                    // page markup.
                    Response.End();
                }


            }
            else
            {
                // Loads the options for all three categories into featOptions for display.
                foreach (string cid in new[] { "1", "2", "3" }) featOptions[cid] = adooptin.GetAll(cid);
                // The extra-info property is read as ';'-separated segments in the form
                // label|value. The first value goes to lblcarno and the second to lbldwmc. For
                // example, "a|X;b|Y" gives X and Y.
                string jbstr = systemidao.GetPropertyInstancepk("用户附加信息", RequestSession.GetSessionUser().UserId.ToString());
                if (jbstr != "")
                {
                    string[] s = jbstr.Split(';');
                    if (s[0] != null)
                    {
                        if (s[0].Length > 0)
                        {
                            lblcarno.InnerText = s[0].Split('|')[1];
                        }
                    }
                    if (s[1] != null)
                    {
                        if (s[1].Length > 0)
                        {
                            lbldwmc.InnerText = s[1].Split('|')[1];
                        }
                    }

                }
            }
        }
    }
}
