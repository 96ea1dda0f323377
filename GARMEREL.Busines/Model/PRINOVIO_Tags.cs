/*
 * Serializable data holder for one row of the PRINOVIO_Tags table: a named, colored tag linked to
 * a data row through a table name, a table key and a data id, plus a DeleteMark.
 */
using System;

namespace GARMEREL.Busines.Model
{
    /// <summary>
    /// 实体类 PRINOVIO_Tags (表 PRINOVIO_Tags)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Tags
    {
        public string Tags_Id { get; set; }
        public string Tags_Name { get; set; }
        public string Tags_DataId { get; set; }
        public DateTime Tags_Date { get; set; }
        public string Tags_TableName { get; set; }
        public string Tags_TableKey { get; set; }
        public int DeleteMark { get; set; }
        public string Tags_Color { get; set; }
    }
}
