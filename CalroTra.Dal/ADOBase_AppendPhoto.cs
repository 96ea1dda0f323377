/*
 * Reads and writes rows of the Base_AppendPhoto table, which ties a photo path to a key and an
 * object ID. Each public method builds one SQL statement in a StringBuilder, binds its values
 * through SqlParam, and passes both to the idb helper. Apart from that helper, no state is shared
 * between calls. Reads and the ID-based delete see only rows with DeleteMark=1, while both
 * DeleteShopPhoto overloads match by key and ignore that flag. The two-argument overload relies on
 * UnquoteListItem to turn a comma-separated ID string into separate parameters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.DataBase;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
namespace CalroTra.Dal
{ 
    public class ADOBase_AppendPhoto
    {
        /// <summary>
        /// Built with an empty string argument for each instance, and every method of that instance
        /// runs its SQL through it.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
        public int Add(Base_AppendPhoto base_AppendPhoto)
        {
            StringBuilder strSql = new StringBuilder();
            // All six columns are written here, including sort, object ID and creation date, which
            // Update later leaves as they are.
            strSql.Append("INSERT INTO Base_AppendPhoto (AppendPhoto_ID,AppendPhoto_Key,AppendPhoto_Path,AppendPhoto_Sort,AppendPhoto_ObjID,AppendPhot_CreateDate) VALUES (@AppendPhoto_ID,@AppendPhoto_Key,@AppendPhoto_Path,@AppendPhoto_Sort,@AppendPhoto_ObjID,@AppendPhot_CreateDate)");
            SqlParam[] parameters ={
                    new SqlParam("@AppendPhoto_ID", base_AppendPhoto.AppendPhoto_ID),
					new SqlParam("@AppendPhoto_Key", base_AppendPhoto.AppendPhoto_Key),
					new SqlParam("@AppendPhoto_Path", base_AppendPhoto.AppendPhoto_Path),
					new SqlParam("@AppendPhoto_Sort",base_AppendPhoto.AppendPhoto_Sort),
					new SqlParam("@AppendPhoto_ObjID", base_AppendPhoto.AppendPhoto_ObjID),
					new SqlParam("@AppendPhot_CreateDate", base_AppendPhoto.AppendPhot_CreateDate)
              };
            return idb.ExecuteBySql(strSql, parameters);
        }

        public int Update(Base_AppendPhoto base_AppendPhoto)
        {
            StringBuilder strSql = new StringBuilder();
            // Only Key and Path change. The ID is assigned to itself and also serves as the match,
            // so Sort, ObjID and the creation date keep their stored values.
            strSql.Append("UPDATE Base_AppendPhoto SET AppendPhoto_ID=@AppendPhoto_ID,AppendPhoto_Key=@AppendPhoto_Key,AppendPhoto_Path=@AppendPhoto_Path WHERE AppendPhoto_ID=@AppendPhoto_ID ");
            SqlParam[] parameters ={
                    new SqlParam("@AppendPhoto_ID", base_AppendPhoto.AppendPhoto_ID),
					new SqlParam("@AppendPhoto_Key", base_AppendPhoto.AppendPhoto_Key),
					new SqlParam("@AppendPhoto_Path", base_AppendPhoto.AppendPhoto_Path)
               };
            return idb.ExecuteBySql(strSql, parameters);
        }

        public int Delete( string appendPhoto_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // The row is removed only when its DeleteMark is 1, so a row with any other mark stays
            // in place.
            strSql.Append("DELETE Base_AppendPhoto WHERE DeleteMark=1 " +
                                    " AND AppendPhoto_ID=@AppendPhoto_ID ");
            SqlParam[] parameters ={  
					 new SqlParam("@AppendPhoto_ID",appendPhoto_ID),
               };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int DeleteShopPhoto(string AppendPhoto_Key)
        {
            StringBuilder strSql = new StringBuilder();
            // Every row under the key with a non-empty object ID is cleared, whatever its
            // DeleteMark, and a null key is bound as an empty string.
            strSql.Append("DELETE Base_AppendPhoto WHERE  " +
                                    " AppendPhoto_Key=@AppendPhoto_Key  and AppendPhoto_ObjID<>'' ");
            SqlParam[] parameters ={  
					 new SqlParam("@AppendPhoto_Key",AppendPhoto_Key ?? ""),
               };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int DeleteShopPhoto(string AppendPhoto_Key,string objid)
        {
            StringBuilder strSql = new StringBuilder();
            List<SqlParam> parameters = new List<SqlParam>();
            parameters.Add(new SqlParam("@AppendPhoto_Key", AppendPhoto_Key));
            List<string> names = new List<string>();
            // A null list is treated as empty, and each usable piece becomes its own numbered
            // parameter. For example, "'a', b,,'c''d'" yields @AppendPhoto_ObjID0=a,
            // @AppendPhoto_ObjID1=b and @AppendPhoto_ObjID2=c'd, and the blank piece uses no
            // number because names.Count supplies it.
            string[] items = (objid ?? "").Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = UnquoteListItem(items[i]);
                if (item == null) continue;
                string name = "@AppendPhoto_ObjID" + names.Count;
                names.Add(name);
                parameters.Add(new SqlParam(name, item));
            }
            // Rows under the key whose object ID is in the list are kept, and the others with a
            // non-empty ID are deleted. With no usable IDs the NOT IN clause is dropped, so every
            // such row under the key goes, as in the one-argument overload.
            strSql.Append("DELETE Base_AppendPhoto WHERE  " +
                                    " AppendPhoto_Key=@AppendPhoto_Key " + (names.Count > 0 ? " and AppendPhoto_ObjID not in (" + string.Join(",", names.ToArray()) + ")" : "") + " and AppendPhoto_ObjID<>'' ");
            return idb.ExecuteBySql(strSql, parameters.ToArray());
        }
        /// <summary>
        /// Returns null for a blank item so the caller skips it. Otherwise it strips one pair of
        /// enclosing single quotes and turns doubled quotes inside into single ones, so "'O''Neil'"
        /// gives "O'Neil", while a lone "'" comes back unchanged.
        /// </summary>
        private static string UnquoteListItem(string item)
        {
            item = item.Trim();
            if (item.Length == 0) return null;
            if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                item = item.Substring(1, item.Length - 2).Replace("''", "'");
            return item;
        }
        public Base_AppendPhoto GetByKey(string  appendPhoto_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  AppendPhoto_ID,AppendPhoto_Key,AppendPhoto_Path FROM Base_AppendPhoto WHERE DeleteMark=1"
                         + "  AND AppendPhoto_ID=@AppendPhoto_ID ");
            SqlParam[] parameters ={  
					 new SqlParam("@AppendPhoto_ID",appendPhoto_ID),
               };
            IList list = idb.GetDataListBySQL<Base_AppendPhoto>(strSql, parameters, "", "", 300);
            // Only the first matching row is returned, and null means no row with DeleteMark=1
            // carries that ID.
            if (list.Count > 0) return (Base_AppendPhoto)list[0]; else return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  AppendPhoto_ID,AppendPhoto_Key,AppendPhoto_Path FROM Base_AppendPhoto WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Base_AppendPhoto>(strSql, "", "", 300);
        }
        public List<Base_AppendPhoto> GetAllByPhotoKey(string key)
        {
            StringBuilder strSql = new StringBuilder();
            // Rows come oldest first by creation date, and IDs containing the text 600 are
            // skipped. Unlike GetByKey, this also loads ObjID and Sort.
            strSql.Append("SELECT  AppendPhoto_ID,AppendPhoto_Key,AppendPhoto_Path,AppendPhoto_ObjID,AppendPhoto_Sort FROM Base_AppendPhoto WHERE DeleteMark=1 and AppendPhoto_Key=@AppendPhoto_Key and appendPhoto_id not like '%600%' order by AppendPhot_CreateDate asc ");
            SqlParam[] parameters ={  
					 new SqlParam("@AppendPhoto_Key",key ?? ""),
               };
            return idb.GetDataListBySQL<Base_AppendPhoto>(strSql, parameters, "", "", 300);
        }
        public IList GetAllByPhotoKeyNotSort(string key)
        {
            StringBuilder strSql = new StringBuilder();
            // Uses the same filter and order as GetAllByPhotoKey, but also drops rows whose Sort
            // equals '0', and Sort itself is not loaded.
            strSql.Append("SELECT  AppendPhoto_ID,AppendPhoto_Key,AppendPhoto_Path,AppendPhoto_ObjID FROM Base_AppendPhoto WHERE DeleteMark=1 and AppendPhoto_Key=@AppendPhoto_Key and AppendPhoto_Sort!='0' and appendPhoto_id not like '%600%'  order by AppendPhot_CreateDate asc ");
            SqlParam[] parameters ={  
					 new SqlParam("@AppendPhoto_Key",key ?? ""),
               };
            return idb.GetDataListBySQL<Base_AppendPhoto>(strSql, parameters, "", "", 300);
        }


    }
}
