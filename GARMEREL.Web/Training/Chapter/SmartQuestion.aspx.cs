/*
 * Builds three HTML fragments of radio inputs, but only on the first request: question-type
 * choices from the question-type list, study-plan choices from the user plan table, and tag
 * choices from the question tags. The fragments are public string fields so the page markup can
 * print them, and they stay empty on postbacks. The key from the request is copied into ctid on
 * every request, before the postback check.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CalroTra.Dal;
using RM.Common.DotNetData;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Chapter
{
    public partial class SmartQuestion : System.Web.UI.Page
    {
        /// <summary>
        /// Radio inputs that all share the name items_type, so only one can be picked; each value
        /// is a number from 1 to 8 chosen by type id, not the type id itself.
        /// </summary>
        public string qtype = "";

        /// <summary>
        /// Holds the key request parameter, or the empty string when none is sent.
        /// </summary>
        public string ctid = "";
        /// <summary>
        /// Radio inputs named items_tag, one per question tag, with the tag text as both value and
        /// label.
        /// </summary>
        public string tagstr = "";
        /// <summary>
        /// Radio inputs named plan_type, one per plan row, each valued by the plan's CP_id.
        /// </summary>
        public string CustomChar = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(Request["key"]))
            {
                ctid = Request["key"];
            }
            if (!this.Page.IsPostBack)
            {
                // Types come out in the order GetAll returns them; a null or empty list leaves
                // qtype empty.
                List<PRINOVIO_QuestionTypes> qts = new ADOTKS_QuestionTypes().GetAll();
                if (qts != null && qts.Count > 0)
                {
                    foreach (PRINOVIO_QuestionTypes item in qts)
                    {
                        // Only the ids listed here produce an input, and the number comes from the
                        // id, not the list position: a type matching the third case gets value 3
                        // wherever it sits in the list. An id not listed adds nothing.
                        switch (item.QuestionTypes_QtId)
                        {
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b19271": //单选
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"1\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776": //多选
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"2\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "33404960-f317-4fdc-8d4b-ede53436afe3": //判断
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"3\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "50367a53-a774-40fa-8cfa-d21e9ca43b9e": //填空
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"4\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z3b19221": //简答
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"5\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b12": //大单选
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"6\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z12": //大多选
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"7\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                                qtype += "<label><input class=\"items_type\" name=\"items_type\" value=\"8\" type=\"radio\" />" + item.QuestionTypes_Name + "</label>";
                                break;
                            // Matched only so that this type adds nothing and stays out of the
                            // choices.
                            case "67aczp53-a774-40fa-8cfa-d21e9cczpa43": //指导思想
                                qtype += "";
                                break;
                        }
                    }
                }
                #region 学习计划内容
                ADOTKS_ChapterPlanChap chapterpc = new ADOTKS_ChapterPlanChap();
                DataTable planuser = chapterpc.getuserplan();
                if (planuser != null && planuser.Rows.Count > 0)
                {
                    foreach (DataRow plan in planuser.Rows)
                    {
                        // Each plan row becomes one radio whose label is CP_name inside a span.
                        CustomChar += "<label><input class=\"items_type\" name=\"plan_type\" value=\"" + plan["CP_id"] + "\" type=\"radio\" /><span class=\"span12\">" + plan["CP_name"] + "</span></label>";
                    }

                }
                #endregion

                // Called with an empty string; each returned tag becomes one radio, and no tags
                // leaves tagstr empty.
                List<QueTag> tagInfo = new ADOTKS_Questions().GetQueTags("");
                if (tagInfo != null && tagInfo.Count > 0)
                {
                    foreach (QueTag item in tagInfo)
                    {
                        // The same tag text is encoded once for the attribute and once for the
                        // label, so quotes or angle brackets in a tag still render as one input.
                        tagstr += "<label><input class=\"items_tag\" name=\"items_tag\" value=\"" + HttpUtility.HtmlAttributeEncode(item.Questions_Tags) + "\" type=\"radio\" />" + HttpUtility.HtmlEncode(item.Questions_Tags) + "</label>";
                    }
                }



            }


        }

    }
}
