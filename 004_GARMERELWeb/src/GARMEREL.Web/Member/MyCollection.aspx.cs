using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Common.DotNetCode;
using GARMEREL.Common.DotNetBean;
using GARMEREL.Common.DotNetData;
using GARMEREL.Common.DotNetUI;
using GARMEREL.Common.DotNetPay;

using GARMEREL.Common.DotNetConfig;
using GARMEREL.Busines;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Common.DotNetConfig.LangLibs;
using PayPal.AdaptivePayments;
using PayPal.AdaptivePayments.Model;

namespace GARMEREL.Web.Member
{
    public partial class MyCollection : System.Web.UI.Page
    {
        public string userid = ""; 
        protected void Page_Load(object sender, EventArgs e)
        {
            userid = RequestSession.GetSessionUser().UserId.ToString();
        }
    }
}
