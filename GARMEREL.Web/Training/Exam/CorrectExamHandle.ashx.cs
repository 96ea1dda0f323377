/*
 * Records a manual score for one question in an exam's XML file under ~/Resources/ExamXml, chosen
 * by the HashKey request value. A request missing HashKey, quesionKey or score gets -1. So does
 * one whose HashKey is not a bare file name, and one whose file yields an empty id from GetXmlId.
 * If no Quesion element with the given queKey exists, SetXmlNode is called first with an empty
 * answerData. UpdateXmlNode then sets the score, and its result is written back as plain text.
 */
using System;
using System.Collections;
using System.Web;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using System.Xml;
using RM.Common.DotNetData;
namespace GARMEREL.Web.Training.Exam
{
    public class CorrectExamHandle : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            String HashKey = context.Request["HashKey"];
            String quesionKey = context.Request["quesionKey"];
            String score = context.Request["score"];
            // Comparing HashKey with Path.GetFileName rejects any value carrying directory parts,
            // so a value such as "x/y" returns -1. Response.End ends the request by throwing
            // ThreadAbortException, so nothing below runs.
            if (string.IsNullOrEmpty(HashKey) || string.IsNullOrEmpty(quesionKey) || string.IsNullOrEmpty(score) || HashKey.IndexOfAny(new char[] { '/', '\\', ':' }) >= 0 || HashKey != System.IO.Path.GetFileName(HashKey))
            {
                context.Response.Write(-1);
                context.Response.End();
            }
            string ss = RM.Common.DotNetData.XMLHelper.GetXmlId(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", HashKey)));
            if (string.IsNullOrEmpty(ss))
            {
                context.Response.Write(-1);
                context.Response.End();
            }
            else
            {
                //检查XML中是否redy,如果不是,那么手动添加一条

                XmlDocument doc = XMLHelper.ReadXml(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", HashKey)));

                XmlNode root = doc.DocumentElement;
                // Looks up the question by its queKey attribute. A null node means the question
                // has no entry in the file yet.
                XmlNode node = root.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", quesionKey));
                Hashtable buidHash = new Hashtable();
                buidHash.Add("queKey", quesionKey);
                buidHash.Add("answerData", "");
                //解决手批卷问题
                if (node == null)
                {
                    // The call is made only for its effect on the file; the ToString result is
                    // dropped. The update below then finds the node by the same queKey path.
                    RM.Common.DotNetData.XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", HashKey)), "Quesion", buidHash, "[手动批改]", string.Format("/Exam/Quesion[@queKey='{0}']", quesionKey), "/Exam/Quesion[@answerData!='']").ToString();
                }
                //end
                Hashtable Hash = new Hashtable();
                Hash.Add("score", score);
                context.Response.Write(RM.Common.DotNetData.XMLHelper.UpdateXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", HashKey)), string.Format("/Exam/Quesion[@queKey='{0}']", quesionKey), Hash, null));
                
                context.Response.End();
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a fresh handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
