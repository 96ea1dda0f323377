/// <summary>
/// 试题标签类
/// </summary>
public class QueTag
{
    /// <summary>
    /// Stays null until Questions_Tags is set; the setter stores any value unchecked.
    /// </summary>
    private string questions_Tags;
    /// <summary>
    /// 问题标签
    /// </summary>
    public string Questions_Tags { get { return questions_Tags; } set { questions_Tags = value; } }
}
