/*
 * Reads and writes jb_resultexam rows, each carrying a Result_Id and its own resexam_id. Add
 * copies every listed field from the model, DeleteMark included. Update rewrites most fields
 * matched on Result_Id. Delete and GetByKey locate rows by resexam_id, while GetByResId looks them
 * up by Result_Id. All readers return only rows whose DeleteMark is 1.
 */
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
    /// ADOJb_resultexam
    /// </summary>
    public class ADOJb_resultexam
    {
        private IDbHelper idb = new SqlServerHelper("");
        public int Add(Jb_resultexam jb_resultexam)
        {
            StringBuilder strSql = new StringBuilder();
            // DeleteMark comes from the model here, unlike ADOJb_Result.Add, which fixes it at 1,
            // so the caller decides whether the new row is visible to the readers below.
            strSql.Append("INSERT INTO jb_resultexam (Result_Id,resexam_id,zbNum,jbNum,jbNumStr,wzNumStr,wzInfo,bzNumStr,bzInfo,cbNumStr,cbInfo,Result_CreateDate,DeleteMark,examNum,bzProp) VALUES (@Result_Id,@resexam_id,@zbNum,@jbNum,@jbNumStr,@wzNumStr,@wzInfo,@bzNumStr,@bzInfo,@cbNumStr,@cbInfo,@Result_CreateDate,@DeleteMark,@examNum,@bzProp)");
            SqlParam[] parameters =
            {
				new SqlParam("@Result_Id", jb_resultexam.Result_Id),
				new SqlParam("@resexam_id", jb_resultexam.Resexam_id),
				new SqlParam("@zbNum", jb_resultexam.ZbNum),
				new SqlParam("@jbNum", jb_resultexam.JbNum),
				new SqlParam("@jbNumStr", jb_resultexam.JbNumStr),
				new SqlParam("@wzNumStr", jb_resultexam.WzNumStr),
				new SqlParam("@wzInfo", jb_resultexam.WzInfo),
				new SqlParam("@bzNumStr", jb_resultexam.BzNumStr),
				new SqlParam("@bzInfo", jb_resultexam.BzInfo),
				new SqlParam("@cbNumStr", jb_resultexam.CbNumStr),
				new SqlParam("@cbInfo", jb_resultexam.CbInfo),
				new SqlParam("@Result_CreateDate", jb_resultexam.Result_CreateDate),
				new SqlParam("@DeleteMark", jb_resultexam.DeleteMark),
				new SqlParam("@examNum", jb_resultexam.ExamNum),
				new SqlParam("@bzProp", jb_resultexam.BzProp)
            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Update(Jb_resultexam jb_resultexam)
        {
            StringBuilder strSql = new StringBuilder();
            // Matched on Result_Id rather than resexam_id, so every row sharing that Result_Id
            // receives the same values, resexam_id included. examNum and bzProp are absent from
            // the SET list and keep their stored values.
            strSql.Append("UPDATE jb_resultexam SET resexam_id=@resexam_id,zbNum=@zbNum,jbNum=@jbNum,jbNumStr=@jbNumStr,wzNumStr=@wzNumStr,wzInfo=@wzInfo,bzNumStr=@bzNumStr,bzInfo=@bzInfo,cbNumStr=@cbNumStr,cbInfo=@cbInfo,Result_CreateDate=@Result_CreateDate,DeleteMark=@DeleteMark WHERE Result_Id=@Result_Id ");
            SqlParam[] parameters =
            {
				new SqlParam("@Result_Id", jb_resultexam.Result_Id),
				new SqlParam("@resexam_id", jb_resultexam.Resexam_id),
				new SqlParam("@zbNum", jb_resultexam.ZbNum),
				new SqlParam("@jbNum", jb_resultexam.JbNum),
				new SqlParam("@jbNumStr", jb_resultexam.JbNumStr),
				new SqlParam("@wzNumStr", jb_resultexam.WzNumStr),
				new SqlParam("@wzInfo", jb_resultexam.WzInfo),
				new SqlParam("@bzNumStr", jb_resultexam.BzNumStr),
				new SqlParam("@bzInfo", jb_resultexam.BzInfo),
				new SqlParam("@cbNumStr", jb_resultexam.CbNumStr),
				new SqlParam("@cbInfo", jb_resultexam.CbInfo),
				new SqlParam("@Result_CreateDate", jb_resultexam.Result_CreateDate),
				new SqlParam("@DeleteMark", jb_resultexam.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Delete(string resexam_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Physical delete by resexam_id that applies whatever the row's DeleteMark is.
            strSql.Append("DELETE jb_resultexam WHERE 1=1  AND resexam_id=@resexam_id ");
            SqlParam[] parameters = { new SqlParam("@resexam_id", resexam_id) };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public Jb_resultexam GetByKey(string resexam_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM jb_resultexam WHERE DeleteMark=1  AND resexam_id=@resexam_id ");
            SqlParam[] parameters = { new SqlParam("@resexam_id", resexam_id) };
            IList result = idb.GetDataListBySQL<Jb_resultexam>(strSql, parameters);
            // First match only; null when no live row has that resexam_id.
            if (result.Count > 0) return (Jb_resultexam)result[0];
            return null;
        }
        public Jb_resultexam GetByResId(string Result_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM jb_resultexam WHERE DeleteMark=1  AND Result_Id=@Result_Id ");
            SqlParam[] parameters = { new SqlParam("@Result_Id", Result_Id) };
            IList result = idb.GetDataListBySQL<Jb_resultexam>(strSql, parameters);
            // When several live rows share the Result_Id, only the first one the helper returns is
            // used. No ORDER BY is given, so this query does not fix which row that is.
            if (result.Count > 0) return (Jb_resultexam)result[0];
            return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM jb_resultexam WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Jb_resultexam>(strSql);
        }
    }
}
