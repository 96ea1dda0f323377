/*
 * Answers polling requests for the online user list of one live broadcast, picked by "key". A call
 * that carries the caller's id, name and login first records that user's presence in the
 * broadcast's XML file under ~/Resources/LiveTelecast/. It then returns as JSON the users whose
 * lastDate is within the last 20 seconds. The file is created by the first presence write, and
 * each user is addressed by an XPath on userId.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetData;
using System.Collections;
using System.Web.Script.Serialization;
namespace GARMEREL.Web.LiveTelecast
{
    /// <summary>
    ///LiveTransferData 的摘要说明
    /// </summary>
    public class LiveTransferData : IHttpHandler, IRequiresSessionState
    {
        private HttpContext context;
        private string dataId;//标识直播id
        public void ProcessRequest(HttpContext context)
        {
            this.context = context;
            dataId = context.Request["key"];
            // The key becomes part of a file path, so empty, blank, invalid-file-name or
            // backslash-containing keys are answered with result 3 and no data.
            if (String.IsNullOrEmpty(dataId) || String.IsNullOrEmpty(dataId.Trim()) || dataId.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || dataId.IndexOf('\\') >= 0)
            {
                WriteResult(3);
                return;
            }
            GetOnlineList(context.Request["id"], context.Request["name"], context.Request["login"]);
        }

      
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        private void GetOnlineList(string userId = null, string userName = null, string isLogin = null)
        {
            // Presence is written only when both id and name are given; otherwise the call only
            // reads the list.
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(userName))
                SetMyData(userId, userName, isLogin);            
            // Only users under a live element whose isEnd is '0' are read; a missing file yields
            // no rows and an empty list.
            var userNodes = XMLHelper.GetXmlRowDataList(context.Server.MapPath(string.Format("~/Resources/LiveTelecast/{0}.xml", dataId)), "/live[@isEnd='0']/user");
            
            var list = new List<OnlineUser>();
            if (userNodes != null && userNodes.Count > 0 )
            {
                DateTime time;
                foreach (System.Xml.XmlNode row in userNodes)
                {
                    time = Convert.ToDateTime(row.Attributes["lastDate"].Value);
                    // Entries older than 20 seconds are skipped. For example, a lastDate 25
                    // seconds ago is left out, so a client must poll more often than that to stay
                    // listed.
                    if (time < DateTime.Now.AddSeconds(-20))
                        continue;
                    list.Add(new OnlineUser
                    {
                        Name = row.Attributes["userName"].Value ?? "",
                        Id = row.Attributes["userId"].Value,
                        IsManager = Convert.ToInt32(row.Attributes["isManager"].Value),
                        LastDate = time
                    });
                }
            }
            WriteResult(0, list);
        }
        private void SetMyData(string userId = null, string userName = null, string isLogin = null)
        {
           
            Hashtable table = new Hashtable();
            int login = 2;
            // TryParse overwrites the initial 2 either way, and a non-numeric login ends the call
            // without writing; the parsed value is stored as isManager.
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(userName) || !int.TryParse(isLogin, out login))
                return;
            table["userId"] = userId;
            table["userName"] = userName;
            // lastDate is written in the server's current culture format, and GetOnlineList parses
            // it back with Convert.ToDateTime under the same culture.
            table["lastDate"] = DateTime.Now.ToString();
            table["isManager"] = login;
            string xmlPath = context.Server.MapPath(string.Format("~/Resources/LiveTelecast/{0}.xml", dataId));
            if (!System.IO.File.Exists(xmlPath))//直播间的第一个人进来时建在线名单
                XMLHelper.CreateExamlXml(xmlPath, "live", new Hashtable { { "isEnd", "0" } });
            XMLHelper.SetXmlNode(xmlPath, "user", table, string.Empty, string.Format("/live[@isEnd='0']/user[@userId='{0}']", userId));

        }
        /// <summary>
        /// Writes result 0 with a data array after a read, or the result alone when no list is
        /// given.
        /// </summary>
        private void WriteResult(int result = 0, List<OnlineUser> list = null)
        {

            var jss = new JavaScriptSerializer();
            context.Response.ContentType = "application/json";
            if (list == null)
            {
                context.Response.Write(jss.Serialize(new
                {
                    result = result
                }));
            }
            else
            {
                context.Response.Write(jss.Serialize(new
                {
                    result = result,
                    data = list
                }));
            }
        }
    }
}
