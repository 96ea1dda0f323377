-- 外部 "T1" 学校数据库的表 (替身: stubs/EnterpriseLibrary 的存储过程和 GARMEREL.Busines 的 T1Dal 在这些表上执行)
CREATE TABLE STU_MemberInfo (
    Per_Id nvarchar(50) NOT NULL PRIMARY KEY,
    Per_Name nvarchar(50) NULL,
    Per_Password nvarchar(50) NULL,
    Per_Sex nvarchar(10) NULL,
    Per_Birthday nvarchar(20) NULL,
    Per_National nvarchar(20) NULL,
    Per_IdCardNo nvarchar(20) NULL,
    Per_Phone nvarchar(50) NULL,
    Per_Phone1 nvarchar(50) NULL,
    Per_Receivedcard nvarchar(50) NULL,
    Per_Mobile nvarchar(50) NULL,
    Per_E_Mail nvarchar(100) NULL,
    Per_Homeaddress nvarchar(200) NULL,
    Per_Address nvarchar(200) NULL,
    Per_Postcode nvarchar(50) NULL,
    Per_Nationality nvarchar(50) NULL,
    Per_Job nvarchar(50) NULL,
    Per_HistoryDriverLicence nvarchar(50) NULL,
    Per_Feptletelanleee nvarchar(50) NULL,
    Per_RecordCode nvarchar(50) NULL,
    Per_AddressAreaid nvarchar(50) NULL,
    Per_Photo varbinary(max) NULL,
    Train_LearnId nvarchar(50) NULL,
    Train_LearndHoursTemp nvarchar(50) NULL,
    Self_C1 nvarchar(100) NULL,
    Self_C2 nvarchar(100) NULL,
    Self_C3 nvarchar(100) NULL,
    Self_C4 nvarchar(100) NULL,
    Self_D2 nvarchar(50) NULL,
    State int NULL
);

CREATE TABLE STU_PriceInfo (
    stu_id nvarchar(50) NOT NULL PRIMARY KEY,
    stu_ys_money decimal(18,2) NOT NULL DEFAULT 0,
    stu_ss_money decimal(18,2) NOT NULL DEFAULT 0,
    stu_yh_money decimal(18,2) NOT NULL DEFAULT 0,
    stu_qk_money decimal(18,2) NOT NULL DEFAULT 0,
    stu_xf_money decimal(18,2) NOT NULL DEFAULT 0,
    isSettlement int NOT NULL DEFAULT 0
);

CREATE TABLE STU_PriceList (
    p_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    stu_id nvarchar(50) NOT NULL,
    p_sf_type nvarchar(50) NULL,
    p_note nvarchar(200) NULL,
    p_money decimal(18,2) NOT NULL DEFAULT 0,
    p_ts_type nvarchar(50) NULL,
    p_date datetime NULL,
    p_paytype nvarchar(50) NULL
);

CREATE TABLE STU_Teacher (
    Teacher_Id nvarchar(50) NOT NULL PRIMARY KEY,
    TeacherName nvarchar(50) NULL,
    tel nvarchar(50) NULL,
    photo varbinary(max) NULL
);

CREATE TABLE STU_Class (
    Class_Id nvarchar(50) NOT NULL PRIMARY KEY,
    ProductName nvarchar(100) NULL,
    btime datetime NULL,
    etime datetime NULL,
    Teacher_Id nvarchar(50) NULL,
    ClassroomName nvarchar(50) NULL,
    ClassType nvarchar(50) NULL,
    Status nvarchar(50) NULL
);

CREATE TABLE STU_ClassMember (
    stu_id nvarchar(50) NOT NULL,
    Class_Id nvarchar(50) NOT NULL,
    PRIMARY KEY (stu_id, Class_Id)
);

CREATE TABLE EXA_KS_INFO (
    ks_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    stu_id nvarchar(50) NOT NULL,
    tz_name nvarchar(100) NULL,
    ks_date datetime NULL,
    ks_address nvarchar(200) NULL,
    ks_result int NULL,
    score decimal(18,2) NULL,
    cz_date datetime NULL
);

CREATE TABLE SYS_TypeManager (
    T_id nvarchar(50) NOT NULL PRIMARY KEY,
    typename nvarchar(100) NULL,
    typecode nvarchar(50) NULL,
    remark nvarchar(100) NULL,
    Degree nvarchar(200) NULL,
    NameValue nvarchar(200) NULL,
    state int NULL
);

CREATE TABLE stu_other_files (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    stuid nvarchar(50) NOT NULL,
    files varbinary(max) NULL,
    filename nvarchar(200) NULL,
    remark nvarchar(200) NULL,
    savedate datetime NULL,
    saveoper nvarchar(50) NULL
);

CREATE TABLE Messages (
    Message_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Message_name nvarchar(200) NULL,
    Message_phone nvarchar(50) NULL,
    Message_content nvarchar(max) NULL
);
