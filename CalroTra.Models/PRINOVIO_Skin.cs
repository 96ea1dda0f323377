/*
 * Holds one skin record as plain data. Six private fields each sit behind a get/set property with
 * no checks, so any value, including null strings, is stored exactly as given. The Serializable
 * attribute marks the whole object for runtime serializers that honour it.
 */
using System;

/// <summary>
/// 皮肤实体类
/// </summary>
[Serializable]
public class PRINOVIO_Skin
{
    private string skin_ID;
    private string skin_Uname;
    private string skin_Name;
    /// <summary>
    /// Any int is accepted here, zero and negative values included.
    /// </summary>
    private int sortIndex;
    /// <summary>
    /// If never set, this stays DateTime.MinValue, the default for a DateTime field.
    /// </summary>
    private DateTime createdate;
    /// <summary>
    /// A plain int whose values carry no meaning fixed in this class.
    /// </summary>
    private int deletemark;
    /// <summary>
    /// 皮肤ID
    /// </summary>
    public string Skin_ID
    {
        get { return skin_ID; }
        set { skin_ID = value; }
    }
    /// <summary>
    /// 皮肤英文名
    /// </summary>
    public string Skin_Uname
    {
        get { return skin_Uname; }
        set { skin_Uname = value; }
    }
    /// <summary>
    /// 皮肤中文名
    /// </summary>
    public string Skin_Name
    {
        get { return skin_Name; }
        set { skin_Name = value; }
    }
    /// <summary>
    /// 排序
    /// </summary>
    public int SortIndex {
        get { return sortIndex; }
        set { sortIndex = value; }
    }
    /// <summary>
    /// 添加日期
    /// </summary>
    public DateTime Createdate
    {
        get { return createdate; }
        set { createdate = value; }
    }
    /// <summary>
    /// 删除标记
    /// </summary>
    public int Deletemark
    {
        get { return deletemark; }
        set { deletemark = value; }
    }
}
