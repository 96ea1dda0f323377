/*
 * Builds a nested ul/li menu of courseware types into strHtml on the first load. InitInfo first
 * writes a fixed entry whose hidden span holds null. It then takes each type with parent id "0" as
 * a root. For each root it calls GetTreeNode, which recurses down the same flat list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_CourType : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// Filled only on the first load, not on postbacks.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        private ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        public void InitInfo()
        {
            List<PRINOVIO_CoursewareType> dtnodes = user_idao.GetAll();
            // Every node keeps its id in a hidden span next to its name; this entry's hidden value
            // is the text null.
            strHtml.Append("<li><div>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamPaper_zsd") + "</div><span style='display:none'>null</span></li>");
            if (dtnodes != null && dtnodes.Count > 0)
            {
                foreach (PRINOVIO_CoursewareType dr in dtnodes)
                {
                    // Types whose parent is neither "0" nor an id present in the list are never
                    // reached, so they are left out.
                    if (dr.CoursewareType_ParentId == "0")
                    {
                        strHtml.Append("<li>");
                        strHtml.Append("<div>" + dr.CoursewareType_CtName);
                        strHtml.Append("<span style='display:none'>" + dr.CoursewareType_CtId + "</span></div>");
                        // Children are found by scanning the whole list again at each level.
                        strHtml.Append(GetTreeNode(dr.CoursewareType_CtId, dtnodes));
                        strHtml.Append("</li>");
                    }
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null") + "</span></div>");
                strHtml.Append("</li>");
            }
        }


        /// <summary>
        /// 循环添加树目录
        /// </summary>
        /// <param name="parentID">父id</param>
        /// <param name="dtNode">节点列表</param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, List<PRINOVIO_CoursewareType> dtNode)
        {
            // Returns the direct children of parentID and, through recursion, all deeper levels. A
            // leaf still gets an empty ul. Parent links must form a tree, or the recursion has no
            // end.
            StringBuilder treeNode = new StringBuilder();
            treeNode.Append("<ul>");
            foreach (PRINOVIO_CoursewareType dr in dtNode)
            {
                if (dr.CoursewareType_ParentId == parentID)
                {
                    treeNode.Append("<li>");
                    treeNode.Append("<div>" + dr.CoursewareType_CtName);
                    treeNode.Append("<span style='display:none'>" + dr.CoursewareType_CtId + "</span></div>");
                    treeNode.Append(GetTreeNode(dr.CoursewareType_CtId, dtNode));
                    treeNode.Append("</li>");
                }
            }
            treeNode.Append("</ul>");
            return treeNode.ToString();

        }

    }
}
