/*
 * Builds, on the first request only, two pieces of markup for a random question-setting page.
 * strHtml receives a nested list of courseware categories with their question counts, and tag_html
 * receives one checkbox per question tag. GetTags also shows or hides IsShow from a stored
 * setting. The category tree comes from a single table load: roots are rows whose parent id is
 * '0', and GetTreeNode recursively filters the same table for each node's children.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using GARMEREL.Busines;

using CalroTra.Dal;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using System.Data.SqlClient;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.TrainingTest
{
    public class RandomMakeQues : GARMEREL.Web.App_Code.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl IsShow;
        protected System.Web.UI.HtmlControls.HtmlInputText scale;
        protected System.Web.UI.HtmlControls.HtmlInputText scale_value;
        protected System.Web.UI.HtmlControls.HtmlInputText fixation;
        protected System.Web.UI.HtmlControls.HtmlInputText fixation_bj;
        protected System.Web.UI.HtmlControls.HtmlInputText fixation_value;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton okay;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton nook;

        CalroTra.Dal.ADOTKS_CoursewareType user_idao = new CalroTra.Dal.ADOTKS_CoursewareType();
        public StringBuilder strHtml = new StringBuilder();
        public string tag_html = "";
        CalroTra.Dal.ADOTKS_CoursewareType adoCourType = new CalroTra.Dal.ADOTKS_CoursewareType();

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postback nothing is rebuilt, so strHtml and tag_html stay empty for that request.
            if (Page.IsPostBack) { return; }
            InitInfo();
            GetTags();
        }

        #region 获取标签
        // 获取标签 
        public void GetTags()
        {
            // Tag text is attribute-encoded in the value and HTML-encoded in the label, so quotes
            // or angle brackets in a tag stay inside the checkbox markup.
            List<QueTag> tags = new CalroTra.Dal.ADOTKS_Questions().GetQueTags("");
            if (tags != null && tags.Count > 0)
            {
                foreach (var item in tags)
                {
                    this.tag_html += "<input class=\"classtag\" runat=\"server\" value='" + HttpUtility.HtmlAttributeEncode(item.Questions_Tags) + "' type=\"checkbox\" />" + HttpUtility.HtmlEncode(item.Questions_Tags);
                }
            }

            // The setting must exist, since a null model throws on the next line. Only a
            // Set_IsOpen of 0 shows IsShow; any other value hides it.
            CalroTra.Models.PRINOVIO_LearnToSet model = new CalroTra.Dal.ADOTKS_LearnToSet().GetByKey("suijichutiguizeshezhi");
            if (model.Set_IsOpen == 0)
            {
                //公开
                IsShow.Attributes["style"] = "display:block";
            }
            else
            {
                //不公开
                IsShow.Attributes["style"] = "display:none";
            }
        }

        #endregion

        //加载数据
        public void InitInfo()
        {
            // With no rows, the tree becomes one list item holding the localized no-data message.
            DataTable Users = user_idao.GetAllTable();
            if (DataTableHelper.IsExistRows(Users))
            {
                #region 课件类别
                DataView dv;
                StringBuilder strHtmlNode;
                //显示出所有的父级节点
                dv = new DataView(Users);
                // Rows below the roots are reached only through their parents, so a row whose
                // parent id matches no row never appears.
                dv.RowFilter = " CoursewareType_ParentId = '0'";

                foreach (DataRowView dr in dv)
                {
                    //得到每个父级节点下的对应子节点
                    strHtmlNode = new StringBuilder();
                    strHtmlNode.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), Users));

                    strHtml.Append("<li>");
                    strHtml.Append("<div><label>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "</label><label  class=\"typeCount\">" + dr["CoursewareType_QuestionsCount"] + "</label>");

                    // Both branches emit the same hidden id span and closing div. Only the child
                    // markup appended next differs, and it is empty for a root without children.
                    if (string.IsNullOrEmpty(strHtmlNode.ToString()))
                    {
                        strHtml.Append("<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                    }
                    else
                    {
                        strHtml.Append("<span style=\"display:none\">" + dr["CoursewareType_CtId"].ToString() + "</span>");
                        strHtml.Append("</div>");
                    }
                    strHtml.Append(strHtmlNode.ToString());
                    strHtml.Append("</li>");
                }
                #endregion
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");

                strHtml.Append("</li>");
            }
        }

        //递归得到html字符串
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            //查找每个节点的子节点
            StringBuilder strChildNodeHtml = new StringBuilder();

            // Every call filters the whole table again, so the work grows with rows times nodes
            // visited. Parent links must not form a cycle, or the recursion never ends.
            DataView viewChild = new DataView(dtNode);
            viewChild.RowFilter = " CoursewareType_ParentId = '" + parentID + "'";
            //子节点的集合
            StringBuilder strChildHtml;
            // A node without children returns an empty string, so leaves get no empty list. For A
            // under '0', B under A and C under B, A's item gets a list holding B, B's item gets a
            // list holding C, and C gets none.
            if (viewChild.Count > 0)
            {
                strChildNodeHtml.Append("<ul>");
                foreach (DataRowView childDr in viewChild)
                {
                    strChildHtml = new StringBuilder();
                    strChildHtml.Append(GetTreeNode(childDr["CoursewareType_CtId"].ToString(), dtNode));

                    strChildNodeHtml.Append("<li>");

                    strChildNodeHtml.Append("<div><label>" + HttpUtility.HtmlEncode(childDr["CoursewareType_CtName"].ToString()) + "</label><label class=\"typeCount\">" + childDr["CoursewareType_QuestionsCount"] + "</label>");

                    strChildNodeHtml.Append("<span style='display:none'>" + childDr["CoursewareType_CtId"].ToString() + "</span></div>");
                    strChildNodeHtml.Append(strChildHtml.ToString());
                    strChildNodeHtml.Append("</li>");
                }
                strChildNodeHtml.Append("</ul>");
            }

            return strChildNodeHtml.ToString();
        }
        #endregion
    }
}
