/*
 * Serves the question picker's AJAX requests, switching on the numeric aT value. One action
 * returns the courseware-type tree as a flat JSON list of name/value pairs, with dashes marking
 * depth. Others return the questions for a knowledge point, or radio-button HTML for tags and for
 * question types. The default returns one page of questions with a page count, filtered by type
 * subtree, keyword, question type, difficulty and tag. The tc field collects tree items through
 * the three-argument GetTreeNode, while the string-returning overload builds the quoted id list
 * for the type filter.
 */
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;

using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Script.Serialization;
using System.Collections.Generic;


namespace GARMEREL.Web.Training.TrainingTest
{
    public class GetQuestionList : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Filled by the three-argument GetTreeNode during one request; IsReusable is false, so
        /// each request gets a new handler and starts with an empty list.
        /// </summary>
        private List<TempClass> tc = new List<TempClass>();

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            // A missing aT converts to 0; a non-numeric value makes Convert throw.
            int actionType = Convert.ToInt32(context.Request["aT"]);
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            switch (actionType)
            {
                case (int)EnumGetActionType.GET_COURSEWARETYPE:  //课程类型搜索菜单

                    #region 课程类型搜索菜单
                    ADOTKS_CoursewareType adoc = new ADOTKS_CoursewareType();
                    DataTable typeTable = adoc.GetAllTable();
                    if (DataTableHelper.IsExistRows(typeTable))
                    {
                        DataView dv = new DataView(typeTable);
                        // Root types are those whose parent id is the string 0. Each root is
                        // added, followed by its descendants depth-first, with one more " - "
                        // prefix per level.
                        dv.RowFilter = "CoursewareType_ParentId = '0'";
                        if (dv != null && dv.Count > 0)
                        {
                            foreach (DataRowView rootNode in dv)
                            {
                                tc.Add(new TempClass() { Name = rootNode["CoursewareType_CtName"].ToString(), Value = rootNode["CoursewareType_CtId"].ToString() });
                                //构造此根结点的子结点列表
                                GetTreeNode(rootNode["CoursewareType_CtId"].ToString(), typeTable, " - ");
                            }
                        }
                    }
                    // Serialized as a JSON array of objects with Name and Value, in tree order.
                    context.Response.Write(serializer.Serialize(tc));
                    #endregion


                    break;
                case (int)EnumGetActionType.GET_COURSEWARE:  //课件搜索菜单
                    break;
                case (int)EnumGetActionType.GET_KNOWLEDGE:  //按知识点搜索
                    string varID = context.Request["kL"];
                    if (string.IsNullOrEmpty(varID))
                    {
                        // A missing kL is answered with -1 instead of JSON.
                        context.Response.Write(-1);
                        context.Response.End();
                        return;
                    }

                    IList knList = ADOTKS_Questions.GetQuestionListById(varID);
                    context.Response.Write(serializer.Serialize(knList));
                    break;
                case (int)EnumGetActionType.GET_TAGS:   //标签搜索菜单
                    #region 标签简介

                    string tagInfo = "";
                    List<QueTag> tags = new ADOTKS_Questions().GetQueTags("");
                    if (tags != null && tags.Count > 0)
                    {
                        foreach (QueTag tag in tags)
                        {
                            // Tag text is attribute-encoded in the value and HTML-encoded in the
                            // label; the whole HTML string is then JSON-serialized, so the client
                            // receives a quoted string.
                            tagInfo = tagInfo
                            + "<label><input class=\"items_tag\" name=\"items_tag\" value='" + HttpUtility.HtmlAttributeEncode(tag.Questions_Tags) + "' type=\"radio\" />"
                            + HttpUtility.HtmlEncode(tag.Questions_Tags)
                            + "</label>";
                        }
                    }
                    context.Response.Write(serializer.Serialize(tagInfo));
                    #endregion
                    break;
                case (int)EnumGetActionType.GET_QUESTION_TYPES: //题型搜索菜单
                    #region 题型简介

                    string tyInfo = "";
                    List<CalroTra.Models.PRINOVIO_QuestionTypes> types = new CalroTra.Dal.ADOTKS_QuestionTypes().GetAll();
                    if (types != null && types.Count > 0)
                    {
                        foreach (CalroTra.Models.PRINOVIO_QuestionTypes type in types)
                        {
                             // The listed type id is skipped by continue; every other type becomes
                             // a radio button whose value is its id.
                             switch (type.QuestionTypes_QtId)
                                    {
                                        case "67aczp53-a774-40fa-8cfa-d21e9cczpa43": continue;//排除问答算书题类型
                                    }
                             tyInfo = tyInfo
                             + "<label><input class=\"items_type\" name=\"items_type\" value=\"" + type.QuestionTypes_QtId + "\" type=\"radio\" />"
                             + type.QuestionTypes_Name
                             + "</label>";
                        }
                    }

                    context.Response.Write(serializer.Serialize(tyInfo));


                    #endregion
                    break;
                default:    //更换课程、题型、要点、标签、难度、题型
                    #region 更换课程		
                    // The page number defaults to 1 when iD is absent; each page holds 10
                    // questions.
                    int iD = !string.IsNullOrEmpty(context.Request["iD"]) ? Convert.ToInt32(context.Request["iD"]) : 1;
                    string tY = context.Request["tY"];
                    string kW = context.Request["kW"];
                    //题型
                    string itemsType = "";
                    // The sentinel values 0 for items_type and -1 for rank and items_tag mean no
                    // filter, exactly like an empty value.
                    if (!string.IsNullOrEmpty(context.Request["items_type"]))
                    {
                        if (context.Request["items_type"] != "0")
                        {
                            itemsType = context.Request["items_type"];
                        }
                    }
                    //难度
                    string rank = "";
                    if (!string.IsNullOrEmpty(context.Request["rank"]))
                    {
                        if (context.Request["rank"] != "-1")
                        {
                            rank = context.Request["rank"];
                        }
                    }
                    //标签
                    string itemsTag = "";
                    if (!string.IsNullOrEmpty(context.Request["items_tag"]))
                    {
                        if (context.Request["items_tag"] != "-1")
                        {
                            // The tag is URL-decoded once more, on top of the decoding ASP.NET
                            // already applies to request values.
                            itemsTag = context.Server.UrlDecode(context.Request["items_tag"]);
                        }
                    }
                    string whereStr = "";
                    if (!string.IsNullOrEmpty(itemsType))
                    {
                        // Each filter is appended as an AND clause. String values have their
                        // quotes doubled, and rank is used only when it parses as an integer, so a
                        // non-numeric rank is ignored.
                        whereStr = whereStr + " and QuestionTypes_QtId='" + itemsType.Replace("'", "''") + "' ";
                    }
                    if (!string.IsNullOrEmpty(rank))
                    {
                        int rankLevel;
                        if (int.TryParse(rank, out rankLevel))
                        {
                            whereStr = whereStr + " and Questions_Level=" + rankLevel + " ";
                        }
                    }
                    if (!string.IsNullOrEmpty(itemsTag))
                    {
                        whereStr = whereStr + " and Questions_Tags like '%" + itemsTag.Replace("'", "''") + "%' ";
                    }

                    int flag = 0;
                    string fontId = "";
                    // fontId becomes a quoted, comma-separated list of tY and all of its
                    // descendant type ids. Example: tY with child c1 (which has child d1) and
                    // child c2 gives 'tY','c1','d1','c2'. A type with no children yields just
                    // 'tY', and an empty tY leaves fontId empty.
                    if (!string.IsNullOrEmpty(tY))
                    {
                        tY = tY.Replace("'", "''");
                        typeTable = new CalroTra.Dal.ADOTKS_CoursewareType().GetAllTable();
                        if (typeTable != null && typeTable.Rows.Count > 0)
                        {
                            DataRow[] drArr = typeTable.Select(" CoursewareType_ParentId = '" + tY + "' ");
                            if (drArr != null && drArr.Length > 0)
                            {

                                fontId = fontId + "'" + tY + "'";
                                // The Select filter makes drArr[0]'s parent id equal to tY, so
                                // this walks tY's own subtree.
                                fontId += GetTreeNode(drArr[0]["CoursewareType_ParentId"].ToString(), typeTable);
                            }
                            else
                            {
                                fontId = "'" + tY + "'";
                            }
                        }
                    }
                    // flag receives the total number of matching rows by ref.
                    IList<PRINOVIO_Questions> questionList = ADOTKS_Questions.GetQuestionListByPage(iD, 10, ref flag, fontId, kW, whereStr);
                    
                    // Converts the row count into a page count by rounding up over 10-row pages:
                    // 23 rows give 3 pages, 20 give 2, and 0 give 0.
                    flag = flag % 10 == 0 ? flag / 10 : flag / 10 + 1;
                    // Answers with a PageCountList that pairs the page count with the current
                    // page's questions.
                    context.Response.Write(serializer.Serialize(new PageCountList<int, IList<PRINOVIO_Questions>>(flag, questionList)));
                    #endregion

                    break;
            }

