/*
 * Edits the option set stored in jb_Options for the feature named by "FeaKey". On first load, an
 * existing record for that feat_id is bound into the form controls; otherwise only feat_id is
 * prefilled. The feature's currency name from jb_Features selects one of two fixed question-paper
 * ids for Questions_QtId. Saving collects all controls into a hashtable and adds or updates the
 * jb_Options row keyed by option_id, then alerts the outcome.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using CalroTra.Dal;

namespace GARMEREL.Web.jiabi
{
    public partial class Options_From : System.Web.UI.Page
    {
        private ADOJb_Options adoop = new ADOJb_Options();
        private ADOJb_Features feadal = new ADOJb_Features();



        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Request["FeaKey"] != null && Request["FeaKey"] != "")
                {
                    // The lookup is by feat_id, not by option_id, so this feature's first
                    // jb_Options record is what gets bound into the page controls.
                    Hashtable table = DataFactory.SqlDataBase().GetHashtableById("jb_Options", "feat_id", Request["FeaKey"]);
                    if (table != null && table.Count > 0)
                    {
                        if (table.Count > 0 && table != null)
                        {
                            ControlBindHelper.SetWebControls(this.Page, table);
                        }
                    }
                    else
                    {
                        // With no record found, only the hidden feat_id is filled, so a save
                        // creates options linked to this feature.
                        feat_id.Value = Request["FeaKey"];

                    }

                    // Quotes in FeaKey are doubled before the value goes into the filter. The
                    // currency name 伪造币 selects the first paper id and any other name selects the
                    // second. If no feature row is found, Questions_QtId is left untouched.
                    DataTable pagaDt = feadal.GetCurrencyPage(new StringBuilder(" and jb_Features.feat_id='" + Request["FeaKey"].Replace("'", "''") + "' "));
                    if (pagaDt != null && pagaDt.Rows.Count > 0)
                    {
                        if (pagaDt.Rows[0]["currency_name"].ToString() == "伪造币")
                        {
                            //伪造币试卷
                            Questions_QtId.Value = "ae393b43-9163-4c1a-8ae7-33c8c3b19271";
                        }
                        else
                        {
                            //假币判别试卷
                            Questions_QtId.Value = "9fa3b2b4-c5e5-400a-99a4-2033c00ac776";
                        }
                    }
                }

            }
        }

        protected void btn_Save_Click(object sender, EventArgs e)
        {
            string key = "";
            Hashtable hs = ControlBindHelper.GetWebControls(this.Page);
            // A non-empty option_id edits that row. Otherwise a new GUID is stored in hs while key
            // stays empty.
            if (hs["option_id"] != null && hs["option_id"].ToString() != "")
            {
                key = hs["option_id"].ToString();
            }
            else
            {
                hs["option_id"] = CommonHelper.GetGuid;
            }
            bool isok = DataFactory.SqlDataBase().Submit_AddOrEdit("jb_Options", "option_id", key, hs);
            if (isok)
            {
                // The outcome is reported to the browser through an inline script alert.
                Response.Write("<script>alert('保存成功！');</script>");
            }
            else
            {
                Response.Write("<script>alert('保存失败！');</script>");
            }
        
        }
    }
}
