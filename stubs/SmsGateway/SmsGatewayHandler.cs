// 替身 (plain stand-in): 代替短信网关 (RM.Common.DotSend 按 appSettings "SmsGatewayUrl" 发短信的外部服务)。
// 一个站点可以映射的 IHttpHandler (例如 /SmsGateway.ashx: <%@ WebHandler Class="SmsGateway.SmsGatewayHandler" %>):
// 收 DotSend.SendMSM POST 的表单 mobile (多个号码用逗号分隔)、content、sendtime (定时, 可空)、extno (可空),
// 每个号码记一行到 appSettings "SmsGatewayLog" (默认 ~/App_Data/SmsGateway.log,
// 格式: 收到时间<TAB>号码<TAB>定时<TAB>扩展号<TAB>内容), 回答 "0,<批次号>"; 参数不对时回答负数:
// -1 没有号码, -2 没有内容, -3 号码不是数字, -4 定时不是时间。短信并不真的发出。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using Stubs;

namespace SmsGateway
{
    public class SmsGatewayHandler : IHttpHandler
    {
        private static readonly object sync = new object();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(Send(context.Request["mobile"], context.Request["content"], context.Request["sendtime"], context.Request["extno"]));
        }

        /// <summary>记录一批短信, 返回网关的回答</summary>
        public static string Send(string mobiles, string content, string sendTime, string extno)
        {
            List<string> numbers = new List<string>();
            foreach (string m in (mobiles ?? "").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string n = m.Trim();
                if (n.Length == 0) continue;
                foreach (char c in n.TrimStart('+')) if (c < '0' || c > '9') return "-3";
                numbers.Add(n);
            }
            if (numbers.Count == 0) return "-1";
            if (string.IsNullOrEmpty(content)) return "-2";
            DateTime at;
            if (!string.IsNullOrEmpty(sendTime) && !DateTime.TryParse(sendTime, out at)) return "-4";
            string batch = Guid.NewGuid().ToString("N");
            StringBuilder lines = new StringBuilder();
            string text = content.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ");
            foreach (string n in numbers)
                lines.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Append('\t').Append(n).Append('\t').Append(sendTime).Append('\t').Append(extno).Append('\t').Append(text).Append("\r\n");
            lock (sync)
            {
                string path = LogFile;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, lines.ToString(), Encoding.UTF8);
            }
            return "0," + batch;
        }

        /// <summary>记录文件</summary>
        public static string LogFile
        {
            get
            {
                return StandInFile.FromSetting("SmsGatewayLog", "~/App_Data/SmsGateway.log");
            }
        }
    }
}
