/*
 * Loads every row that ADOTKS_Review_UE.GetAll returns for the key request value into the public
 * ILIST; without a key, ILIST stays null.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data.SqlClient;
namespace GARMEREL.Web.Training.Review
{
    public class PRINOVIO_Review_UE : System.Web.UI.Page
    {
        //声明一个dal类
        private ADOTKS_Review_UE DAL = new ADOTKS_Review_UE();
        //声明一个IList接口
        public IList ILIST;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["key"] != null)
            {
                //模型层赋值
                ILIST = DAL.GetAll(Request["key"]);

            }
        }
    }
}
