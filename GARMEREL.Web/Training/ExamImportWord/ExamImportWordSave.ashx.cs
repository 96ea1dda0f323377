/*
 * Receives a JSON array of questions posted in the array field and turns each entry, and each of
 * its child entries, into question records. Records whose parent has no existing ID are inserted.
 * The reply is a JSON object holding a format message and a comma list of failed positions. Type
 * descriptions are mapped to type IDs through the type list, which is loaded once per request. A
 * running counter numbers parents and children together, and Erroy records one position for each
 * failed insert.
 */
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Script.Serialization;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetEncrypt;
using System.Collections;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.ExamImportWord
{
    public class ExamImportWordSave : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // Accumulates failed positions as "n," entries, returned as the error field.
            StringBuilder errorNums = new StringBuilder();
            string str = string.Empty;
            // Each question's Type text is matched against QuestionTypes_Discription in this list.
            List<PRINOVIO_QuestionTypes> QuestionTypeList = new ADOTKS_QuestionTypes().GetAll();
            ADOTKS_Questions bll = new ADOTKS_Questions();
            context.Response.ContentType = "text/plain";
            string json = context.Request["array"];
            IList<PRINOVIO_Questions> AllQList = new List<PRINOVIO_Questions>();
            // Position counter shared by parents and children; it advances after each handled
            // question but not after a failed insert.
            int j = 1;
            IList<QueObj> s = new List<QueObj>();
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // An empty array leaves s empty, and only the format message is returned.
            s = jss.Deserialize(json, typeof(List<QueObj>)) as IList<QueObj>;
            int noswcore = 0;
            if (s != null && s.Count >= 1)
            {
                // Records whether the current item came with an existing ID; its children are
                // inserted only when it did not.
                bool ischecklist = false;
                foreach (QueObj item in s)
                {
                    PRINOVIO_Questions mes = new PRINOVIO_Questions();

                    mes.DeleteMark = 2;
                    // An absent, empty or "0" Id marks a new question, which gets a fresh GUID and
                    // status 0.
                    if (item.Id != null && item.Id != "" && item.Id != "0")
                    {
                        mes.Questions_Id = item.Id;
                        ischecklist = true;
                    }
                    else
                    {
                        mes.Questions_Id = CommonHelper.GetGuid;
                        mes.Questions_status = 0;
                        ischecklist = false;
                    }
                    // Only the first answer entry is stored; an empty answer array stores an empty
                    // string.
                    mes.Questions_Answer = item.Answer.Length > 0 ? item.Answer[0] : "";
                    // Takes the first type whose description equals Type. If none matches,
                    // indexing the empty list throws and the whole request fails.
                    mes.Questions_QtId = QuestionTypeList.Where(p => p.QuestionTypes_Discription == item.Type).ToList()[0].QuestionTypes_QtId;
                    // Questions of these two type IDs get parent ID "0" and no default score.
                    // Every other type gets an empty parent ID and its Score converted to int.
                    if (mes.Questions_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12" || mes.Questions_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                    {
                        mes.Questions_FID = "0";
                    }
                    else
                    {
                        ++noswcore;
                        mes.Questions_FID = "";
                        mes.Questions_DefaultScore = Convert.ToInt32(item.Score);
                    }
                    mes.Questions_Discription = item.Dis;
                    mes.Questions_Level = 0;
                    // Only the first title entry is kept.
                    mes.Questions_Title = item.Title[0];
                    mes.Questions_SourceToDate = System.DateTime.Now;
                    mes.Questions_SourceToMember = RequestSession.GetSessionUser().UserName + "";
                    mes.Questions_Tags = item.QueTag == null ? "" : item.QueTag.ToString();

                    // Options are filled in order until the array runs out, and the index error is
                    // swallowed. With three options, the first three are set and the rest keep
                    // their defaults.
                    try
                    {
                        mes.Questions_OptionOne = item.Option[0] == null ? "" : item.Option[0];
                        mes.Questions_OptionTwo = item.Option[1] == null ? "" : item.Option[1];
                        mes.Questions_OptionThree = item.Option[2] == null ? "" : item.Option[2];
                        mes.Questions_OptionFour = item.Option[3] == null ? "" : item.Option[3];
                        mes.Questions_OptionFive = item.Option[4] == null ? "" : item.Option[4];
                        mes.Questions_OptionSix = item.Option[5] == null ? "" : item.Option[5];
                        mes.Questions_OptionSeven = item.Option[6] == null ? "" : item.Option[6];
                        mes.Questions_OptionEight = item.Option[7] == null ? "" : item.Option[7];
                        mes.Questions_OptionNine = item.Option[8] == null ? "" : item.Option[8];
                        mes.Questions_OptionTen = item.Option[9] == null ? "" : item.Option[9];
                    }
                    catch
                    { }
                    if (item.child != null)
                    {
                        for (int i = 0; i < item.child.Length; i++)
                        {
                            var child = item.child[i];
                            noswcore++;
                            PRINOVIO_Questions mes1 = new PRINOVIO_Questions();
                            mes1.Questions_Answer = child.Answer.Length > 0 ? child.Answer[0] : "";
                            mes1.Questions_QtId = QuestionTypeList.Where(p => p.QuestionTypes_Discription == child.Type).ToList()[0].QuestionTypes_QtId;
                            if (child.Id != null && child.Id != "" && child.Id != "0")
                            {
                                mes1.Questions_Id = child.Id;
                            }
                            else
                            {
                                mes1.Questions_Id = CommonHelper.GetGuid;
                                mes1.Questions_status = 0;
                            }
                            mes1.Questions_Discription = child.Dis;
                            mes1.Questions_Level = 0;
                            // Links the child to its parent through the parent's ID, which is
                            // assigned above before any insert.
                            mes1.Questions_FID = mes.Questions_Id;
                            mes1.Questions_Title = child.Title[0];
                            mes1.DeleteMark = 2;
                            mes1.Questions_SourceToDate = System.DateTime.Now;
                            mes1.Questions_SourceToMember = RequestSession.GetSessionUser().UserName + "";
                            mes1.Questions_DefaultScore = Convert.ToInt32(child.Score);
                            try
                            {
                                mes1.Questions_OptionOne = child.Option[0] == null ? "" : child.Option[0];
                                mes1.Questions_OptionTwo = child.Option[1] == null ? "" : child.Option[1];
                                mes1.Questions_OptionThree = child.Option[2] == null ? "" : child.Option[2];
                                mes1.Questions_OptionFour = child.Option[3] == null ? "" : child.Option[3];
                                mes1.Questions_OptionFive = child.Option[4] == null ? "" : child.Option[4];
                                mes1.Questions_OptionSix = child.Option[5] == null ? "" : child.Option[5];
                                mes1.Questions_OptionSeven = child.Option[6] == null ? "" : child.Option[6];
                                mes1.Questions_OptionEight = child.Option[7] == null ? "" : child.Option[7];
                                mes1.Questions_OptionNine = child.Option[8] == null ? "" : child.Option[8];
                                mes1.Questions_OptionTen = child.Option[9] == null ? "" : child.Option[9];
                            }
                            catch
                            { }
                            // Children are written only under a new parent; under a parent with an
                            // existing ID they are counted and listed but not inserted.
                            if (!ischecklist)
                            {
                                if (bll.Add(mes1) < 1)
                                {
                                    // A failed child insert records j+1, and continue skips the
                                    // counter, so the next question reuses the same position
                                    // number.
                                    Erroy(j, "", errorNums, AllQList);
                                    continue;
                                }
                            }
                            j++;//计数

                            AllQList.Add(mes1);
                        }
                    }
                    if (mes.Questions_Id != "" && mes.Questions_Id != null)
                    {

                        if (!ischecklist)
                        {
                            // The parent is inserted after its children.
                            if (bll.Add(mes) < 1)
                            {
                                Erroy(j, "", errorNums, AllQList);
                                // On a failed parent insert, continue skips the counter and the
                                // list, and children already inserted stay in place.
                                continue;
                            }
                        }
                        j++;//计数
                    }
                    AllQList.Add(mes);
                }
            }
            else
            {
                str = "数据格式异常，请检查您的数据信息";
            }

            // The reply always carries msg "ok". Example: if the first item is a new parent with
            // no children and its insert fails, error is "2,".
            string joins = jss.Serialize(new { @str = str, @error = errorNums.ToString(), @msg = "ok" });
            context.Response.Write(joins);
            context.Response.End();
        }


        /// <summary>
        /// A new handler instance serves each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// With an empty fid, appends i+1. With a fid, for each list index k whose question ID
        /// equals fid, appends k+1 when errorNums is empty, or when errorNums already lists k
        /// itself. Example: errorNums "3," and a match at k=3 appends "4,". Both calls in
        /// ProcessRequest pass an empty fid.
        /// </summary>
        public void Erroy(int i, string fid, StringBuilder errorNums, IList<PRINOVIO_Questions> list)
        {
            if (fid != "")
            {
                for (int k = 0; k < list.Count; k++)
                {
                    if (fid == list[k].Questions_Id)
                    {
                        bool isl = true;
                        bool ch = true;
                        if (errorNums.ToString() != "")
                        {
                            ch = false;
                            string[] stra = errorNums.ToString().Split(',');
                            for (int j = 0; j < stra.Length; j++)
                            {
                                if (stra[j] == k.ToString())
                                {
                                    if (isl)
                                    {
                                        isl = false;
                                        errorNums.AppendFormat("{0},", k + 1);
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (ch)
                            {
                                isl = false;
                                errorNums.AppendFormat("{0},", k + 1);
                            }
                        }
                    }
                }
            }
            else
            {
                errorNums.AppendFormat("{0},", i + 1);
            }
        }
    }
}
