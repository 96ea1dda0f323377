/*
 * Marks a property or field with one column name, which is given in the constructor and stays
 * fixed afterwards because its setter is private.
 */
using System;

namespace RM.DataBase.DataBase.Attribute
{
    /// <summary>
    /// 实体属性对应的列名 (列名与属性名不同时用); 查询结果转实体时按它取列。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class FieldNameAttribute : System.Attribute
    {
        public FieldNameAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; private set; }
    }
}
