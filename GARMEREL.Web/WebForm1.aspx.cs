using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web
{
    public partial class WebForm1 : System.Web.UI.Page
    {
    }
}
