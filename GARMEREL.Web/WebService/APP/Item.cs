/*
 * An id and name pair. The only constructor takes both values, so an instance cannot be created
 * empty.
 */
using System.Web;
using System.Web.Services;
using CalroTra.Models;

namespace GARMEREL.Web.WebService.APP
{
    /// <summary>
    /// item 的摘要说明
    /// </summary>
   public  class Item
    {
       public Item(int itemID, string itemName)
        {
            this.itemID=itemID;
            this.itemName=itemName;
        } 
     private int itemID;

        public int ItemID
        {
            get { return itemID; }
            set { itemID = value; }
        }
        private string itemName;

        public string ItemName
        {
            get { return itemName; }
            set { itemName = value; }
        }

    }
}
