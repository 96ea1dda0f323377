/*
 * Edits one rank entry in the parameter table, keyed by ParamName, with an optional picture. On
 * first load the row for _key fills the form, and its remark column supplies the current picture
 * path. On save, an upload that passes the image check is stored under /Resources/Img/ranking/
 * with a time-based file name. The form values are then collected and the explanation is fixed.
 * The remark is given the new web path only when a picture was saved, and the row is added or
 * updated.
 */
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Training.CreditRanking
{
    public partial class Ranking_Form : GARMEREL.Web.App_Code.PageBase
    {
        #region testing
        public string _key = "";
        public string photopath = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                _key = Request.QueryString["_key"];
                init();
            }
        }
        public void init()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Param", "ParamName", _key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
                // The remark column holds the picture's web path; + "" turns a missing value into
                // empty text.
                photopath = ht["PARAMREMARK"] + "";
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string type = "";
            string imgGuidName = "";
            string path = "";

            // On postback the key comes from the posted field named key, not from the _key query
            // value read in Page_Load.
            _key = Request.Form["key"];
            Hashtable ht = new Hashtable();

            if (FileUpload1.PostedFile.FileName != "")//如果上传了照片
            {
                RM.Common.DotNetImage.ImgOperate func = new RM.Common.DotNetImage.ImgOperate();
                string res = func.Verifyimg(FileUpload1);
                // Only a file that Verifyimg accepts with "ok" is saved; otherwise saving goes on
                // with no picture change.
                if (res == "ok")
                {
                    string fileName = FileUpload1.PostedFile.FileName;
                    int dot = fileName.LastIndexOf(".");
                    type = fileName.Substring(dot).ToString();
                    // Year, month, day, hour, minute, second and millisecond are concatenated
                    // without zero padding, so the name length varies; for example, month 1 day 12
                    // and month 11 day 2 both contribute 112.
                    imgGuidName = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();
                    path = Server.MapPath("/Resources/Img/ranking/");

                    if (!System.IO.Directory.Exists(path))
                    {
                        try
                        {

                            System.IO.Directory.CreateDirectory(path);
                        }
                        catch (Exception ex)
                        {
                            // A folder that cannot be created stops the whole save, and no row is
                            // written.
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("upload_fileNot"));
                            return;
                        }
                    }
                    path = path + imgGuidName + type;
                    FileUpload1.PostedFile.SaveAs(path);
                }
            }

            ht = ControlBindHelper.GetWebControls(this.Page);

            // The explanation column is always set to this fixed label, whatever was posted.
            ht["ParamExplain"] = "星级";


            // imgGuidName stays empty when nothing was uploaded or the check failed, so
            // ParamRemark is not set here in that case.
            if (imgGuidName != "")
            {//有照片更换
                ht["ParamRemark"] = "/Resources/Img/ranking/" + imgGuidName + type;
            }

            bool isok = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Param", "ParamName", _key, ht);
            if (isok)
            {


                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }

        #endregion
    }
}
