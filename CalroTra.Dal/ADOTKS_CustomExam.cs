/*
 * Reads and writes rows of PRINOVIO_CustomExam, mapping each to a PRINOVIO_CustomExam model
 * through parameterised SQL run by one IDbHelper field. Add and Update send all seven columns, and
 * Delete and GetByKey work by CustomExam_ID. The two reads, GetByKey and GetAll, return only rows
 * whose DeleteMark equals 1. Delete removes the row outright. A row whose DELETEMARK is set to
 * another value through Update stays in the table but drops out of both reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using CalroTra.Models;

namespace CalroTra.Dal
{
    public class ADOTKS_CustomExam
    {
        /// <summary>
        /// Every method runs its SQL through this one helper, created per instance with an empty
        /// string argument; no other state is kept between calls.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        #region 增、删、改、查
        public Int32 Add(PRINOVIO_CustomExam prinoVio_CustomExam)
        {

            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO PRINOVIO_CustomExam (CustomExam_ID,CustomName,Customdes,CustomIco,kemu,DELETEMARK,CreateDate) VALUES (@CustomExam_ID,@CustomName,@Customdes,@CustomIco,@kemu,@DELETEMARK,@CreateDate)");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@CustomExam_ID",prinoVio_CustomExam.CustomExam_ID)
         		,new RM.Common.DotNetCode.SqlParam("@CustomName",prinoVio_CustomExam.CustomName)
         		,new RM.Common.DotNetCode.SqlParam("@Customdes",prinoVio_CustomExam.Customdes)
         		,new RM.Common.DotNetCode.SqlParam("@CustomIco",prinoVio_CustomExam.CustomIco)
         		,new RM.Common.DotNetCode.SqlParam("@kemu",prinoVio_CustomExam.Kemu)
         		,new RM.Common.DotNetCode.SqlParam("@DELETEMARK",prinoVio_CustomExam.DELETEMARK)
         		,new RM.Common.DotNetCode.SqlParam("@CreateDate",prinoVio_CustomExam.CreateDate)};
            // Returns the count reported by ExecuteBySql; all seven values, key and CreateDate
            // included, come from the model as they are, since nothing is generated here.
            return idb.ExecuteBySql(str, param);
        }


        public Int32 Update(PRINOVIO_CustomExam prinoVio_CustomExam)
        {

            StringBuilder str = new StringBuilder();
            // The key column is both assigned and matched by the same parameter, so the key cannot
            // be changed here; a model whose CustomExam_ID matches no row updates nothing and
            // yields 0.
            str.Append("UPDATE PRINOVIO_CustomExam SET CustomExam_ID=@CustomExam_ID,CustomName=@CustomName,Customdes=@Customdes,CustomIco=@CustomIco,kemu=@kemu,DELETEMARK=@DELETEMARK,CreateDate=@CreateDate WHERE 1=1  AND CustomExam_ID=@CustomExam_ID ");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@CustomExam_ID",prinoVio_CustomExam.CustomExam_ID)
         		,new RM.Common.DotNetCode.SqlParam("@CustomName",prinoVio_CustomExam.CustomName)
         		,new RM.Common.DotNetCode.SqlParam("@Customdes",prinoVio_CustomExam.Customdes)
         		,new RM.Common.DotNetCode.SqlParam("@CustomIco",prinoVio_CustomExam.CustomIco)
         		,new RM.Common.DotNetCode.SqlParam("@kemu",prinoVio_CustomExam.Kemu)
         		,new RM.Common.DotNetCode.SqlParam("@DELETEMARK",prinoVio_CustomExam.DELETEMARK)
         		,new RM.Common.DotNetCode.SqlParam("@CreateDate",prinoVio_CustomExam.CreateDate)};
            return idb.ExecuteBySql(str, param);

        }


        public Int32 Delete(string CustomExam_ID)
        {
            StringBuilder str = new StringBuilder();
            // Removes the row whatever its DeleteMark, so it also deletes rows that the reads
            // already hide.
            str.Append("DELETE PRINOVIO_CustomExam WHERE 1=1  AND CustomExam_ID=@CustomExam_ID ");
            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@CustomExam_ID",CustomExam_ID)
			 };
            return idb.ExecuteBySql(str, param);
        }


        public PRINOVIO_CustomExam GetByKey(string CustomExam_ID)
        {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT  CustomExam_ID,CustomName,Customdes,CustomIco,kemu,DELETEMARK,CreateDate FROM PRINOVIO_CustomExam WHERE DeleteMark=1  AND CustomExam_ID=@CustomExam_ID ");

            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@CustomExam_ID",CustomExam_ID)
			 };
            System.Collections.IList list = idb.GetDataListBySQL<PRINOVIO_CustomExam>(str, param, "", "", 300);
            // With no row for this key whose DeleteMark is 1 the list is empty and null is
            // returned; if several matched, only the first would come back.
            if (list.Count > 0)
            {
                return (PRINOVIO_CustomExam)list[0];
            }
            return null;
        }


        public List<PRINOVIO_CustomExam> GetAll()
        {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT  CustomExam_ID,CustomName,Customdes,CustomIco,kemu,DELETEMARK,CreateDate FROM PRINOVIO_CustomExam WHERE DeleteMark=1 ");
            // Returns every row with DeleteMark 1, in no stated order, with no paging.
            return idb.GetDataListBySQL<PRINOVIO_CustomExam>(str, "", "", 300);

        }
        #endregion
    }
}
