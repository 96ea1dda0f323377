/*
 * Creates a share record from query-string values. Each public property of a PRINOVIO_Shares whose
 * name matches a query key, ignoring case, is set from that value after conversion by HackType,
 * then the share date is set and, when a session user exists, the member id. If the named file
 * exists under the application root and WordsIScn finds a two-byte GB2312 character in its path,
 * the file is moved to the path from PinyinHelper.Pinyin with spaces removed, and the model keeps
 * that new path. The record is saved through ADOTKS_Shares.Add and the reply is the text "true"
 * when that returns a positive value, else "false".
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using System.IO;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// CoursewareShares_Add 的摘要说明
    /// </summary>
    public class CoursewareShares_Add : IHttpHandler,IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            // Keys are lowercased here and property names lowercased below, so a key such as
            // "shares_filepath" matches Shares_FilePath.
            var queryKeys = new List<string>(context.Request.QueryString.Keys.Count);
           if (context.Request.QueryString.Keys.Count > 0)
            {
                for (var i = 0; i < context.Request.QueryString.Keys.Count; i++)
                {
                    queryKeys.Add(context.Request.QueryString.Keys[i].ToLower());
                }

                PRINOVIO_Shares model = new PRINOVIO_Shares();


                var propertyArray = model.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Instance);

                foreach (var property in propertyArray)
                {
                    if (queryKeys.Contains(property.Name.ToLower()))
                    {
                        // Empty values are skipped, leaving the property at its default.
                        if (!IsNullOrDBNull(context.Request.QueryString[property.Name]))
                        {
                            // A value that Convert.ChangeType can't convert throws out of
                            // ProcessRequest, so neither "true" nor "false" is written.
                            property.SetValue(model, HackType(context.Request.QueryString[property.Name], property.PropertyType), null);
                        }
                    }
                }

                //写入其他字段的值
                model.Shares_SaShareDate = System.DateTime.Now;
                if (RequestSession.GetSessionUser() != null)
                    model.Shares_SaMemberId = RequestSession.GetSessionUser().UserName.ToString();


                var filePath = model.Shares_FilePath;
                // The stored path is taken relative to PhysicalApplicationPath; a path containing
                // ".." or naming no existing file is kept as given and not renamed.
                if (!string.IsNullOrEmpty(filePath) && !filePath.Contains("..") && System.IO.File.Exists(HttpContext.Current.Request.PhysicalApplicationPath + filePath))
                {
                    if (WordsIScn(filePath))
                    {
                        PinyinHelper ph = new PinyinHelper();
                        // The same converted path is used for the move and for the stored value,
                        // so the record points at the renamed file.
                        File.Move(System.Web.HttpContext.Current.Request.PhysicalApplicationPath + filePath, System.Web.HttpContext.Current.Request.PhysicalApplicationPath + ph.Pinyin(filePath).Replace(" ", ""));
                        filePath = ph.Pinyin(filePath).Replace(" ", "");

                        model.Shares_FilePath = filePath;
                    }
                    
                }


                CalroTra.Dal.ADOTKS_Shares adsh = new CalroTra.Dal.ADOTKS_Shares();



                context.Response.ContentType = "text/plain";
                if (adsh.Add(model) > 0)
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

        private static object HackType(object value, Type conversionType)
        {
            // For Nullable<T> a null stays null and any other value converts to T, e.g. "5" for
            // int? becomes 5, because ChangeType can't target Nullable<T> itself.
            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                    return null;

                var nullableConverter = new System.ComponentModel.NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType;
            }
            return Convert.ChangeType(value, conversionType);
        }



        private static bool IsNullOrDBNull(object obj)
        {
            // Treats DBNull and any value whose ToString is empty as missing.
            return (obj is System.DBNull) || string.IsNullOrEmpty(obj.ToString()) ? true : false;

        }
        /// <summary>
        /// 判断是否包含中文或者某些字符
        /// </summary>
        /// <param name="words">被检查的字符串</param>
        /// <returns>是否含有中文</returns>
        public bool WordsIScn(string words)
        {
            // Returns true at the first character that GB2312 encodes as two bytes, which includes
            // Chinese characters; one-byte characters such as ASCII never match, so "a/b.doc"
            // returns false.
            for (int i = 0; i < words.Length; i++)
            {
                string temp = words.Substring(i, 1);
                byte[] sarr = System.Text.Encoding.GetEncoding("gb2312").GetBytes(temp);
                if (sarr.Length == 2)
                {
                    return true;
                }
            }
            return false;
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
