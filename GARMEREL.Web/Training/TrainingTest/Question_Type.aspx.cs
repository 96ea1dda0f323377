/*
 * On first load, renders the courseware type tree as nested HTML list items collected in strHtml
 * for the page markup. A fixed first item with a localized label comes first. Each top-level type
 * (parent id '0') is then written with its encoded name and a hidden span holding its id, and
 * GetTreeNode recursively adds a nested list of its children from the same table. With no rows, a
 * localized no-data item follows the first one.
 */
using GARMEREL.Busines;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;
namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class Question_Type : System.Web.UI.Page
    {
        /// <summary>
        /// Public so the page markup can write it out; it is appended to only on first load.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();

        /// <summary>
        /// 基础类库访问接口
        /// </summary>
        readonly ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                InitInfo();
            }
        }


        /// <summary>
        /// 初始化预习计划管理信息
        /// </summary>
        public void InitInfo()
        {
            DataTable dt = user_idao.GetAllTable();
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("ExamPaper_zsd") + "</div><span style='display:none'></span></li>");
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView drv in dv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + System.Web.HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                    // For types A (parent '0') and B (parent A), the output is A's li with its
                    // hidden id span, then a ul holding B's li.
                    strHtml.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dt));
                    strHtml.Append("</li>");
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                strHtml.Append("</li>");
            }
        }


        /// <summary>
        /// 初始化课程类型树
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder sb = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // Each level filters the whole table again by parent id, so every node opens one new
            // view. A leaf returns an empty string, which adds no empty ul.
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                sb.Append("<ul>");
                foreach (DataRowView drv in dv)
                {
                    sb.Append("<li>");
                    sb.Append("<div>" + System.Web.HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()));
                    sb.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                    sb.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dtNode));
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
            }
            return sb.ToString();
        }
    }
}
