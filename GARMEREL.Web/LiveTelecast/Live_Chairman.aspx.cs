/*
 * Loads one live telecast record for the chairman view, chosen by the "key" request value, and
 * exposes it with the session user's name and id through public fields that the page markup reads.
 * When no key is given or no record matches, DefaultData fills the default item with placeholder
 * text and state 0 instead, and IsVideo stays "false".
 */
using GARMEREL.Web.App_Code;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.LiveTelecast
{
    public partial class Live_Chairman : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every load, postbacks included, so the fields always hold the current
            // session user's values.
            username = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString();
            userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
            string action = Request["key"];
            if (string.IsNullOrEmpty(action))
            {
                DefaultData();
            }
            else
            {
                CalroTra.Models.PRINOVIO_LiveTelecast itemdata = new CalroTra.Dal.ADOTKS_LiveTelecast().GetByKey(action);
                if (itemdata == null)
                {
                    DefaultData();
                }
                else
                {
                    item = itemdata;

                    // Only an IsVideo of exactly 1 gives "true"; any other number gives "false",
                    // kept as text so the markup can write it straight into script.
                    IsVideo = itemdata.IsVideo == 1 ? "true" : "false";
                }
            }
        }
        private void DefaultData()
        {
            item.LiveTelecast_Discription = "未知";
            item.LiveTelecast_Name = "未知";
            item.LiveTelecast_Teacher = "未知";
            item.LiveTelecast_UserGroupName = "未知";
            item.LiveTelecast_TypeName = "未知";
            item.LiveTelecast_State = 0; 
        }

        public string username = "";
        public string userid = "";

        /// <summary>
        /// 是否为视频
        /// </summary>
        public string IsVideo = "false";

        public CalroTra.Models.PRINOVIO_LiveTelecast item = new CalroTra.Models.PRINOVIO_LiveTelecast();  
    }
}
