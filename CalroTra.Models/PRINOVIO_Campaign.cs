/*
 * Serializable campaign record of names, a creator, an address, info text, two path strings and
 * four timestamps; it holds data only.
 */
using System;

/// <summary>
/// 实体类 PRINOVIO_Campaign (表 PRINOVIO_Campaign); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class PRINOVIO_Campaign
{
    public string Campaign_Id { get; set; }
    public string Campaign_Name { get; set; }
    /// <summary>
    /// The four DateTime properties are non-nullable and never checked against each other, so an
    /// open time after the end or close time is accepted.
    /// </summary>
    public DateTime Campaign_CreateTime { get; set; }
    public DateTime Campaign_OpenTime { get; set; }
    public DateTime Campaign_EndTime { get; set; }
    public string Campaign_CreatePeople { get; set; }
    public string Campaign_CreatePeopleID { get; set; }
    public string Campaign_Address { get; set; }
    public string Campaign_Info { get; set; }
    public int Deletemark { get; set; }
    public string Campaign_CodePath { get; set; }
    public string Campaign_CodePath_bm { get; set; }
    public string Campaign_Remark { get; set; }
    public DateTime Campaign_CloseTime { get; set; }
    public string Campaign_DIC { get; set; }
}
