/*
 * Serializable record for one Base_FrontMenu row, declared outside any namespace so callers reach
 * it without a using directive.
 */
using System;

/// <summary>
/// 实体类 Base_FrontMenu (表 Base_FrontMenu); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class Base_FrontMenu
{
    public string Menu_Id { get; set; }
    public string ParentId { get; set; }
    public string Menu_Name { get; set; }
    public string Menu_Title { get; set; }
    public string Menu_Img { get; set; }
    public string NavigateUrl { get; set; }
    public string Target { get; set; }
    /// <summary>
    /// IsShow, DeleteMark and Menu_Type are ints, so a newly created instance holds 0 in each until
    /// they are assigned.
    /// </summary>
    public int IsShow { get; set; }
    public int SortCode { get; set; }
    public int DeleteMark { get; set; }
    public DateTime CreateDate { get; set; }
    public string CreateUserId { get; set; }
    public string CreateUserName { get; set; }
    public DateTime ModifyDate { get; set; }
    public string ModifyUserId { get; set; }
    public string ModifyUserName { get; set; }
    public int Menu_Type { get; set; }
}
