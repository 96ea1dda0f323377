/*
 * HTTP handler that creates a courseware detail record from query-string values and answers with
 * plain text "true" or "false". Query keys are matched to the public properties of
 * PRINOVIO_CoursewareDetail regardless of case and converted to each property's type, and the
 * creation date is set to the current time. If the given file resource exists under the
 * application root and its full path stays inside that root, a file name containing a character
 * that GB2312 encodes in two bytes is renamed on disk to its pinyin form, and the record stores
 * the new path.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// CoursewareDetail_Add 的摘要说明
    /// </summary>
    public class CoursewareDetail_Add : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            // Keys are lowercased so they match lowercased property names regardless of how the
            // caller spelled them.
            List<string> requestList = new List<string>(context.Request.QueryString.Keys.Count);
            // A request without query values writes "false" without setting the content type.
            if (context.Request.QueryString.Keys.Count > 0)
            {
                for (int i = 0; i < context.Request.QueryString.Keys.Count; i++)
                {
                    requestList.Add(context.Request.QueryString.Keys[i].ToLower());
                }
                PRINOVIO_CoursewareDetail info = new PRINOVIO_CoursewareDetail();
                PropertyInfo[] properties = info.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                foreach (PropertyInfo property in properties)
                {
                    if (requestList.Contains(property.Name.ToLower()))
                    {
                        // Empty values are skipped, so the property keeps its default. Looking the
                        // value up by property.Name works because query-string lookup ignores
                        // case.
                        if (!IsNullOrDBNull(context.Request.QueryString[property.Name]))
                            property.SetValue(info, HackType(context.Request.QueryString[property.Name], property.PropertyType), null);
                    }
                }
                // Any creation date sent in the query is overwritten.
                info.CoursewareDetail_CreateDate = DateTime.Now;

                // The path is relative to the application's physical root. The check below
                // requires both that the file exists and that its resolved full path begins with
                // the root, so a path using ".." to leave the root does not pass.
                string filePath = info.CoursewareDetail_FileResource;
                //首先检查获取的路径是否存在，为文件移动做准备
                if (System.IO.File.Exists(HttpContext.Current.Request.PhysicalApplicationPath + filePath)
                    && Path.GetFullPath(HttpContext.Current.Request.PhysicalApplicationPath + filePath).StartsWith(Path.GetFullPath(HttpContext.Current.Request.PhysicalApplicationPath), StringComparison.OrdinalIgnoreCase))
                {
                    //判断文件名称时候含有中文
                    if (WordsIScn(filePath))
                    {
                        PinyinHelper phelp = new PinyinHelper();
                        // The file is moved to the pinyin-converted path, and the record keeps
                        // that path. File.Move throws if the destination already exists, and the
                        // record is then never added.
                        System.IO.File.Move(HttpContext.Current.Request.PhysicalApplicationPath + filePath, HttpContext.Current.Request.PhysicalApplicationPath + phelp.Pinyin(filePath));
                        filePath = phelp.Pinyin(filePath);
                        info.CoursewareDetail_FileResource = filePath;
                    }
                }
                ADOTKS_CoursewareDetail dal = new ADOTKS_CoursewareDetail();
                context.Response.ContentType = "text/plain";
                // The add counts as successful only when Add returns a positive number.
                if (dal.Add(info) > 0)
                {
                    context.Response.Write("true");
                }
                else
                {
                    context.Response.Write("false");
                }
            }
            else
            {
                context.Response.Write("false");
            }
        }
        /// <summary>
        /// 判断字符串是否含有中文
        /// </summary>
        /// <param name="words"></param>
        /// <returns></returns>
        public bool WordsIScn(string words)
        {
            string temstr;
            for (int i = 0; i < words.Length; i++)
            {
                temstr = words.Substring(i, 1);

                // Each character is encoded on its own. Any character that becomes two bytes in
                // GB2312 makes the result true, so "a/课件.mp4" returns true at 课 and pure ASCII
                // returns false. Characters missing from GB2312 encode to one byte and do not
                // count.
                byte[] length = Encoding.GetEncoding("gb2312").GetBytes(temstr);
                if (length.Length == 2)
                {
                    return true;
                }
            }
            return false;
        }

        private static object HackType(object value, Type conversionType)
        {
            // A Nullable target is unwrapped to its underlying type so that Convert.ChangeType can
            // handle it. For example, "5" for int? becomes 5, and a null value returns null. Text
            // that does not parse makes ChangeType throw.
            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                    return null;
                NullableConverter nullableConverter = new NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType;
            }
            return Convert.ChangeType(value, conversionType);
        }
        private static bool IsNullOrDBNull(object obj)
        {
            // Treats DBNull and empty strings as missing values.
            return (obj is DBNull || string.IsNullOrEmpty(obj.ToString()) ? true : false);
        }

        public bool IsReusable
        {
            get
            {
                // Returning false means a new handler instance serves each request.
                return false;
            }
        }
    }
}
