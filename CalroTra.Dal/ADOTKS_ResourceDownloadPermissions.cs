/*
 * Stores download permission rows, each tying a Resource_ID to a user class given by id, name and
 * type, with a start and end time limit and a deletemark column. Add and Update copy all eight
 * columns from a PRINOVIO_ResourceDownloadPermissions model, and Delete removes a row by
 * DownPerm_ID. GetByKey and GetAll read back only rows whose DeleteMark is 1. Nothing here
 * compares the time limits with the current time; rows are stored and returned as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using CalroTra.Models;

namespace CalroTra.Dal
{
    public class ADOTKS_ResourceDownloadPermissions
    {
        /// <summary>
        /// One helper per instance, built with an empty string argument; all SQL in this class runs
        /// through it.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        #region 增、删、改、查
        public Int32 Add(PRINOVIO_ResourceDownloadPermissions prinoVio_ResourceDownloadPermissions)
        {

            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO PRINOVIO_ResourceDownloadPermissions (DownPerm_ID,Resource_ID,DPuserClassID,DUserClassName,DUserClassType,deletemark,DPTimeLimit_Start,DPTimeLimit_End) VALUES (@DownPerm_ID,@Resource_ID,@DPuserClassID,@DUserClassName,@DUserClassType,@deletemark,@DPTimeLimit_Start,@DPTimeLimit_End)");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@DownPerm_ID",prinoVio_ResourceDownloadPermissions.DownPerm_ID)
         		,new RM.Common.DotNetCode.SqlParam("@Resource_ID",prinoVio_ResourceDownloadPermissions.Resource_ID)
         		,new RM.Common.DotNetCode.SqlParam("@DPuserClassID",prinoVio_ResourceDownloadPermissions.DPuserClassID)
         		,new RM.Common.DotNetCode.SqlParam("@DUserClassName",prinoVio_ResourceDownloadPermissions.DUserClassName)
         		,new RM.Common.DotNetCode.SqlParam("@DUserClassType",prinoVio_ResourceDownloadPermissions.DUserClassType)
         		,new RM.Common.DotNetCode.SqlParam("@deletemark",prinoVio_ResourceDownloadPermissions.Deletemark)
         		,new RM.Common.DotNetCode.SqlParam("@DPTimeLimit_Start",prinoVio_ResourceDownloadPermissions.DPTimeLimit_Start)
         		,new RM.Common.DotNetCode.SqlParam("@DPTimeLimit_End",prinoVio_ResourceDownloadPermissions.DPTimeLimit_End)};
            // Returns the affected row count from ExecuteBySql; DownPerm_ID is taken from the
            // model, so the caller supplies the new key.
            return idb.ExecuteBySql(str, param);
        }


        public Int32 Update(PRINOVIO_ResourceDownloadPermissions prinoVio_ResourceDownloadPermissions)
        {

            StringBuilder str = new StringBuilder();
            // DownPerm_ID is set to itself and used to find the row, so the key never changes;
            // every other column, deletemark and both time limits included, is overwritten from
            // the model, not only the ones that differ.
            str.Append("UPDATE PRINOVIO_ResourceDownloadPermissions SET DownPerm_ID=@DownPerm_ID,Resource_ID=@Resource_ID,DPuserClassID=@DPuserClassID,DUserClassName=@DUserClassName,DUserClassType=@DUserClassType,deletemark=@deletemark,DPTimeLimit_Start=@DPTimeLimit_Start,DPTimeLimit_End=@DPTimeLimit_End WHERE 1=1  AND DownPerm_ID=@DownPerm_ID ");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@DownPerm_ID",prinoVio_ResourceDownloadPermissions.DownPerm_ID)
         		,new RM.Common.DotNetCode.SqlParam("@Resource_ID",prinoVio_ResourceDownloadPermissions.Resource_ID)
         		,new RM.Common.DotNetCode.SqlParam("@DPuserClassID",prinoVio_ResourceDownloadPermissions.DPuserClassID)
         		,new RM.Common.DotNetCode.SqlParam("@DUserClassName",prinoVio_ResourceDownloadPermissions.DUserClassName)
         		,new RM.Common.DotNetCode.SqlParam("@DUserClassType",prinoVio_ResourceDownloadPermissions.DUserClassType)
         		,new RM.Common.DotNetCode.SqlParam("@deletemark",prinoVio_ResourceDownloadPermissions.Deletemark)
         		,new RM.Common.DotNetCode.SqlParam("@DPTimeLimit_Start",prinoVio_ResourceDownloadPermissions.DPTimeLimit_Start)
         		,new RM.Common.DotNetCode.SqlParam("@DPTimeLimit_End",prinoVio_ResourceDownloadPermissions.DPTimeLimit_End)};
            // Yields 0 when no row has the model's DownPerm_ID.
            return idb.ExecuteBySql(str, param);

        }


        public Int32 Delete(string DownPerm_ID)
        {
            StringBuilder str = new StringBuilder();
            // Removes the row itself whatever its DeleteMark; a deletemark other than 1 set
            // through Update instead keeps the row but hides it from both reads.
            str.Append("DELETE PRINOVIO_ResourceDownloadPermissions WHERE 1=1  AND DownPerm_ID=@DownPerm_ID ");
            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@DownPerm_ID",DownPerm_ID)
			 };
            return idb.ExecuteBySql(str, param);
        }


        public PRINOVIO_ResourceDownloadPermissions GetByKey(string DownPerm_ID)
        {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT  DownPerm_ID,Resource_ID,DPuserClassID,DUserClassName,DUserClassType,deletemark,DPTimeLimit_Start,DPTimeLimit_End FROM PRINOVIO_ResourceDownloadPermissions WHERE DeleteMark=1  AND DownPerm_ID=@DownPerm_ID ");

            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@DownPerm_ID",DownPerm_ID)
			 };
            // Passes empty strings as the extra helper arguments, as GetAll does.
            System.Collections.IList list = idb.GetDataListBySQL<PRINOVIO_ResourceDownloadPermissions>(str, param, "", "", 300);
            // Returns the first mapped row, or null when no row with DeleteMark 1 has this
            // DownPerm_ID.
            if (list.Count > 0)
            {
                return (PRINOVIO_ResourceDownloadPermissions)list[0];
            }
            return null;
        }


        public System.Collections.IList GetAll()
        {
            StringBuilder str = new StringBuilder();
            // Returns every row with DeleteMark 1 for every resource, with no filter by resource,
            // user class or time window.
            str.Append("SELECT  DownPerm_ID,Resource_ID,DPuserClassID,DUserClassName,DUserClassType,deletemark,DPTimeLimit_Start,DPTimeLimit_End FROM PRINOVIO_ResourceDownloadPermissions WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_ResourceDownloadPermissions>(str, "", "", 300);

        }
        #endregion
    }
}
