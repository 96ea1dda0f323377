using System;

/// <summary>
/// 实体类 PRINOVIO_ExamPlanLive (表 PRINOVIO_ExamPlanLive); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class PRINOVIO_ExamPlanLive
{
    /// <summary>
    /// All ids are strings. Deletemark is spelled with a lower-case m.
    /// </summary>
    public string EPL_ID { get; set; }
    public string EPL_Name { get; set; }
    public string EPL_LiveID { get; set; }
    public string EPL_PlanID { get; set; }
    public int Deletemark { get; set; }
}
