/*
 * Stores and reads Automatic_certification rows through one SQL Server helper, where a deletemark
 * of 1 marks a live row. Add always writes deletemark as 1, and both GetAll overloads read only
 * rows with deletemark=1. Delete removes a row physically, but only while it is still marked 1.
 * The filtered GetAll appends its argument right after the deletemark condition, so callers pass
 * text that starts with AND or ORDER BY.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;
namespace CalroTra.Dal
{
    /// <summary>
    /// ADOAutomatic_certification
    /// </summary>
    public class ADOAutomatic_certification
    {
        private IDbHelper idb = new SqlServerHelper("");
        public int Add(Base_Automatic_certification automatic_certification)
        {
            StringBuilder strSql = new StringBuilder();
            // deletemark is a literal 1 in the SQL rather than a parameter, so every row added
            // here is visible to both GetAll overloads.
            strSql.Append("INSERT INTO Automatic_certification (Type_Id,Examination_Id,Courseware_Id,Certificate_Id,Certificate_Name,deletemark) VALUES (@Type_Id,@Examination_Id,@Courseware_Id,@Certificate_Id,@Certificate_Name,1)");
            SqlParam[] parameters =
            {
				new SqlParam("@Type_Id", automatic_certification.type_Id),
				new SqlParam("@Examination_Id", automatic_certification.examination_Id),
				new SqlParam("@Courseware_Id", automatic_certification.courseware_Id),
				new SqlParam("@Certificate_Id", automatic_certification.certificate_Id),
				new SqlParam("@Certificate_Name", automatic_certification.certificate_Name)
            };
            return idb.ExecuteBySql(strSql, parameters);
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  * FROM Automatic_certification where deletemark=1");
            return idb.GetDataListBySQL<Base_Automatic_certification>(strSql);
        }
        public List<Base_Automatic_certification> GetAll(String sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is concatenated as is after a trailing space, so "and Type_Id=3" gives "...
            // where deletemark=1 and Type_Id=3".
            strSql.Append("select * from Automatic_certification where deletemark=1 " + sqlwhere);
            return idb.GetDataListBySQL<Base_Automatic_certification>(strSql);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public int Delete(string Automatic_certification_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // The DeleteMark=1 condition means a row already marked otherwise is left in place and
            // not counted.
            strSql.Append("DELETE Automatic_certification WHERE DeleteMark=1  AND Automatic_certification_ID=@Automatic_certification_ID ");
            SqlParam[] parameters = { new SqlParam("@Automatic_certification_ID", Automatic_certification_ID) };
            return idb.ExecuteBySql(strSql, parameters);
        }
    }
}
