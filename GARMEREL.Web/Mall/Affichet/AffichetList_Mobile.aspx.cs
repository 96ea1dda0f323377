/*
 * On first load, builds an HTML list of notices for the session user and collects it in sbHtml for
 * the page markup to output. Each notice becomes a link to its detail page showing its name and
 * date. When the user has no notices, a no-data image is shown instead.
 */
using RM.Common.DotNetBean;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using CalroTra.Models;
namespace GARMEREL.Web.Mall.Affichet
{
    public partial class AffichetList_Mobile : System.Web.UI.Page
    {
        /// <summary>
        /// Filled by DataBind and left empty on postbacks, because DataBind runs only when
        /// IsPostBack is false.
        /// </summary>
        public StringBuilder sbHtml = new StringBuilder();
        public string userid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataBind();
            }
        }
        #region 获取数据绑定
        /// <summary>
        /// 获取数据绑定
        /// </summary>
        public void DataBind()
        {
            string sqlwhere = "";

            // The filter string is empty, so the user id is the only thing that narrows the list.
            IList<PRINOVIO_Affichet> AfficheList = ADOTKS_Affichet.GetAffichetListByUserid(RequestSession.GetSessionUser().UserId.ToString(), sqlwhere);
            if (AfficheList != null && AfficheList.Count > 0)
            {
                foreach (PRINOVIO_Affichet aff in AfficheList)
                {
                    sbHtml.Append("<a href=\"/Mall/Affichet/AffichetInfo_Mobile.aspx?affid=" + aff.Affichet_Id + "\" ><dl class=\"m5 mr10 p10 border pb30\" style=\"line-height: 24px; fond-size: 14px\">"+aff.Affichet_Name+"<span style=\"float:right;\">"+aff.Affichet_Date+"</span><dt class=\"fwb\"></dt></dl></a>");

                }
            }
            else
            {
                sbHtml.Append("<img src=\"/Themes/Images/nodata/nodata.gif\">");
            }
        }
        #endregion
        }
}
