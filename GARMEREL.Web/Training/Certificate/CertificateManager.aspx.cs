using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Runtime.Serialization.Json;

using System.Security.Principal;

using System.Drawing.Imaging;
using System.Data.SqlClient;
using ThoughtWorks.QRCode.Codec;
using RM.Common.DotNetCode;

using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web.Services;
using RM.Common.DotNetData;
using System.Security.Cryptography;
using System.Web.Configuration;
using Senparc.Weixin.MP;
using RM.Common.DotNetConfig;
using System.Data.OleDb;
using GARMEREL.Busines;


namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateManager : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }



    }
}
