/*
 * A plain data holder for an entry with an ID, a title, content text, a date kept as a string, and
 * a type ID and type name; each public property reads and writes its matching private field with
 * no checks.
 */
using System;

namespace GARMEREL.Web.APP
{
    public class Affichet
    {
        private int n_ID;
        private String n_title;
        private String n_cantent;
        private String n_date;
        private int n_typeId;
        private String n_typeName;
        public int N_ID { get => n_ID; set => n_ID = value; }
        public string N_title { get => n_title; set => n_title = value; }
        public string N_cantent { get => n_cantent; set => n_cantent = value; }
        public string N_date { get => n_date; set => n_date = value; }
        public int N_typeId { get => n_typeId; set => n_typeId = value; }
        public string N_typeName { get => n_typeName; set => n_typeName = value; }
    }
}
