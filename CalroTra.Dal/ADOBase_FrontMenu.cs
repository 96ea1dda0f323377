/*
 * Reads and writes rows of the Base_FrontMenu table through a SqlServerHelper held per instance.
 * Each method builds its SQL in a StringBuilder and hands it, with named parameters where needed,
 * to that helper. Every read keeps only rows with DeleteMark = 1, while Update, UpdateShow and
 * Delete match on Menu_Id alone. Menu_Type splits rows into two sets: type 1 feeds GetMenuStuList
 * and GetStuMallNav, and type 0 feeds GetMenuOnSchoolList and GetMallNav. No state is kept between
 * calls besides the helper, so the methods need no particular call order.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;

/// <summary>
/// 数据访问
/// </summary>
public class ADOBase_FrontMenu
{
    /// <summary>
    /// 实例化 SqlServerHelper
    /// </summary>
    IDbHelper idb = new SqlServerHelper("");

    /// <summary>
    /// 添加操作
    /// </summary>
    /// <param name="base_FrontMenu"></param>
    /// <returns></returns>
    public int Add(Base_FrontMenu base_FrontMenu)
    {
        StringBuilder strSql = new StringBuilder();
        // Every column, including CreateDate, ModifyDate and DeleteMark, is taken from the entity,
        // so the caller must fill them all. A row inserted with DeleteMark other than 1 is skipped
        // by every read below.
        strSql.Append("INSERT INTO Base_FrontMenu (Menu_Id,ParentId,Menu_Name,Menu_Title,Menu_Img,NavigateUrl,Target,IsShow,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName,Menu_Type) VALUES (@Menu_Id,@ParentId,@Menu_Name,@Menu_Title,@Menu_Img,@NavigateUrl,@Target,@IsShow,@SortCode,@DeleteMark,@CreateDate,@CreateUserId,@CreateUserName,@ModifyDate,@ModifyUserId,@ModifyUserName,@Menu_Type)");

        SqlParam[] parameters = {
				new SqlParam("@Menu_Id", base_FrontMenu.Menu_Id),
				new SqlParam("@ParentId", base_FrontMenu.ParentId),
				new SqlParam("@Menu_Name", base_FrontMenu.Menu_Name),
				new SqlParam("@Menu_Title", base_FrontMenu.Menu_Title),
				new SqlParam("@Menu_Img", base_FrontMenu.Menu_Img),
				new SqlParam("@NavigateUrl", base_FrontMenu.NavigateUrl),
				new SqlParam("@Target", base_FrontMenu.Target),
				new SqlParam("@IsShow", base_FrontMenu.IsShow),
				new SqlParam("@SortCode", base_FrontMenu.SortCode),
				new SqlParam("@DeleteMark", base_FrontMenu.DeleteMark),
				new SqlParam("@CreateDate", base_FrontMenu.CreateDate),
				new SqlParam("@CreateUserId", base_FrontMenu.CreateUserId),
				new SqlParam("@CreateUserName", base_FrontMenu.CreateUserName),
				new SqlParam("@ModifyDate", base_FrontMenu.ModifyDate),
				new SqlParam("@ModifyUserId", base_FrontMenu.ModifyUserId),
				new SqlParam("@ModifyUserName", base_FrontMenu.ModifyUserName),
				new SqlParam("@Menu_Type", base_FrontMenu.Menu_Type)
};

        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 修改操作
    /// </summary>
    /// <param name="base_FrontMenu"></param>
    /// <returns></returns>
    public int Update(Base_FrontMenu base_FrontMenu)
    {
        StringBuilder strSql = new StringBuilder();
        // Menu_Id is both set and matched, so it is written back with the value it was found by
        // and cannot be changed here. All other columns, the Create fields included, are
        // overwritten from the entity, so pass a fully loaded entity such as one from GetByKey
        // rather than one holding only the changed fields.
        strSql.Append("UPDATE Base_FrontMenu SET Menu_Id=@Menu_Id,ParentId=@ParentId,Menu_Name=@Menu_Name,Menu_Title=@Menu_Title,Menu_Img=@Menu_Img,NavigateUrl=@NavigateUrl,Target=@Target,IsShow=@IsShow,SortCode=@SortCode,DeleteMark=@DeleteMark,CreateDate=@CreateDate,CreateUserId=@CreateUserId,CreateUserName=@CreateUserName,ModifyDate=@ModifyDate,ModifyUserId=@ModifyUserId,ModifyUserName=@ModifyUserName,Menu_Type=@Menu_Type WHERE 1=1 AND Menu_Id=@Menu_Id ");

        SqlParam[] parameters = {
				new SqlParam("@Menu_Id", base_FrontMenu.Menu_Id),
				new SqlParam("@ParentId", base_FrontMenu.ParentId),
				new SqlParam("@Menu_Name", base_FrontMenu.Menu_Name),
				new SqlParam("@Menu_Title", base_FrontMenu.Menu_Title),
				new SqlParam("@Menu_Img", base_FrontMenu.Menu_Img),
				new SqlParam("@NavigateUrl", base_FrontMenu.NavigateUrl),
				new SqlParam("@Target", base_FrontMenu.Target),
				new SqlParam("@IsShow", base_FrontMenu.IsShow),
				new SqlParam("@SortCode", base_FrontMenu.SortCode),
				new SqlParam("@DeleteMark", base_FrontMenu.DeleteMark),
				new SqlParam("@CreateDate", base_FrontMenu.CreateDate),
				new SqlParam("@CreateUserId", base_FrontMenu.CreateUserId),
				new SqlParam("@CreateUserName", base_FrontMenu.CreateUserName),
				new SqlParam("@ModifyDate", base_FrontMenu.ModifyDate),
				new SqlParam("@ModifyUserId", base_FrontMenu.ModifyUserId),
				new SqlParam("@ModifyUserName", base_FrontMenu.ModifyUserName),
				new SqlParam("@Menu_Type", base_FrontMenu.Menu_Type)};

        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 删除操作
    /// </summary>
    /// <param name="menu_Id"></param>
    /// <returns></returns>
    public int Delete(string menu_Id)
    {
        StringBuilder strSql = new StringBuilder();
        // This removes the row physically instead of changing DeleteMark, so rows already hidden
        // from the reads are removed too.
        strSql.Append("DELETE Base_FrontMenu WHERE 1=1  AND Menu_Id=@Menu_Id ");

        SqlParam[] parameters = {
				new SqlParam("@Menu_Id", menu_Id)};

        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 根据主键获得实体
    /// </summary>
    /// <param name="menu_Id"></param>
    /// <returns></returns>
    public Base_FrontMenu GetByKey(string menu_Id)
    {
        StringBuilder strSql = new StringBuilder();
        // Only rows with DeleteMark = 1 are returned, so a Menu_Id that exists with another
        // DeleteMark still yields null.
        strSql.Append("SELECT  Menu_Id,ParentId,Menu_Name,Menu_Title,Menu_Img,NavigateUrl,Target,IsShow,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName,Menu_Type FROM Base_FrontMenu WHERE DeleteMark=1  AND Menu_Id=@Menu_Id ");

        SqlParam[] parameters = {
				new SqlParam("@Menu_Id", menu_Id)			};

        IList his = idb.GetDataListBySQL<Base_FrontMenu>(strSql, parameters);
        // An empty list means no match and gives null; on a match the first item is returned.
        if (his.Count > 0)
        {
            return (Base_FrontMenu)his[0];
        }
        return null;
    }

    /// <summary>
    /// 更新显示环节
    /// </summary>
    /// <param name="menu_id"></param>
    /// <param name="flag"></param>
    /// <returns></returns>
    public int UpdateShow(string menu_id, string flag)
    {
        StringBuilder strSql = new StringBuilder();
        // Only IsShow changes: ModifyDate and ModifyUserId stay as they were, and with no
        // DeleteMark filter hidden rows are updated as well. flag goes in as text, so it must be a
        // value the IsShow column accepts, such as the 0 that the student and on-school lists
        // filter on.
        strSql.Append("UPDATE dbo.Base_FrontMenu SET IsShow=@IsShow WHERE menu_id=@menu_id");
        SqlParam[] parameters = {
				new SqlParam("@IsShow", flag),	
                new SqlParam("@menu_id", menu_id)                 
                              };
        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 获得菜单树
    /// </summary>
    /// <returns></returns>
    public DataTable GetMenuList()
    {
        StringBuilder strSql = new StringBuilder();
        // SortCode is returned as text under the name Sort, but ordering uses CONVERT(INT,
        // SortCode), so codes 2, 10 and 9 come out as 2, 9, 10. A SortCode that is not an integer
        // makes the query fail.
        strSql.Append(@"SELECT Menu_Id,Menu_Name,Menu_Img,Menu_Type,TARGET,ParentId,
                            CAST(SortCode AS VARCHAR(10)) AS Sort,NavigateUrl,CreateUserName,CreateDate,ModifyUserName,ModifyDate,IsShow
                            FROM Base_FrontMenu WHERE DeleteMark = 1  ORDER BY CONVERT(INT,SortCode) ASC");
        return idb.GetDataTableBySQL(strSql);
    }

    /// <summary>
    /// 面包屑，学生
    /// </summary>
    /// <returns></returns>
    public IList GetMenuStuList()
    {
        StringBuilder strSql = new StringBuilder();
        // Limited to Menu_Type = 1 and IsShow = 0, and ordered by ParentId first, so children of
        // the same parent sit together in numeric SortCode order.
        strSql.Append(@"SELECT Menu_Id,Menu_Name,Menu_Img,Menu_Title,Menu_Type,TARGET,ParentId,
                            CAST(SortCode AS VARCHAR(10)) AS Sort, NavigateUrl,CreateUserName,CreateDate,ModifyUserName,ModifyDate,IsShow
                            FROM Base_FrontMenu WHERE DeleteMark = 1 and Menu_Type =1 and IsShow = 0 ORDER BY ParentId,CONVERT(INT,SortCode) ASC");
        // The extra arguments differ from those in GetMenuOnSchoolList only in the second string.
        IList item = idb.GetDataListBySQL<Base_FrontMenu>(strSql, "HeadList", "HeadStuList", 0);
        // An empty result gives null rather than an empty list, so callers must check for null
        // before iterating.
        if (item.Count > 0)
        {
            return item;
        }
        return null;
    }
    /// <summary>
    /// Same columns, ordering and null-on-empty rule as GetMenuStuList, but for Menu_Type = 0 rows.
    /// </summary>
    public IList GetMenuOnSchoolList()
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append(@"SELECT Menu_Id,Menu_Name,Menu_Img,Menu_Title,Menu_Type,TARGET,ParentId,
                            CAST(SortCode AS VARCHAR(10)) AS Sort, NavigateUrl,CreateUserName,CreateDate,ModifyUserName,ModifyDate,IsShow
                            FROM Base_FrontMenu WHERE DeleteMark = 1 and Menu_Type =0 and IsShow = 0 ORDER BY ParentId,CONVERT(INT,SortCode) ASC");
        IList item = idb.GetDataListBySQL<Base_FrontMenu>(strSql, "HeadList", "HeadOnSchoolList", 0);
        if (item.Count > 0)
        {
            return item;
        }
        return null;
    }

    /// <summary>
    /// 获得所有实体
    /// </summary>
    /// <returns></returns>
    public IList GetAll()
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  Menu_Id,ParentId,Menu_Name,Menu_Title,Menu_Img,NavigateUrl,Target,IsShow,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName,Menu_Type FROM Base_FrontMenu WHERE DeleteMark=1 ");

        IList his = idb.GetDataListBySQL<Base_FrontMenu>(strSql);
        return his;
    }


    /// <summary>
    /// 获得城市馆一级菜单
    /// </summary>
    /// <returns></returns>
    public IList GetMallNav()
    {
        StringBuilder strSql = new StringBuilder();
        // select * returns every column. Unlike the menu lists there is no IsShow filter, and rows
        // are ordered by SortCode as stored, without the integer conversion used by GetMenuList.
        strSql.Append("select * from Base_FrontMenu where deletemark=1 AND Menu_Type=0 order by SortCode ASC ");
        // The helper's list is returned as it comes, so an empty result is not turned into null
        // here.
        IList his = idb.GetDataListBySQL<Base_FrontMenu>(strSql, "ADOBase_FrontMenuGetMallNav", "ADOBase_FrontMenuGetMallNav");
        return his;
    }


    /// <summary>
    /// 获得学生馆一级菜单
    /// </summary>
    /// <returns></returns>
    public IList GetStuMallNav()
    {
        StringBuilder strSql = new StringBuilder();
        // Menu_Type = 1 counterpart of GetMallNav, with the same ordering and no IsShow filter.
        strSql.Append("select * from Base_FrontMenu where deletemark=1 AND Menu_Type=1 order by SortCode ASC ");
        IList his = idb.GetDataListBySQL<Base_FrontMenu>(strSql, "ADOBase_FrontMenuGetStuMallNav", "ADOBase_FrontMenuGetStuMallNav");
        return his;
    }


}
