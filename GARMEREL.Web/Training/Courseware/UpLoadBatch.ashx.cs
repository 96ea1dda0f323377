/*
 * Imports course videos from the shared folder /Resources/ShareMovie, where each first-level
 * folder is a category and each second-level folder is a courseware item. With status "1", it
 * lists the folders, creates any missing category rows and returns both as JSON. With any other
 * status, it imports the single courseware folder given by path. AddCW inserts the courseware row
 * and sets the csid field. Each file is then moved into /Resources/Moive under a GUID name and
 * recorded as a detail row pointing at csid, and the folder is removed. AddCW therefore has to run
 * before the file loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetFile;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// 批量导入共享目录下的课件视频
    /// </summary>
    public class UpLoadBatch : IHttpHandler, IRequiresSessionState
    {
        private ADOTKS_Courseware dalcw = new ADOTKS_Courseware();
        private ADOTKS_CoursewareType typedal = new ADOTKS_CoursewareType();
        private ADOTKS_CoursewareDetail csdal = new ADOTKS_CoursewareDetail();
        /// <summary>
        /// csid holds the id of the courseware made by the latest AddCW call, and it links the
        /// detail rows to that courseware. IsReusable is false, so each request gets its own value.
        /// </summary>
        private string csid = "";

        public void ProcessRequest(HttpContext context)
        {
            string status = context.Request["status"];
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string sharePath = "/Resources/ShareMovie";
            string shareDir = context.Server.MapPath(sharePath);
            string path = context.Request["path"];
            string typeid = context.Request["typeid"];
            string typename = context.Request["typename"];
            if (status == "1")
            {
                //读取共享目录：一级目录为分类，二级目录为课件
                if (Directory.Exists(shareDir))
                {
                    // Each category folder goes through AddType, and the full paths of its
                    // subfolders are collected as courseware candidates.
                    string[] typeDirs = Directory.GetDirectories(shareDir);
                    List<PRINOVIO_CoursewareType> types = new List<PRINOVIO_CoursewareType>();
                    IList folders = new ArrayList();
                    if (typeDirs != null)
                    {
                        for (int i = 0; i < typeDirs.Length; i++)
                        {
                            AddType(typeDirs, types, i);
                            string[] subDirs = Directory.GetDirectories(typeDirs[i]);
                            for (int j = 0; j < subDirs.Length; j++)
                            {
                                folders.Add(subDirs[j]);
                            }
                        }
                        // The fields type and file are themselves JSON strings inside the outer
                        // JSON, so the client has to parse them a second time.
                        var result = new { type = serializer.Serialize(types), file = serializer.Serialize(folders) };
                        context.Response.Write(serializer.Serialize(result));
                        context.Response.End();
                    }
                    else
                    {
                        // "1" means there was no folder list.
                        context.Response.Write("1");
                        context.Response.End();
                    }
                }
                else
                {
                    context.Response.Write("1");
                    context.Response.End();
                }
            }
            else
            {
                //导入课件目录下的视频
                if (Directory.Exists(path) && Path.GetFullPath(path).StartsWith(Path.GetFullPath(shareDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    // Only files directly in the folder are imported.
                    string[] files = Directory.GetFiles(path);
                    AddCW(path, typename, typeid, context);
                    if (files != null)
                    {
                        for (int i = 0; i < files.Length; i++)
                        {
                            string fileId = CommonHelper.GetGuid;
                            // Each file is stored under a new GUID with a .mp4 name, whatever its
                            // original extension was.
                            File.Move(files[i], context.Server.MapPath("/Resources/Moive/" + fileId + ".mp4"));
                            PRINOVIO_CoursewareDetail detail = new PRINOVIO_CoursewareDetail();
                            detail.CoursewareDetail_Chapters = "章节";
                            detail.CoursewareDetail_TrySess = "不允许";
                            detail.CoursewareDetail_CdId = CommonHelper.GetGuid;
                            // The detail name is the original file name without its extension.
                            // Sort is the file's 1-based position in the order Directory.GetFiles
                            // returned.
                            detail.CoursewareDetail_Name = MovieName(files[i]);
                            detail.CoursewareDetail_FileResource = "/Resources/Moive/" + fileId + ".mp4";
                            detail.CoursewareDetail_CsId = csid;
                            detail.CoursewareDetail_CreateDate = DateTime.Now;
                            detail.CoursewareDetail_FilePostfix = ".mp4";
                            detail.CoursewareDetail_Sort = i + 1;
                            detail.DeleteMark = "1";
                            csdal.Add(detail);
                        }
                    }
                    // The folder is removed once its files are moved, and "1" reports the import.
                    // A path that fails the check writes "0".
                    DirFileHelper.DeleteDirectory(path);
                    context.Response.Write("1");
                }
                else
                {
                    context.Response.Write("0");
                }
            }
        }

        //按目录名查找分类，不存在则新增
        private void AddType(string[] OneFile, List<PRINOVIO_CoursewareType> type, int i)
        {
            // The category name is the folder name, looked up with single quotes doubled. The
            // first match is reused.
            string typeName = MovieName(OneFile[i]);
            IList<PRINOVIO_CoursewareType> list = (IList<PRINOVIO_CoursewareType>)typedal.GetAll(1, " and CoursewareType_CtName='" + typeName.Replace("'", "''") + "'");
            if (list != null && list.Count > 0)
            {
                type.Add(list[0]);
            }
            else
            {
                // A new category is created as a root (ParentId "0") with a count of 0. It joins
                // the list only when Add returns more than zero, so the list can be shorter than
                // the number of folders.
                PRINOVIO_CoursewareType model = new PRINOVIO_CoursewareType();
                model.CoursewareType_CtLastCaName = "";
                model.CoursewareType_CtName = typeName;
                model.CoursewareType_ParentId = "0";
                model.DeleteMark = 1;
                model.CoursewareType_Discription = "";
                model.CoursewareType_CtId = CommonHelper.GetGuid;
                model.CoursewareType_CtCount = 0;
                if (typedal.Add(model) > 0)
                {
                    type.Add(model);
                }
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        //取路径中的名称（不含扩展名）
        public string MovieName(string path)
        {
            // start is the position after the last slash or backslash, or 0 when there is none.
            // For example, "C:\share\Math\intro.mp4" gives "intro".
            int start = path.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
            if (path.LastIndexOf(".") >= 0)
            {
                try
                {
                    return path.Substring(start, path.LastIndexOf(".") - start);
                }
                catch (Exception)
                {
                    // When the last dot comes before start, the length is negative and Substring
                    // throws, so the whole last segment is returned: "C:\share.v2\Math" gives
                    // "Math".
                    return path.Substring(start);
                }
            }
            return path.Substring(start);
        }

        //新增课件并生成静态页
        public void AddCW(string path, string typename, string typeid, HttpContext context)
        {
            Hashtable ht = new Hashtable();
            // The new GUID is copied into csid before the insert, so the detail rows use it.
            ht["Courseware_CsID"] = CommonHelper.GetGuid;
            csid = ht["Courseware_CsID"].ToString();
            ht["Courseware_CsUploadDate"] = DateTime.Now;
            ht["Courseware_CsName"] = MovieName(path);
            // The courseware name is stored a second time as a pinyin string.
            ht["Courseware_CsPySimple"] = new PinyinHelper().mkPinyinString(ht["Courseware_CsName"].ToString());
            ht["Courseware_SumDate"] = 0;
            // The teacher is the session user, which IRequiresSessionState makes available to this
            // handler.
            ht["Courseware_CsTeacherId"] = RequestSession.GetSessionUser().UserId;
            ht["Courseware_CsTeacher"] = RequestSession.GetSessionUser().UserName;
            ht["Courseware_Price"] = 0;
            ht["CoursewareType_CtName"] = typename;
            ht["Courseware_CtId"] = typeid;
            ht["Courseware_Pattern"] = "大屏模式";
            ht["DeleteMark"] = "1";
            ht["Courseware_State"] = "0";
            ht["Courseware_Unit"] = "元";
            // The first submit passes an empty key value. Only if it succeeds is a static page
            // generated.
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", "", ht))
            {
                string htmPath = "/Resources/htm/courseware";
                string htmDir = HttpContext.Current.Server.MapPath(htmPath);
                // The static page is the rendered Mall_Info.aspx for the new id, fetched over HTTP
                // from the same host the request came in on.
                string url = "http://" + context.Request.ServerVariables["HTTP_HOST"] + "/Mall/Mall_Info.aspx?id=" + ht["Courseware_CsID"];
                string html = openHtml(url);
                if (!string.IsNullOrEmpty(html))
                {
                    try
                    {
                        // htmFile is the absolute path used for the existence check and delete,
                        // and createFile is the relative path given to CreateFile. An existing
                        // file is deleted and written again.
                        string htmFile = htmDir + "\\" + ht["Courseware_CsID"] + ".html";
                        string createFile = "Resources\\htm\\courseware\\" + ht["Courseware_CsID"] + ".html";
                        if (DirFileHelper.IsExistDirectory(htmDir))
                        {
                            if (!DirFileHelper.IsExistFile(htmFile))
                            {
                                DirFileHelper.CreateFile(createFile, html);
                            }
                            else
                            {
                                DirFileHelper.DeleteFile(htmFile);
                                DirFileHelper.CreateFile(createFile, html);
                            }
                        }
                        else
                        {
                            // A missing folder is created before the file is written.
                            DirFileHelper.CreateDirectory(htmDir);
                            if (!DirFileHelper.IsExistFile(htmFile))
                            {
                                DirFileHelper.CreateFile(createFile, html);
                            }
                        }
                        // The second submit passes csid as the key value together with
                        // Courseware_Url. If an exception is thrown, the method returns and the
                        // row keeps no URL.
                        ht["Courseware_Url"] = "/Resources/htm/courseware/" + ht["Courseware_CsID"] + ".html";
                        DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", csid, ht);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
        }

        //获取页面内容
        public string openHtml(string url)
        {
            // An empty result from GetWebHtml skips writing the static page.
            return WebHtmlHelper.GetWebHtml(url);
        }
    }
}
