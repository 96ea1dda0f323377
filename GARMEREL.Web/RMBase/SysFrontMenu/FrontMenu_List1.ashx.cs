/*
 * Serves front-end navigation data by action. "IsShow" toggles one menu item's display flag, and
 * before it does so, the "HeadList" key is deleted through the Redis hash operator. "StuHead" and
 * "OnSchoolHead" return their menu lists serialized as JSON, or "1" when the list is null. An
 * unknown action writes nothing, and Response.End closes every request.
 */
using System.Collections;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using RM.Common.DotNetJson;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.RMBase.SysFrontMenu
{
    /// <summary>
    /// FrontMenu_List 的摘要说明
    /// </summary>
    public class FrontMenu_List1 : IHttpHandler
    {
        private ADOBase_FrontMenu bfmDal = new ADOBase_FrontMenu();
        //声明API类对象
        private RM.Common.DotNetRedis.HashOperator redisado = new RM.Common.DotNetRedis.HashOperator();
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string action = (context.Request["action"]);
            string menu_id = context.Request["menu_id"];
            string flag = context.Request["flag"];

            switch (action)
            {
                //切换导航
                case "IsShow":
                    { 
                        //清除缓存
                       
                        redisado.Delekey("HeadList");
                        // The response body is the number AltShow returns.
                        context.Response.Write(AltShow(menu_id, flag));
                        break;
                    }
                case "StuHead":
                    {
                       // JavaScriptSerializer writes the public properties of each Base_FrontMenu
                       // into a JSON array.
                       IList<Base_FrontMenu> bg = (IList<Base_FrontMenu>)bfmDal.GetMenuStuList();
                        if (bg != null)
                        {
                            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                            var json = javaScriptSerializer.Serialize(bg);
                            context.Response.Write(json);
                        }
                        else
                        {
                            context.Response.Write("1");
                        }
                        break;
                    }
                case "OnSchoolHead"://线下培训导航头
                    {
                        IList<Base_FrontMenu> bg = (IList<Base_FrontMenu>)bfmDal.GetMenuOnSchoolList();
                        if (bg != null)
                        {
                            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                            var json = javaScriptSerializer.Serialize(bg);
                            context.Response.Write(json);
                        }
                        else
                        {
                            context.Response.Write("1");
                        }
                        break;
                    }
            }
            // Response.End runs after the switch, so every action, known or not, stops the request
            // here.
            context.Response.End();
        }

        //切换是否显示
        public int AltShow(string menu_id, string flag)
        {
            // An empty menu_id returns 0 without touching the database, although the caller has
            // already deleted the cache key.
            if (string.IsNullOrEmpty(menu_id))
            {
                return 0;
            }
            int res = 0;
            // The flag is toggled: "0" stores "1", and any other value, null included, stores "0".
            // For example, flag=0 leads to UpdateShow(menu_id, "1").
            if (flag == "0")
            {
                res = bfmDal.UpdateShow(menu_id, "1");
            }
            else
            {
                res = bfmDal.UpdateShow(menu_id, "0");
            }
            return res;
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
