namespace GARMEREL.Busines.DAL
{
    public class RM_System_Dal : GARMEREL.Busines.IDAO.IRM_System { }
}
