using System;

/// <summary>
/// 实体类 PRINOVIO_ExamPlanType (表 PRINOVIO_ExamPlanType); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class PRINOVIO_ExamPlanType
{
    /// <summary>
    /// ExamPlan_Id has the same name and type as PRINOVIO_ExamPlan.ExamPlan_Id.
    /// </summary>
    public string EPTID { get; set; }
    public string ExamPlan_Id { get; set; }
    public string ExamTypeID { get; set; }
    public string ExamTypeName { get; set; }
}
