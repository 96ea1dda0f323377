/*
 * Generates a batch of prepaid cards. On first load the batch field is prefilled with the next
 * batch number. When the request carries a non-empty "ss" value, the page saves which users get
 * rights on the batch and builds SumCount card rows with sequential IDs and random six-digit
 * passwords. It then bulk-imports those rows into Finance_card and, on success, exports a
 * spreadsheet of account and password pairs. All random numbers come from one shared cryptographic
 * generator through NextSecure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.DataBase;
using RM.DataBase.Base.Factory;
using GARMEREL.Web.App_Code;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Dal;

namespace GARMEREL.Web.Finance.Card
{
    /// <summary>
    /// 改卡
    /// </summary>
    public partial class Funance_CardForm : PageBase
    {
        private IDbHelper idb = new SqlServerHelper("");
        private List<string> strlist = new List<string>();
        private ADOFinance_card dal = new ADOFinance_card();
        private ADOBase_UserInfo userinfo = new ADOBase_UserInfo();
        /// <summary>
        /// This static generator is shared by every request and is read only through NextSecure.
        /// </summary>
        private static readonly RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

        public string prompt = string.Empty;

        /// <summary>
        /// 改卡
        /// </summary>　　
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (!IsPostBack)
            {
                // The next batch number is the highest existing one plus one, padded to three
                // digits; for example, a maximum of 7 gives "008". Values of 1000 or more are left
                // unpadded.
                Card_BatchNum.Value = (dal.GetMaxCard() + 1).ToString().PadLeft(3, '0');
            }

            string str = Request["ss"];
            if (str != null && str != "")
            {

                // A non-empty card number for the entered batch means that batch already exists,
                // and an error alert is raised.
                if (!string.IsNullOrEmpty(dal.GetCardNum(Card_BatchNum.Value)))
                {
                    ShowMsgHelper.Alert_Error("批次号不能重复");
                }

                #region 添加权限
                try
                {
                    // Each comma-separated entry in "users" is split on '|'. Part 0 becomes Othid,
                    // part 1 becomes OthDis and part 2 becomes OthName, and each entry is saved as
                    // a new Finance_cardRight row with a fresh key for this batch. Any exception,
                    // including a missing field or an entry with fewer than three parts, is
                    // swallowed. Rows saved before the failure stay, and card generation still
                    // continues.
                    if (Request.Form["users"].ToString().Split(',').Length > 0)
                    {
                        string orgs = Request.Form["users"].ToString();
                        string[] strArr = orgs.Split(',');

                        for (int i = 0; i < strArr.Length; i++)
                        {
                            Hashtable map = new Hashtable();
                            map["Card_Rid"] = CommonHelper.GetGuid;
                            map["Othid"] = strArr[i].Split('|')[0];
                            map["OthName"] = strArr[i].Split('|')[2];
                            map["Card_BatchNum"] = Card_BatchNum.Value;
                            map["OthDis"] = strArr[i].Split('|')[1];
                            DataFactory.SqlDataBase().Submit_AddOrEdit("Finance_cardRight", "Card_Rid", "", map);
                        }
                    }
                }
                catch { }
                #endregion


                //返回Excel表格
                DataTable dtExcel = new DataTable();
                dtExcel.TableName = "Finance_card";
                DataRow dr = dtExcel.NewRow();//主表的行

                dtExcel.Columns.Add("Card_BatchNum", typeof(string));
                dtExcel.Columns.Add("Card_ID", typeof(string));
                dtExcel.Columns.Add("Card_Pwd", typeof(string));
                dtExcel.Columns.Add("Card_MarkCount", typeof(int));
                dtExcel.Columns.Add("Card_EndTime", typeof(int));
                dtExcel.Columns.Add("Card_Money", typeof(double));

                DataTable dtMingxi = new DataTable();
                dtMingxi.Columns.Add(LanguageHelper.GetKey("User_Accout"), typeof(string));
                dtMingxi.Columns.Add(LanguageHelper.GetKey("User_Pwd"), typeof(string));
                DataRow mingxiRow = dtMingxi.NewRow(); //主表的行


                // Convert.ToInt32 turns a null value into 0, so no cards are built, and it throws
                // on non-numeric text. A zero or negative count also produces no rows.
                int sumCount = Convert.ToInt32(SumCount.Value);

                for (int i = 0; i < sumCount; i++)
                {
                    string strBarCode = Card_BatchNum.Value;
                    StringBuilder sb = new StringBuilder(strBarCode);

                    dr["Card_BatchNum"] = Card_BatchNum.Value;
                    // The card ID is the batch number followed by the loop index padded to five
                    // digits; for example, batch "008" with i = 12 gives "00800012". An index
                    // above 99999 simply grows past five digits.
                    dr["Card_ID"] = Card_BatchNum.Value + i.ToString().PadLeft(5, '0');
                    // NextSecure excludes its upper bound, so passwords range from 100000 to
                    // 999998.
                    dr["Card_Pwd"] = NextSecure(100000, 999999);

                    // The leading apostrophe is the usual spreadsheet marker for text, so IDs such
                    // as "00800012" keep their leading zeros when the exported sheet is opened.
                    mingxiRow[LanguageHelper.GetKey("User_Accout")] = "'" + dr["Card_ID"];
                    mingxiRow[LanguageHelper.GetKey("User_Pwd")] = "'" + dr["Card_Pwd"];

                    dr["Card_MarkCount"] = Card_MarkCount.Value;
                    dr["Card_EndTime"] = Card_EndTime.Value;
                    dr["Card_Money"] = Card_Money.Value;
                    // Rows.Add(ItemArray) copies the current values into a new row, so the single
                    // dr, and mingxiRow below it, serve as reusable buffers for every card.
                    dtExcel.Rows.Add(dr.ItemArray);

                    dtMingxi.Rows.Add(mingxiRow.ItemArray);
                }
                // The spreadsheet export and the success message happen only when the bulk import
                // reports success; a failed import shows nothing.
                bool result = idb.SqlBulkCopyImport(dtExcel);
                if (result)
                {
                    ExcelHelper.ExportExcel(dtMingxi, "ExcelTable");
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                }
            }
        }
        /// <summary>
        /// 生成卡
        /// </summary>　　
        protected void Save_Click(object sender, EventArgs e)
        {



        }

       
        

        /// <summary>
        /// 产生密码
        /// </summary>　　
        public string pwd()
        {
            // Makes six NextSecure(1, 9) draws, so each character is a digit from 1 to 8. Because
            // only six draws are made, the Count < 6 check never drops one, and the result is
            // always six characters long.
            string str = "";
            IList multiList = new System.Collections.ArrayList();

            int n = 6;
            while (n > 0)
            {
                int j = NextSecure(1, 9);
                if (multiList.Count < 6)
                {
                    multiList.Add(j);
                }
                n--;
            }
            for (int m = 0; m <= multiList.Count - 1; m++)
            {
                str = str + multiList[m].ToString();
            }
            return str;
        }

        /// <summary>
        /// 产生随机数（min 含，max 不含）
        /// </summary>
        private static int NextSecure(int min, int max)
        {
            // Four random bytes are read as an unsigned int and reduced modulo (max - min), then
            // added to min. The result lies in [min, max); for example, (100000, 999999) yields
            // 100000 to 999998. max must be greater than min, because equal values make the
            // divisor zero.
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            return min + (int)(value % (uint)(max - min));
        }
    }
}
