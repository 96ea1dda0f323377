/*
 * Holds one shared-file record as mutable data, with file details, counts and dates, plus
 * references to a courseware object and a member object. It is declared outside any namespace, so
 * its own references to other types use fully qualified names. Properties pass values straight
 * through with no validation.
 */
using System;
using System.Data.Common;
using GARMEREL.Member.Models;
/// <summary>
/// 数据表TKS_Shares的实体类，用于记录一行记录
/// </summary>

[Serializable()]
public class PRINOVIO_Shares
{
    #region Model
    private string shares_SaId;
    private string shares_SaMemberId;
    private DateTime shares_SaShareDate;
    /// <summary>
    /// The download count is a plain int that nothing here increments, so callers must update and
    /// store it themselves.
    /// </summary>
    private int shares_SaDownloadCount;
    private string shares_SaCsId;
    /// <summary>
    /// The last date-time is a string, unlike the DateTime share date, so it holds whatever text is
    /// set, without parsing.
    /// </summary>
    private string shares_SaLastDatetime;
    private string shares_SaDiscription;
    private int deleteMark;
    /// <summary>
    /// The file size is a long, so values above int's maximum of 2,147,483,647, such as
    /// 3,221,225,472, fit without overflow.
    /// </summary>
    private long shares_FileSize;
    private string shares_FilePostfix;
    private string shares_FileName;
    private string shares_FilePath;
    public string Shares_SaId
    {
        set { shares_SaId = value; }
        get { return shares_SaId; }
    }
    public string Shares_SaMemberId
    {
        set { shares_SaMemberId = value; }
        get { return shares_SaMemberId; }
    }
    public DateTime Shares_SaShareDate
    {
        set { shares_SaShareDate = value; }
        get { return shares_SaShareDate; }
    }
    public int Shares_SaDownloadCount
    {
        set { shares_SaDownloadCount = value; }
        get { return shares_SaDownloadCount; }
    }
    public string Shares_SaCsId
    {
        set { shares_SaCsId = value; }
        get { return shares_SaCsId; }
    }
    public string Shares_SaLastDatetime
    {
        set { shares_SaLastDatetime = value; }
        get { return shares_SaLastDatetime; }
    }
    public string Shares_SaDiscription
    {
        set { shares_SaDiscription = value; }
        get { return shares_SaDiscription; }
    }
    public int DeleteMark
    {
        set { deleteMark = value; }
        get { return deleteMark; }
    }
    public long Shares_FileSize
    {
        set { shares_FileSize = value; }
        get { return shares_FileSize; }
    }
    public string Shares_FilePostfix
    {
        set { shares_FilePostfix = value; }
        get { return shares_FilePostfix; }
    }
    public string Shares_FileName
    {
        set { shares_FileName = value; }
        get { return shares_FileName; }
    }
    public string Shares_FilePath
    {
        set { shares_FilePath = value; }
        get { return shares_FilePath; }
    }

    public string Shares_LibId { get; set; }

    public int Shares_Sort { get; set; }

    /// <summary>
    /// Both references start as null and are populated only if a caller assigns them.
    /// </summary>
    public CalroTra.Models.PRINOVIO_Courseware PRINOVIO_Courseware { get; set; }
    public GARMEREL.Member.Models.Member_Main Member_Main { get; set; }
    #endregion Model

}
