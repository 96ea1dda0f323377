/*
 * Maps rows of PRINOVIO_Shares, files linked to a courseware record through Shares_SaCsId, to
 * PRINOVIO_Shares objects and back. Writes and simple reads go straight through the idb
 * SqlServerHelper. GetByKey and GetAll instead read a DataTable and fill each object by hand,
 * calling prinovio for each row's courseware, and GetAll also calls member for the sharing member.
 * Most reads return only rows with DeleteMark 1, but GetByKey, GetAll and the type overload of
 * GetCSsharesByCsId can include others. Cate2Ico is a standalone helper that turns a file
 * extension into an img tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Text;
using System.Text.RegularExpressions;
using RM.DataBase.DataBase.SqlServer;
using GARMEREL.Member.Models;
using GARMEREL.Member.DAL;
namespace CalroTra.Dal
{
    public class ADOTKS_Shares
    {
        #region 数据层基本方法

        /// <summary>
        /// 添加操作
        /// </summary>
        public int Add(PRINOVIO_Shares prinoVio_Shares)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Shares ");
            // All fourteen columns, key included, are written, so the caller must set Shares_SaId;
            // no key is generated here.
            strSql.Append("(Shares_SaId,Shares_FileName,Shares_FilePath,Shares_SaMemberId,Shares_SaShareDate,Shares_SaDownloadCount,Shares_SaCsId,Shares_SaLastDatetime,Shares_SaDiscription,DeleteMark,Shares_FileSize,Shares_FilePostfix,Shares_LibId,Shares_Sort)");
            strSql.Append(" VALUES ");
            strSql.Append("(@Shares_SaId,@Shares_FileName,@Shares_FilePath,@Shares_SaMemberId,@Shares_SaShareDate,@Shares_SaDownloadCount,@Shares_SaCsId,@Shares_SaLastDatetime,@Shares_SaDiscription,@DeleteMark,@Shares_FileSize,@Shares_FilePostfix,@Shares_LibId,@Shares_Sort)");
            SqlParam[] parameters =
            {
					new SqlParam("@Shares_SaId",prinoVio_Shares.Shares_SaId),
					new SqlParam("@Shares_FileName",prinoVio_Shares.Shares_FileName),
                    new SqlParam("@Shares_FilePath",prinoVio_Shares.Shares_FilePath),
					new SqlParam("@Shares_SaMemberId",prinoVio_Shares.Shares_SaMemberId),
					new SqlParam("@Shares_SaShareDate",prinoVio_Shares.Shares_SaShareDate),
					new SqlParam("@Shares_SaDownloadCount",prinoVio_Shares.Shares_SaDownloadCount),
					new SqlParam("@Shares_SaCsId",prinoVio_Shares.Shares_SaCsId),
					new SqlParam("@Shares_SaLastDatetime",prinoVio_Shares.Shares_SaLastDatetime),
					new SqlParam("@Shares_SaDiscription",prinoVio_Shares.Shares_SaDiscription),
					new SqlParam("@DeleteMark",prinoVio_Shares.DeleteMark),
					new SqlParam("@Shares_FileSize",prinoVio_Shares.Shares_FileSize),
					new SqlParam("@Shares_FilePostfix",prinoVio_Shares.Shares_FilePostfix),
              new SqlParam("@Shares_LibId",prinoVio_Shares.Shares_LibId),
              new SqlParam("@Shares_Sort",prinoVio_Shares.Shares_Sort)
            };
            return idb.ExecuteBySql(strSql, parameters);
        }


        /// <summary>
        /// 更新操作
        /// </summary>
        public int Update(PRINOVIO_Shares prinoVio_Shares)
        {
            StringBuilder strSql = new StringBuilder();
            // Shares_FileName and Shares_FilePath are absent from the SET list, so an update never
            // changes a stored file name or path even if the object carries new ones.
            strSql.Append("UPDATE PRINOVIO_Shares SET ");
            strSql.Append(" Shares_SaMemberId=@Shares_SaMemberId");
            strSql.Append(" ,Shares_SaShareDate=@Shares_SaShareDate");
            strSql.Append(" ,Shares_SaDownloadCount=@Shares_SaDownloadCount");
            strSql.Append(" ,Shares_SaCsId=@Shares_SaCsId");
            strSql.Append(" ,Shares_SaLastDatetime=@Shares_SaLastDatetime");
            strSql.Append(" ,Shares_SaDiscription=@Shares_SaDiscription");
            strSql.Append(" ,DeleteMark=@DeleteMark");
            strSql.Append(" ,Shares_FileSize=@Shares_FileSize");
            strSql.Append(" ,Shares_FilePostfix=@Shares_FilePostfix");
            strSql.Append(" ,Shares_LibId=@Shares_LibId");
            strSql.Append(" ,Shares_Sort=@Shares_Sort");
            // The row is matched by Shares_SaId alone, with no DeleteMark check, so rows with any
            // DeleteMark value can be updated.
            strSql.Append(" WHERE Shares_SaId=@Shares_SaId ");
            SqlParam[] parameters =
            {	
					new SqlParam("@Shares_SaId",prinoVio_Shares.Shares_SaId),
					new SqlParam("@Shares_SaMemberId",prinoVio_Shares.Shares_SaMemberId),
					new SqlParam("@Shares_SaShareDate",prinoVio_Shares.Shares_SaShareDate),
					new SqlParam("@Shares_SaDownloadCount",prinoVio_Shares.Shares_SaDownloadCount),
					new SqlParam("@Shares_SaCsId",prinoVio_Shares.Shares_SaCsId),
					new SqlParam("@Shares_SaLastDatetime",prinoVio_Shares.Shares_SaLastDatetime),
					new SqlParam("@Shares_SaDiscription",prinoVio_Shares.Shares_SaDiscription),
					new SqlParam("@DeleteMark",prinoVio_Shares.DeleteMark),
					new SqlParam("@Shares_FileSize",prinoVio_Shares.Shares_FileSize),
					new SqlParam("@Shares_FilePostfix",prinoVio_Shares.Shares_FilePostfix),
              new SqlParam("@Shares_LibId",prinoVio_Shares.Shares_LibId),
              new SqlParam("@Shares_Sort",prinoVio_Shares.Shares_Sort)
            };
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除操作
        /// </summary>
        public int Delete(string shares_SaId)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row itself; DeleteByCsId below does the same for every share of one
            // courseware.
            strSql.Append("DELETE PRINOVIO_Shares ");
            strSql.Append("WHERE 1=1 ");
            strSql.Append(" AND Shares_SaId=@Shares_SaId");
            SqlParam[] parameters =
            {
					new SqlParam("@Shares_SaId",shares_SaId)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        public int DeleteByCsId(string csid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_Shares ");
            strSql.Append("WHERE 1=1 ");
            // Matching on Shares_SaCsId means one call can remove many rows, and the returned int
            // comes from ExecuteBySql.
            strSql.Append(" AND Shares_SaCsId=@Shares_SaCsId");
            SqlParam[] parameters =
            {
					new SqlParam("@Shares_SaCsId",csid)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
 
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public List<PRINOVIO_Shares> GetByKey(string shares_SaId)
        {
            // A list is returned even though a key is matched; an unknown id gives an empty list,
            // never null.
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_Shares> li = new List<PRINOVIO_Shares>();
            strSql.Append("SELECT ");
            // Shares_FileName, Shares_FilePath, Shares_LibId and Shares_Sort are not selected, so
            // those properties keep their defaults on the returned objects.
            strSql.Append(" Shares_SaId,Shares_SaMemberId,Shares_SaShareDate,Shares_SaDownloadCount,Shares_SaCsId,Shares_SaLastDatetime,Shares_SaDiscription,DeleteMark,Shares_FileSize,Shares_FilePostfix");

            strSql.Append(" FROM PRINOVIO_Shares ");
            // There is no DeleteMark filter here, unlike GetById, so rows with any DeleteMark
            // value come back.
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND Shares_SaId=@Shares_SaId ");
            SqlParam[] parameters =
            {
					new SqlParam("@Shares_SaId", shares_SaId)
			};
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters);
            // Each column is copied only when it is not DBNull; otherwise the property keeps its
            // default.
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_Shares share = new PRINOVIO_Shares();
                if (dr["Shares_SaId"] != DBNull.Value) share.Shares_SaId = Convert.ToString(dr["Shares_SaId"]);

                if (dr["Shares_SaMemberId"] != System.DBNull.Value)
                {
                    share.Shares_SaMemberId = Convert.ToString(dr["Shares_SaMemberId"]);
                }
                if (dr["Shares_SaShareDate"] != DBNull.Value) share.Shares_SaShareDate = Convert.ToDateTime(dr["Shares_SaShareDate"]);
                if (dr["Shares_SaDownloadCount"] != DBNull.Value) share.Shares_SaDownloadCount = Convert.ToInt32(dr["Shares_SaDownloadCount"]);

                if (dr["Shares_SaCsId"] != DBNull.Value)
                {
                    share.Shares_SaCsId = Convert.ToString(dr["Shares_SaCsId"]);
                    // One ADOTKS_Courseware lookup runs per row; when Shares_SaCsId is DBNull the
                    // courseware property is left unset.
                    share.PRINOVIO_Courseware = prinovio.GetByKey(share.Shares_SaCsId);
                }
                if (dr["Shares_SaLastDatetime"] != DBNull.Value) share.Shares_SaLastDatetime = Convert.ToString(dr["Shares_SaLastDatetime"]);
                if (dr["Shares_SaDiscription"] != DBNull.Value) share.Shares_SaDiscription = Convert.ToString(dr["Shares_SaDiscription"]);
                if (dr["DeleteMark"] != DBNull.Value) share.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                // The direct cast unboxes, so Shares_FileSize must come back from the database as
                // an Int64 value for this line to succeed.
                if (dr["Shares_FileSize"] != DBNull.Value) share.Shares_FileSize = (long)dr["Shares_FileSize"];
                if (dr["Shares_FilePostfix"] != DBNull.Value) share.Shares_FilePostfix = Convert.ToString(dr["Shares_FilePostfix"]);
                li.Add(share);
            }
            return li; 
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PRINOVIO_Shares GetById(string shares_SaId)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetByKey, this filters on DeleteMark=1 and maps rows through
            // GetDataListBySQL, returning the first match or null.
            strSql.Append("select * from PRINOVIO_Shares where deletemark=1 and shares_SaId=@Shares_SaId");
            SqlParam[] parameters =
            {
					new SqlParam("@Shares_SaId", shares_SaId ?? "")
			};
            IList<PRINOVIO_Shares> li = (IList<PRINOVIO_Shares>)idb.GetDataListBySQL<PRINOVIO_Shares>(strSql, parameters);
            if (li != null && li.Count > 0)
            {
                return li[0];
            }
            else
            {
                return null; 
            }
        }

        /// <summary>
        /// 得到列表
        /// </summary>
        public List<PRINOVIO_Shares> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_Shares> li = new List<PRINOVIO_Shares>();
            strSql.Append("SELECT ");
            // This selects the same columns as GetByKey but has no WHERE clause at all, so every
            // row regardless of DeleteMark is loaded, each with its own member and courseware
            // lookups.
            strSql.Append(" Shares_SaId,Shares_SaMemberId,Shares_SaShareDate,Shares_SaDownloadCount,Shares_SaCsId,Shares_SaLastDatetime,Shares_SaDiscription,DeleteMark,Shares_FileSize,Shares_FilePostfix");
            strSql.Append(" FROM PRINOVIO_Shares ");
            DataTable dt = idb.GetDataTableBySQL(strSql);

            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_Shares share = new PRINOVIO_Shares();
                if (dr["Shares_SaId"] != DBNull.Value) share.Shares_SaId = Convert.ToString(dr["Shares_SaId"]);
                if (dr["Shares_SaMemberId"] != System.DBNull.Value)
                {
                    share.Shares_SaMemberId = Convert.ToString(dr["Shares_SaMemberId"]);
                   // member.GetByKey returns a list; its first entry is used, and a null or empty
                   // result falls back to a blank Member_Main.
                   List<Member_Main> mem = member.GetByKey(share.Shares_SaMemberId);
                   share.Member_Main = (mem!=null&&mem.Count!=0)?mem[0]:new Member_Main();
                }
                else
                {
                    // Both branches assign Member_Main, so objects returned by GetAll never carry
                    // a null member.
                    share.Member_Main = new Member_Main();
                }
                if (dr["Shares_SaShareDate"] != DBNull.Value) share.Shares_SaShareDate = Convert.ToDateTime(dr["Shares_SaShareDate"]);
                if (dr["Shares_SaDownloadCount"] != DBNull.Value) share.Shares_SaDownloadCount = Convert.ToInt32(dr["Shares_SaDownloadCount"]);

                if (dr["Shares_SaCsId"] != DBNull.Value)
                {
                    share.Shares_SaCsId = Convert.ToString(dr["Shares_SaCsId"]);
                    share.PRINOVIO_Courseware = prinovio.GetByKey(share.Shares_SaCsId);
                }
                if (dr["Shares_SaLastDatetime"] != DBNull.Value) share.Shares_SaLastDatetime = Convert.ToString(dr["Shares_SaLastDatetime"]);
                if (dr["Shares_SaDiscription"] != DBNull.Value) share.Shares_SaDiscription = Convert.ToString(dr["Shares_SaDiscription"]);
                if (dr["DeleteMark"] != DBNull.Value) share.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                if (dr["Shares_FileSize"] != DBNull.Value) share.Shares_FileSize = (long)dr["Shares_FileSize"];
                if (dr["Shares_FilePostfix"] != DBNull.Value) share.Shares_FilePostfix = Convert.ToString(dr["Shares_FilePostfix"]);
                li.Add(share);
            }
            return li;
        }

        /// <summary>
        /// 得到Share课件资源列表
        /// </summary>
        public DataTable GetSharesListInfo(IList<SqlParam> sp, int pageIndex, int pageSize, ref int count, string whereStr = null, string orderfile = null)
        {
            // The INNER JOIN drops shares whose courseware row is missing, while the LEFT JOIN
            // keeps shares with no matching Base_UserInfo row, leaving User_Name null; both the
            // share and its courseware must have DeleteMark 1.
            StringBuilder strSqlComm = new StringBuilder("SELECT PRINOVIO_SHARES.*,PRINOVIO_Courseware.Courseware_CsName,Base_UserInfo.User_Name FROM PRINOVIO_SHARES INNER JOIN PRINOVIO_Courseware ON PRINOVIO_Courseware.Courseware_CsID=PRINOVIO_SHARES.SHARES_SACSID left join Base_UserInfo  on Base_UserInfo.User_ID=PRINOVIO_SHARES.Shares_SaMemberId WHERE PRINOVIO_Courseware.DELETEMARK=1 AND PRINOVIO_SHARES.DELETEMARK=1 ");
            if (!string.IsNullOrEmpty(whereStr))
            {
                // whereStr is appended right after the last condition, so it must begin with a
                // connective such as AND, and any parameters it names must be supplied through sp.
                strSqlComm.Append(whereStr);
            }
            if (string.IsNullOrEmpty(orderfile))
            {
                // Without an explicit column, pages are ordered by download count; the direction
                // passed below is always desc.
                orderfile = "Shares_SaDownloadCount";
            }
            // A null sp list is passed on as null rather than as an empty array, and count is
            // handed to GetPageList by reference.
            return idb.GetPageList(strSqlComm.ToString(), sp == null ? null : sp.ToArray(), orderfile, "desc", pageIndex, pageSize, ref count);
        }
        /// <summary>
        /// 获取url图片地址
        /// </summary>
        /// <param name="cate"></param>
        /// <returns></returns>
        public string Cate2Ico(string cate)
        {
            string s = "";
            // Dots are removed and the case is lowered first, so ".DOCX" becomes "docx" and maps
            // to doc.png.
            cate = cate.ToLower().Replace(".", "");
            // The branches differ only in the icon file name; every tag uses the same
            // /Themes/Images/32/ folder and a 32 by 32 size.
            if (cate == "rar")
            {
                s = "<img src=\"/Themes/Images/32/" + "rar.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "zip")
            {
                s = "<img src=\"/Themes/Images/32/" + "zip.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "jpg" || cate == "gif")
            {
                // jpg and gif share one icon, while png has its own branch below.
                s = "<img src=\"/Themes/Images/32/" + "photo.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "png")
            {
                s = "<img src=\"/Themes/Images/32/" + "png.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "psd")
            {
                s = "<img src=\"/Themes/Images/32/" + "psd.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "doc" || cate == "docx")
            {
                s = "<img src=\"/Themes/Images/32/" + "doc.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "xls" || cate == "xlsx")
            {
                s = "<img src=\"/Themes/Images/32/" + "exl.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "pdf")
            {
                s = "<img src=\"/Themes/Images/32/" + "306.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "ppt" || cate == "pptx")
            {
                s = "<img src=\"/Themes/Images/32/" + "ppt.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "flv" || cate == "avi" || cate == "mp4" || cate == "rmvb")
            {
                s = "<img src=\"/Themes/Images/32/" + "movies.png" + "\" height=\"32\" width=\"32\" />";
            }
            else if (cate == "mp3" || cate == "wav")
            {
                s = "<img src=\"/Themes/Images/32/" + "music2.png" + "\" height=\"32\" width=\"32\" />";
            }
            else
            {
                // Any extension not listed above gets Unknown.png, so the returned string is never
                // empty.
                s = "<img src=\"/Themes/Images/32/" + "Unknown.png" + "\" height=\"32\" width=\"32\" />";
            }
            return s;
        }

        /// <summary>
        /// 获得某课件分享列表
        /// </summary>
        /// <param name="csid"></param>
        /// <returns></returns>
        public List<PRINOVIO_Shares> GetCSshares(string csid)
        {
            StringBuilder strSql = new StringBuilder();
            // Results come back in Shares_Sort order, and only rows with DeleteMark 1 are
            // included.
            strSql.Append("SELECT * FROM PRINOVIO_Shares where [DeleteMark]=1 and Shares_SaCsId =@Shares_SaCsId order by Shares_Sort  ");
            SqlParam[] parameters = 
            {
                new SqlParam("@Shares_SaCsId", csid)
            };
            // Unlike the other list reads, this one passes an extra name string and the csid to
            // GetDataListBySQL.
            List<PRINOVIO_Shares> li = idb.GetDataListBySQL<PRINOVIO_Shares>(strSql, parameters, "ADOTKS_SharesGetCSshares", csid);
            return li;
        }

        /// <summary>
        /// 获取某课件分享列表（Share列表）
        /// </summary>
        /// <param name="csid"></param>
        /// <returns></returns>
        public DataTable GetCSsharesTab(string csid)
        {
            StringBuilder strSql = new StringBuilder();
            // The filter matches GetCSshares but with no ordering, and every column is returned as
            // a raw DataTable.
            strSql.Append("SELECT * FROM PRINOVIO_Shares where [DeleteMark]=1 and Shares_SaCsId =@Shares_SaCsId");
            SqlParam[] parameters = 
            {
                new SqlParam("@Shares_SaCsId", csid)
            };
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters);
            return dt;
        }
        /// <summary>
        /// 更新点赞次数
        /// </summary>
        /// <param name="sid">sid</param>
        /// <param name="colname">column name:Shares_SaDownloadCount</param>
        /// <returns></returns>
        public int UpdateNumber(string sid, string colname)
        {
            // colname is spliced into the SQL text, so it must be a single identifier: a letter or
            // underscore followed by letters, digits or underscores. "Shares_SaDownloadCount"
            // passes, while "x;y" or an empty name returns 0 without touching the database.
            if (string.IsNullOrEmpty(colname) || !Regex.IsMatch(colname, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return 0;
            }
            StringBuilder strSql = new StringBuilder();
            // The column is incremented inside the statement itself, so each call adds one to the
            // stored value; a NULL column stays NULL, because NULL+1 is NULL in SQL Server.
            strSql.Append("update dbo.PRINOVIO_Shares set " + colname + " = " + colname + "+1 where Shares_SaId=@Shares_SaId");
            SqlParam[] parameters ={
                new SqlParam("@Shares_SaId", sid)
            };
            int count = idb.ExecuteBySql(strSql, parameters);
            return count;
        }
        /// <summary>
        /// 获得某课程的分享列表
        /// </summary>
        /// <param name="csid"></param>
        /// <param name="type">1包括0和被删除的</param>
        /// <returns></returns>
        public IList GetCSsharesByCsId(string csid, int type = 0)
        {
            StringBuilder strSql = new StringBuilder();
            // type 0 keeps only rows with DeleteMark 1; any other value, such as 1, returns rows
            // whatever their DeleteMark.
            switch (type)
            {
                case 0:
                    strSql.Append("SELECT * FROM PRINOVIO_Shares where [DeleteMark]=1 and Shares_SaCsId =@Shares_SaCsId");
                    break;
                default :
                    strSql.Append("SELECT * FROM PRINOVIO_Shares where Shares_SaCsId =@Shares_SaCsId");
                    break;
            }
            SqlParam[] parameters ={
                new SqlParam("@Shares_SaCsId", csid)
            };
            IList li = idb.GetDataListBySQL<PRINOVIO_Shares>(strSql, parameters);
            return li;
        }
        /// <summary>
        /// A one-argument call binds to this overload rather than the one above, because C# prefers
        /// a method that needs no default arguments; the type overload is reached only when type is
        /// passed explicitly.
        /// </summary>
        public IList GetCSsharesByCsId(string csid)
        {
             StringBuilder strSql = new StringBuilder();
             // Only rows whose Shares_FilePostfix is one of the listed office or PDF extensions,
             // stored with their leading dot, are returned, and only three columns are filled on
             // each object.
             strSql.Append("select Shares_SaCsId,Shares_FileName,Shares_FilePath from PRINOVIO_Shares where DeleteMark=1 and Shares_FilePostfix in ('.doc','.docx','.ppt','.pptx','.xls','.xlsx','.pdf') and Shares_SaCsId=@Shares_SaCsId");
            SqlParam[] parameters ={
                new SqlParam("@Shares_SaCsId", csid)
            };
            IList li = idb.GetDataListBySQL<PRINOVIO_Shares>(strSql, parameters);
            return li;
        }

        public int GetSharesByCoursId(string csId)
        {
            // COUNT(1) counts the shares of one courseware that have DeleteMark 1; a null scalar
            // maps to 0.
            var sb = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_Shares WHERE DeleteMark=1 AND Shares_SaCsId=@CourId");
            var obj = idb.GetObjectValue(sb, new[] { new SqlParam("@CourId", csId) });
            return obj == null ? 0 : Convert.ToInt32(obj);
        }
        #endregion
        /// <summary>
        /// Each ADOTKS_Shares builds its own member and courseware data objects. GetAll uses
        /// member, and both GetByKey and GetAll call prinovio once per row.
        /// </summary>
        GARMEREL.Member.DAL.ADOMember_Main member = new GARMEREL.Member.DAL.ADOMember_Main();
        private IDbHelper idb = new SqlServerHelper();
        ADOTKS_Courseware prinovio = new ADOTKS_Courseware();
    }
}
