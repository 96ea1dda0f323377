/*
 * Serializable user record with login, identity, contact and enrollment fields; every value is a
 * plain property with no validation or formatting.
 */
using System;

/// <summary>
/// 实体类 PRINOVIO_CertificateUsers2 (表 PRINOVIO_CertificateUsers2); 调用方在全局命名空间中引用它
/// </summary>
[Serializable]
public class PRINOVIO_CertificateUsers2
{
    public string C_user_id { get; set; }
    public string C_u_code { get; set; }
    public string C_loginname { get; set; }
    public string C_password { get; set; }
    public string C_name { get; set; }
    public string C_enname { get; set; }
    public string C_desc { get; set; }
    public string C_identitycard { get; set; }
    public string C_sex { get; set; }
    /// <summary>
    /// C_birthday is a string while C_jiontime and C_dataTime are DateTime, so any date parsing for
    /// the birthday happens outside this class.
    /// </summary>
    public string C_birthday { get; set; }
    public string C_mobile { get; set; }
    public string C_phone { get; set; }
    public string C_email { get; set; }
    public string C_u_zip { get; set; }
    public DateTime C_jiontime { get; set; }
    /// <summary>
    /// Stored as an int, so an unset value reads 0.
    /// </summary>
    public int C_studylevel { get; set; }
    public string C_u_polity { get; set; }
    public string C_c_code { get; set; }
    public int Deletemark { get; set; }
    public string C_cid { get; set; }
    public DateTime C_dataTime { get; set; }
}