            context.Response.End();
        }

        /// 通递归调用，获取某个父节点下面所有子节点的节点列表
        /// 父节点的ID
        /// 所有结点, 开始必须是没有主ID，也就是最根部的结点
        /// 返回的节点列表包括根节点，它们之间用英文逗号分割
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            // Works depth-first: each child of parentID contributes ,'id' followed by its own
            // descendants. The result therefore starts with a comma and leaves out parentID
            // itself; a leaf returns an empty string.
            StringBuilder strTemp = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = " CoursewareType_ParentId = '" + parentID + "' ";
            if (dv.Count > 0)
            {
                foreach (DataRowView rootNode in dv)
                {
                    strTemp.Append(",'" + rootNode["CoursewareType_CtId"].ToString() + "'");
                    strTemp.Append(GetTreeNode(rootNode["CoursewareType_CtId"].ToString(), dtNode));
                }
            }
            return strTemp.ToString();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }


        #endregion

        #region //获取类型列表

        /// 构造某个父节点的节点树列表
        /// 父节点的ID
        /// 作为子节点的列表票加到此列表最后面
        /// 所有结点, 开始必须是没有主ID，也就是最根部的结点
        public void GetTreeNode(string parentID, DataTable dtNode, string abc)
        {
            // Appends each child of parentID to tc with abc in front of its name, then recurses
            // with " - " added to the prefix, so every level of depth adds one more dash group.
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dv != null && dv.Count > 0)
            {
                foreach (DataRowView rootNode in dv)
                {
                    tc.Add(new TempClass() { Name = abc + rootNode["CoursewareType_CtName"].ToString(), Value = rootNode["CoursewareType_CtId"].ToString() });
                    GetTreeNode(rootNode["CoursewareType_CtId"].ToString(), dtNode, abc + " - ");
                }
            }
        }
        #endregion

    }
}
