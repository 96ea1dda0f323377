/*
 * Builds the learning-files page for the signed-in user. It produces a nested tree of courseware
 * categories and, for each courseware the user can see, a list of its shared files as HTML links.
 * Page_Load first counts a view through SeeNumber, then builds the category tree with InitInfo and
 * GetTreeNode, but only on the first request. After that it either redirects when a key is
 * supplied or fills the title and the file list. The public builders and courTitle hold the
 * generated text, and the three data-access objects supply categories, courseware and shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using System.Data;
using RM.Common.DotNetFile;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Learn
{
    public class LearnFiles : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// Category tree HTML. It is filled by InitInfo only on a first (non-postback) request, so
        /// on a postback it stays empty.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        /// <summary>
        /// 全部文件目录
        /// </summary>
        public string courTitle = string.Empty;
        /// <summary>
        /// 课件项目 --在线播放机播放
        /// </summary>
        public StringBuilder pageHtml = new StringBuilder();       
        /// <summary>
        /// Data-access objects: categories for the tree, courseware for the user's list and view
        /// counter, and shares for each courseware's files.
        /// </summary>
        private ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        private ADOTKS_Courseware adoCour = new ADOTKS_Courseware();
        private ADOTKS_Shares adoShar = new ADOTKS_Shares();

        /// <summary>
        /// Order matters: the view count is recorded before any redirect, and the login check must
        /// come before the session user is dereferenced to load the list.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the redirect below, so a request carrying a key is still counted once
            // per cookie before the browser is sent to the player page.
            SeeNumber();

            // The category tree is built only on the first load; postbacks do not rebuild it.
            if (!IsPostBack)
            {
                InitInfo();
            }
            //跳转到特定的学习地址-播放
            if (!String.IsNullOrEmpty(Request["key"]))
            {
                // Response.Redirect ends the current response by default, so none of the file-list
                // building below runs for keyed requests.
                Response.Redirect("/Training/Learn/Learn_FenWen.aspx?key=" + Request["key"]);
            }
            else
            {
                //判断全部
                if (string.IsNullOrEmpty(Request["type"]))
                {
                    courTitle = "全部文档";
                }
                else
                {
                    // The raw type value becomes the title as given; an empty or missing value
                    // falls back to the all-documents caption above.
                    courTitle = Request["type"];
                }

                //判断登录
                if (RequestSession.GetSessionUser() == null)
                {
                    Response.Write("<center>" + LanguageHelper.GetKey("Learn_notlogin") + "<br /><a href='/'>" + LanguageHelper.GetKey("Learn_huisy") + "</a></center>");
                    // Response.End stops the request here, which the following
                    // GetSessionUser().UserId call depends on to avoid dereferencing a null user.
                    Response.End();
                }

                //用户ID     
                IList<PRINOVIO_Courseware> courList = new List<PRINOVIO_Courseware>();
                // Loads the courseware the user is linked to; the second argument is passed empty,
                // so no extra filter is applied here.
                courList = (IList<PRINOVIO_Courseware>)adoCour.GetUserCSList(RequestSession.GetSessionUser().UserId.ToString(), string.Empty);

                //去重
                if (courList != null)
                {
                    // Duplicates are removed using the courseware type's own equality, so rows
                    // count as repeats only if that type treats them as equal.
                    courList = courList.Distinct().ToList();
                }

                //是否为查询
                if (!string.IsNullOrEmpty(Request["ctKey"]))
                {
                    //查询指定类型的课件内容
                    string ctKey = Request["ctKey"];
                    // This is a substring test on the ctKey string, so ctKey can hold several
                    // category ids joined together. For example, with ctKey "12,15", a CtId of
                    // "15" passes, and so would "5", because it occurs inside the text.
                    courList = courList.Where(p => ctKey.Contains(p.Courseware_CtId)).Distinct().ToList();
                }

                foreach (PRINOVIO_Courseware item in courList)
                {
                    // The display name comes from a fresh fetch by id rather than from the list
                    // item itself.
                    PRINOVIO_Courseware model = adoCour.GetByKey(item.Courseware_CsID);
                    pageHtml.Append("<div class='FileList'>");
                    pageHtml.Append("<strong>" + model.Courseware_CsName + "</strong>");
                    pageHtml.Append("<ul class='file_Parent'>");
                    // Each courseware gets its own FileList block, and every share is rendered as
                    // one li inside it.
                    System.Collections.IList shareList = this.adoShar.GetCSshares(item.Courseware_CsID);
                    foreach (PRINOVIO_Shares sharItem in shareList)
                    {
                        //判断类型
                        string post = sharItem.Shares_FilePostfix.ToLower();
                        // The extension includes its leading dot and is lower-cased first, so
                        // ".DOCX" matches too. Office files open the OfficeShow viewer with the
                        // path encrypted by DESEncrypt and passed as p, together with the
                        // courseware id. Images link straight to the file path and show an 80×80
                        // thumbnail. Anything else links to Learn_Shares with the id and path, and
                        // its title shows the share count, member and size.
                        if (post == ".doc" || post == ".ppt" || post == ".xls" || post == ".pdf" || post == ".docx" || post == ".xlsx" || post == ".pptx")
                        {
                            //Office文档
                            pageHtml.AppendFormat(
                                 "<li class='file_Item'><a href='#' data='{0}' class='file_Link' title='" +LanguageHelper.GetKey("Learn_clickonlineyl") +"' onclick=getoffice('/Training/Courseware/Office/OfficeShow.aspx?p={6}&&key={7}')><div>{4}</div><div>{5}</div></a></li>",
                                 sharItem.Shares_SaId,                                   //原始编号
                                 sharItem.Shares_SaDownloadCount,                        //下载量
                                 sharItem.Shares_SaMemberId,                             //所属会员
                                 FileHelper.CountSize(sharItem.Shares_FileSize),         //文件大小
                                 this.adoShar.Cate2Ico(sharItem.Shares_FilePostfix),     //ICO图标
                                 sharItem.Shares_FileName,                               //文件名称
                                 RM.Common.DotNetEncrypt.DESEncrypt.Encrypt(sharItem.Shares_FilePath, "key"), //文件路径
                                 item.Courseware_CsID);                                  //课件编号
                        }
                        else if (post == ".jpg" || post == ".gif" || post == ".bmp" || post == ".png")
                        {
                            //图片
                            pageHtml.AppendFormat(
                                @"<li class='file_Item'>
                <a href='{6}' data='{0}' class='file_Link' title='" +LanguageHelper.GetKey("Learn_clickonlineyl") +"' rel=colorbox1 target=_blank><div>{4}</div><div>{5}</div></a></li>",
                                sharItem.Shares_SaId,                                   //原始编号
                                sharItem.Shares_SaDownloadCount,                        //下载量
                                sharItem.Shares_SaMemberId,                             //所属会员
                                FileHelper.CountSize(sharItem.Shares_FileSize),         //文件大小
                                "<img src=\"" + sharItem.Shares_FilePath + "\" width=\"80\" height=\"80\" />", //ICO图标
                                sharItem.Shares_FileName,                               //文件名称
                                sharItem.Shares_FilePath);                              //文件路径
                        }
                        else
                        {
                            //其他文件
                            pageHtml.AppendFormat(
                                @"<li class='file_Item'>
                <a href='/Training/Learn/Learn_Shares.aspx?id={0}&url={6}' data='{0}' target='_blank' class='file_Link' title='"+LanguageHelper.GetKey("Learn_gongxiang")+":{1}"+LanguageHelper.GetKey("ChapterIndex_ci")+"  "+LanguageHelper.GetKey("Learn_gongxiang")+LanguageHelper.GetKey("Teach_pop")+":{2}  "+LanguageHelper.GetKey("Size")+":{3}'><div>{4}</div><div>{5}</div></a></li>",
                                sharItem.Shares_SaId,                                  //原始编号
                                sharItem.Shares_SaDownloadCount,                       //下载量
                                sharItem.Shares_SaMemberId,                            //所属会员
                                FileHelper.CountSize(sharItem.Shares_FileSize),        //文件大小
                                this.adoShar.Cate2Ico(sharItem.Shares_FilePostfix),    //ICO图标
                                sharItem.Shares_FileName,                              //文件名称
                                sharItem.Shares_FilePath);                             //文件路径
                        }
                    }
                    // Closes the list and block opened for this courseware, even when it has no
                    // shares, leaving an empty ul.
                    pageHtml.Append("</ul>");
                    pageHtml.Append("</div>");
                }
            }
        }

        /// <summary>
        /// 初始化信息
        /// </summary>
        public void InitInfo()
        {
            //课件分类列表数据
            System.Data.DataTable dt = user_idao.GetAllTable();
            // When the category table has no rows, a single localized placeholder item is rendered
            // instead of a tree.
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView subdv = new DataView(dt);
                // Top-level categories are the rows whose parent id is the string '0'; every other
                // row is attached beneath its parent by GetTreeNode.
                subdv.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView item in subdv)
                {
                    strHtml.Append("<li>");
                    // The name is written into both the data attribute and the visible text, and
                    // the id goes into a hidden span for client-side lookup.
                    strHtml.Append("<div data='" + item["CoursewareType_CtName"] + "'>" + item["CoursewareType_CtName"].ToString());
                    strHtml.Append("<span style='display:none'>" + item["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(item["CoursewareType_CtId"].ToString(), dt));
                    strHtml.Append("</li>");
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>"+LanguageHelper.GetKey("Null")+"</span></div>");
                strHtml.Append("</li>");
            }
        }

        /// <summary>
        /// 循环树状结构
        /// </summary>
        /// <param name="parentID">父节点</param>
        /// <param name="dtNode">数据DT集合</param>
        /// <returns>字符串</returns>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            // This local builder shadows the strHtml field, so the subtree is returned as a string
            // and the caller appends it.
            StringBuilder strHtml = new StringBuilder();
            DataView subdv = new DataView(dtNode);
            // The filter picks the direct children of parentID from the same full table, so every
            // level of recursion re-scans all rows.
            subdv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            // A leaf returns an empty string, so no empty ul is emitted under it.
            if (subdv.Count > 0)
            {
                strHtml.Append("<ul>");
                foreach (DataRowView item in subdv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div data='" + item["CoursewareType_CtName"] + "'>" + item["CoursewareType_CtName"]);
                    strHtml.Append("<span style='display:none'>" + item["CoursewareType_CtId"].ToString() + "</span></div>");
                    // Recursing per child yields nested ul/li markup; for example, with roots A
                    // and B and a child C under A, the result is A containing a ul with C,
                    // followed by B.
                    strHtml.Append(GetTreeNode(item["CoursewareType_CtId"].ToString(), dtNode));
                    strHtml.Append("</li>");
                }
                strHtml.Append("</ul>");
            }
            return strHtml.ToString();
        }

        /// <summary>
        /// 统计点击 根据Cookie
        /// </summary>
        public void SeeNumber()
        {
            // QueryString lookup is case-insensitive, so this reads the same "key" value that
            // Page_Load uses for the redirect.
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                // The cookie named by the courseware key acts as a marker. The teaching count is
                // raised only while that cookie reads back empty, and writing "0" afterwards stops
                // later visits from this browser being counted again.
                if (CookieHelper.GetCookie(Request.QueryString["Key"].ToString()) == "")
                {
                    adoCour.UpSeeNumber(Request.QueryString["Key"].ToString(), "Courseware_CsTeachingCount");
                    CookieHelper.WriteCookie(Request.QueryString["Key"].ToString(), "0");
                }
            }
        }
    }
}
