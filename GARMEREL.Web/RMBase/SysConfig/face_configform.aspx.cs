/*
 * Edits nine face-related settings kept in Redis through HashOperator. On the first load each
 * control is set from the stored value of its key. Save_Click writes every control's value back
 * under the same key names and shows the localized success message. The keys read in Page_Load and
 * written in Save_Click are the same set, so a setting added to one handler must be added to the
 * other.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetRedis;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.RMBase.SysConfig
{
    /// <summary>
    /// face_configform
    /// 表单(Editable)编辑页面
    /// </summary>
    public partial class face_configform : PageBase
    {
        /// <summary>
        /// Redis access shared by BindCfig and setCfig.
        /// </summary>
        private HashOperator adoredis = new HashOperator();

        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Values are read only on the first request, so a postback keeps what the user
            // entered.
            if (!IsPostBack)
            {
                //初始化
                cblisVali.SelectedValue = BindCfig("isVali");
                txtFace_Num.Value = BindCfig("Face_Num");
                txtFace_Time.Value = BindCfig("Face_Time");
                txtFace_Like.Value = BindCfig("Face_Like");
                cblFace_camType.SelectedValue = BindCfig("Face_camType");
                cblFace_valiType.SelectedValue = BindCfig("Face_valiType");
                cblisVali2.SelectedValue = BindCfig("isVali2");
                txtFace_Like2.Value = BindCfig("Face_Like2");
                cblisvide.SelectedValue = BindCfig("isvide");
            }
        }

        /// <summary>
        /// 读配置
        /// </summary>
        public string BindCfig(string keyname)
        {
            // Returns the stored text unchanged; callers assign it straight to a control's value.
            string str = adoredis.Get(keyname);
            return str;
        }

        /// <summary>
        /// 写配置
        /// </summary>
        public void setCfig(string keyname, string str)
        {
            // Deletes the key before setting it, so every save replaces the old entry; the final
            // argument 0 is passed to Set as it stands.
            adoredis.Delekey(keyname);
            adoredis.Set(keyname, str,0);
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            setCfig("isVali", cblisVali.SelectedValue);
            setCfig("Face_Num", txtFace_Num.Value);
            setCfig("Face_Time", txtFace_Time.Value);
            setCfig("Face_Like", txtFace_Like.Value);
            setCfig("Face_camType", cblFace_camType.SelectedValue);
            setCfig("Face_valiType", cblFace_valiType.SelectedValue);

            setCfig("isVali2", cblisVali2.SelectedValue);
            setCfig("Face_Like2", txtFace_Like2.Value);
            setCfig("isvide", cblisvide.SelectedValue);
            ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
        }
    }
}
