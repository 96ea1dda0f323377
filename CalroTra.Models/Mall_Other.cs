using System;

/// <summary>
/// 实体类 Mall_Other (表 Mall_Other); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class Mall_Other
{
    public string O_type { get; set; }
    public string O_content { get; set; }
    public int DeleteMark { get; set; }
    public string Mate { get; set; }
    public string Url { get; set; }
    /// <summary>
    /// O_id is an int and starts at 0 on a new instance.
    /// </summary>
    public int O_id { get; set; }
}
