/*
 * Maintains PRINOVIO_LearnToSet rows, each holding a name, creation date, user name, description,
 * sort index and open flag, through parameterised SQL on one IDbHelper. Add and Update write all
 * eight columns from a PRINOVIO_LearnToSet model. UpdateIsOpen changes only the open flag and user
 * name for one Set_ID, and Delete removes a row. GetByKey and GetAll read back rows whose
 * DeleteMark equals 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using CalroTra.Models;

namespace CalroTra.Dal
{
    public class ADOTKS_LearnToSet
    {
        /// <summary>
        /// Single helper per instance, built with an empty string argument and used by every method
        /// below.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        #region 增、删、改、查
        public Int32 Add(PRINOVIO_LearnToSet prinoVio_LearnToSet)
        {

            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO PRINOVIO_LearnToSet (Set_ID,Set_Name,Set_CreateDate,Set_UserName,Set_Dis,Set_SortIndex,Set_IsOpen,deletemark) VALUES (@Set_ID,@Set_Name,@Set_CreateDate,@Set_UserName,@Set_Dis,@Set_SortIndex,@Set_IsOpen,@deletemark)");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@Set_ID",prinoVio_LearnToSet.Set_ID)
         		,new RM.Common.DotNetCode.SqlParam("@Set_Name",prinoVio_LearnToSet.Set_Name)
         		,new RM.Common.DotNetCode.SqlParam("@Set_CreateDate",prinoVio_LearnToSet.Set_CreateDate)
         		,new RM.Common.DotNetCode.SqlParam("@Set_UserName",prinoVio_LearnToSet.Set_UserName)
         		,new RM.Common.DotNetCode.SqlParam("@Set_Dis",prinoVio_LearnToSet.Set_Dis)
         		,new RM.Common.DotNetCode.SqlParam("@Set_SortIndex",prinoVio_LearnToSet.Set_SortIndex)
         		,new RM.Common.DotNetCode.SqlParam("@Set_IsOpen",prinoVio_LearnToSet.Set_IsOpen)
         		,new RM.Common.DotNetCode.SqlParam("@deletemark",prinoVio_LearnToSet.Deletemark)};
            // Returns the affected row count; Set_ID and Set_CreateDate are taken from the model,
            // so the caller supplies them.
            return idb.ExecuteBySql(str, param);
        }


        public Int32 Update(PRINOVIO_LearnToSet prinoVio_LearnToSet)
        {

            StringBuilder str = new StringBuilder();
            // Set_ID is assigned to itself and used in the WHERE, so the row keeps its key; Update
            // returns 0 when no row has that Set_ID, and every other column is overwritten from
            // the model.
            str.Append("UPDATE PRINOVIO_LearnToSet SET Set_ID=@Set_ID,Set_Name=@Set_Name,Set_CreateDate=@Set_CreateDate,Set_UserName=@Set_UserName,Set_Dis=@Set_Dis,Set_SortIndex=@Set_SortIndex,Set_IsOpen=@Set_IsOpen,deletemark=@deletemark WHERE 1=1  AND Set_ID=@Set_ID ");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@Set_ID",prinoVio_LearnToSet.Set_ID)
         		,new RM.Common.DotNetCode.SqlParam("@Set_Name",prinoVio_LearnToSet.Set_Name)
         		,new RM.Common.DotNetCode.SqlParam("@Set_CreateDate",prinoVio_LearnToSet.Set_CreateDate)
         		,new RM.Common.DotNetCode.SqlParam("@Set_UserName",prinoVio_LearnToSet.Set_UserName)
         		,new RM.Common.DotNetCode.SqlParam("@Set_Dis",prinoVio_LearnToSet.Set_Dis)
         		,new RM.Common.DotNetCode.SqlParam("@Set_SortIndex",prinoVio_LearnToSet.Set_SortIndex)
         		,new RM.Common.DotNetCode.SqlParam("@Set_IsOpen",prinoVio_LearnToSet.Set_IsOpen)
         		,new RM.Common.DotNetCode.SqlParam("@deletemark",prinoVio_LearnToSet.Deletemark)};
            return idb.ExecuteBySql(str, param);

        }


        public Int32 Delete(string Set_ID)
        {
            StringBuilder str = new StringBuilder();
            // Removes the row whatever its DeleteMark, unlike the reads, which skip rows whose
            // DeleteMark is not 1.
            str.Append("DELETE PRINOVIO_LearnToSet WHERE 1=1  AND Set_ID=@Set_ID ");
            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@Set_ID",Set_ID)
			 };
            return idb.ExecuteBySql(str, param);
        }


        public PRINOVIO_LearnToSet GetByKey(string Set_ID)
        {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT  Set_ID,Set_Name,Set_CreateDate,Set_UserName,Set_Dis,Set_SortIndex,Set_IsOpen,deletemark FROM PRINOVIO_LearnToSet WHERE DeleteMark=1  AND Set_ID=@Set_ID ");

            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@Set_ID",Set_ID)
			 };
            // Unlike the CustomExam lookup, this call passes a fixed name and the Set_ID, instead
            // of two empty strings, as extra arguments to GetDataListBySQL.
            System.Collections.IList list = idb.GetDataListBySQL<PRINOVIO_LearnToSet>(str, param, "ADOTKS_LearnToSetGetByKey", Set_ID, 300);
            // Null when no row with DeleteMark 1 has this key; otherwise the first mapped row.
            if (list.Count > 0)
            {
                return (PRINOVIO_LearnToSet)list[0];
            }
            return null;
        }

        public Int32 UpdateIsOpen(int open, string id,string Username)
        {
            // Touches only Set_IsOpen and Set_UserName and has no DeleteMark condition, so it also
            // updates rows the reads hide; the int is sent in its string form, so 1 becomes "1".
            StringBuilder str = new StringBuilder("Update PRINOVIO_LearnToSet  set Set_IsOpen=@Set_IsOpen,Set_UserName=@Set_UserName where Set_ID=@Set_ID");
            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@Set_IsOpen",open.ToString())
         		,new RM.Common.DotNetCode.SqlParam("@Set_UserName",Username)
         		,new RM.Common.DotNetCode.SqlParam("@Set_ID",id)
			 };
            // Returns the number of rows changed, which is 0 when no row has this Set_ID.
            return idb.ExecuteBySql(str, param);
        }

        
        /// <summary>
        /// Declared as the untyped IList, so callers must cast each item to PRINOVIO_LearnToSet.
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT  Set_ID,Set_Name,Set_CreateDate,Set_UserName,Set_Dis,Set_SortIndex,Set_IsOpen,deletemark FROM PRINOVIO_LearnToSet WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_LearnToSet>(str, "", "", 300);

        }
        #endregion
    }
}
