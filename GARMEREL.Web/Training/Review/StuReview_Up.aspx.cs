/*
 * Shows the current user's reviews and renders an upload or edit button for each review. Page_Load
 * fills the public list with the reviews for the session user's id and Open flag. GetBtn returns
 * no button outside the review's time window. Inside the window, it returns an upload button if
 * the user has no upload record for that review, and an edit button otherwise.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;  //调用语言方法

namespace GARMEREL.Web.Training.Review
{
    public partial class StuReview_Up : System.Web.UI.Page
    {
        ADOTKS_Review dal = new ADOTKS_Review();
        /// <summary>
        /// Set on every request from the session user; GetBtn does not read it.
        /// </summary>
        public System.Collections.IList list;
        protected void Page_Load(object sender, EventArgs e)
        {
            string uid = RequestSession.GetSessionUser().UserId.ToString();
            string open = RequestSession.GetSessionUser().Open.ToString();
            list = dal.GetAll(uid,open);
        }

        /// <summary>
        /// 获取上传按钮
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string GetBtn(PRINOVIO_Review mode) {
            // Both comparisons are strict, so at exactly the start or end time no button is
            // returned.
            if ((DateTime.Now > mode.PRINOVIO_Review_sudate) && (DateTime.Now < mode.PRINOVIO_Review_eudate))//复习
            {
                string uid = RequestSession.GetSessionUser().UserId.ToString();
                ADOTKS_Review_Upload review_Up = new ADOTKS_Review_Upload();
                PRINOVIO_Review_Upload upodemode = review_Up.GetByKey(mode.PRINOVIO_Review_ID, uid);
                // A null record means this user has not uploaded yet. The edit branch also passes
                // the existing upload id to the client-side script.
                if (upodemode == null)
                {
                    return "<input type=\"button\"  value=\"" + LanguageHelper.GetKey("StuReview_up") + "\" style=\" padding:10px\" onclick=\"uplaod('" + mode.PRINOVIO_Review_ID + "','" + mode.RWorksAttribute_id + "')\" />";
                }
                else
                {
                    return "<input type=\"button\"  value=\"" + LanguageHelper.GetKey("Edit") + "\" style=\" padding:10px\" onclick=\"bianji('"+upodemode.PRINOVIO_Review_UploadID+"','" + mode.PRINOVIO_Review_ID + "','" + mode.RWorksAttribute_id + "')\" />";
                }
            }
            else
            {
                return "";
            }
        }
    }
}
