/*
 * Shows one exam result for the rid request value. The Jb_resultexam record is serialized to JSON
 * into resultObj for the page script. The labels show the member's name and two values taken from
 * a stored property string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.jiabi
{
    public class ResultExam : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl lbluname;
        protected HtmlGenericControl lblcarno;
        protected HtmlGenericControl lbldwmc;
        protected TextBox txtjbNum;
        protected HtmlInputText txtwzNum;
        protected HtmlInputText txtbzNum;
        ADOJb_resultexam adoresexam = new ADOJb_resultexam();
        ADOJb_Result adores = new ADOJb_Result();
        RM_System_IDAO systemidao = new RM_System_Dal();
        ADOBase_UserInfo adoinfo = new ADOBase_UserInfo();
        public string resultObj = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request["rid"] != null && Request["rid"] != "")
            {
                String rid = Request["rid"];
                Jb_resultexam rk = adoresexam.GetByResId(rid);
                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                resultObj = js.Serialize(rk);
                // Result_ResultToMember gives the user id used for both the property lookup and
                // the name.
                String operationid = adores.GetByKey(rid).Result_ResultToMember;
                String propertyValue = systemidao.GetPropertyInstancepk("用户附加信息", operationid);
                if (propertyValue != "")
                {
                    // The value is split into parts separated by semicolons, and each label takes
                    // the text after the bar in its part. For A|123;B|Works the labels get 123 and
                    // Works.
                    String[] dt = propertyValue.Split(';');
                    if (dt[0] != null && dt[0].Length > 0)
                        lblcarno.InnerText = dt[0].Split('|')[1];
                    if (dt[1] != null && dt[1].Length > 0)
                        lbldwmc.InnerText = dt[1].Split('|')[1];
                }
                lbluname.InnerText = adoinfo.GetByKey(operationid).User_Name;

            }
        }
    }
}
