using System;

/// <summary>
/// 实体类 PRINOVIO_TrainingPlanCSType (表 PRINOVIO_TrainingPlanCSType); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class PRINOVIO_TrainingPlanCSType
{
    /// <summary>
    /// Carries no DeleteMark, so rows of this type have no delete flag.
    /// </summary>
    public string PCSTID { get; set; }
    public string PlanID { get; set; }
    public string CSTypeID { get; set; }
    public string CSTypeName { get; set; }
}
