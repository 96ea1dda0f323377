/*
 * Builds key/value settings maps for a payment SDK. GetConfig supplies only the mode entry.
 * GetAcctAndConfig starts from that map and adds account credential and sandbox e-mail entries.
 */
using System.Collections.Generic;

namespace GARMEREL.Web.Mall.Alipay
{
    public static class Configuration
    {
        public static Dictionary<string, string> GetAcctAndConfig()
        {
            Dictionary<string, string> sdkConfig = new Dictionary<string, string>();
            // The dictionary created on the line above is replaced by GetConfig's map, so the
            // result holds "mode" plus the keys added below. Dictionary.Add throws if any of these
            // keys already exists.
            sdkConfig = GetConfig();
            //Set account credentials
            sdkConfig.Add("account1.apiUsername", "YOUR_API_USERNAME");
            sdkConfig.Add("account1.apiPassword", "YOUR_API_PASSWORD");
            sdkConfig.Add("account1.apiSignature", "YOUR_API_SIGNATURE");
            sdkConfig.Add("account1.applicationId", "YOUR_APPLICATION_ID");
            sdkConfig.Add("sandboxEmailAddress", "payment@shop.example");
            return sdkConfig;
        }

        // Create the configuration map that contains mode and other optional configuration details.
        public static Dictionary<string, string> GetConfig()
        {
            Dictionary<string, string> sdkConfig = new Dictionary<string, string>();
            // Holds the SDK mode setting. GetAcctAndConfig inherits this entry.
            sdkConfig.Add("mode", "sandbox");
            return sdkConfig;
        }
    }
}
