/*
 * On first load, fetches a campaign by the "key" request value into canpaign_model. It then
 * derives jianjie, a preview of the campaign's info text cut to at most 45 characters, for the
 * page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
namespace GARMEREL.Web.Training.Campaign
{
    public partial class CampaignInfo : System.Web.UI.Page
    {
        public string jianjie="";
        private String key = null;
        protected HtmlTable info;
        protected HtmlTableRow address;

        private ADOTKS_Campaign campaign = new ADOTKS_Campaign();

        public PRINOVIO_Campaign canpaign_model = new PRINOVIO_Campaign();
        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];

            if (!this.Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    canpaign_model = campaign.GetByKey(key);
                    // With no key, or on a postback, both values keep their defaults: an empty
                    // model and an empty string.
                    if (canpaign_model.Campaign_Info != null)
                    {
                        string campaignInfo = canpaign_model.Campaign_Info.ToString();
                        // A 100-character text yields its first 45 characters, while a
                        // 30-character text is kept whole.
                        jianjie = campaignInfo.Length > 45 ? campaignInfo.Substring(0, 45) : campaignInfo;
                    }
                }
            }
        }
    }
}
