/*
 * Answers an AJAX request for one orgid with a Highcharts script plotting a credit series and a
 * login-count series per day. ProcessRequest settles a date range and fetches both daily series
 * from ADOBase_UserInfo. It aligns each series to one slot per day, with zero for days without
 * data, and passes the three arrays to ParamViewData, which builds the script that is then written
 * to the response. If the per-day alignment throws, the client receives "-1" instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.TeachingMent
{
    /// <summary>
    /// GetOrgDataMap 的摘要说明
    /// </summary>
    public class GetOrgDataMap : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            //通过ajax传过来的值
            //获得机构id
            string key = context.Request["orgid"].Trim();
            // Both dates are assigned on every path, either from the posted range or from the
            // default ten-day window.
            DateTime StartDate;
            DateTime FinishDate;
            int CountDay = 0;
            //如果参数满足
            if (context.Request["timestart"] != null && context.Request["timestart"] != "" && context.Request["timeend"] != null && context.Request["timeend"] != "")
            {
                //把提交过来的日期读出来
                StartDate = Convert.ToDateTime(context.Request["timestart"]);
                // CountDay is the whole-day difference, and the end day itself gets no slot; for
                // example, a start on the 1st and an end on the 5th give 4 slots, the 1st to the
                // 4th.
                FinishDate = Convert.ToDateTime(context.Request["timeend"]);
                //查询的天数
                CountDay = FinishDate.Subtract(StartDate).Days;
            }
            else//默认查询前10天
            {
                // Without a range, the window is the ten days before today: start is today minus
                // 10, and the loop covers start through yesterday.
                CountDay = 10;
                FinishDate = System.DateTime.Now.Date;
                StartDate = FinishDate.AddDays(-CountDay);
            }
            //用来保存 html
            StringBuilder strhtml = new StringBuilder();
            //实例化一个用户的dal
            ADOBase_UserInfo dal = new ADOBase_UserInfo();
            // Both queries receive the same range and day count, so their rows are matched against
            // the same slots below.
            DataTable dtCredit = dal.GetDataMapCredit(CountDay, StartDate, FinishDate, key);
            DataTable dtLog = dal.GetDataMapLog(CountDay, StartDate, FinishDate, key);
            string[] date = new string[CountDay];
            int[] credit = new int[CountDay];
            int[] account = new int[CountDay];
            try
            {
                //循环查询天数次
                for (int i = 0; i < CountDay; i++)
                {
                    //遍历日期  把DateTime类型 转成String类型
                    date[i] = StartDate.AddDays(i).Month + "-" + StartDate.AddDays(i).Day;
                    //是否已经添加了
                    bool sulai = false;
                    // count marks whether a login row matched this day, as sulai does for credits;
                    // slot labels are month-day without leading zeros, such as 3-7.
                    bool count = false;

                    //遍历credit数据
                    foreach (DataRow dr in dtCredit.Rows)
                    {
                        //如果日期相等
                        if (Convert.ToDateTime(dr["creditdate"]).ToShortDateString() == StartDate.AddDays(i).ToShortDateString())
                        {
                            // Rows are compared by short date string; if two rows fall on the same
                            // day, the later row's value is kept.
                            credit[i] = Convert.ToInt32(dr["credit"]);//把DataRow转成int类型赋值
                            sulai = true;//如果提取到了就为true
                        }
                    }
                    if (!sulai)
                    {
                        credit[i] = 0;
                    }

                    //遍历login数据
                    foreach (DataRow dr in dtLog.Rows)
                    {
                        //如果日期相等
                        if (Convert.ToDateTime(dr["logdate"]).ToShortDateString() == StartDate.AddDays(i).ToShortDateString())
                        {
                            account[i] = Convert.ToInt32(dr["logaccount"]);//把DataRow转成int类型赋值
                            count = true;//如果提取到了就为true
                        }
                    }
                    if (!count)
                    {
                        account[i] = 0;
                    }

                }
            }
            catch
            {
                //当出现异常时，让js可以不报错
                context.Response.Write("-1");
                // Response.End stops the handler here, so the chart script is never written after
                // "-1".
                context.Response.End();
            }

            ParamViewData(strhtml, date, credit, account);

            context.Response.Write(strhtml.ToString());
            //完成输出返回数据给js
            context.Response.End();

        }

        /// <summary>
        /// 分别把从数据库中获取到的数据返回给js的highcharts图控件赋值
        /// </summary>
        /// <param name="strhtml">对象引用</param>
        /// <param name="date">日期的数组</param>
        ///<param name="cre">登录积分的数组</param>
        /// <param name="count">会话数的数组</param>
        static void ParamViewData(StringBuilder strhtml,string[] date, int[] cre, int[] count)
        {
            string value_1 = "";
            string value_2 = "";
            string value_3 = "";

            //把从数据库获取到的数据进行封装
            for (int i = 0; i < date.Length; i++)
            {
                // Each series becomes a comma-separated list with a trailing comma; for example,
                // two days with credits 5 and 0 give '3-7','3-8', and 5,0,.
                value_1 += "'" + date[i] + "',";
                value_2 += cre[i] + ",";
                value_3 += count[i] + ",";
            }
            strhtml.Append("<script type='java/javascript'>");
            // The chart title and series names come from LanguageHelper keys, so they follow the
            // configured language.
            strhtml.Append("$(function () { $('#container').highcharts({ title: { text: '" + LanguageHelper.GetKey("bmbb") +
                                          "' }, xAxis: { categories: [" + value_1 + "] },");
            strhtml.Append(" yAxis: {plotLines: [{     value: 0,width: 1,color: '#808080'}]},");
            strhtml.Append("legend: {layout: 'vertical', align: 'right', verticalAlign: 'middle', borderWidth: 0 },");
            strhtml.Append(" series: [{name: '" + LanguageHelper.GetKey("Credit_Form_xuefen") + "',color: '#FFA500',data: [" + value_2 + "] }, {name: '" +
                           LanguageHelper.GetKey("login") +
                           "', color: '#3CB371',data: [" + value_3 + "] }]});});");
            strhtml.Append("</script>");
        }


        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
