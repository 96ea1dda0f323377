/*
 * Keeps a tag table, PRINOVIO_Tags, that attaches named, coloured labels to rows of other tables.
 * Each tag row records the target table name (Tags_TableName), the name of that table's key column
 * (Tags_TableKey) and the key value of the tagged row (Tags_DataId). Every method builds
 * parameterized SQL in a StringBuilder and runs it through the one shared idb helper, so no call
 * order is needed. Most reads keep only rows with DeleteMark=1, while every delete here removes
 * rows outright. AddTagsByData checks for a duplicate before inserting and can copy a label from
 * an existing tag; other methods rename, recolour, count or delete one label across a whole table,
 * and GetDataByTags turns a label back into the tagged rows of the target table.
 */
using System;
using System.Text;
using System.Data;
using RM.Common.DotNetCode;
using RM.DataBase;

namespace GARMEREL.Busines.DAL
{
	public static class ADOTKS_Tags
    {
        /// <summary>
        /// Created once when the class is first used and shared by every method, so all calls go
        /// through the same helper instance; the class keeps no other state.
        /// </summary>
        private static IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");


        #region  ExtensionMethod

        #region 基本ADO.NET操作

        /// <summary>
        /// 插入
        /// </summary>
        public static int Add(GARMEREL.Busines.Model.PRINOVIO_Tags prinoVio_Tags)
        {
            // Writes all eight columns exactly as the caller set them, including Tags_Id,
            // Tags_Date and DeleteMark. Unlike AddTagsByData it neither checks for duplicates nor
            // forces DeleteMark to 1, so a row added with another mark is not returned by the
            // DeleteMark=1 reads below.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Tags (");
            strSql.Append("Tags_Id,Tags_Name,Tags_DataId,Tags_Date,Tags_TableName,Tags_TableKey,DeleteMark,Tags_Color");
            strSql.Append(") VALUES (");
            strSql.Append("@Tags_Id,@Tags_Name,@Tags_DataId,@Tags_Date,@Tags_TableName,@Tags_TableKey,@DeleteMark,@Tags_Color");
            strSql.Append(")");
            SqlParam[] parameters = {
					new SqlParam("@Tags_Id", prinoVio_Tags.Tags_Id),
					new SqlParam("@Tags_Name", prinoVio_Tags.Tags_Name),
					new SqlParam("@Tags_DataId", prinoVio_Tags.Tags_DataId),
					new SqlParam("@Tags_Date", prinoVio_Tags.Tags_Date),
					new SqlParam("@Tags_TableName", prinoVio_Tags.Tags_TableName),
					new SqlParam("@Tags_TableKey", prinoVio_Tags.Tags_TableKey),
					new SqlParam("@DeleteMark", prinoVio_Tags.DeleteMark),
                    new SqlParam("@Tags_Color", prinoVio_Tags.Tags_Color)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static int Update(GARMEREL.Busines.Model.PRINOVIO_Tags prinoVio_Tags)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Tags SET ");
            // Tags_Id appears in both SET and WHERE with the same value, so the key never changes;
            // every other column, DeleteMark included, is overwritten with whatever the model
            // holds.
            strSql.Append("Tags_Id=@Tags_Id,Tags_Name=@Tags_Name,Tags_DataId=@Tags_DataId,Tags_Date=@Tags_Date,Tags_TableName=@Tags_TableName,Tags_TableKey=@Tags_TableKey,DeleteMark=@DeleteMark,Tags_Color=@Tags_Color");
            // 1=1 lets each condition start with AND, so further filters can be appended as plain
            // AND clauses.
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND Tags_Id=@Tags_Id ");
            SqlParam[] parameters = {
					new SqlParam("@Tags_Id", prinoVio_Tags.Tags_Id),
					new SqlParam("@Tags_Name", prinoVio_Tags.Tags_Name),
					new SqlParam("@Tags_DataId", prinoVio_Tags.Tags_DataId),
					new SqlParam("@Tags_Date", prinoVio_Tags.Tags_Date),
					new SqlParam("@Tags_TableName", prinoVio_Tags.Tags_TableName),
					new SqlParam("@Tags_TableKey", prinoVio_Tags.Tags_TableKey),
					new SqlParam("@DeleteMark", prinoVio_Tags.DeleteMark),
                    new SqlParam("@Tags_Color", prinoVio_Tags.Tags_Color)};
            return idb.ExecuteBySql(strSql, parameters);
        }


        /// <summary>
        /// 删除
        /// </summary>
        public static int Delete(string tags_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row physically rather than changing DeleteMark; the result is whatever
            // ExecuteBySql reports for the statement.
            strSql.Append("DELETE PRINOVIO_Tags");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND Tags_Id=@Tags_Id ");
            SqlParam[] parameters = {
                     new SqlParam("@Tags_Id",tags_Id)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据主键查询
        /// </summary>
        public static GARMEREL.Busines.Model.PRINOVIO_Tags GetByKey(string tags_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Tags_Id,Tags_Name,Tags_DataId,Tags_Date,Tags_TableName,Tags_TableKey,DeleteMark,Tags_Color FROM PRINOVIO_Tags");
            // Only rows with DeleteMark=1 count as present, so a row with any other mark gives
            // null here even though it still exists.
            strSql.Append(" WHERE DeleteMark=1 ");
            strSql.Append(" AND Tags_Id=@Tags_Id ");
            SqlParam[] parameters = {
                     new SqlParam("@Tags_Id",tags_Id)};
            System.Collections.IList sList = idb.GetDataListBySQL<GARMEREL.Busines.Model.PRINOVIO_Tags>(strSql, parameters);
            // Tags_Id is treated as unique: only the first row is used, and an empty result gives
            // null, which callers such as AddTagsByData must handle.
            if (sList.Count > 0)
                return (GARMEREL.Busines.Model.PRINOVIO_Tags)sList[0];
            else
                return null;
        }


        /// <summary>
        /// 查询全部
        /// </summary>
        public static System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Tags_Id,Tags_Name,Tags_DataId,Tags_Date,Tags_TableName,Tags_TableKey,DeleteMark,Tags_Color FROM PRINOVIO_Tags");
            strSql.Append(" WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<GARMEREL.Busines.Model.PRINOVIO_Tags>(strSql);
        }
        #endregion

        #region 标签查询和状态更新

        /// <summary>
        /// 插入标签（可依赖预设标签）
        /// </summary>
        public static int AddTagsByData(GARMEREL.Busines.Model.PRINOVIO_Tags tags, string relyOnTags_Id = null)
        {
            // Column order here differs from Add, but the values are bound by parameter name, so
            // the order of the array below does not have to match.
            StringBuilder strSql = new StringBuilder("INSERT INTO [PRINOVIO_Tags]([Tags_Id],[Tags_Name],[Tags_DataId],[Tags_Date],[Tags_TableName],[Tags_TableKey],[Tags_Color],[DeleteMark]) VALUES (@Tags_Id,@Tags_Name,@Tags_DataId,@Tags_Date,@Tags_TableName,@Tags_TableKey,@Tags_Color,@DeleteMark)");
            //是否存在依赖的预设标签
            if (!string.IsNullOrEmpty(relyOnTags_Id))
            {
                //查询预设标签
                GARMEREL.Busines.Model.PRINOVIO_Tags relyOnTags = ADOTKS_Tags.GetByKey(relyOnTags_Id);
                // relyOnTags_Id must name a tag with DeleteMark=1, since GetByKey returns null
                // otherwise and these reads would throw a NullReferenceException. Name, colour and
                // target table/key are copied from that tag, while Tags_Id and Tags_DataId stay as
                // the caller set them, so the new row puts the same label on a different data row.
                tags.Tags_Color = relyOnTags.Tags_Color;
                tags.Tags_Name = relyOnTags.Tags_Name;
                tags.Tags_TableKey = relyOnTags.Tags_TableKey;
                tags.Tags_TableName = relyOnTags.Tags_TableName;
            }
            //重复性校验
            object repeat = idb.GetObjectValue(new StringBuilder("SELECT * FROM PRINOVIO_Tags WHERE Tags_DataId=@Tags_DataId AND Tags_TableName=@Tags_TableName AND Tags_TableKey=@Tags_TableKey AND Tags_Name=@Tags_Name"), new SqlParam[] { new SqlParam("@Tags_DataId", tags.Tags_DataId), new SqlParam("@Tags_TableName", tags.Tags_TableName), new SqlParam("@Tags_TableKey", tags.Tags_TableKey), new SqlParam("@Tags_Name", tags.Tags_Name) });
            // The duplicate check has no DeleteMark filter, so a matching row with any mark blocks
            // the insert. A non-null scalar means a row with the same data id, table, key column
            // and name exists, and -4 is returned without writing. Example: tagging data 'A1' of
            // Orders/OrderId with 'Urgent' a second time gives -4.
            if (repeat != null)
                return -4;
            // New tags are always stored with DeleteMark=1, whatever the caller set, and the
            // passed model is changed as a side effect.
            tags.DeleteMark = 1;
            // Tags_Date is bound to DateTime.Now, so any date set on the model is ignored for this
            // insert.
            SqlParam[] parameters = {  new SqlParam("@Tags_Id",tags.Tags_Id),
                                       new SqlParam("@Tags_DataId",tags.Tags_DataId),
                                       new SqlParam("@Tags_Name",tags.Tags_Name),
                                       new SqlParam("@Tags_TableName",tags.Tags_TableName),
                                       new SqlParam("@Tags_TableKey",tags.Tags_TableKey),
                                       new SqlParam("@Tags_Date",DateTime.Now),
                                       new SqlParam("@Tags_Color",tags.Tags_Color),
                                       new SqlParam("@DeleteMark",tags.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据表按标签名分组列表
        /// </summary>
        public static System.Collections.IList GetListTagsGoupBy(string tableName, string tableKey)
        {
            // The correlated subquery picks one TAGS_ID (TOP 1 with no ORDER BY, so whichever row
            // the server returns first) for each name within a table/key pair. This collapses many
            // tagged rows sharing a label into one row per label; the outer filters then keep the
            // requested table and active rows and sort newest first.
            StringBuilder strSql = new StringBuilder(@"SELECT * FROM PRINOVIO_TAGS WHERE TAGS_ID IN
                                                        (
	                                                        SELECT TOP 1 TEMP.TAGS_ID FROM PRINOVIO_TAGS AS TEMP WHERE TEMP.TAGS_NAME=PRINOVIO_TAGS.TAGS_NAME AND TEMP.TAGS_TABLENAME=PRINOVIO_TAGS.TAGS_TABLENAME AND TEMP.TAGS_TABLEKEY=PRINOVIO_TAGS.TAGS_TABLEKEY
                                                        )
                                                        AND Tags_TableName=@Tags_TableName AND Tags_TableKey=@Tags_TableKey AND DELETEMARK=1 ORDER BY Tags_Date DESC");
            SqlParam[] parameters = { new SqlParam("@Tags_TableName", tableName), new SqlParam("@Tags_TableKey", tableKey) };
            return idb.GetDataListBySQL<GARMEREL.Busines.Model.PRINOVIO_Tags>(strSql, parameters);
        }
        /// <summary>
        /// 删除某个数据的所有标签
        /// </summary>
        public static int DeleteTagsByData(string tableName, string tableKey, string dataId)
        {
            // Removes every tag of one data row regardless of name or DeleteMark; parameters are
            // bound by name, so their order in the array does not have to follow the SQL.
            StringBuilder strSql = new StringBuilder("DELETE FROM PRINOVIO_TAGS WHERE TAGS_DATAID=@TAGS_DATAID AND TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY");
            SqlParam[] parameters = {new SqlParam("@TAGS_TABLENAME",tableName),
                                    new SqlParam("@TAGS_DATAID",dataId),
                                      new SqlParam("@TAGS_TABLEKEY",tableKey)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据某条数据检查是否存在标签
        /// </summary>
        public static bool CheckByDataExists(string tableName, string tableKey, string dataId)
        {
            StringBuilder strSql = new StringBuilder("SELECT 1 FROM PRINOVIO_TAGS WHERE TAGS_DATAID=@TAGS_DATAID AND TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY");
            SqlParam[] parameters = {new SqlParam("@TAGS_TABLENAME",tableName),
                                    new SqlParam("@TAGS_DATAID",dataId),
                                      new SqlParam("@TAGS_TABLEKEY",tableKey)};
            // The scalar is 1 when any row matches and null otherwise; Convert.ToBoolean turns
            // null into false, so the result is true only when at least one tag exists, whatever
            // its DeleteMark.
            return Convert.ToBoolean(idb.GetObjectValue(strSql, parameters));
        }
        /// <summary>
        /// 根据当前表检查是否存在预设标签的标签
        /// </summary>
        public static bool CheckTags(string tableName, string tableKey, string tagName)
        {
            // Checks by label name within a table/key pair rather than by data row, so it tells
            // whether the label is used anywhere on that table; like CheckByDataExists it ignores
            // DeleteMark.
            StringBuilder strSql = new StringBuilder("SELECT 1 FROM [PRINOVIO_Tags] WHERE [Tags_Name]=@Tags_Name AND Tags_TableName=@Tags_TableName AND Tags_TableKey=@Tags_TableKey");
            SqlParam[] parameters = {new SqlParam("@Tags_Name",tagName),
                                    new SqlParam("@Tags_TableName",tableName),
                                      new SqlParam("@Tags_TableKey",tableKey)};
            return Convert.ToBoolean(idb.GetObjectValue(strSql, parameters));
        }
        #endregion
        #region  标签筛选数据模式

        /// <summary>
        /// 筛选数据
        /// </summary>
        public static System.Data.DataTable GetDataByTags(string tableName, string tableKey, string tagsName)
        {
            StringBuilder strSql = new StringBuilder();
            // tableName and tableKey are used twice: formatted into the text as the table and key
            // column to select from, and bound as values matched against TAGS_TABLENAME and
            // TAGS_TABLEKEY. Example: ("Orders", "OrderId", "Urgent") gives SELECT * FROM Orders
            // WHERE OrderId IN (ids tagged Urgent for Orders/OrderId). Because the first two are
            // spliced into text, they must be real table and column names.
            strSql.AppendFormat("SELECT * FROM {0} WHERE {1} IN ( SELECT TAGS_DATAID FROM PRINOVIO_TAGS WHERE TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY AND TAGS_NAME=@TAGS_NAME AND DELETEMARK=1)", tableName, tableKey);
            SqlParam[] parameters = {new SqlParam("@TAGS_TABLENAME",tableName),
                                    new SqlParam("@TAGS_TABLEKEY",tableKey),
                                    new SqlParam("@TAGS_NAME",tagsName)};
            return idb.GetDataTableBySQL(strSql, parameters);
        }

        /// <summary>
        /// 根据数据ID获取列表
        /// </summary>
        public static System.Collections.IList GetListByDataId(string tableName, string tableKey, string dataId)
        {
            // Lists the active tags of one data row; the array order differs from the SQL, but
            // binding is by parameter name.
            StringBuilder strSql = new StringBuilder("SELECT * FROM PRINOVIO_TAGS WHERE TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY AND TAGS_DATAID=@TAGS_DATAID AND DELETEMARK=1");
            SqlParam[] parameters = {new SqlParam("@TAGS_TABLEKEY",tableKey),
                                    new SqlParam("@TAGS_TABLENAME",tableName),
                                    new SqlParam("@TAGS_DATAID",dataId)};
            return idb.GetDataListBySQL<GARMEREL.Busines.Model.PRINOVIO_Tags>(strSql, parameters);
        }
        /// <summary>
        /// 获取全部标签分组统计
        /// </summary>
        public static System.Data.DataTable GetAllListTags()
        {
            // Counts every row per name, table, key column and colour, with no DeleteMark filter,
            // so a label whose rows carry two colours shows as two groups. The count column has no
            // alias, so callers read it by position.
            StringBuilder strSql = new StringBuilder("SELECT TAGS_NAME,TAGS_TABLENAME,TAGS_TABLEKEY,TAGS_COLOR,COUNT(1) FROM PRINOVIO_TAGS GROUP BY TAGS_NAME,TAGS_TABLENAME,TAGS_TABLEKEY,TAGS_COLOR");
            return idb.GetDataTableBySQL(strSql);
        }
        /// <summary>
        /// 根据当前表更新颜色
        /// </summary>
        public static int UpdateTagColorByTable(string color, string tableName, string tableKey, string tagName)
        {
            // Recolours every row of this label on the table/key pair at once, deleted or not, so
            // the label keeps one colour in the grouped views.
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_TAGS SET TAGS_COLOR=@TAGS_COLOR WHERE TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY AND TAGS_NAME=@TAGS_NAME");
            SqlParam[] parameters = {
                                    new SqlParam("@TAGS_COLOR",color),
                                    new SqlParam("@TAGS_TABLENAME",tableName),
                                      new SqlParam("@TAGS_TABLEKEY",tableKey),
                                       new SqlParam("@TAGS_NAME",tagName)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 根据当前表更新名称
        /// </summary>
        public static int UpdateTagNameByTable(string tagName, string tableName, string tableKey, string tagOldName)
        {
            // @NEWTAGS_NAME carries tagOldName and selects the rows; @TAGS_NAME carries the new
            // name written to them. Example: ("Done", "Orders", "OrderId", "Closed") renames every
            // Orders/OrderId row named Closed to Done. No duplicate check is made, so renaming
            // onto a name already in use merges the two labels.
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_TAGS SET TAGS_NAME=@TAGS_NAME WHERE TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY  AND TAGS_NAME=@NEWTAGS_NAME");
            SqlParam[] parameters = {
                                    new SqlParam("@TAGS_NAME",tagName),
                                    new SqlParam("@TAGS_TABLENAME",tableName),
                                      new SqlParam("@TAGS_TABLEKEY",tableKey),
                                       new SqlParam("@NEWTAGS_NAME",tagOldName)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据当前表删除所有标签
        /// </summary>
        public static int DeleteTagsByTable(string tableName, string tableKey, string tagName)
        {
            // Deletes the label from every data row of the table/key pair, whereas
            // DeleteTagsByData clears all labels from one data row.
            StringBuilder strSql = new StringBuilder("DELETE FROM PRINOVIO_TAGS WHERE TAGS_NAME=@TAGS_NAME AND TAGS_TABLENAME=@TAGS_TABLENAME AND TAGS_TABLEKEY=@TAGS_TABLEKEY");
            SqlParam[] parameters = {
                                    new SqlParam("@TAGS_NAME",tagName),
                                    new SqlParam("@TAGS_TABLENAME",tableName),
                                      new SqlParam("@TAGS_TABLEKEY",tableKey)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        #endregion
    }
}
