using System.Data;

namespace GARMEREL.Busines.IDAO
{
    /// <summary>
    /// 系统: 通用删除, 角色, 菜单, 附加属性 (Base_AppendProperty 自定义表单字段 及 Base_AppendPropertyInstance 字段值)。
    /// 附加属性值的格式: "控件ID|值;控件ID|值" (表单控件 "z_控件ID" 提交后由页面拼成)
    /// </summary>
    public interface RM_System_IDAO
    {
        /// <summary>按主键删除多行, 返回删除行数</summary>
        int DeleteData_Base(string tableName, string pkName, string[] pkValues);

        /// <summary>虚拟删除: 把多行的 DeleteMark 置 0, 返回行数. module 为操作所在模块</summary>
        int Virtualdelete(string module, string tableName, string pkName, string[] pkValues);

        /// <summary>全部角色 (Base_Roles, 含 ParentId)</summary>
        DataTable InitRoleList();

        /// <summary>用户可用的主框架菜单 (Base_SysMenu): 用户权限 (Base_UserRight) 加其角色权限 (Base_RoleRight)</summary>
        DataTable GetMenuHtml(string userId);

        /// <summary>某功能 (Property_Function) 的附加属性字段, 按 SortCode</summary>
        DataTable AppendProperty_List(string propertyFunction);

        /// <summary>某功能的附加属性字段做成表单行 HTML (控件名 "z_控件ID")</summary>
        string AppendProperty_Html(string propertyFunction);

        /// <summary>某数据 (key) 的附加属性值: Property_Control_ID, PropertyInstance_Value</summary>
        DataTable AppendProperty_Function(string key);

        /// <summary>某功能的字段在某数据 (key) 上的值, 拼成 "控件ID|值;控件ID|值" (按字段顺序); 没有任何值时为 ""</summary>
        string GetPropertyInstancepk(string propertyFunction, string key);

        /// <summary>保存某数据 (key) 的附加属性值: 先删该 key 的全部值, 再写入 values ("控件ID|值")</summary>
        bool Add_AppendPropertyInstance(string key, string[] values);

        /// <summary>保存某数据 (key) 的附加属性值: 只替换 values 里出现的字段, 其他字段的值保留</summary>
        bool Add_AppendPropertyInstance2(string key, string[] values);
    }

    /// <summary>
    /// 同 RM_System_IDAO (部分页面用的名字)
    /// </summary>
    public interface IRM_System_IDAO : RM_System_IDAO
    {
    }

    /// <summary>
    /// 同 RM_System_IDAO (部分页面用的名字)
    /// </summary>
    public interface IRM_System : IRM_System_IDAO
    {
    }
}
