/*
 * Applies a batch action for managers only: the comma-separated key parameter is turned into a
 * quoted SQL list and passed to the Evaluation, Interacts or Finance_Order DAL chosen by action.
 * The reply is 1 when the DAL returns a positive count, else 2. Afterwards, when the setting with
 * the fixed key has Set_IsOpen 0, the cached GetInteractsList2 entry is removed.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.UI;


namespace GARMEREL.Web.Training.LearnToSet
{
    public class Coursware_ToExamin : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        CalroTra.Dal.ADOTKS_LearnToSet adott = new CalroTra.Dal.ADOTKS_LearnToSet();
        public void ProcessRequest(HttpContext context)
        {
            if (!RM.Common.DotNetBean.RequestSession.IsManager())
            {
                context.Response.StatusCode = 401;
                return;
            }
            string key = context.Request["key"];
            //审核课件
            string action = context.Request["action"];
            // An empty key writes 2, and Response.End stops the request before any parsing.
            if (string.IsNullOrEmpty(key))
            {
                context.Response.Write(2);
                context.Response.End();
            }
            // Builds a quoted list with single quotes doubled, e.g. key "a,b'c" becomes
            // 'a','b''c'.
            int i = 0;
            string old = key;
            key = "";
            string[] arry=old.Split(',');
            
            foreach (string a in arry)
            {
                // The last item gets no trailing comma; old is split again here only to count its
                // parts.
                if (i + 1 == old.Split(',').Count())
                {
                    key = key + "'" + a.Replace("'", "''") + "'";
                }
                else
                {
                    key = key + "'" + a.Replace("'", "''") + "',";
                }
                i++;
            }






            // Any other action, including a missing one, falls to the default and completes orders
            // with the value 1.
            switch (action)
            {
                case "Eval":
                    CalroTra.Dal.ADOTKS_Evaluation evdal = new CalroTra.Dal.ADOTKS_Evaluation();
                    if (evdal.UpdateDelete(key) > 0)
                    {
                        context.Response.Write(1);
                    }
                    else
                    {
                        context.Response.Write(2);
                    }
                    break;
                case "Interacts":
                    CalroTra.Dal.ADOTKS_Interacts indal = new CalroTra.Dal.ADOTKS_Interacts();
                    if (indal.UpdateDelete(key) > 0)
                    {
                        context.Response.Write(1);
                    }
                    else
                    {
                        context.Response.Write(2);
                    }
                    break;
                default:
                    CalroTra.Dal.ADOFinance_Order odal = new CalroTra.Dal.ADOFinance_Order();

                    if (odal.UpdateOrder_Complete(1, key) > 0)
                    {
                        context.Response.Write(1);
                    }
                    else
                    {
                        context.Response.Write(2);
                    }
                    break;
            }

            try
            {
                // Any exception here, including one from a missing setting row, is swallowed, so
                // the 1 or 2 already written stays the reply.
                int Num = adott.GetByKey("2D3A59D3-DA7C-65F2-2AFA-59E020238CC5").Set_IsOpen;
                if (Num == 0)
                {
                    //清除缓存
                    RM.Common.DotNetRedis.HashOperator hop = new RM.Common.DotNetRedis.HashOperator();
                    hop.Delekey("GetInteractsList2");
                }
            }
            catch { }


            // Reached on every path that passed the key check, after the cache step.
            context.Response.End();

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
