/*
 * Saves one submission of a questionnaire: "array" is a JSON list of answer details for the
 * questionnaire whose id is "hashKey". When a user name is known, a header row with user, QQ and
 * phone is stored first. Every detail is then stored with the caller's IP, user fields, a new id
 * and the header's id, and the questionnaire's use count goes up by one. Responses are -1 for no
 * array, -2 for an empty list or any failure while saving, and 1 for success.
 */
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;


using RM.Common.DotNetBean;

using CalroTra.Models;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.QuesNaire
{
    public class ReplyQuestionnaire : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            string array = context.Request["array"];
            string str = context.Request["hashKey"];//问卷ID
            string UserName = context.Request["UserName"];
            string qq = context.Request["QQ"];
            string tel = context.Request["Phone"];
            if (string.IsNullOrEmpty(array))
            {
                context.Response.Write("-1");
                context.Response.End();
                return;
            }
            JavaScriptSerializer json=new JavaScriptSerializer();
            IList<PRINOVIO_QueNaiDetail> arr = new List<PRINOVIO_QueNaiDetail>(); 
            ADOTKS_QueNaiDetail Detail=new ADOTKS_QueNaiDetail();
            ADOTKS_QueNaiLeft adleft= new CalroTra.Dal.ADOTKS_QueNaiLeft();
            PRINOVIO_QueNaiLeft left=new CalroTra.Models.PRINOVIO_QueNaiLeft();
            // This parse runs outside the try block below, so text that is not valid JSON throws
            // instead of writing -2.
            arr = json.Deserialize(array, typeof(List<PRINOVIO_QueNaiDetail>)) as IList<PRINOVIO_QueNaiDetail>;
            if (arr == null||arr.Count<1)
            {
                context.Response.Write("-2");
                context.Response.End();
                return;
            }
            try
            {
                string UserIP = RequestHelper.GetIP();
                string UserNames = string.Empty;
                string Userid = string.Empty;
                try
                {
                    // When reading the session user throws, the posted UserName is used and the
                    // user id stays empty.
                    UserNames = RequestSession.GetSessionUser().UserName+"";
                    Userid = RequestSession.GetSessionUser().UserId+"";
                }
                catch (Exception)
                {
                    UserNames = string.Empty;
                    Userid = string.Empty;
                    UserNames = UserName;
                }
                // Without any user name, no header row is stored.
                if (!string.IsNullOrEmpty(UserNames))
                {
                 
                    left.Deletemark = 1;
                    left.PRINOVIO_QueNaiLeft_CreateDate = System.DateTime.Now;
                    left.PRINOVIO_QueNaiLeft_ExamId = str;
                    left.PRINOVIO_QueNaiLeft_UserId = Userid;
                    left.PRINOVIO_QueNaiLeft_UserName = UserNames;
                    left.PRINOVIO_QueNaiLeft_Id=CommonHelper.GetGuid;
                    left.QQ = qq;
                    left.Phone = tel;
                    adleft.Add(left);
                }
                for (int i = 0; i < arr.Count; i++)
                {
                    // left was created above and is never null here, so each detail takes left's
                    // id, which is set only when the header row was added.
                    if (left != null)
                    {
                        arr[i].PRINOVIO_QueNaiLeft_Id = left.PRINOVIO_QueNaiLeft_Id;
                    }
                    else
                    {
                        arr[i].PRINOVIO_QueNaiLeft_Id = "0";
                    }
                    arr[i].PRINOVIO_QueNaiDetail_IP = UserIP;
                    arr[i].PRINOVIO_QueNaiDetail_UserName = UserNames;
                    arr[i].PRINOVIO_QueNaiDetail_UserId = Userid;
                    arr[i].PRINOVIO_QueNaiDetail_Id =CommonHelper.GetGuid;
                    Detail.Add(arr[i]);
                }
                //执行完后 需要修改问卷表   增加一个使用人数
                ADOTKS_ExaminationPaper adpr = new CalroTra.Dal.ADOTKS_ExaminationPaper();
                // The count is raised once per submission, whatever the number of details.
                adpr.AddUseCount(str, 1);
                context.Response.Write("1");

            }
            catch (Exception)
            {
                // A failure part way leaves the header and the earlier details stored.
                context.Response.Write("-2");
            }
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
