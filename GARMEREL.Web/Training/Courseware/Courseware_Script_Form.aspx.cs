/*
 * Edits courseware script entries and, in a second handler class, adds courseware records from
 * query-string values. On every load the page reads its key, courseware and script identifiers
 * from the request and rebuilds two HTML select strings for the markup. On a first visit it also
 * fills form controls from the stored script row. Save_Click gathers the controls into a
 * hashtable, adds or updates the row, then clears the cached script list for that courseware. The
 * handler copies each query-string value whose name matches a public property of the courseware
 * model, ignoring case, converts it and inserts the model, answering "true" or "false".
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetUI;
using System.Collections.Generic;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using System.Web.SessionState;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetRedis;


namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Script_Form : GARMEREL.Web.App_Code.PageBase
    {
        #region testing
        /// <summary>
        /// Script_ID of the row being edited; when empty or null, Save_Click writes a freshly
        /// generated GUID as the id.
        /// </summary>
        public string key = "";
        /// <summary>
        /// Stored into Script_CSID on save and used to look up the shared files listed in
        /// officeoption.
        /// </summary>
        public string cskey = "";
        public string option = "";
        public string officeoption = "";
        /// <summary>
        /// Selects which scripts are offered as parent choices and forms part of the cache key
        /// cleared after a save.
        /// </summary>
        public string cs_ID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];
            cskey = Request.QueryString["cskey"];
            cs_ID = Request.QueryString["cs_ID"];
            // Runs on postbacks as well, so both option strings exist whenever the page renders;
            // it depends on cs_ID and cskey being read just above.
            this.bindselect();

            if (!IsPostBack)
            {
                if (Request.QueryString["t"] != null)
                {
                    string str = Request.QueryString["t"].ToString();
                    // Keeps only the text before the first dot: t=125.6 puts 125 in the time
                    // field, while t=125 is used unchanged.
                    if (str.Split('.').Length > 1)
                    {
                        Script_Time.Value = str.Split('.')[0];
                    }
                    else
                    {
                        Script_Time.Value = str;
                    }
                }

                if (!string.IsNullOrEmpty(key))
                {
                    InitData();
                }
            }
        }
        public void InitData()
        {
            // Loads the script row whose Script_ID equals key and, when columns come back, pushes
            // their values into the controls whose ids match the column names.
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CoursewareScript", "Script_ID", key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
            }

        }
        public void bindselect()
        {
            DataTable dt = new ADOTKS_CoursewareScript().GetScript(cs_ID);
            DataView dv = new DataView(dt);
            option = " <select id=\"Script_PranterID\" name='Script_PranterID' runat=\"server\">";
            // The leading option with value 0 means no parent; Save_Click stores "0" when it is
            // chosen.
            option += "<option value='0'>" + @LanguageHelper.GetKey("Courseware_Script_Form_Parant") + "</option>";
            foreach (DataRowView drv in dv)
            {
                option += "<option value='" + HttpUtility.HtmlEncode(Convert.ToString(drv["Script_ID"])) + "'>" + HttpUtility.HtmlEncode(Convert.ToString(drv["Script_Title"])) + "</option>";
            }
            option += "  </select>";
            // Each shared-file option uses the file path as its value and the file name as its
            // text, both HTML-encoded like the script titles above.
            IList shares = new ADOTKS_Shares().GetCSsharesByCsId(cskey);
            officeoption = "<select id=\"ofs\">";
            foreach (PRINOVIO_Shares item in shares)
            {
                officeoption += "<option value='" + HttpUtility.HtmlEncode(Convert.ToString(item.Shares_FilePath)) + "'>" + HttpUtility.HtmlEncode(Convert.ToString(item.Shares_FileName)) + "</option>";
            }
            officeoption += "  </select>";
        }
        protected void Save_Click(object sender, EventArgs e)
        {
            string newid = CommonHelper.GetGuid;
            Hashtable ht = new Hashtable();
            ht = ControlBindHelper.GetWebControls(this.Page);
            ht["Script_CSID"] = cskey;
            ht["Script_CS_ID"] = cs_ID;
            ht["DeleteMark"] = 1;
            // The parent select is plain markup emitted from the option string rather than a
            // server control, so its value is read from the raw request instead of through
            // GetWebControls.
            string pranterid = Request["Script_PranterID"];
            // A missing field yields null, which also takes this branch and is stored as null.
            if (pranterid != "0")
            {
                ht["Script_PranterID"] = pranterid;
            }
            else
            {
                ht["Script_PranterID"] = "0";
            }
            ht["Script_Content"] = Script_Content.Value;
            // The id written into the row is key when editing or the new GUID when adding; key
            // itself is what gets passed to Submit_AddOrEdit as the row identifier.
            if (key != null && key != "")
            {
                ht["Script_ID"] = key;
            }
            else
            {
                ht["Script_ID"] = newid;
            }
            bool isok = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CoursewareScript", "Script_ID", key, ht);
            if (isok)
            {
                try
                {
                    HashOperator redis = new HashOperator();
                    // Clears the cached list stored under "GetScript" plus cs_ID; any cache error
                    // is swallowed, so a saved row still reports success.
                    redis.Delekey("GetScript" + cs_ID);
                }
                catch
                { }
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }
        #endregion
    }

    public class Courseware_Add : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // Keys are lowercased so the property match below ignores case. The loop only runs
            // when at least one key exists; otherwise the response is "false".
            List<string> queryStringKeys = new List<string>(context.Request.QueryString.Keys.Count);
            if (context.Request.QueryString.Keys.Count > 0)
            {
                for (int i = 0; i < context.Request.QueryString.Keys.Count; i++)
                {
                    queryStringKeys.Add(context.Request.QueryString.Keys[i].ToLower());
                }

                PRINOVIO_Courseware model = new PRINOVIO_Courseware();

                System.Reflection.PropertyInfo[] propertyInfoArray = model.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty);
                foreach (System.Reflection.PropertyInfo property in propertyInfoArray)
                {
                    if (queryStringKeys.Contains(property.Name.ToLower()))
                    {
                        // The value is read back using the property's own name. Empty values are
                        // skipped, so that property keeps its default.
                        if (!IsNullOrDBNull(context.Request.QueryString[property.Name]))
                        {
                            property.SetValue(model, HackType(context.Request.QueryString[property.Name], property.PropertyType), null);
                        }
                    }
                }
                // The upload date always comes from the server clock and overrides any value sent
                // in the query string.
                model.Courseware_CsUploadDate = DateTime.Now;
                ADOTKS_Courseware bll = new ADOTKS_Courseware();
                context.Response.ContentType = "text/plain";
                // Add must return a positive number for the response to be "true".
                if (bll.Add(model) > 0)
                {
                    context.Response.Write("true");
                }
                else
                {
                    context.Response.Write("false");
                }
            }
            else
            {
                context.Response.Write("false");
            }
        }

        /// <summary>
        /// Converts the raw string to the target type. For a Nullable&lt;T&gt; target it converts
        /// to T instead, so "5" for an int? property becomes 5. A null value for a nullable target
        /// gives null. Convert.ChangeType throws on text that does not parse, such as "abc" for
        /// int, and nothing here catches it.
        /// </summary>
        private static object HackType(object value, Type conversionType)
        {
            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                    return null;
                System.ComponentModel.NullableConverter nullableConverter = new System.ComponentModel.NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType;
            }
            return Convert.ChangeType(value, conversionType);
        }

        private static bool IsNullOrDBNull(object obj)
        {
            // True for DBNull or for any value whose text is empty.
            return (obj is DBNull || string.IsNullOrEmpty(obj.ToString())) ? true : false;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
