/*
 * Rebuilds the course-type tree and its courses from three groups of type-manager records, read
 * with typecode XY, ZY and KC. Each XY record becomes a root type. Each ZY record whose remark
 * equals that root's typename expands into one child type per pair of its comma-separated Degree
 * and NameValue entries. Each KC record whose remark equals the ZY typename, and whose NameValue
 * and Degree match a pair, becomes a course under that child. The reply is 0 when a group is empty
 * and 1 after the rebuild.
 */
using System;
using System.Linq;
using System.Web;
using CalroTra.Dal;
using System.Data;
using T1Dal;
using GARMEREL.Busines;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// OpenDataSynchronous 的摘要说明
    /// </summary>
    public class OpenDataSynchronous : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            ADOTKS_CoursewareType cwtado = new ADOTKS_CoursewareType();
            ADOTKS_Courseware cwdado = new ADOTKS_Courseware();
            studentInfo stid = new studentInfo();

            //查找学历类型
            string typewhere = " and typecode='XY'";
            DataTable xylxdt = stid.GetTypeManagerAll(typewhere);
            // Each group is checked before anything is deleted, so an empty XY, ZY or KC result
            // returns 0 and leaves the existing types and courses in place; Response.End stops the
            // request here.
            if (xylxdt==null ||xylxdt.Rows.Count==0)
            {
                context.Response.Write(0);
                context.Response.End();
            }
            //查找专业类型
            typewhere = " and typecode='ZY'";
            DataTable zylxdt = stid.GetTypeManagerAll(typewhere);
            if (zylxdt == null || zylxdt.Rows.Count == 0)
            {
                context.Response.Write(0);
                context.Response.End();
            }
            //查找课程类型
            typewhere = " and typecode='KC'";
            DataTable kclxdt = stid.GetTypeManagerAll(typewhere);
            if (kclxdt == null || kclxdt.Rows.Count == 0)
            {
                context.Response.Write(0);
                context.Response.End();
            }

            
            // All course types and all courses are cleared before re-adding, so the tree is
            // rebuilt from scratch on every successful call.
            cwtado.deleteAll();
            cwdado.DeleteAll();
            //先增加父类别
            foreach (DataRow item in xylxdt.Rows)
            {
                //添加学历父类名
                if (AddType(item))
                {
                    //查询专业类型学历父类名为学历的记录
                    foreach (DataRow zyitem in zylxdt.Select("remark ='"+(item["typename"]+"").Replace("'", "''")+"'"))
                    {
                        // A ZY record with an empty Degree or NameValue produces no child types
                        // and therefore no courses.
                        if (!string.IsNullOrEmpty(zyitem["Degree"] + ""))
                        {
                            //专业等级循环
                            string[] Degree = (zyitem["Degree"] + "").Split(',');
                            for (int i = 0; i < Degree.Length; i++)
                            {

                                if (!string.IsNullOrEmpty(zyitem["NameValue"] + ""))
                                {
                                    //专业名循环
                                    string[] NameValue = (zyitem["NameValue"] + "").Split(',');
                                    // Pairs cover every combination: Degree "A,B" and NameValue
                                    // "X" on ZY record Z1 give children Z1_0_0 named
                                    // "A-X-{typename}" and Z1_1_0 named "B-X-{typename}", both
                                    // under the XY root's T_id.
                                    for (int j = 0; j < NameValue.Length; j++)
                                    {
                                        //添加专业等级类
                                        if (AddChildType(zyitem,Degree[i],NameValue[j],i,j,item["T_id"]+""))
                                        {
                                            //查询课程类型
                                            foreach (DataRow kclxitem in kclxdt.Select("remark ='" + (zyitem["typename"] + "").Replace("'", "''") + "'"))
                                            {
                                                //检查课程的专业名和专业等级是否匹配
                                                if (kclxitem["NameValue"] + "" == NameValue[j] && kclxitem["Degree"] + "" == Degree[i])
                                                {
                                                   // A course is added only when its NameValue and
                                                   // Degree equal the current pair exactly. It is filed
                                                   // under the child id built the same way as in
                                                   // AddChildType, with the child's name as its type
                                                   // name.
                                                   DataRow kclxitem2= kclxitem;
                                                    //添加课程
                                                    AddCs(kclxitem2,zyitem["T_id"]+"_" + i + "_" + j,Degree[i]+"-"+NameValue[j]+"-"+zyitem["typename"]+"");  
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // 1 is written after the loops regardless of the individual Add results; a failed root
            // or child only skips what hangs below it.
            context.Response.Write(1);
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// 创建学历类型父类
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool AddType(DataRow item)
        {
            // Root types get parent "0". The id is the XY record's T_id, which AddChildType later
            // receives as its parent id.
            System.Collections.Hashtable hashtableadd = new System.Collections.Hashtable();
            hashtableadd["CoursewareType_CtId"] = item["T_id"];
            hashtableadd["CoursewareType_ParentId"] = "0";
            hashtableadd["isChapter"] = "0";
            hashtableadd["CoursewareType_CtName"] =  item["typename"];
            hashtableadd["Deletemark"] = 1;
            GARMEREL.Busines.IDataBase dbaccess = GARMEREL.Busines.DataFactory.SqlDataBase();

            return dbaccess.Submit_AddOrEdit("PRINOVIO_CoursewareType", "CoursewareType_CtId", "", hashtableadd);

           
        }
        /// <summary>
        /// 创建专业等级学历类型父类
        /// </summary>
        /// <param name="DegreeValue">等级值</param>
        /// <param name="nameValue">专业名</param>
        /// <param name="DegreeValueindex">等级值下表</param>
        /// <param name="nameValueindex">专业名下表</param>
        /// <param name="id">父类Id</param>
        /// <returns></returns>
        public bool AddChildType(DataRow item, string DegreeValue,string nameValue, int DegreeValueindex, int nameValueindex,string id)
        {
            System.Collections.Hashtable hashtableadd = new System.Collections.Hashtable(); 
            // Child ids are {ZY T_id}_{degree index}_{name index}, so each degree and name pair of
            // one ZY record gets its own id. The name joins degree, name and ZY typename with
            // hyphens, the form index.aspx and examplan.ashx look up.
            hashtableadd["CoursewareType_CtId"] = item["T_id"] +"_"+ DegreeValueindex+"_"+nameValueindex;
            hashtableadd["CoursewareType_ParentId"] = id;
            hashtableadd["isChapter"] = "0";
            hashtableadd["CoursewareType_CtName"] = DegreeValue + "-" + nameValue + "-"+item["typename"];
            hashtableadd["Deletemark"] = 1;
            GARMEREL.Busines.IDataBase dbaccess = GARMEREL.Busines.DataFactory.SqlDataBase();

            return dbaccess.Submit_AddOrEdit("PRINOVIO_CoursewareType", "CoursewareType_CtId", "", hashtableadd);
        }
        /// <summary>
        /// 创建课程
        /// </summary>
        /// <param name="item"></param>
        /// <param name="typeid"></param>
        /// <param name="typename"></param>
        /// <returns></returns>
        public bool AddCs(DataRow item,string typeid,string typename)
        {
            System.Collections.Hashtable hashtableadd = new System.Collections.Hashtable();
            // The course keeps the KC record's T_id as its id and typename as its name; the pinyin
            // form comes from PinyinHelper.mkPinyinString.
            hashtableadd["Courseware_CsID"] = item["T_id"];
            hashtableadd["Courseware_CsName"] = item["typename"];
            hashtableadd["Courseware_CsPySimple"] = new PinyinHelper().mkPinyinString(hashtableadd["Courseware_CsName"].ToString());
            // LastUpdateDate is stored as a yyyy-MM-dd HH:mm:ss string, while UploadDate gets the
            // DateTime value itself.
            hashtableadd["Courseware_CsLastUpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            hashtableadd["Courseware_CsUploadDate"] = DateTime.Now;
            hashtableadd["Courseware_CtId"] =typeid;
            hashtableadd["CoursewareType_CtName"] = typename;
            hashtableadd["Deletemark"] = 1;
            // Every synchronized course gets this pattern, which index.aspx links to LearnPC.aspx.
            hashtableadd["Courseware_Pattern"] = "大屏模式";
            GARMEREL.Busines.IDataBase dbaccess = GARMEREL.Busines.DataFactory.SqlDataBase();

            return dbaccess.Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", "", hashtableadd);
        }
    }
}
