/*
 * Shows the signed-in user's profile. It reads the user's Base_UserInfo row by the session user
 * id, writes code, name and email into the server-side spans, and keeps the face id and face image
 * in public fields. It then builds one table row per dynamic property, each holding an empty span
 * whose id is the property's control id. Only when property rows exist does AppendProperty_value
 * receive this user's stored property values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using System.Collections;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using System.Data;


namespace GARMEREL.Web.Training.Face
{
    public class Face : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText AppendProperty_value;
        protected HtmlGenericControl User_Name;
        protected HtmlGenericControl User_Code;
        protected HtmlGenericControl Email;

        public string propertyStr = "";
        public string faceid="";
        public string faceImg = "";
        public string _key = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string PropertyName = LanguageHelper.GetKey("UserInfo_fujia");
            // _key is the session user id; it keys both the Base_UserInfo lookup and the stored
            // property values.
            _key = RequestSession.GetSessionUser().UserId.ToString();
            Hashtable UserInfo = DataFactory.SqlDataBase().GetHashtableById("Base_UserInfo", "User_ID", _key);
            // Each column read here must be in the returned hashtable; a missing key yields null,
            // and ToString then throws.
            User_Code.InnerText = UserInfo["USER_CODE"].ToString();
            User_Name.InnerText = UserInfo["USER_NAME"].ToString();
            Email.InnerText = UserInfo["EMAIL"].ToString();
            faceid = UserInfo["FACEID"].ToString();
            faceImg = UserInfo["FACEIMG"].ToString();
            //获取并拼接动态属性
            DataTable dt = new RM_System_Dal().AppendProperty_List(PropertyName);
            if (DataTableHelper.IsExistRows(dt))
            {
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    
                    propertyStr += "<tr><th>" + dr["Property_Name"].ToString() + "：</th><td><span id=\"" + dr["Property_Control_ID"].ToString() + "\"></span></td></tr>";
                    i++;
                }
                AppendProperty_value.Value = new RM_System_Dal().GetPropertyInstancepk(PropertyName, _key);
            }
        }
    }
}
