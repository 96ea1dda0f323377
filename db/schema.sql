-- GARMEREL: database schema (T-SQL, plainest form) and the rows the program needs to start.
-- Tables and columns are those the checkout's SQL reads and writes (DAL, pages, handlers, models;
-- column names = model property names). Run statement by statement, separated by GO.
-- Conventions of the code: DeleteMark 1 = live row (queries filter DeleteMark=1), ids are Guid strings
-- unless the code never supplies them (then int IDENTITY).
-- The T1 school database tables (STU_MemberInfo, EXA_KS_INFO, ...) are in db/t1_schema.sql.

CREATE TABLE Automatic_certification (
    Automatic_certification_ID int IDENTITY(1,1) PRIMARY KEY,
    Type_Id nvarchar(50),
    Examination_Id nvarchar(50),
    Courseware_Id nvarchar(50),
    Certificate_Id nvarchar(50),
    Certificate_Name nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Base_AppendPhoto (
    AppendPhoto_ID nvarchar(50) PRIMARY KEY,
    AppendPhoto_Key nvarchar(max),
    AppendPhoto_Path nvarchar(max),
    AppendPhoto_Sort int DEFAULT 0,
    AppendPhoto_ObjID nvarchar(50),
    AppendPhot_CreateDate datetime,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Base_AppendProduct (
    AppendProduct_ID nvarchar(50) PRIMARY KEY,
    AppendProduct_Name nvarchar(max),
    AppendProduct_Specialty nvarchar(max),
    AppendProduct_Type nvarchar(max),
    AppendProduct_ClassCount int DEFAULT 0,
    AppendProduct_Photo nvarchar(max),
    AppendProduct_TeacherName nvarchar(max),
    AppendProduct_TeacherID nvarchar(50),
    AppendProduct_Discription nvarchar(max),
    AppendProduct_EndTime datetime,
    AppendProduct_Price decimal(18,2) DEFAULT 0,
    AppendProduct_Recommended nvarchar(max),
    AppendProduct_Unit nvarchar(max),
    AppendProduct_GlanceCount int DEFAULT 0,
    AppendProduct_GoodCount int DEFAULT 0,
    AppendProduct_BuyCount int DEFAULT 0,
    AppendProduct_CreateDate datetime,
    AppendProduct_City nvarchar(max),
    AppendProduct_Dispatching nvarchar(max),
    DeleteMark int DEFAULT 1,
    MoiveUrl nvarchar(max),
    TypeName nvarchar(max),
    mate nvarchar(max),
    AppendProduct_Url nvarchar(max),
    AppendProduct_UPDate datetime,
    Base_AppendProduct_OldPrice decimal(18,2) DEFAULT 0
)
GO

CREATE TABLE Base_AppendProductDetail (
    AppendProductDetail_ID nvarchar(50) PRIMARY KEY,
    AppendProduct_ID nvarchar(50),
    AppendProductDetail_OtherID nvarchar(50),
    AppendProductDetail_OtherName nvarchar(max),
    AppendProductDetail_Type nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Base_AppendProperty (
    Property_ID nvarchar(50) PRIMARY KEY,
    Property_Function nvarchar(max),
    Property_Control_ID nvarchar(50),
    Property_FunctionUrl nvarchar(max),
    Property_Name nvarchar(max),
    Property_Control_Type nvarchar(max),
    Property_Control_DataSource nvarchar(max),
    Property_Control_Length nvarchar(max),
    Property_Control_Maxlength nvarchar(max),
    Property_Control_Style nvarchar(max),
    Property_Control_Validator nvarchar(max),
    Property_Colspan nvarchar(max),
    Property_Event nvarchar(max),
    SortCode int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    CreateDate datetime,
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    ModifyDate datetime,
    ModifyUserId nvarchar(50),
    ModifyUserName nvarchar(max)
)
GO

CREATE TABLE Base_AppendPropertyInstance (
    PropertyInstance_ID nvarchar(50) PRIMARY KEY,
    Property_Control_ID nvarchar(50),
    PropertyInstance_Key nvarchar(max),
    PropertyInstance_Value nvarchar(max)
)
GO

CREATE TABLE Base_AppendShopWare (
    ShopWare_ID nvarchar(50) PRIMARY KEY,
    ShopWare_Name nvarchar(max),
    ShopWare_Unit nvarchar(max),
    ShopWare_Discription nvarchar(max),
    ShopWare_Type nvarchar(max),
    ShopWare_Photo nvarchar(max),
    ShopWare_CreateDate datetime,
    DeleteMark int DEFAULT 1,
    ShopWare_Dispatching int DEFAULT 0,
    ShopWare_City nvarchar(max),
    Count int DEFAULT 0,
    Cmoney decimal(18,2) DEFAULT 0,
    ShopWare_Price decimal(18,2) DEFAULT 0
)
GO

CREATE TABLE Base_FaceLog (
    Face_ID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    faceid nvarchar(50),
    ImgSrc nvarchar(max),
    faceDate datetime DEFAULT (getdate()),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Base_FrontMenu (
    Menu_Id nvarchar(50) PRIMARY KEY,
    ParentId nvarchar(50),
    Menu_Name nvarchar(max),
    Menu_Title nvarchar(max),
    Menu_Img nvarchar(max),
    NavigateUrl nvarchar(max),
    Target nvarchar(max),
    IsShow int DEFAULT 0,
    SortCode int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    CreateDate datetime DEFAULT (getdate()),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    ModifyDate datetime,
    ModifyUserId nvarchar(50),
    ModifyUserName nvarchar(max),
    Menu_Type int DEFAULT 0
)
GO

CREATE TABLE Base_Organization (
    Organization_ID nvarchar(50) PRIMARY KEY,
    Organization_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    ParentId nvarchar(50),
    CreateDate datetime DEFAULT (getdate()),
    Organization_Code nvarchar(50),
    SortCode int DEFAULT 0,
    Organization_Remark nvarchar(max)
)
GO

CREATE TABLE Base_pwdRetriev (
    namemd nvarchar(50) PRIMARY KEY,
    useremail nvarchar(max),
    useraccount nvarchar(max),
    retriveDate datetime DEFAULT (getdate()),
    effectime int DEFAULT 0
)
GO

CREATE TABLE Base_Reminder (
    ReminderID nvarchar(50) PRIMARY KEY,
    Title nvarchar(max),
    Message nvarchar(max),
    CountSql nvarchar(max),
    ContentSql nvarchar(max),
    NavigateUrl nvarchar(max),
    Target nvarchar(max),
    Remark nvarchar(max),
    Allow int DEFAULT 0,
    GroupAndUsers nvarchar(max),
    LockState int DEFAULT 0,
    Orders int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

-- 角色的菜单权限 (Roles_ID -> Menu_Id), 与 Base_UserRight (User_ID -> Menu_Id) 并列
CREATE TABLE Base_RoleRight (
    RoleRight_ID nvarchar(50) PRIMARY KEY,
    Roles_ID nvarchar(50),
    Menu_Id nvarchar(50),
    CreateDate datetime DEFAULT (getdate()),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max)
)
GO

CREATE TABLE Base_Roles (
    Roles_ID nvarchar(50) PRIMARY KEY,
    ParentId nvarchar(50),
    Roles_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    SortCode int DEFAULT 0,
    Organization_ID nvarchar(50),
    Organization_Name nvarchar(max),
    CreateDate datetime DEFAULT (getdate())
)
GO

CREATE TABLE Base_StaffOrganize (
    StaffOrganize_Id nvarchar(50) PRIMARY KEY,
    Organization_ID nvarchar(50),
    User_ID nvarchar(50),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    CreateDate datetime DEFAULT (getdate())
)
GO

-- 登录日志 (RM_UserInfo_Dal.SysLoginLog(account, status, address) 写入; 统计页读 User_Account, SYS_LOGINLOG_TIME)
CREATE TABLE Base_SysLoginlog (
    Sys_LoginLog_ID nvarchar(50) PRIMARY KEY,
    User_Account nvarchar(50),
    Owner_address nvarchar(max),
    SYS_LOGINLOG_IP nvarchar(50),
    SYS_LOGINLOG_STATUS nvarchar(50),
    SYS_LOGINLOG_TIME datetime DEFAULT (getdate())
)
GO

-- 主框架菜单 (RM_System_Dal.GetMenuHtml 读取; 同 Base_FrontMenu 的列). 用户的菜单 = Base_UserRight 的 Menu_Id 加上其角色在 Base_RoleRight 的 Menu_Id
CREATE TABLE Base_SysMenu (
    Menu_Id nvarchar(50) PRIMARY KEY,
    ParentId nvarchar(50),
    Menu_Name nvarchar(max),
    Menu_Title nvarchar(max),
    Menu_Img nvarchar(max),
    Menu_Type int DEFAULT 1,
    NavigateUrl nvarchar(max),
    Target nvarchar(max),
    IsShow int DEFAULT 0,
    SortCode int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    CreateDate datetime DEFAULT (getdate()),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    ModifyDate datetime,
    ModifyUserId nvarchar(50),
    ModifyUserName nvarchar(max)
)
GO

CREATE TABLE Base_UserGroup (
    UserGroup_ID nvarchar(50) PRIMARY KEY,
    ParentId nvarchar(50),
    UserGroup_Code nvarchar(50),
    UserGroup_Name nvarchar(max),
    UserGroup_Remark nvarchar(max),
    SortCode int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    CreateDate datetime DEFAULT (getdate()),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max)
)
GO

-- 用户. User_RoleType: 1 管理员, 2/4 教师/部门管理员 (只看本部门), 3 学员, 10 T1 学员; DeleteMark 1 正常, 2 待审核, 0 停用
CREATE TABLE Base_UserInfo (
    User_ID nvarchar(50) PRIMARY KEY,
    User_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    User_Account nvarchar(50),
    User_Photo nvarchar(max),
    User_RoleType int DEFAULT 3,
    User_Code nvarchar(max),
    Email nvarchar(max),
    User_Remark nvarchar(max),
    faceImg nvarchar(max),
    User_Pwd nvarchar(max),
    User_Sex nvarchar(50),
    Title nvarchar(max),
    Theme nvarchar(max),
    Question nvarchar(max),
    AnswerQuestion nvarchar(max),
    CreateDate datetime DEFAULT (getdate()),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    ModifyDate datetime,
    ModifyUserId nvarchar(50),
    ModifyUserName nvarchar(max),
    End_date datetime,
    Phone nvarchar(max),
    province nvarchar(max),
    city nvarchar(max),
    area nvarchar(max),
    faceid nvarchar(50),
    Start_date datetime,
    kemu nvarchar(max),
    User_vote int DEFAULT 0,
    User_show int DEFAULT 0
)
GO

CREATE TABLE Base_UserInfoUserGroup (
    UserInfoUserGroup_ID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    UserGroup_ID nvarchar(50),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    CreateDate datetime DEFAULT (getdate())
)
GO

CREATE TABLE Base_UserRight (
    UserRight_ID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    Menu_Id nvarchar(50),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    CreateDate datetime DEFAULT (getdate())
)
GO

CREATE TABLE Base_UserRole (
    UserRole_ID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    Roles_ID nvarchar(50),
    CreateUserId nvarchar(50),
    CreateUserName nvarchar(max),
    CreateDate datetime DEFAULT (getdate())
)
GO

-- 列表窗口的 SQL (WinForms.GetListHTML 按 SqlCode 读 TitleKey/TitleName/CountSql/ContentSql; ContentSql 里 @SqlWhere/@PageIndex/@PageSize 会被替换)
CREATE TABLE Base_WindowsSQL (
    WindowsSQL_ID nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    SqlCode nvarchar(50),
    SqlName nvarchar(max),
    TitleKey nvarchar(max),
    TitleName nvarchar(max),
    CountSql nvarchar(max),
    ContentSql nvarchar(max),
    Remark nvarchar(max),
    SortCode int DEFAULT 0,
    CreateDate datetime DEFAULT (getdate())
)
GO
-- 课件/学习/章节/资源库的列表定义 (WinForms.GetListHTML 按 SqlCode 读取; @SqlWhere 为页面拼的条件, @PageIndex/@PageSize 为分页)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jg-GLSNewList', 1, N'GLSNewList', N'新闻列表', N'N_ID', N'Mall_News', N'SELECT COUNT(1) FROM Mall_News WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 标题, 分类, 作者, 来源, 发布时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Mall_News.N_date DESC) AS RowNo, Mall_News.N_ID AS [KEY], Mall_News.N_title AS 标题, Mall_NewType.T_TypeName AS 分类, Mall_News.N_Author AS 作者, Mall_News.N_Source AS 来源, Mall_News.N_date AS 发布时间 FROM Mall_News LEFT JOIN Mall_NewType ON Mall_NewType.T_ID = Mall_News.N_type WHERE Mall_News.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jg-GLSList', 1, N'GLSList', N'其他信息列表', N'O_id', N'Mall_Other', N'SELECT COUNT(1) FROM Mall_Other WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 名称, 地址 FROM (SELECT ROW_NUMBER() OVER (ORDER BY O_id) AS RowNo, O_id AS [KEY], O_type AS 名称, url AS 地址 FROM Mall_Other WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jg-GetMall_AD', 1, N'GetMall_AD', N'广告列表', N'AD_ID', N'PRINOVIO_Mall_AD', N'SELECT COUNT(1) FROM PRINOVIO_Mall_AD WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 说明, 尺寸, 链接, 排序, 点击次数, 截止时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY AD_Order, AD_EndTime DESC) AS RowNo, AD_ID AS [KEY], AD_Explain AS 说明, AD_Size AS 尺寸, AD_Href AS 链接, AD_Order AS 排序, AD_VisitCount AS 点击次数, AD_EndTime AS 截止时间 FROM PRINOVIO_Mall_AD WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jg-Base_AppendProduct', 1, N'Base_AppendProduct', N'产品列表', N'AppendProduct_ID', N'Base_AppendProduct', N'SELECT COUNT(1) FROM Base_AppendProduct WHERE Deletemark=1 @SqlWhere', N'SELECT [KEY], 产品名称, 类别, 价格, 单位, 讲师, 更新时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY AppendProduct_CreateDate DESC) AS RowNo, AppendProduct_ID AS [KEY], AppendProduct_Name AS 产品名称, TypeName AS 类别, AppendProduct_Price AS 价格, AppendProduct_Unit AS 单位, AppendProduct_TeacherName AS 讲师, AppendProduct_UPDate AS 更新时间 FROM Base_AppendProduct WHERE Deletemark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-PRINOVIO_Courseware_List', 1, N'PRINOVIO_Courseware_List', N'课件列表', N'Courseware_CsID', N'PRINOVIO_Courseware', N'SELECT COUNT(1) FROM PRINOVIO_Courseware WHERE PRINOVIO_Courseware.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 课件名称, 课件分类, 讲师, 学时, 学分, 上传时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Courseware.Courseware_SortNo, PRINOVIO_Courseware.Courseware_CsUploadDate DESC) AS RowNo, PRINOVIO_Courseware.Courseware_CsID AS [KEY], PRINOVIO_Courseware.Courseware_CsName AS 课件名称, PRINOVIO_CoursewareType.CoursewareType_CtName AS 课件分类, PRINOVIO_Courseware.Courseware_CsTeacher AS 讲师, PRINOVIO_Courseware.Courseware_SumDate AS 学时, PRINOVIO_Courseware.Courseware_Xuefen AS 学分, PRINOVIO_Courseware.Courseware_CsUploadDate AS 上传时间 FROM PRINOVIO_Courseware LEFT JOIN PRINOVIO_CoursewareType ON PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Courseware.Courseware_CtId WHERE PRINOVIO_Courseware.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
-- 考试成绩/批改/考试记录的列表定义
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-CorrectExam_List', 1, N'CorrectExam_List', N'考试批改列表', N'Result_Id', N'PRINOVIO_Result', N'SELECT COUNT(1) FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 @SqlWhere', N'SELECT [KEY], Result_ResultToMember, 考生, 试卷名称, 得分, 是否通过, CreateDate FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Result.Result_CreateDate DESC) AS RowNo, PRINOVIO_Result.Result_Id AS [KEY], PRINOVIO_Result.Result_ResultToMember, PRINOVIO_Result.Result_ToUserName AS 考生, PRINOVIO_ExaminationPaper.Examination_Name AS 试卷名称, PRINOVIO_Result.Result_SumScore AS 得分, CASE PRINOVIO_Result.Result_IsThrough WHEN 1 THEN ''通过'' ELSE ''未通过'' END AS 是否通过, PRINOVIO_Result.Result_CreateDate AS CreateDate FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-CorrectExam_BusyworkList', 1, N'CorrectExam_BusyworkList', N'作业批改列表', N'Result_Id', N'PRINOVIO_Result', N'SELECT COUNT(1) FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 AND (PRINOVIO_ExaminationPaper.Examination_TypeName=''作业'' OR PRINOVIO_ExaminationPaper.Examination_EpTypeId=''fc87ba05-dac9-4ba5-8a2a-9e80292405fc'') @SqlWhere', N'SELECT [KEY], 学员, 作业名称, 得分, 是否通过, 提交时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Result.Result_CreateDate DESC) AS RowNo, PRINOVIO_Result.Result_Id AS [KEY], PRINOVIO_Result.Result_ToUserName AS 学员, PRINOVIO_ExaminationPaper.Examination_Name AS 作业名称, PRINOVIO_Result.Result_SumScore AS 得分, CASE PRINOVIO_Result.Result_IsThrough WHEN 1 THEN ''通过'' ELSE ''未通过'' END AS 是否通过, PRINOVIO_Result.Result_CreateDate AS 提交时间 FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 AND (PRINOVIO_ExaminationPaper.Examination_TypeName=''作业'' OR PRINOVIO_ExaminationPaper.Examination_EpTypeId=''fc87ba05-dac9-4ba5-8a2a-9e80292405fc'') @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-ExamHistory_List', 1, N'ExamHistory_List', N'我的考试记录', N'Result_Id', N'PRINOVIO_Result', N'SELECT COUNT(1) FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 @SqlWhere', N'SELECT [KEY], 试卷名称, 试卷类型, 得分, 正确率, 是否通过, 用时, 考试时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Result.Result_CreateDate DESC) AS RowNo, PRINOVIO_Result.Result_Id AS [KEY], PRINOVIO_ExaminationPaper.Examination_Name AS 试卷名称, PRINOVIO_ExaminationPaper.Examination_TypeName AS 试卷类型, PRINOVIO_Result.Result_SumScore AS 得分, PRINOVIO_Result.result_accuracy AS 正确率, CASE PRINOVIO_Result.Result_IsThrough WHEN 1 THEN ''通过'' ELSE ''未通过'' END AS 是否通过, PRINOVIO_Result.Result_AnswerTime AS 用时, PRINOVIO_Result.Result_CreateDate AS 考试时间 FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-PRINOVIO_StudetloginLog', 1, N'PRINOVIO_StudetloginLog', N'学员登录日志', N'Sys_LoginLog_ID', N'Base_SysLoginlog', N'SELECT COUNT(1) FROM Base_SysLoginlog WHERE @SqlWhere', N'SELECT [KEY], 登录账号, 姓名, 登录IP, 所在地区, 状态, 登录时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Base_SysLoginlog.SYS_LOGINLOG_TIME DESC) AS RowNo, Base_SysLoginlog.Sys_LoginLog_ID AS [KEY], Base_SysLoginlog.User_Account AS 登录账号, (SELECT MAX(Base_UserInfo.User_Name) FROM Base_UserInfo WHERE Base_UserInfo.User_Account = Base_SysLoginlog.User_Account) AS 姓名, Base_SysLoginlog.SYS_LOGINLOG_IP AS 登录IP, Base_SysLoginlog.Owner_address AS 所在地区, CASE Base_SysLoginlog.SYS_LOGINLOG_STATUS WHEN ''1'' THEN ''登录成功'' WHEN ''2'' THEN ''账号未启用'' ELSE ''登录失败'' END AS 状态, Base_SysLoginlog.SYS_LOGINLOG_TIME AS 登录时间 FROM Base_SysLoginlog WHERE @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-PRINOVIO_ExamCompetList', 1, N'PRINOVIO_ExamCompetList', N'考试竞赛列表', N'ExamCompet_Id', N'PRINOVIO_ExamCompet', N'SELECT COUNT(1) FROM PRINOVIO_ExamCompet WHERE PRINOVIO_ExamCompet.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 竞赛名称, 试卷, 开始时间, 结束时间, 参赛人数, 状态, 创建人 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_ExamCompet.SortIndex, PRINOVIO_ExamCompet.ExamCompet_PlanDate DESC) AS RowNo, PRINOVIO_ExamCompet.ExamCompet_Id AS [KEY], PRINOVIO_ExamCompet.ExamCompet_Name AS 竞赛名称, PRINOVIO_ExamCompet.Exam_Plan_ExamName AS 试卷, PRINOVIO_ExamCompet.ExamCompet_PlanStart AS 开始时间, PRINOVIO_ExamCompet.ExamCompet_PlanEnd AS 结束时间, PRINOVIO_ExamCompet.ExamCompet_SumUserCount AS 参赛人数, CASE PRINOVIO_ExamCompet.ExamCompet_State WHEN 1 THEN ''启用'' ELSE ''停用'' END AS 状态, PRINOVIO_ExamCompet.ExamCompet_Username AS 创建人 FROM PRINOVIO_ExamCompet WHERE PRINOVIO_ExamCompet.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-PRINOVIO_CompetResult', 1, N'PRINOVIO_CompetResult', N'竞赛成绩', N'Result_Id', N'PRINOVIO_Result', N'SELECT COUNT(1) FROM PRINOVIO_Result INNER JOIN PRINOVIO_ExamCompet ON PRINOVIO_ExamCompet.ExamCompet_Id = PRINOVIO_Result.Result_ExamPlanId LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 AND PRINOVIO_ExamCompet.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 名次, 竞赛名称, 试卷名称, 考生, 得分, 用时, 交卷时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Result.Result_SumScore DESC, PRINOVIO_Result.Result_AnswerTime) AS RowNo, RANK() OVER (PARTITION BY PRINOVIO_Result.Result_ExamPlanId, PRINOVIO_Result.Result_ExamId ORDER BY PRINOVIO_Result.Result_SumScore DESC) AS 名次, PRINOVIO_Result.Result_Id AS [KEY], PRINOVIO_ExamCompet.ExamCompet_Name AS 竞赛名称, PRINOVIO_ExaminationPaper.Examination_Name AS 试卷名称, PRINOVIO_Result.Result_ToUserName AS 考生, PRINOVIO_Result.Result_SumScore AS 得分, PRINOVIO_Result.Result_AnswerTime AS 用时, PRINOVIO_Result.Result_CreateDate AS 交卷时间 FROM PRINOVIO_Result INNER JOIN PRINOVIO_ExamCompet ON PRINOVIO_ExamCompet.ExamCompet_Id = PRINOVIO_Result.Result_ExamPlanId LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND PRINOVIO_Result.Result_State=0 AND PRINOVIO_ExamCompet.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-CS_SharesGroup', 1, N'CS_SharesGroup', N'课件附件汇总', N'Courseware_CsID', N'PRINOVIO_Courseware', N'SELECT COUNT(1) FROM (SELECT Shares_SaCsId FROM PRINOVIO_Shares WHERE DeleteMark=1 @SqlWhere GROUP BY Shares_SaCsId) g', N'SELECT [KEY], 课件名称, 附件数, 下载次数, 最近上传 FROM (SELECT ROW_NUMBER() OVER (ORDER BY g.last DESC) AS RowNo, g.Shares_SaCsId AS [KEY], c.Courseware_CsName AS 课件名称, g.n AS 附件数, g.d AS 下载次数, g.last AS 最近上传 FROM (SELECT Shares_SaCsId, COUNT(1) AS n, SUM(Shares_SaDownloadCount) AS d, MAX(Shares_SaShareDate) AS last FROM PRINOVIO_Shares WHERE DeleteMark=1 @SqlWhere GROUP BY Shares_SaCsId) g LEFT JOIN PRINOVIO_Courseware c ON c.Courseware_CsID = g.Shares_SaCsId) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-LearnToSet_List', 1, N'LearnToSet_List', N'学习设置', N'Set_ID', N'PRINOVIO_LearnToSet', N'SELECT COUNT(1) FROM PRINOVIO_LearnToSet WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 设置名称, 说明, 状态, 修改人, 修改时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Set_SortIndex) AS RowNo, Set_ID AS [KEY], Set_Name AS 设置名称, Set_Dis AS 说明, CASE Set_IsOpen WHEN 0 THEN ''开启'' ELSE ''关闭'' END AS 状态, Set_UserName AS 修改人, Set_CreateDate AS 修改时间 FROM PRINOVIO_LearnToSet WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb3-PRINOVIO_Schedule_List', 1, N'PRINOVIO_Schedule_List', N'学习进度', N'Schedule_ID', N'PRINOVIO_Schedule', N'SELECT COUNT(1) FROM PRINOVIO_Schedule WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 姓名, 课程名称, 学习时长, 学习进度, 最后学习时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Schedule_LastDate DESC) AS RowNo, Schedule_ID AS [KEY], USER_Name AS 姓名, Courseware_CsName AS 课程名称, Schedule_Time AS 学习时长, CASE WHEN CHARINDEX('','', Schedule_Process) = 0 THEN ''0%'' WHEN CONVERT(int, SUBSTRING(Schedule_Process, CHARINDEX('','', Schedule_Process) + 1, 20)) <= 0 OR CONVERT(int, LEFT(Schedule_Process, CHARINDEX('','', Schedule_Process) - 1)) >= CONVERT(int, SUBSTRING(Schedule_Process, CHARINDEX('','', Schedule_Process) + 1, 20)) THEN ''100%'' ELSE CONVERT(nvarchar(10), CONVERT(int, LEFT(Schedule_Process, CHARINDEX('','', Schedule_Process) - 1)) * 100 / CONVERT(int, SUBSTRING(Schedule_Process, CHARINDEX('','', Schedule_Process) + 1, 20))) + ''%'' END AS 学习进度, Schedule_LastDate AS 最后学习时间 FROM PRINOVIO_Schedule WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-PRINOVIO_ResourceLibraryList', 1, N'PRINOVIO_ResourceLibraryList', N'资源库', N'Resource_ID', N'PRINOVIO_ResourceLibrary', N'SELECT COUNT(1) FROM PRINOVIO_ResourceLibrary WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 资源名称, 分类, 格式, 上传人, 使用次数, 下载次数, 上传时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Resource_Date DESC) AS RowNo, Resource_ID + ''`'' + ISNULL(Resource_Url, '''') AS [KEY], Resource_Name AS 资源名称, Resource_TypeName AS 分类, Resource_FilePostfix AS 格式, Resource_UserName AS 上传人, Resource_UseCount AS 使用次数, Resource_DownCount AS 下载次数, Resource_Date AS 上传时间 FROM PRINOVIO_ResourceLibrary WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jg-MallCW', 1, N'MallCW', N'商城课件', N'Courseware_CsID', N'PRINOVIO_Courseware', N'SELECT COUNT(1) FROM PRINOVIO_Courseware WHERE PRINOVIO_Courseware.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 课件名称, 课件分类, 讲师, 价格, 原价, 学时, 上传时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Courseware.Courseware_SortNo, PRINOVIO_Courseware.Courseware_CsUploadDate DESC) AS RowNo, PRINOVIO_Courseware.Courseware_CsID AS [KEY], PRINOVIO_Courseware.Courseware_CsName AS 课件名称, PRINOVIO_CoursewareType.CoursewareType_CtName AS 课件分类, PRINOVIO_Courseware.Courseware_CsTeacher AS 讲师, PRINOVIO_Courseware.Courseware_Price AS 价格, PRINOVIO_Courseware.Courseware_OldPrice AS 原价, PRINOVIO_Courseware.Courseware_SumDate AS 学时, PRINOVIO_Courseware.Courseware_CsUploadDate AS 上传时间 FROM PRINOVIO_Courseware LEFT JOIN PRINOVIO_CoursewareType ON PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Courseware.Courseware_CtId WHERE PRINOVIO_Courseware.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jg-GetQADetail', 1, N'GetQADetail', N'问答回复', N'QADetail_Id', N'PRINOVIO_QADetail', N'SELECT COUNT(1) FROM PRINOVIO_QADetail WHERE DeleteMark IN (1,2) @SqlWhere', N'SELECT [KEY], 回复内容, 回复人, 回复时间, 采纳, 状态 FROM (SELECT ROW_NUMBER() OVER (ORDER BY QADetail_CrateDate DESC) AS RowNo, QADetail_Id AS [KEY], QADetail_Content AS 回复内容, QADetail_UserName AS 回复人, QADetail_CrateDate AS 回复时间, CASE QADetail_Take WHEN ''1'' THEN ''已采纳'' ELSE '''' END AS 采纳, CASE DeleteMark WHEN 2 THEN ''待审核'' ELSE ''已审核'' END AS 状态 FROM PRINOVIO_QADetail WHERE DeleteMark IN (1,2) @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-PRINOVIO_LearningModelList', 1, N'PRINOVIO_LearningModelList', N'学习模式', N'Learning_ID', N'PRINOVIO_LearningModel', N'SELECT COUNT(1) FROM PRINOVIO_LearningModel WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 模式名称 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Learning_Name) AS RowNo, Learning_ID AS [KEY], Learning_Name AS 模式名称 FROM PRINOVIO_LearningModel WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-InteractsSet_List', 1, N'InteractsSet_List', N'互动审核', N'Interacts_ItId', N'PRINOVIO_Interacts', N'SELECT COUNT(1) FROM PRINOVIO_Interacts WHERE PRINOVIO_Interacts.DeleteMark=2 @SqlWhere', N'SELECT [KEY], 课件名称, 互动内容, 发布人, 发布时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Interacts.Interacts_Datetime DESC) AS RowNo, PRINOVIO_Interacts.Interacts_ItId AS [KEY], PRINOVIO_Courseware.Courseware_CsName AS 课件名称, PRINOVIO_Interacts.Shares_AnswerContext AS 互动内容, PRINOVIO_Interacts.Interacts_AnswerName AS 发布人, PRINOVIO_Interacts.Interacts_Datetime AS 发布时间 FROM PRINOVIO_Interacts LEFT JOIN PRINOVIO_Courseware ON PRINOVIO_Courseware.Courseware_CsID = PRINOVIO_Interacts.Interacts_CsId WHERE PRINOVIO_Interacts.DeleteMark=2 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-PRINOVIO_Evaluation', 1, N'PRINOVIO_Evaluation', N'评价审核', N'Evaluation_ID', N'PRINOVIO_Evaluation', N'SELECT COUNT(1) FROM PRINOVIO_Evaluation WHERE DeleteMark=2 @SqlWhere', N'SELECT [KEY], 评价对象, 星级, 评价内容, 评价人, 评价时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Evaluation_Date DESC) AS RowNo, Evaluation_ID AS [KEY], Evaluation_TCName AS 评价对象, Evaluation_Star AS 星级, Evaluation_Content AS 评价内容, Evaluation_UserName AS 评价人, Evaluation_Date AS 评价时间 FROM PRINOVIO_Evaluation WHERE DeleteMark=2 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-PRINOVIO_ShenHe', 1, N'PRINOVIO_ShenHe', N'课件审核', N'Order_ID', N'Finance_Order', N'SELECT COUNT(1) FROM (SELECT Finance_Order.Order_ID, Finance_Order.Order_UserID AS user_id, Finance_OrderInfo.Product_Name, Finance_Order.Order_Date, Finance_Order.Order_UserName AS User_Name, Finance_Order.Order_Complete FROM Finance_Order INNER JOIN Finance_OrderInfo ON Finance_OrderInfo.Order_ID = Finance_Order.Order_ID INNER JOIN PRINOVIO_Courseware ON PRINOVIO_Courseware.Courseware_CsID = Finance_OrderInfo.Product_ID WHERE Finance_Order.DeleteMark=1 AND Finance_OrderInfo.DeleteMark=1) v WHERE 1=1 @SqlWhere', N'SELECT [KEY], 课件名称, 学员, 选课时间, 状态 FROM (SELECT ROW_NUMBER() OVER (ORDER BY v.Order_Complete, v.Order_Date DESC) AS RowNo, v.Order_ID AS [KEY], v.Product_Name AS 课件名称, v.User_Name AS 学员, v.Order_Date AS 选课时间, CASE v.Order_Complete WHEN 1 THEN ''已审核'' ELSE ''待审核'' END AS 状态 FROM (SELECT Finance_Order.Order_ID, Finance_Order.Order_UserID AS user_id, Finance_OrderInfo.Product_Name, Finance_Order.Order_Date, Finance_Order.Order_UserName AS User_Name, Finance_Order.Order_Complete FROM Finance_Order INNER JOIN Finance_OrderInfo ON Finance_OrderInfo.Order_ID = Finance_Order.Order_ID INNER JOIN PRINOVIO_Courseware ON PRINOVIO_Courseware.Courseware_CsID = Finance_OrderInfo.Product_ID WHERE Finance_Order.DeleteMark=1 AND Finance_OrderInfo.DeleteMark=1) v WHERE 1=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-GetNewSheHe', 1, N'GetNewSheHe', N'资讯审核', N'N_ID', N'Mall_News', N'SELECT COUNT(1) FROM Mall_News WHERE DeleteMark=2 @SqlWhere', N'SELECT [KEY], 标题, 分类, 作者, 来源, 提交时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Mall_News.N_date DESC) AS RowNo, Mall_News.N_ID AS [KEY], Mall_News.N_title AS 标题, Mall_NewType.T_TypeName AS 分类, Mall_News.N_Author AS 作者, Mall_News.N_Source AS 来源, Mall_News.N_date AS 提交时间 FROM Mall_News LEFT JOIN Mall_NewType ON Mall_NewType.T_ID = Mall_News.N_type WHERE Mall_News.DeleteMark=2 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb-PRINOVIO_Recorded2', 1, N'PRINOVIO_Recorded2', N'课件录像', N'Recorded_Id', N'PRINOVIO_Recorded2', N'SELECT COUNT(1) FROM PRINOVIO_Recorded2 WHERE DeleteMark=1 AND @SqlWhere', N'SELECT [KEY], 课件名称, 学员, 录制时间, 操作 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Recorded2.Recorded_AddDate DESC) AS RowNo, PRINOVIO_Recorded2.Recorded_Id AS [KEY], PRINOVIO_Courseware.Courseware_CsName AS 课件名称, Base_UserInfo.User_Name AS 学员, PRINOVIO_Recorded2.Recorded_AddDate AS 录制时间, ''<a target="_blank" href="/Training/Learn/LearnVide.aspx?Key='' + PRINOVIO_Recorded2.Recorded_Id + ''">播放</a>'' AS 操作 FROM PRINOVIO_Recorded2 LEFT JOIN Base_UserInfo ON Base_UserInfo.User_ID = PRINOVIO_Recorded2.userId LEFT JOIN PRINOVIO_Courseware ON PRINOVIO_Courseware.Courseware_CsID = PRINOVIO_Recorded2.LiveTelecast_Id WHERE PRINOVIO_Recorded2.DeleteMark=1 AND @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jd-PRINOVIO_Result', 1, N'PRINOVIO_Result', N'答卷统计', N'Result_ExamId', N'PRINOVIO_Result', N'SELECT COUNT(1) FROM (SELECT Result_ExamId FROM PRINOVIO_Result WHERE DeleteMark=1 AND @SqlWhere GROUP BY Result_ExamId) g', N'SELECT [KEY], 试卷名称, 答卷数, 通过数, 平均分, 最高分 FROM (SELECT ROW_NUMBER() OVER (ORDER BY MAX(PRINOVIO_Result.Result_CreateDate) DESC) AS RowNo, PRINOVIO_Result.Result_ExamId AS [KEY], MAX(PRINOVIO_ExaminationPaper.Examination_Name) AS 试卷名称, COUNT(1) AS 答卷数, SUM(CASE PRINOVIO_Result.Result_IsThrough WHEN 1 THEN 1 ELSE 0 END) AS 通过数, AVG(PRINOVIO_Result.Result_SumScore) AS 平均分, MAX(PRINOVIO_Result.Result_SumScore) AS 最高分 FROM PRINOVIO_Result LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_Result.Result_ExamId WHERE PRINOVIO_Result.DeleteMark=1 AND @SqlWhere GROUP BY PRINOVIO_Result.Result_ExamId) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jb2-PRINOVIO_ChapterPlan_List', 1, N'PRINOVIO_ChapterPlan_List', N'章节计划', N'CP_id', N'PRINOVIO_ChapterPlan', N'SELECT COUNT(1) FROM PRINOVIO_ChapterPlan WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 计划名称, 说明, 章节数, 开始时间, 结束时间, 创建人, 创建时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY CP_addDate DESC) AS RowNo, CP_id AS [KEY], CP_name AS 计划名称, CP_Describe AS 说明, (SELECT COUNT(1) FROM PRINOVIO_ChapterPlanChap WHERE PRINOVIO_ChapterPlanChap.CP_id = PRINOVIO_ChapterPlan.CP_id AND PRINOVIO_ChapterPlanChap.DeleteMark=1) AS 章节数, PlanStarData AS 开始时间, PlanEndData AS 结束时间, User_Name AS 创建人, CP_addDate AS 创建时间 FROM PRINOVIO_ChapterPlan WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO

-- 列表定义 (Base_WindowsSQL): 问卷、培训计划、证书、学分积分、自定义组
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-Questionnaire_List', 1, N'Questionnaire_List', N'问卷列表', N'Examination_EpId', N'PRINOVIO_ExaminationPaper', N'SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE DeleteMark = 1 AND Examination_EpTypeId = ''72f6cd82-430c-493b-baf2-b3fab2ab4d62'' @SqlWhere', N'SELECT [KEY], [问卷名称], [试题数], [答卷人数], [创建时间], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Examination_CreateDate DESC) AS RowNum, Examination_EpId AS [KEY], Examination_Name AS [问卷名称], Examination_QuestionCount AS [试题数], Examination_UseCount AS [答卷人数], Examination_CreateDate AS [创建时间], ''<a href="/Training/QuesNaire/Questionnaire_Form.aspx?ExamKey='' + Examination_EpId + ''">编辑</a>'' + '' '' + ''<a href="/Training/QuesNaire/Questionnaire_QueList.aspx?examId='' + Examination_EpId + ''">试题</a>'' + '' '' + ''<a target="_blank" href="/Training/QuesNaire/Questionnaire.aspx?HashKey='' + Examination_EpId + ''">答卷</a>'' + '' '' + ''<a href="/Training/QuesNaire/Questionnaire_UserList.aspx?HashKey='' + Examination_EpId + ''">答卷人</a>'' + '' '' + ''<a href="/Training/QuesNaire/QuesNaireStatistics.aspx?HashKey='' + Examination_EpId + ''">统计</a>'' + '' '' + ''<a href="javascript:void(0)" onclick="if(confirm(''''删除该问卷?'''')){var x=new XMLHttpRequest();x.open(''''POST'''',''''/Training/QuesNaire/DeleteQueNai.ashx'''',false);x.setRequestHeader(''''Content-Type'''',''''application/x-www-form-urlencoded'''');x.send(''''pV='' + Examination_EpId + '''''');location.reload();}">删除</a>'' AS [操作] FROM PRINOVIO_ExaminationPaper WHERE DeleteMark = 1 AND Examination_EpTypeId = ''72f6cd82-430c-493b-baf2-b3fab2ab4d62'' @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 1)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_QueNaiQuestion_List', 1, N'PRINOVIO_QueNaiQuestion_List', N'问卷试题', N'Questions_Id', N'PRINOVIO_Questions', N'SELECT COUNT(1) FROM PRINOVIO_ExamDetail INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_ExamDetail.ExamDetail_ExaminationId INNER JOIN PRINOVIO_Questions ON PRINOVIO_Questions.Questions_Id = PRINOVIO_ExamDetail.ExamDetail_QuestionsId LEFT JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId = PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_ExamDetail.DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [题目], [题型], [问卷], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_ExamDetail.ExamDetail_SortCode) AS RowNum, PRINOVIO_Questions.Questions_Id AS [KEY], PRINOVIO_Questions.Questions_Title AS [题目], PRINOVIO_QuestionTypes.QuestionTypes_Name AS [题型], PRINOVIO_ExaminationPaper.Examination_Name AS [问卷], ''<a href="/Training/QuesNaire/Questionnaire_QueForm.aspx?HashKey='' + PRINOVIO_Questions.Questions_Id + ''">编辑</a>'' AS [操作] FROM PRINOVIO_ExamDetail INNER JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_ExamDetail.ExamDetail_ExaminationId INNER JOIN PRINOVIO_Questions ON PRINOVIO_Questions.Questions_Id = PRINOVIO_ExamDetail.ExamDetail_QuestionsId LEFT JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId = PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_ExamDetail.DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 2)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_QueNaiLeft', 1, N'PRINOVIO_QueNaiLeft', N'问卷答卷人', N'PRINOVIO_QueNaiLeft_Id', N'PRINOVIO_QueNaiLeft', N'SELECT COUNT(1) FROM PRINOVIO_QueNaiLeft WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [答卷人], [电话], [QQ], [答卷时间], [答卷] FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_QueNaiLeft_CreateDate DESC) AS RowNum, PRINOVIO_QueNaiLeft_Id AS [KEY], PRINOVIO_QueNaiLeft_UserName AS [答卷人], Phone AS [电话], QQ AS [QQ], PRINOVIO_QueNaiLeft_CreateDate AS [答卷时间], ''<a target="_blank" href="/Training/QuesNaire/Questionnaire.aspx?HashKey='' + PRINOVIO_QueNaiLeft_ExamId + ''&amp;Left_id='' + PRINOVIO_QueNaiLeft_Id + ''">查看</a>'' AS [答卷] FROM PRINOVIO_QueNaiLeft WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 3)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_MyQuestion_List', 1, N'PRINOVIO_MyQuestion_List', N'我的问卷', N'Examination_EpId', N'PRINOVIO_ExaminationPaper', N'SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE DeleteMark = 1 AND Examination_EpTypeId = ''72f6cd82-430c-493b-baf2-b3fab2ab4d62'' @SqlWhere', N'SELECT [KEY], [问卷名称], [说明], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Examination_CreateDate DESC) AS RowNum, Examination_EpId AS [KEY], Examination_Name AS [问卷名称], ISNULL(Examination_Discription, '''') AS [说明], ''<a target="_blank" href="/Training/QuesNaire/Questionnaire.aspx?HashKey='' + Examination_EpId + ''">参与调查</a>'' AS [操作] FROM PRINOVIO_ExaminationPaper WHERE DeleteMark = 1 AND Examination_EpTypeId = ''72f6cd82-430c-493b-baf2-b3fab2ab4d62'' @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 4)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_AskVolume', 1, N'PRINOVIO_AskVolume', N'调查卷', N'AskVolume_ID', N'PRINOVIO_AskVolume', N'SELECT COUNT(1) FROM PRINOVIO_AskVolume WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [调查卷], [开始], [结束], [答卷数], [创建人] FROM (SELECT ROW_NUMBER() OVER (ORDER BY CreateTime DESC) AS RowNum, AskVolume_ID AS [KEY], AskVolume_Name AS [调查卷], AskVolume_Start AS [开始], AskVolume_End AS [结束], AskVolume_Count AS [答卷数], AskVolume_UserName AS [创建人] FROM PRINOVIO_AskVolume WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 5)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_Plan_List', 1, N'PRINOVIO_Plan_List', N'培训计划', N'PlanID', N'PRINOVIO_TrainingPlan', N'SELECT COUNT(1) FROM PRINOVIO_TrainingPlan WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [计划名称], [开始], [结束], [创建人], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY SortIndex, PlanAddData DESC) AS RowNum, PlanID AS [KEY], PlanName AS [计划名称], ISNULL(CONVERT(varchar(10), PlanStarData, 120), '''') AS [开始], ISNULL(CONVERT(varchar(10), PlanEndData, 120), '''') AS [结束], User_Name AS [创建人], ''<a href="/Training/plan/Plan_Form.aspx?key='' + PlanID + ''">编辑</a>'' + '' '' + ''<a href="/Training/plan/Plan_Reports.aspx?key='' + PlanID + ''">报告</a>'' AS [操作] FROM PRINOVIO_TrainingPlan WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 6)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_RaisePlan_List', 1, N'PRINOVIO_RaisePlan_List', N'培养计划', N'RaisePlanID', N'PRINOVIO_RaisePlan', N'SELECT COUNT(1) FROM PRINOVIO_RaisePlan WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [计划名称], [开始], [结束], [人数], [创建人], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY RaisePlanAddData DESC) AS RowNum, RaisePlanID AS [KEY], RaisePlanName AS [计划名称], ISNULL(CONVERT(varchar(10), RaisePlanStarData, 120), '''') AS [开始], ISNULL(CONVERT(varchar(10), RaisePlanEndData, 120), '''') AS [结束], RaiseUserNum AS [人数], User_Name AS [创建人], ''<a href="/Training/plan/RaisePlan_Form.aspx?key='' + RaisePlanID + ''">编辑</a>'' + '' '' + ''<a href="/Training/plan/RaisePlan_People.aspx?key='' + RaisePlanID + ''">报名人员</a>'' AS [操作] FROM PRINOVIO_RaisePlan WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 7)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-Certificate_List', 1, N'Certificate_List', N'证书', N'Certificate_Id', N'PRINOVIO_Certificate', N'SELECT COUNT(1) FROM PRINOVIO_Certificate WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [证书名称], [类型], [编号], [级别], [颁发机构], [持证人数], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Certificate_CreateDate DESC) AS RowNum, Certificate_Id AS [KEY], Certificate_Name AS [证书名称], ISNULL(Certificate_TypeName, '''') AS [类型], ISNULL(Certificate_Number, '''') AS [编号], ISNULL(Certificate_Level, '''') AS [级别], ISNULL(Certificate_Orgran, '''') AS [颁发机构], (SELECT COUNT(1) FROM PRINOVIO_CertificateUsers WHERE CertificateUsers_CertId = PRINOVIO_Certificate.Certificate_Id AND PRINOVIO_CertificateUsers.DeleteMark = 1) AS [持证人数], ''<a href="/Training/Certificate/CertificateForm.aspx?key='' + Certificate_Id + ''">编辑</a>'' + '' '' + ''<a href="/Training/Certificate/ImportUserForm.aspx?key='' + Certificate_Id + ''">导入持证人</a>'' AS [操作] FROM PRINOVIO_Certificate WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 8)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_CreditUserlist', 1, N'PRINOVIO_CreditUserlist', N'用户学分', N'User_ID', N'Base_UserInfo', N'SELECT COUNT(1) FROM Base_UserInfo aa WHERE aa.DeleteMark = 1 @SqlWhere1 ', N'SELECT [KEY], [姓名], [账号], [学分], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY aa.User_Account) AS RowNum, aa.User_ID AS [KEY], aa.User_Name AS [姓名], aa.User_Account AS [账号], ISNULL((SELECT SUM(Credit) FROM PRINOVIO_Credit WHERE PRINOVIO_Credit.User_ID = aa.User_ID AND PRINOVIO_Credit.DeleteMark = 1 @SqlWhere ), 0) AS [学分], ''<a href="/Training/Credit/Credit_Form.aspx?key='' + aa.User_ID + ''">加学分</a>'' AS [操作] FROM Base_UserInfo aa WHERE aa.DeleteMark = 1 @SqlWhere1 ) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 9)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_IntegraUserlist', 1, N'PRINOVIO_IntegraUserlist', N'用户积分', N'User_ID', N'Base_UserInfo', N'SELECT COUNT(1) FROM Base_UserInfo aa WHERE aa.DeleteMark = 1 @SqlWhere1 ', N'SELECT [KEY], [姓名], [账号], [积分], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY aa.User_Account) AS RowNum, aa.User_ID AS [KEY], aa.User_Name AS [姓名], aa.User_Account AS [账号], ISNULL((SELECT SUM(Integra) FROM PRINOVIO_Integra WHERE PRINOVIO_Integra.User_ID = aa.User_ID AND PRINOVIO_Integra.DeleteMark = 1 @SqlWhere ), 0) AS [积分], ''<a href="/Training/Credit/Integra_Form.aspx?key='' + aa.User_ID + ''">加积分</a>'' + '' '' + ''<a href="/Training/Credit/Integra_User.aspx?Key='' + aa.User_ID + ''">明细</a>'' AS [操作] FROM Base_UserInfo aa WHERE aa.DeleteMark = 1 @SqlWhere1 ) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 10)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_Integra_List', 1, N'PRINOVIO_Integra_List', N'积分明细', N'Integra_ID', N'PRINOVIO_Integra', N'SELECT COUNT(1) FROM PRINOVIO_Integra WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [积分], [说明], [时间], [操作人] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Integra_date DESC) AS RowNum, Integra_ID AS [KEY], Integra AS [积分], ISNULL(IntegraExplain, '''') AS [说明], Integra_date AS [时间], ISNULL(OperUserName, '''') AS [操作人] FROM PRINOVIO_Integra WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 11)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_XJ', 1, N'PRINOVIO_XJ', N'星级', N'ParamName', N'PRINOVIO_Param', N'SELECT COUNT(1) FROM PRINOVIO_Param WHERE ParamExplain = ''星级'' @SqlWhere', N'SELECT [KEY], [星级], [所需积分], [图标], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY CAST(ParamValue AS int)) AS RowNum, ParamName AS [KEY], ParamName AS [星级], ParamValue AS [所需积分], CASE WHEN ISNULL(ParamRemark, '''') = '''' THEN '''' ELSE ''<img height="24" src="'' + ParamRemark + ''" />'' END AS [图标], ''<a href="/Training/CreditRanking/Ranking_Form.aspx?_key='' + ParamName + ''">编辑</a>'' + '' '' + ''<a href="javascript:void(0)" onclick="if(confirm(''''删除该星级?'''')){var x=new XMLHttpRequest();x.open(''''GET'''',''''/Training/CreditRanking/DeleteRanking.ashx?key='''' + encodeURIComponent('''''' + ParamName + ''''''),false);x.send();location.reload();}">删除</a>'' AS [操作] FROM PRINOVIO_Param WHERE ParamExplain = ''星级'' @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 12)
GO
-- 列表定义结束: 问卷、培训计划、证书、学分积分、自定义组

-- 列表定义 (Base_WindowsSQL): 活动、作业评审
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_Campaign', 1, N'PRINOVIO_Campaign', N'活动', N'Campaign_Id', N'PRINOVIO_Campaign', N'SELECT COUNT(1) FROM PRINOVIO_Campaign WHERE Deletemark = 1 @SqlWhere', N'SELECT [KEY], [活动名称], [开始时间], [结束时间], [地点], [创建人], [操作] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Campaign_CreateTime DESC) AS RowNum, Campaign_Id AS [KEY], Campaign_Name AS [活动名称], Campaign_OpenTime AS [开始时间], Campaign_EndTime AS [结束时间], Campaign_Address AS [地点], Campaign_CreatePeople AS [创建人], ''<a href="/Training/Campaign/CampaignPeopleList.aspx?key='' + Campaign_Id + ''">人员</a> <a target="_blank" href="/Training/Campaign/PeopleCheck.aspx?key='' + Campaign_Id + ''">签到</a> <a target="_blank" href="/Training/Campaign/CampaignInfo.aspx?key='' + Campaign_Id + ''">详情</a>'' AS [操作] FROM PRINOVIO_Campaign WHERE Deletemark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_CampaignPeopleList', 1, N'PRINOVIO_CampaignPeopleList', N'活动人员', N'CampaignPeople_Id', N'PRINOVIO_CampaignPeople', N'SELECT COUNT(1) FROM PRINOVIO_CampaignPeople WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [手机号], [姓名], [性别], [单位], [签到], [签到时间], [备注] FROM (SELECT ROW_NUMBER() OVER (ORDER BY CampaignPeople_AddTime DESC) AS RowNum, CampaignPeople_Id AS [KEY], CampaignPeople_No AS [手机号], CampaignPeople_Name AS [姓名], CampaignPeople_sex AS [性别], CampaignPeople_Company AS [单位], CASE WHEN CampaignPeople_Flag = 1 THEN ''已签到'' ELSE ''未签到'' END AS [签到], CampaignPeople_CheckTime AS [签到时间], CampaignPeople_remark AS [备注] FROM PRINOVIO_CampaignPeople WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_Review', 1, N'PRINOVIO_Review', N'作业', N'PRINOVIO_Review_ID', N'PRINOVIO_Review', N'SELECT COUNT(1) FROM PRINOVIO_Review WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [作业名称], [作品属性], [上传开始], [上传结束], [评审日期], [创建人] FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Review_date DESC) AS RowNum, PRINOVIO_Review_ID AS [KEY], PRINOVIO_Review_Name AS [作业名称], (SELECT RWorksAttribute_name FROM PRINOVIO_Review_WA WHERE PRINOVIO_Review_WA.RWorksAttribute_id = PRINOVIO_Review.RWorksAttribute_id) AS [作品属性], PRINOVIO_Review_sudate AS [上传开始], PRINOVIO_Review_eudate AS [上传结束], PRINOVIO_Review_rdate AS [评审日期], User_Name AS [创建人] FROM PRINOVIO_Review WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_Review_WA', 1, N'PRINOVIO_Review_WA', N'作品属性', N'RWorksAttribute_id', N'PRINOVIO_Review_WA', N'SELECT COUNT(1) FROM PRINOVIO_Review_WA WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [名称], [格式], [大小] FROM (SELECT ROW_NUMBER() OVER (ORDER BY RWorksAttribute_name) AS RowNum, RWorksAttribute_id AS [KEY], RWorksAttribute_name AS [名称], RWorksAttribute_format AS [格式], RWorksAttribute_size AS [大小] FROM PRINOVIO_Review_WA WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
GO

INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-Teacher_UserList', 1, N'Teacher_UserList', N'教师的学员', N'User_ID', N'Base_UserInfo', N'SELECT COUNT(1) FROM Base_UserInfo WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [账号], [姓名], [手机], [邮箱] FROM (SELECT ROW_NUMBER() OVER (ORDER BY User_Account) AS RowNum, User_ID AS [KEY], User_Account AS [账号], User_Name AS [姓名], Phone AS [手机], Email AS [邮箱] FROM Base_UserInfo WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_Remind', 1, N'PRINOVIO_Remind', N'提醒', N'Rem_ID', N'PRINOVIO_Remind', N'SELECT COUNT(1) FROM PRINOVIO_Remind WHERE DeleteMark = 1 @SqlWhere', N'SELECT [KEY], [内容], [时间] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Rem_Date DESC) AS RowNum, Rem_ID AS [KEY], Rem_Context AS [内容], Rem_Date AS [时间] FROM PRINOVIO_Remind WHERE DeleteMark = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_ToolResultList', 1, N'PRINOVIO_ToolResultList', N'学员成绩', N'ToolResuSou_Id', N'PRINOVIO_ToolResuSou', N'SELECT COUNT(1) FROM PRINOVIO_ToolResuSou WHERE 1 = 1 @SqlWhere', N'SELECT [KEY], [考号], [姓名], [班级], [语文], [数学], [英语], [总分], [班名次], [校名次] FROM (SELECT ROW_NUMBER() OVER (ORDER BY ToolResuSou_SumResult DESC) AS RowNum, ToolResuSou_Id AS [KEY], ToolResuSou_ExamId AS [考号], ToolResuSou_Name AS [姓名], ToolResuSou_Class AS [班级], ToolResuSou_Chinese AS [语文], ToolResuSou_Math AS [数学], ToolResuSou_English AS [英语], ToolResuSou_SumResult AS [总分], ToolResuSou_ClassRanking AS [班名次], ToolResuSou_SchoolRanking AS [校名次] FROM PRINOVIO_ToolResuSou WHERE 1 = 1 @SqlWhere) T WHERE RowNum > (@PageIndex-1)*@PageSize AND RowNum <= @PageIndex*@PageSize ORDER BY RowNum', 0)
-- 直播评价列表 (/LiveTelecast/StuReview_List.aspx): 学员对直播的评分和评语; Student_id 为学员 ID 或 "直播ID-学员ID"
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-PRINOVIO_StuReviewList', 1, N'PRINOVIO_StuReviewList', N'直播评价', N'StuReview_ID', N'PRINOVIO_StuReview', N'SELECT COUNT(1) FROM PRINOVIO_StuReview WHERE PRINOVIO_StuReview.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 直播, 讲师, 学员, 评分, 评语, 评价时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_StuReview.CreateDate DESC) AS RowNo, PRINOVIO_StuReview.StuReview_ID AS [KEY], PRINOVIO_LiveTelecast.LiveTelecast_Name AS 直播, PRINOVIO_LiveTelecast.LiveTelecast_Teacher AS 讲师, ISNULL(Base_UserInfo.User_Name, PRINOVIO_StuReview.Student_id) AS 学员, PRINOVIO_StuReview.score AS 评分, PRINOVIO_StuReview.Review AS 评语, PRINOVIO_StuReview.CreateDate AS 评价时间 FROM PRINOVIO_StuReview LEFT JOIN PRINOVIO_LiveTelecast ON PRINOVIO_LiveTelecast.LiveTelecast_Id = PRINOVIO_StuReview.LiveTelecast_ID LEFT JOIN Base_UserInfo ON Base_UserInfo.User_ID = PRINOVIO_StuReview.Student_id OR PRINOVIO_StuReview.Student_id = PRINOVIO_StuReview.LiveTelecast_ID + ''-'' + Base_UserInfo.User_ID WHERE PRINOVIO_StuReview.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
-- 财务流水 (/Finance/Finflow_List.aspx): 充值卡充值、订单等记到 Finance_Account 的每一笔; 条件用 Member_ID / UserName / Account_Date
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-FinUser_Accout', 1, N'FinUser_Accout', N'财务流水', N'Account_ID', N'Finance_Account', N'SELECT COUNT(1) FROM Finance_Account WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 类型, 会员卡, 现金, POS, 订单, 操作人, 日期, 说明 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Finance_Account.Account_Date DESC) AS RowNo, Finance_Account.Account_ID AS [KEY], Finance_Account.Account_Type AS 类型, Finance_Account.Account_VIP AS 会员卡, Finance_Account.Account_Cash AS 现金, Finance_Account.Account_POS AS POS, Finance_Account.Account_OrderID AS 订单, Finance_Account.UserName AS 操作人, Finance_Account.Account_Date AS 日期, Finance_Account.Account_Explain AS 说明 FROM Finance_Account WHERE Finance_Account.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
-- 学员订单明细 (/Finance/FinStuList.aspx?orderid=&userid=): 条件为 c.Order_ID 与会员 Member_ID
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'wsql-FinUser_info', 1, N'FinUser_info', N'学员订单明细', N'OrderInfo_ID', N'Finance_OrderInfo', N'SELECT COUNT(1) FROM Finance_OrderInfo c LEFT JOIN Finance_Order o ON o.order_id = c.Order_ID LEFT JOIN Member_Main ON Member_Main.Member_ID = o.Order_MemberID WHERE c.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 订单号, 商品, 类别, 单价, 数量, 金额, 会员, 下单时间 FROM (SELECT ROW_NUMBER() OVER (ORDER BY c.OrderInfo_ID) AS RowNo, c.OrderInfo_ID AS [KEY], c.Order_ID AS 订单号, c.Product_Name AS 商品, c.Product_Type AS 类别, c.Product_Price AS 单价, c.Product_Number AS 数量, c.Product_ZPrice AS 金额, Base_UserInfo.User_Name AS 会员, o.Order_Date AS 下单时间 FROM Finance_OrderInfo c LEFT JOIN Finance_Order o ON o.order_id = c.Order_ID LEFT JOIN Member_Main ON Member_Main.Member_ID = o.Order_MemberID LEFT JOIN Base_UserInfo ON Base_UserInfo.User_ID = o.Order_MemberID WHERE c.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO

-- 列表定义 (Base_WindowsSQL): 题库、试卷、考试计划、自定义考试
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-Question_List2', 1, N'Question_List2', N'试题列表', N'Questions_Id', N'PRINOVIO_Questions', N'SELECT COUNT(1) FROM PRINOVIO_Questions WHERE PRINOVIO_Questions.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 题目, 题型, 分数, 标签, 创建人, 创建时间, 操作 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_Questions.Questions_SourceToDate DESC) AS RowNo, PRINOVIO_Questions.Questions_Id AS [KEY], PRINOVIO_Questions.Questions_Title AS 题目, PRINOVIO_QuestionTypes.QuestionTypes_Name AS 题型, PRINOVIO_Questions.Questions_DefaultScore AS 分数, ISNULL(PRINOVIO_Questions.Questions_Tags, '''') AS 标签, PRINOVIO_Questions.Questions_SourceToMember AS 创建人, PRINOVIO_Questions.Questions_SourceToDate AS 创建时间, ''<a href="/Training/TrainingTest/Questions_Tags.aspx?key='' + PRINOVIO_Questions.Questions_Id + ''">标签</a>'' AS 操作 FROM PRINOVIO_Questions LEFT JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId = PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-Question_List', 1, N'Question_List', N'试卷试题/知识点试题', N'Questions_Id', N'PRINOVIO_Questions', N'SELECT COUNT(1) FROM PRINOVIO_Questions LEFT JOIN PRINOVIO_ExamDetail ON PRINOVIO_ExamDetail.ExamDetail_QuestionsId = PRINOVIO_Questions.Questions_Id LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_ExamDetail.ExamDetail_ExaminationId WHERE PRINOVIO_Questions.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 题目, 题型, 分数, 试卷, 标签, 操作 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_ExamDetail.ExamDetail_SortCode, PRINOVIO_Questions.Questions_SourceToDate DESC) AS RowNo, PRINOVIO_Questions.Questions_Id AS [KEY], PRINOVIO_Questions.Questions_Title AS 题目, PRINOVIO_QuestionTypes.QuestionTypes_Name AS 题型, ISNULL(PRINOVIO_ExamDetail.ExamDetail_Fen, PRINOVIO_Questions.Questions_DefaultScore) AS 分数, ISNULL(PRINOVIO_ExaminationPaper.Examination_Name, '''') AS 试卷, ISNULL(PRINOVIO_Questions.Questions_Tags, '''') AS 标签, ''<a href="/Training/TrainingTest/Questions_Tags.aspx?key='' + PRINOVIO_Questions.Questions_Id + ''">标签</a>'' AS 操作 FROM PRINOVIO_Questions LEFT JOIN PRINOVIO_ExamDetail ON PRINOVIO_ExamDetail.ExamDetail_QuestionsId = PRINOVIO_Questions.Questions_Id LEFT JOIN PRINOVIO_ExaminationPaper ON PRINOVIO_ExaminationPaper.Examination_EpId = PRINOVIO_ExamDetail.ExamDetail_ExaminationId LEFT JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId = PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-ExaminationPaper_List', 1, N'ExaminationPaper_List', N'试卷列表', N'Examination_EpId', N'PRINOVIO_ExaminationPaper', N'SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE PRINOVIO_ExaminationPaper.DeleteMark=1 AND ISNULL(PRINOVIO_ExaminationPaper.Examination_EpTypeId, '''')<>''72f6cd82-430c-493b-baf2-b3fab2ab4d62'' @SqlWhere', N'SELECT [KEY], 试卷名称, 试卷类型, 题数, 总分, 及格分, 时长, 创建时间, 操作 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_ExaminationPaper.Examination_CreateDate DESC) AS RowNo, PRINOVIO_ExaminationPaper.Examination_EpId AS [KEY], PRINOVIO_ExaminationPaper.Examination_Name AS 试卷名称, PRINOVIO_ExaminationPaper.Examination_TypeName AS 试卷类型, PRINOVIO_ExaminationPaper.Examination_QuestionCount AS 题数, PRINOVIO_ExaminationPaper.Examination_SumScore AS 总分, PRINOVIO_ExaminationPaper.Examination_PassScore AS 及格分, PRINOVIO_ExaminationPaper.Examination_QuestionDate AS 时长, PRINOVIO_ExaminationPaper.Examination_CreateDate AS 创建时间, ''<a href="/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey='' + PRINOVIO_ExaminationPaper.Examination_EpId + ''">编辑</a> <a href="/Training/TrainingTest/Question_List.aspx?examId='' + PRINOVIO_ExaminationPaper.Examination_EpId + ''">试题</a> <a href="/Training/TrainingTest/EditQuestionByExam.aspx?exKey='' + PRINOVIO_ExaminationPaper.Examination_EpId + ''">修改试题</a> <a target="_blank" href="/Training/Exam/ExamPrint.aspx?HashKey='' + PRINOVIO_ExaminationPaper.Examination_EpId + ''">预览</a> <a href="/Training/TrainingTest/ExaminationPaper_StrategyForm.aspx?ExamKey='' + PRINOVIO_ExaminationPaper.Examination_EpId + ''">成绩策略</a> <a href="/Training/Exam/CorrectExam_Import.aspx?ExamKey='' + PRINOVIO_ExaminationPaper.Examination_EpId + ''&amp;passmark='' + CONVERT(nvarchar(20), PRINOVIO_ExaminationPaper.Examination_PassScore) + ''">成绩导入</a>'' AS 操作 FROM PRINOVIO_ExaminationPaper WHERE PRINOVIO_ExaminationPaper.DeleteMark=1 AND ISNULL(PRINOVIO_ExaminationPaper.Examination_EpTypeId, '''')<>''72f6cd82-430c-493b-baf2-b3fab2ab4d62'' @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-PRINOVIO_ExamPlanList', 1, N'PRINOVIO_ExamPlanList', N'考试计划', N'ExamPlan_Id', N'PRINOVIO_ExamPlan', N'SELECT COUNT(1) FROM PRINOVIO_ExamPlan WHERE PRINOVIO_ExamPlan.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 计划名称, 试卷, 开始时间, 结束时间, 状态, 应考人次, 已考人次, 创建人, 操作 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_ExamPlan.SortIndex, PRINOVIO_ExamPlan.ExamPlan_PlanDate DESC) AS RowNo, PRINOVIO_ExamPlan.ExamPlan_Id AS [KEY], PRINOVIO_ExamPlan.ExamPlan_Name AS 计划名称, PRINOVIO_ExamPlan.Exam_Plan_ExamName AS 试卷, ISNULL(CONVERT(varchar(16), PRINOVIO_ExamPlan.ExamPlan_PlanStart, 120), '''') AS 开始时间, ISNULL(CONVERT(varchar(16), PRINOVIO_ExamPlan.ExamPlan_PlanEnd, 120), '''') AS 结束时间, CASE PRINOVIO_ExamPlan.ExamPlan_State WHEN 1 THEN ''启用'' ELSE ''停用'' END AS 状态, PRINOVIO_ExamPlan.ExamPlan_SumUserCount AS 应考人次, PRINOVIO_ExamPlan.ExamPlan_EndUserCount AS 已考人次, PRINOVIO_ExamPlan.ExamPlan_Username AS 创建人, ''<a href="/Training/ExamPlan/ExamPlan_Form.aspx?key='' + PRINOVIO_ExamPlan.ExamPlan_Id + ''">编辑</a> <a href="/Training/ExamPlan/ExamPlan_ListDetail.aspx?epid='' + PRINOVIO_ExamPlan.ExamPlan_Id + ''">试卷</a> <a href="/Training/ExamPlan/ExamPlan_List.aspx?action=delete&planid='' + PRINOVIO_ExamPlan.ExamPlan_Id + ''" onclick="return confirm(''''删除该考试计划?'''')">删除</a>'' AS 操作 FROM PRINOVIO_ExamPlan WHERE PRINOVIO_ExamPlan.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-GetPlanExam', 1, N'GetPlanExam', N'考试计划的试卷', N'Examination_EpId', N'PRINOVIO_ExaminationPaper', N'SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 试卷名称, 试卷类型, 题数, 总分, 及格分, 时长 FROM (SELECT ROW_NUMBER() OVER (ORDER BY Examination_Name) AS RowNo, Examination_EpId AS [KEY], Examination_Name AS 试卷名称, Examination_TypeName AS 试卷类型, Examination_QuestionCount AS 题数, Examination_SumScore AS 总分, Examination_PassScore AS 及格分, Examination_QuestionDate AS 时长 FROM PRINOVIO_ExaminationPaper WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-CustomExam_List', 1, N'CustomExam_List', N'自定义考试', N'CustomExam_ID', N'PRINOVIO_CustomExam', N'SELECT COUNT(1) FROM PRINOVIO_CustomExam WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], 名称, 说明, 试卷数, 创建时间, 操作 FROM (SELECT ROW_NUMBER() OVER (ORDER BY CreateDate DESC) AS RowNo, CustomExam_ID AS [KEY], CustomName AS 名称, ISNULL(Customdes, '''') AS 说明, (SELECT COUNT(1) FROM PRINOVIO_Exam_Custom WHERE PRINOVIO_Exam_Custom.CustomExam_Id = PRINOVIO_CustomExam.CustomExam_ID) AS 试卷数, CreateDate AS 创建时间, ''<a href="/Training/ExamPlan/CustomExam_Form.aspx?key='' + CustomExam_ID + ''">编辑</a>'' AS 操作 FROM PRINOVIO_CustomExam WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'jc-ExamSchedule_List', 1, N'ExamSchedule_List', N'考试进度', N'ExamPlan_Id', N'PRINOVIO_ExamPlan', N'SELECT COUNT(1) FROM PRINOVIO_ExamPlan WHERE PRINOVIO_ExamPlan.DeleteMark=1 @SqlWhere', N'SELECT [KEY], 计划名称, 试卷, 进度, 创建人 FROM (SELECT ROW_NUMBER() OVER (ORDER BY PRINOVIO_ExamPlan.ExamPlan_PlanDate DESC) AS RowNo, PRINOVIO_ExamPlan.ExamPlan_Id AS [KEY], PRINOVIO_ExamPlan.ExamPlan_Name AS 计划名称, PRINOVIO_ExamPlan.Exam_Plan_ExamName AS 试卷, ''<script>getprogress('' + CONVERT(varchar(10), ISNULL(PRINOVIO_ExamPlan.ExamPlan_EndUserCount, 0)) + '','' + CONVERT(varchar(10), ISNULL(PRINOVIO_ExamPlan.ExamPlan_SumUserCount, 0)) + '')</script>'' AS 进度, PRINOVIO_ExamPlan.ExamPlan_Username AS 创建人 FROM PRINOVIO_ExamPlan WHERE PRINOVIO_ExamPlan.DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize ORDER BY RowNo', 0)
GO

-- 可配置表单的字段 (WinForms.GetInput, 模型 GARMEREL.Busines.Model.WindowsStyle)
CREATE TABLE Base_WindowsStyle (
    ID int IDENTITY(1,1) PRIMARY KEY,
    WindowName nvarchar(max),
    WUser nvarchar(max),
    WSort int DEFAULT 0,
    wName nvarchar(max),
    WText nvarchar(max),
    WType nvarchar(max),
    WDisplay int DEFAULT 0,
    WRequired int DEFAULT 0,
    WValue nvarchar(max),
    WStyle nvarchar(max),
    WDisable int DEFAULT 0,
    WTool int DEFAULT 0,
    WSystem int DEFAULT 0
)
GO
-- 会员表单 (Member/Member_From.aspx, 表单 Member_Main, 用户标记 <1001>) 的字段 和 会员列表 (Member/Member_List.aspx) 的列表定义
INSERT INTO Base_WindowsStyle (WindowName, WUser, WSort, wName, WText, WType, WDisplay, WRequired, WValue, WStyle, WDisable) VALUES (N'Member_Main', N'<1001>', 1, N'Member_CODE', N'会员编号', N'string', 1, 1, N'', N'', 0)
INSERT INTO Base_WindowsStyle (WindowName, WUser, WSort, wName, WText, WType, WDisplay, WRequired, WValue, WStyle, WDisable) VALUES (N'Member_Main', N'<1001>', 2, N'Member_Name', N'姓名', N'string', 1, 0, N'', N'', 0)
INSERT INTO Base_WindowsStyle (WindowName, WUser, WSort, wName, WText, WType, WDisplay, WRequired, WValue, WStyle, WDisable) VALUES (N'Member_Main', N'<1001>', 3, N'Member_SEX', N'性别', N'下拉菜单', 1, 1, N'男|女', N'', 0)
INSERT INTO Base_WindowsStyle (WindowName, WUser, WSort, wName, WText, WType, WDisplay, WRequired, WValue, WStyle, WDisable) VALUES (N'Member_Main', N'<1001>', 4, N'Member_Phone1', N'电话', N'string', 1, 1, N'', N'', 0)
INSERT INTO Base_WindowsStyle (WindowName, WUser, WSort, wName, WText, WType, WDisplay, WRequired, WValue, WStyle, WDisable) VALUES (N'Member_Main', N'<1001>', 5, N'Member_Email', N'邮箱', N'string', 1, 1, N'', N'', 0)
INSERT INTO Base_WindowsSQL (WindowsSQL_ID, DeleteMark, SqlCode, SqlName, TitleKey, TitleName, CountSql, ContentSql, SortCode) VALUES (N'ja-Member_Member_List', 1, N'Member_Member_List', N'会员列表', N'Member_ID', N'Member_Main', N'SELECT COUNT(1) FROM Member_Main WHERE DeleteMark=1 @SqlWhere', N'SELECT [KEY], [会员编号], [姓名], [性别], [电话], [邮箱], [登记人], [登记时间] FROM (SELECT ROW_NUMBER() OVER (ORDER BY Member_DATE DESC) AS RowNo, Member_ID AS [KEY], Member_CODE AS [会员编号], Member_Name AS [姓名], Member_SEX AS [性别], Member_Phone1 AS [电话], Member_Email AS [邮箱], UserName AS [登记人], Member_DATE AS [登记时间] FROM Member_Main WHERE DeleteMark=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize', 0)
GO

CREATE TABLE Finance_Account (
    Account_ID nvarchar(50) PRIMARY KEY,
    Account_Code nvarchar(max),
    Account_Type nvarchar(max),
    Account_Cash decimal(18,2) DEFAULT 0,
    Account_POS decimal(18,2) DEFAULT 0,
    Account_VIP decimal(18,2) DEFAULT 0,
    Account_OrderID nvarchar(50),
    Member_ID nvarchar(50),
    UserID nvarchar(50),
    UserName nvarchar(max),
    Account_Date datetime DEFAULT (getdate()),
    Account_Explain nvarchar(max),
    Account_State int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Finance_card (
    Card_ID nvarchar(50) PRIMARY KEY,
    Card_BatchNum nvarchar(50),
    Card_Pwd nvarchar(max),
    Card_MarkCount int DEFAULT 0,
    Card_EndTime int DEFAULT 0,
    Card_Money decimal(18,2) DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Finance_cardRight (
    Card_Rid nvarchar(50) PRIMARY KEY,
    Othid nvarchar(50),
    OthName nvarchar(max),
    Card_BatchNum nvarchar(50),
    OthDis nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Finance_Order (
    order_id nvarchar(50) PRIMARY KEY,
    Order_UserID nvarchar(50),
    Order_Complete int DEFAULT 0,
    Order_MemberID nvarchar(50),
    Order_UserName nvarchar(max),
    Order_Date datetime DEFAULT (getdate()),
    Order_Together decimal(18,2) DEFAULT 0,
    Order_Discount decimal(18,2) DEFAULT 0,
    Order_Preferential decimal(18,2) DEFAULT 0,
    Order_Pay decimal(18,2) DEFAULT 0,
    Order_Cash decimal(18,2) DEFAULT 0,
    Order_POS decimal(18,2) DEFAULT 0,
    Order_VIP decimal(18,2) DEFAULT 0,
    Order_SmallChange decimal(18,2) DEFAULT 0,
    Register_ID nvarchar(50),
    DeleteMark int DEFAULT 1,
    Order_Net decimal(18,2) DEFAULT 0,
    Order_Address nvarchar(max),
    Order_Phone nvarchar(max)
)
GO

CREATE TABLE Finance_OrderInfo (
    OrderInfo_ID int IDENTITY(1,1) PRIMARY KEY,
    Order_ID nvarchar(50),
    Product_ID nvarchar(50),
    DeleteMark int DEFAULT 1,
    Product_Name nvarchar(max),
    Product_Type nvarchar(max),
    Product_Unit nvarchar(max),
    Product_Price decimal(18,2) DEFAULT 0,
    Product_Number int DEFAULT 0,
    Product_ZPrice decimal(18,2) DEFAULT 0,
    Product_Remarks nvarchar(max),
    Order_Postage decimal(18,2) DEFAULT 0,
    Order_EndTime datetime,
    Append_ProductID nvarchar(50),
    Order_Category nvarchar(max)
)
GO

CREATE TABLE jb_config (
    cid nvarchar(50) PRIMARY KEY,
    exam_time int DEFAULT 0,
    zbNum int DEFAULT 0,
    jbNum int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    con_Remarks nvarchar(max),
    StartTime datetime,
    EndTime datetime
)
GO

CREATE TABLE jb_Currency (
    currency_id nvarchar(50) PRIMARY KEY,
    currency_name nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE jb_ExaminationPaper (
    Examination_EpId nvarchar(50) PRIMARY KEY,
    Examination_CreateDate datetime,
    Examination_PassScore int DEFAULT 0,
    Examination_SumScore int DEFAULT 0,
    Examination_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    Examination_QuestionDate int DEFAULT 0,
    Examination_Spell nvarchar(max),
    Examination_Discription nvarchar(max),
    Examination_UserName nvarchar(max),
    Examination_UserID nvarchar(50)
)
GO

CREATE TABLE jb_Features (
    feat_id nvarchar(50) PRIMARY KEY,
    feat_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    FeatSort int DEFAULT 0,
    Currency_id nvarchar(50)
)
GO

CREATE TABLE jb_info (
    info_id nvarchar(50) PRIMARY KEY,
    info_Num nvarchar(max),
    currency_id nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE jb_Options (
    option_ID nvarchar(50) PRIMARY KEY,
    feat_id nvarchar(50),
    option1 nvarchar(max),
    option2 nvarchar(max),
    option3 nvarchar(max),
    option4 nvarchar(max),
    option5 nvarchar(max),
    option6 nvarchar(max),
    option7 nvarchar(max),
    option8 nvarchar(max),
    option9 nvarchar(max),
    option10 nvarchar(max),
    option11 nvarchar(max),
    option12 nvarchar(max),
    option13 nvarchar(max),
    option14 nvarchar(max),
    option15 nvarchar(max),
    option16 nvarchar(max),
    DeleteMark int DEFAULT 1,
    Questions_QtId nvarchar(50)
)
GO

CREATE TABLE jb_Questions (
    Questions_Id nvarchar(50) PRIMARY KEY,
    info_id nvarchar(50),
    DeleteMark int DEFAULT 1,
    option_ID nvarchar(50),
    Questions_answer nvarchar(max),
    Questions_DefaultScore float DEFAULT 0,
    Questions_SourceToMember nvarchar(max),
    Questions_SourceToDate datetime
)
GO

CREATE TABLE jb_Result (
    Result_Id nvarchar(50) PRIMARY KEY,
    Result_SumScore int DEFAULT 0,
    Result_IsThrough int DEFAULT 0,
    Result_CreateDate datetime,
    Result_ResultToMember nvarchar(max),
    Result_ToUserName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE jb_resultexam (
    resexam_id nvarchar(50) PRIMARY KEY,
    Result_Id nvarchar(50),
    zbNum int DEFAULT 0,
    jbNum int DEFAULT 0,
    jbNumStr nvarchar(max),
    wzNumStr nvarchar(max),
    wzInfo nvarchar(max),
    bzNumStr nvarchar(max),
    bzInfo nvarchar(max),
    cbNumStr nvarchar(max),
    cbInfo nvarchar(max),
    Result_CreateDate datetime,
    DeleteMark int DEFAULT 1,
    examNum nvarchar(max),
    bzProp nvarchar(max)
)
GO

CREATE TABLE Mall_Links (
    id nvarchar(50) PRIMARY KEY,
    title nvarchar(max),
    link nvarchar(max),
    Sort int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE Mall_News (
    N_ID int IDENTITY(1,1) PRIMARY KEY,
    N_title nvarchar(max),
    N_cantent nvarchar(max),
    N_date datetime DEFAULT (getdate()),
    N_Author nvarchar(max),
    N_Source nvarchar(max),
    N_Number int DEFAULT 0,
    N_type int DEFAULT 0,
    N_p nvarchar(max),
    N_pman nvarchar(max),
    N_fj nvarchar(max),
    DeleteMark int DEFAULT 1,
    url nvarchar(max),
    N_img nvarchar(max),
    N_Recommend int DEFAULT 0,
    mate nvarchar(max)
)
GO

CREATE TABLE Mall_NewType (
    T_ID int IDENTITY(1,1) PRIMARY KEY,
    T_FID int DEFAULT 0,
    T_TypeName nvarchar(max),
    DeleteMark int DEFAULT 1,
    Sort int DEFAULT 0
)
GO

CREATE TABLE Mall_Other (
    O_id int IDENTITY(1,1) PRIMARY KEY,
    O_type nvarchar(max),
    O_content nvarchar(max),
    DeleteMark int DEFAULT 1,
    mate nvarchar(max),
    url nvarchar(max)
)
GO

CREATE TABLE Member_Main (
    Member_ID nvarchar(50) PRIMARY KEY,
    Member_CODE nvarchar(max),
    Member_Name nvarchar(max),
    PYSimple nvarchar(max),
    Member_ICID nvarchar(50),
    Member_PWD nvarchar(max),
    Member_DATE datetime DEFAULT (getdate()),
    Member_Birthday datetime,
    Member_SEX nvarchar(50),
    Member_PIN nvarchar(max),
    Member_Add nvarchar(max),
    Member_Phone1 nvarchar(max),
    Member_Phone2 nvarchar(max),
    Member_Email nvarchar(max),
    UserID nvarchar(50),
    UserName nvarchar(max),
    Member_SourceID nvarchar(50),
    Member_Source nvarchar(max),
    DeleteMark int DEFAULT 1,
    LastPostName nvarchar(max),
    LastPostTime datetime,
    ReCount int DEFAULT 0,
    NextReplyDate datetime,
    VIPLastDate datetime,
    FIN_BillCount int DEFAULT 0,
    FIN_ConsumedMoney decimal(18,2) DEFAULT 0,
    FIN_Discount decimal(18,2) DEFAULT 0,
    FIN_DiscountMoney decimal(18,2) DEFAULT 0,
    FIN_AvailableMoney decimal(18,2) DEFAULT 0,
    Member_State int DEFAULT 0,
    VIP_StartDate datetime,
    VIP_LastDate datetime
)
GO

CREATE TABLE Member_Register (
    Mr_Code nvarchar(50) PRIMARY KEY,
    Mr_Name nvarchar(max),
    Mr_Explain nvarchar(max),
    Mr_System int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    Mr_Order int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_Affichet (
    Affichet_Id nvarchar(50) PRIMARY KEY,
    Affichet_Name nvarchar(max),
    Affichet_Date datetime DEFAULT (getdate()),
    Affichet_Content nvarchar(max),
    Affichet_UserId nvarchar(50),
    Affichet_UserName nvarchar(max),
    DeleteMark int DEFAULT 1,
    Affichet_UserGroup nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_AffichetUserGroup (
    AffichetUserGroup_Id nvarchar(50) PRIMARY KEY,
    AffichetUserGroup_AffichetId nvarchar(50),
    AffichetUserGroup_UserClass nvarchar(max),
    AffichetUserGroup_ClassId nvarchar(50),
    AffichetUserGroup_ClassName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_AffichetUsers (
    AffichetUsers_Id nvarchar(50) PRIMARY KEY,
    AffichetUsers_UserId nvarchar(50),
    AffichetUsers_AffichetId nvarchar(50),
    AffichetUsers_Date datetime DEFAULT (getdate()),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_AskVolume (
    AskVolume_ID nvarchar(50) PRIMARY KEY,
    AskVolume_Name nvarchar(max),
    CreateTime datetime DEFAULT (getdate()),
    AskVolume_Start datetime,
    AskVolume_End datetime,
    AskVolume_UserName nvarchar(max),
    AskVolume_UserID nvarchar(50),
    AskVolume_OpenPwd nvarchar(max),
    AskVolume_Pwd nvarchar(max),
    AskVolume_Dis nvarchar(max),
    AskVolume_BtnDis nvarchar(max),
    AskVolume_Count int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_AskVolumeAnswerDetails (
    Details_ID nvarchar(50) PRIMARY KEY,
    PRINOVIO_AskVolume nvarchar(max),
    Details_UserName nvarchar(max),
    Details_CreateDate datetime DEFAULT (getdate()),
    Details_Max nvarchar(max),
    DeleteMark int DEFAULT 1,
    Details_Phone nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Campaign (
    Campaign_Id nvarchar(50) PRIMARY KEY,
    Campaign_Name nvarchar(max),
    Campaign_CreateTime datetime DEFAULT (getdate()),
    Campaign_OpenTime datetime,
    Campaign_EndTime datetime,
    Campaign_CreatePeople nvarchar(max),
    Campaign_CreatePeopleID nvarchar(50),
    Campaign_Address nvarchar(max),
    Campaign_Info nvarchar(max),
    DeleteMark int DEFAULT 1,
    Campaign_CodePath nvarchar(max),
    Campaign_CodePath_bm nvarchar(max),
    Campaign_Remark nvarchar(max),
    Campaign_CloseTime datetime,
    Campaign_DIC nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_CampaignPeople (
    CampaignPeople_Id nvarchar(50) PRIMARY KEY,
    Campaign_Id nvarchar(50),
    CampaignPeople_No nvarchar(max),
    CampaignPeople_Pwd nvarchar(max),
    CampaignPeople_Name nvarchar(max),
    CampaignPeople_sex nvarchar(max),
    CampaignPeople_CheckTime datetime,
    CampaignPeople_Flag int DEFAULT 0,
    CampaignPeople_remark nvarchar(max),
    DeleteMark int DEFAULT 1,
    CampaignPeople_Company nvarchar(max),
    CampaignPeople_Depart nvarchar(max),
    CampaignPeople_Position nvarchar(max),
    CampaignPeople_Tel nvarchar(max),
    CampaignPeople_Email nvarchar(max),
    CampaignPeople_Photo nvarchar(max),
    CampaignPeople_AddTime datetime DEFAULT (getdate())
)
GO

CREATE TABLE PRINOVIO_Certificate (
    Certificate_Id nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    Certificate_Name nvarchar(max),
    Certificate_Number nvarchar(max),
    Certificate_Level nvarchar(max),
    Certificate_Orgran nvarchar(max),
    Certificate_Where nvarchar(max),
    Certificate_Icon nvarchar(max),
    Certificate_Bg nvarchar(max),
    Certificate_Templent nvarchar(max),
    Certificate_Flag int DEFAULT 0,
    Certificate_Remark nvarchar(max),
    Certificate_CreateDate datetime,
    Certificate_CreateUser nvarchar(max),
    Certificate_CreateUserId nvarchar(50),
    Certificate_TypeId nvarchar(50),
    Certificate_TypeName nvarchar(max),
    Model nvarchar(max),
    Certificate_StartDate datetime,
    Certificate_EndDate datetime
)
GO

CREATE TABLE PRINOVIO_CertificateType (
    CertificateType_Id nvarchar(50) PRIMARY KEY,
    CertificateType_ParentId nvarchar(50),
    CertificateType_Name nvarchar(max),
    CertificateType_Count int DEFAULT 0,
    CertificateType_LastCaName nvarchar(max),
    CertificateType_Discription nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_CertificateUsers (
    CertificateUsers_Id nvarchar(50) PRIMARY KEY,
    CertificateUsers_Name nvarchar(max),
    CertificateUsers_UserName nvarchar(max),
    CertificateUsers_UserId nvarchar(50),
    CertificateUsers_AccountName nvarchar(max),
    CertificateUsers_Number nvarchar(max),
    DeleteMark int DEFAULT 1,
    CertificateUsers_IsEnd int DEFAULT 0,
    CertificateUsers_CertId nvarchar(50),
    CertificateUsers_Date datetime,
    CertificateUsers_EndDate datetime,
    CertificateUsers_Remark nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_CertificateUsers2 (
    C_user_id nvarchar(50) PRIMARY KEY,
    C_u_code nvarchar(max),
    C_loginname nvarchar(max),
    C_password nvarchar(max),
    C_name nvarchar(max),
    C_enname nvarchar(max),
    C_desc nvarchar(max),
    C_identitycard nvarchar(max),
    C_sex nvarchar(max),
    C_birthday nvarchar(max),
    C_mobile nvarchar(max),
    C_phone nvarchar(max),
    C_email nvarchar(max),
    C_u_zip nvarchar(max),
    C_jiontime datetime,
    C_studylevel nvarchar(max),
    C_u_polity nvarchar(max),
    C_c_code nvarchar(max),
    DeleteMark int DEFAULT 1,
    C_cid nvarchar(50),
    C_dataTime datetime DEFAULT (getdate())
)
GO

CREATE TABLE PRINOVIO_ChapterPlan (
    CP_id nvarchar(50) PRIMARY KEY,
    CP_name nvarchar(max),
    CP_Describe nvarchar(max),
    CP_addDate datetime DEFAULT (getdate()),
    PlanStarData datetime,
    PlanEndData datetime,
    User_ID nvarchar(50),
    User_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    CP_ico nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_ChapterPlanChap (
    CPC_id nvarchar(50) PRIMARY KEY,
    CP_id nvarchar(50),
    CoursewareType_CtId nvarchar(50),
    CoursewareType_CtName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ChapterPlanUser (
    PUserID nvarchar(50) PRIMARY KEY,
    CP_id nvarchar(50),
    PUserClass nvarchar(max),
    PUserClassID nvarchar(50),
    PUserClassName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Compet_UserList (
    CUID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    ExamCompet_Id nvarchar(50),
    cu_datetime datetime,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Courseware (
    Courseware_CsID nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    Courseware_CsName nvarchar(max),
    Courseware_CsDiscription nvarchar(max),
    Courseware_CsTeacherId nvarchar(50),
    Courseware_CsUploadDate datetime DEFAULT (getdate()),
    Courseware_CsPySimple nvarchar(max),
    Courseware_SumDate int DEFAULT 0,
    Courseware_CsTeacher nvarchar(max),
    Courseware_Price int DEFAULT 0,
    Courseware_CtId nvarchar(50),
    Courseware_Pattern nvarchar(max),
    Courseware_State int DEFAULT 0,
    Courseware_Unit nvarchar(max),
    Courseware_Url nvarchar(max),
    Courseware_CsLastUpdateDate datetime,
    Courseware_Xuefen float DEFAULT 0,
    Courseware_SortNo int DEFAULT 0,
    Courseware_recommended int DEFAULT 0,
    Courseware_CsTeachingCount int DEFAULT 0,
    Courseware_CsShareCount int DEFAULT 0,
    Courseware_CsTeachingDate int DEFAULT 0,
    Courseware_CsInteractCount int DEFAULT 0,
    Courseware_CsAttention nvarchar(max),
    Courseware_CsIsShare int DEFAULT 0,
    Courseware_LastAsDate nvarchar(max),
    Courseware_LastAsName nvarchar(max),
    Courseware_DevelopPeople nvarchar(max),
    Courseware_ClassTypeTwo nvarchar(max),
    Courseware_OutSide nvarchar(max),
    Courseware_OldPrice float DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_CoursewareDetail (
    CoursewareDetail_CdId nvarchar(50) PRIMARY KEY,
    CoursewareDetail_Name nvarchar(max),
    CoursewareDetail_FileResource nvarchar(max),
    CoursewareDetail_Context nvarchar(max),
    CoursewareDetail_CreateDate datetime DEFAULT (getdate()),
    CoursewareDetail_CdDate int DEFAULT 0,
    CoursewareDetail_Discription nvarchar(max),
    CoursewareDetail_FileSize int DEFAULT 0,
    CoursewareDetail_FilePostfix nvarchar(max),
    CoursewareDetail_WatchCount int DEFAULT 0,
    CoursewareDetail_LastMemberName nvarchar(max),
    DeleteMark int DEFAULT 1,
    CoursewareDetail_CsId nvarchar(50),
    CoursewareDetail_Sort int DEFAULT 0,
    CoursewareDetail_TrySess nvarchar(max),
    CoursewareDetail_Chapters nvarchar(max),
    CoursewareDetai_LibId nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_CoursewareScript (
    Script_ID nvarchar(50) PRIMARY KEY,
    Script_CSID nvarchar(50),
    Script_CS_ID nvarchar(50),
    Script_Time nvarchar(max),
    Script_Title nvarchar(max),
    Script_Type nvarchar(max),
    Script_path nvarchar(max),
    Script_Content nvarchar(max),
    Script_function nvarchar(max),
    Script_PranterID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_CoursewareType (
    CoursewareType_CtId nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    isTrial int DEFAULT 0,
    isChapter int DEFAULT 0,
    CoursewareType_ParentId nvarchar(50),
    CoursewareType_CtName nvarchar(max),
    CoursewareType_CtCount int DEFAULT 0,
    CoursewareType_CtLastCaName nvarchar(max),
    CoursewareType_Discription nvarchar(max),
    CoursewareType_SortCode int DEFAULT 0,
    CoursewareType_QuestionsCount int DEFAULT 0,
    kemu nvarchar(max),
    CoursewareType_Yes int DEFAULT 0,
    CoursewareType_Wrong int DEFAULT 0,
    CoursewareType_Count int DEFAULT 0,
    CoursewareType_accuracy float DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_Credit (
    Credit_ID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    Credit float DEFAULT 0,
    CreditExplain nvarchar(max),
    Credit_date datetime DEFAULT (getdate()),
    User_Name nvarchar(max),
    OperUserID nvarchar(50),
    OperUserName nvarchar(max),
    CSID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_CustomDetail (
    Cdid int IDENTITY(1,1) PRIMARY KEY,
    CGID nvarchar(50),
    userid nvarchar(50),
    CSID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_CustomExam (
    CustomExam_ID nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    CustomName nvarchar(max),
    Customdes nvarchar(max),
    CustomIco nvarchar(max),
    kemu nvarchar(max),
    CreateDate datetime DEFAULT (getdate())
)
GO

CREATE TABLE PRINOVIO_CustomGroup (
    CGID nvarchar(50) PRIMARY KEY,
    CGName nvarchar(max),
    CGFID nvarchar(50),
    CGImg nvarchar(max),
    CGDescr nvarchar(max),
    userid nvarchar(50),
    createDate datetime DEFAULT (getdate()),
    Remark1 nvarchar(max),
    Remark2 nvarchar(max),
    Remark3 nvarchar(max),
    DeleteMark int DEFAULT 1,
    CustomGroup_sort int DEFAULT 0,
    CustomGroup_Organize nvarchar(max),
    CustomGroup_FileResource nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Download_recording (
    Down_ID nvarchar(50) PRIMARY KEY,
    Down_UserId nvarchar(50),
    Down_UserName nvarchar(max),
    Down_OtherID nvarchar(50),
    Down_OtherName nvarchar(max),
    Down_CreatTime datetime DEFAULT (getdate()),
    Down_UserCount int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_DownloadDermission (
    DD_ID nvarchar(50) PRIMARY KEY,
    DD_CSID nvarchar(50),
    DD_AttachmentID nvarchar(50),
    DD_ClassID nvarchar(50),
    DeleteMark int DEFAULT 1,
    DD_Type int DEFAULT 0,
    DD_ClassName nvarchar(max),
    DD_Class nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Evaluation (
    Evaluation_ID nvarchar(50) PRIMARY KEY,
    Evaluation_Content nvarchar(max),
    Evaluation_Star int DEFAULT 0,
    Evaluation_Date datetime DEFAULT (getdate()),
    Evaluation_UserID nvarchar(50),
    Evaluation_UserName nvarchar(max),
    DeleteMark int DEFAULT 1,
    Evaluation_TCID nvarchar(50),
    Evaluation_TCName nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Exam_Custom (
    Exam_Custom_Id nvarchar(50) PRIMARY KEY,
    CustomExam_Id nvarchar(50),
    Examination_EpId nvarchar(50),
    DeleteMark int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_ExamCompet (
    ExamCompet_Id nvarchar(50) PRIMARY KEY,
    ExamCompet_Name nvarchar(max),
    ExamCompet_Description nvarchar(max),
    ExamCompet_PlanDate datetime DEFAULT (getdate()),
    ExamCompet_PlanStart datetime,
    ExamCompet_PlanEnd datetime,
    ExamCompet_State int DEFAULT 0,
    ExamCompet_UserId nvarchar(50),
    ExamCompet_Username nvarchar(max),
    ExamCompet_SumUserCount int DEFAULT 0,
    ExamCompet_EndUserCount int DEFAULT 0,
    ExamCompet_ExamId nvarchar(50),
    DeleteMark int DEFAULT 1,
    Exam_Plan_ExamName nvarchar(max),
    ExamCompet_XueFen nvarchar(max),
    SortIndex int DEFAULT 0,
    ExamCompet_MaxUserCount int DEFAULT 0,
    ExamCompet_type int DEFAULT 0,
    ExamCompet_KEMU nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_ExamCompetUsers (
    ExamCompetUsers_Id nvarchar(50) PRIMARY KEY,
    ExamCompetUsers_PlanId nvarchar(50),
    ExamCompetUsers_UserName nvarchar(max),
    ExamCompetUsers_UserId nvarchar(50),
    ExamCompetUsers_UserClass nvarchar(max),
    ExamCompetUsers_ClassId nvarchar(50),
    ExamCompetUsers_ClassName nvarchar(max),
    ExamCompetUsers_ExamState int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ExamDetail (
    ExamDetail_Id nvarchar(50) PRIMARY KEY,
    ExamDetail_ExaminationId nvarchar(50),
    ExamDetail_QuestionsId nvarchar(50),
    DeleteMark int DEFAULT 1,
    ExamDetail_SortCode int DEFAULT 0,
    ExamDetail_ExamType nvarchar(max),
    ExamDetail_Fen decimal(18,2) DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_ExaminationPaper (
    Examination_EpId nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    Examination_ExamType nvarchar(max),
    Examination_Name nvarchar(max),
    Examination_TypeName nvarchar(max),
    Examination_ExamTypeId nvarchar(50),
    Examination_Spell nvarchar(max),
    Examination_CsId nvarchar(50),
    Examination_Count int DEFAULT 0,
    Examination_CreateDate datetime DEFAULT (getdate()),
    Examination_EpTypeId nvarchar(50),
    Examination_Level int DEFAULT 0,
    Examination_PassScore int DEFAULT 0,
    Examination_Discription nvarchar(max),
    Examination_StatisticalData nvarchar(max),
    Examination_SumScore int DEFAULT 0,
    Examination_UseCount int DEFAULT 0,
    Examination_IsCorrect int DEFAULT 0,
    Examination_SortCode int DEFAULT 0,
    Examination_QuestionDate int DEFAULT 0,
    Examination_QuestionCount int DEFAULT 0,
    Examination_LastExamDate datetime,
    Examination_LastExamMember nvarchar(max),
    Examination_LastUpdateDate nvarchar(max),
    Examination_LastUpdateMember nvarchar(max),
    Examination_IsRandom int DEFAULT 0,
    Examination_XueFen int DEFAULT 0,
    Examination_show int DEFAULT 0,
    iscensor nvarchar(max),
    Examination_IsResult nvarchar(max),
    Examination_ShowContent nvarchar(max),
    kemu nvarchar(max),
    Examination_UserID nvarchar(50),
    CustomExam_ID nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_ExaminationType (
    ExaminationType_EtId nvarchar(50) PRIMARY KEY,
    ExaminationType_Name nvarchar(max),
    ExaminationType_Discription nvarchar(max),
    ExaminationType_SortCode int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ExamPlan (
    ExamPlan_Id nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    ExamPlan_UserId nvarchar(50),
    ExamPlan_Name nvarchar(max),
    ExamPlan_Description nvarchar(max),
    Exam_Plan_ExamName nvarchar(max),
    ExamPlan_PlanDate datetime DEFAULT (getdate()),
    ExamPlan_PlanStart datetime,
    ExamPlan_PlanEnd datetime,
    ExamPlan_State int DEFAULT 0,
    ExamPlan_Username nvarchar(max),
    ExamPlan_SumUserCount int DEFAULT 0,
    ExamPlan_EndUserCount int DEFAULT 0,
    ExamPlan_ExamId nvarchar(50),
    ExamPlan_XueFen int DEFAULT 0,
    SortIndex int DEFAULT 0,
    EXAMPLAN_KEMU nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_ExamPlanLive (
    EPL_ID nvarchar(50) PRIMARY KEY,
    EPL_Name nvarchar(max),
    EPL_LiveID nvarchar(50),
    EPL_PlanID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ExamPlanType (
    EPTID nvarchar(50) PRIMARY KEY,
    ExamPlan_Id nvarchar(50),
    ExamTypeID nvarchar(50),
    ExamTypeName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ExamPlanUsers (
    ExamPlanUsers_Id nvarchar(50) PRIMARY KEY,
    ExamPlanUsers_PlanId nvarchar(50),
    ExamPlanUsers_UserName nvarchar(max),
    ExamPlanUsers_UserId nvarchar(50),
    ExamPlanUsers_UserClass nvarchar(max),
    ExamPlanUsers_ClassId nvarchar(50),
    ExamPlanUsers_ClassName nvarchar(max),
    ExamPlanUsers_ExamState int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ExamRandom (
    ExamRandom_Id nvarchar(50) PRIMARY KEY,
    ExamRandom_ExamId nvarchar(50),
    ExamRandom_TypeId nvarchar(50),
    ExamRandom_QueCount int DEFAULT 0,
    ExamRandom_Proportion int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    ExamRandom_QtId nvarchar(50),
    ExamRandom_Lv int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_ExamRandomRule (
    ExamRandomRule_ID nvarchar(50) PRIMARY KEY,
    ExamRandomRule_ExamID nvarchar(50),
    ExamRandomRule_Scale nvarchar(max),
    ExamRandomRule_ScaleValue nvarchar(max),
    ExamRandomRule_Fixation nvarchar(max),
    ExamRandomRule_FixRelation nvarchar(max),
    ExamRandomRule_FixationValue nvarchar(max),
    ExamRandomRule_Norepeat nvarchar(max),
    ExamRandomRule_IsAppear nvarchar(max),
    DeleteMark int DEFAULT 1,
    Remark nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_ExamType (
    ExamTypeId nvarchar(50) PRIMARY KEY,
    ExamTypeName nvarchar(max),
    ExamTypeDiscription nvarchar(max),
    ExamTypeDatetime datetime DEFAULT (getdate()),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Integra (
    Integra_ID nvarchar(50) PRIMARY KEY,
    Integra_date datetime DEFAULT (getdate()),
    User_ID nvarchar(50),
    User_Name nvarchar(max),
    Integra int DEFAULT 0,
    IntegraExplain nvarchar(max),
    OperUserID nvarchar(50),
    OperUserName nvarchar(max),
    DeleteMark int DEFAULT 1,
    CSID nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_Interacts (
    Interacts_ItId nvarchar(50) PRIMARY KEY,
    Interacts_Datetime datetime DEFAULT (getdate()),
    Interacts_CsId nvarchar(50),
    Interacts_AnswerId nvarchar(50),
    Interacts_AnswerName nvarchar(max),
    Interacts_ToAnswerId nvarchar(50),
    Interacts_ToAnswerName nvarchar(max),
    Interacts_IsRead int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    Shares_AnswerContext nvarchar(max),
    PlayTime float DEFAULT 0,
    CoursewareDetail_CdId nvarchar(50),
    Interacts_ToItId nvarchar(50),
    Part nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_LearningModel (
    Learning_ID nvarchar(50) PRIMARY KEY,
    Learning_Name nvarchar(max),
    Learning_DataJson nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_LearnToSet (
    Set_ID nvarchar(50) PRIMARY KEY,
    Set_Name nvarchar(max),
    Set_CreateDate datetime DEFAULT (getdate()),
    Set_UserName nvarchar(max),
    Set_Dis nvarchar(max),
    Set_SortIndex int DEFAULT 0,
    Set_IsOpen int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_LiveInteract (
    LiveInteract_Id nvarchar(50) PRIMARY KEY,
    LiveInteract_LiveTelecastId nvarchar(50),
    LiveInteract_Context nvarchar(max),
    LiveInteract_Date datetime DEFAULT (getdate()),
    LiveInteract_UserId nvarchar(50),
    LiveInteract_UserName nvarchar(max),
    LiveInteract_UserIP nvarchar(max),
    LiveInteract_IsLogin nvarchar(max),
    LiveInteract_IsManager int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_LiveTelecast (
    LiveTelecast_Id nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    LiveTelecast_Name nvarchar(max),
    LiveTelecast_State int DEFAULT 0,
    LiveTelecast_CreateDate datetime DEFAULT (getdate()),
    LiveTelecast_CreateUserId nvarchar(50),
    LiveTelecast_CreateUserName nvarchar(max),
    LiveTelecast_TypeName nvarchar(max),
    LiveTelecast_Modality int DEFAULT 0,
    LiveTelecast_UpdateDate datetime,
    LiveTelecast_UpdateUserId nvarchar(50),
    LiveTelecast_UpdateUserName nvarchar(max),
    LiveTelecast_UserGroupName nvarchar(max),
    LiveTelecast_Modle nvarchar(max),
    LiveTelecast_RedUrl nvarchar(max),
    IsVideo int DEFAULT 0,
    LiveTelecast_Teacher nvarchar(max),
    LiveTelecast_TeacherId nvarchar(50),
    LiveTelecast_MaxCount int DEFAULT 0,
    LiveTelecast_IsOpen int DEFAULT 0,
    LIVETELECAST_COVERNAME nvarchar(max),
    LiveTelecast_InType nvarchar(max),
    LiveTelecast_StartDate datetime,
    LiveTelecast_Discription nvarchar(max),
    LiveTelecast_RedUrl2 nvarchar(max),
    LiveTelecast_eduid nvarchar(50),
    Livetelecast_eduLiveid nvarchar(50),
    LiveTelecast_eduLiveluzhipath nvarchar(max),
    LiveTelecast_AssTeacher nvarchar(max),
    LiveTelecast_AssTeacherid nvarchar(50),
    LiveTelecast_pwd nvarchar(max),
    LiveTelecast_CollectFees int DEFAULT 0,
    LiveTelecast_Price decimal(18,2) DEFAULT 0,
    LiveTelecast_IsShow int DEFAULT 0,
    LiveTelecast_CourName nvarchar(max),
    LiveTelecast_Money decimal(18,2) DEFAULT 0,
    LiveTelecast_EndDate datetime,
    LiveTelecast_Oprater int DEFAULT 0,
    LiveTelecast_RedUrl3 nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_LiveUserGoroup (
    LiveUserGoroup_Id nvarchar(50) PRIMARY KEY,
    LiveUserGoroup_TelecastId nvarchar(50),
    LiveUserGoroup_UserClass nvarchar(max),
    LiveUserGoroup_ClassId nvarchar(50),
    LiveUserGoroup_ClassName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Mall_AD (
    AD_ID nvarchar(50) PRIMARY KEY,
    AD_Size nvarchar(max),
    AD_PhotoPath nvarchar(max),
    DeleteMark int DEFAULT 1,
    AD_EndTime datetime,
    AD_Order int DEFAULT 0,
    AD_VisitCount int DEFAULT 0,
    AD_Explain nvarchar(max),
    AD_Href nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Messige (
    Messige_ID nvarchar(50) PRIMARY KEY,
    DeleteMark int DEFAULT 1,
    Messige_Title nvarchar(max),
    Messige_Content nvarchar(max),
    Messige_Type int DEFAULT 0,
    Messige_Date datetime DEFAULT (getdate()),
    Messige_Readtime datetime,
    Messige_Url nvarchar(max),
    Messige_UserID nvarchar(50),
    Messige_UserName nvarchar(max),
    Messige_GetUserID nvarchar(50),
    Messige_GetUserName nvarchar(max),
    Messige_Status int DEFAULT 0,
    Messige_GoodCount int DEFAULT 0,
    Messige_CollectCount int DEFAULT 0,
    Messige_FileName nvarchar(max),
    Messige_FilePoth nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Messige_Collect (
    CollectID nvarchar(50) PRIMARY KEY,
    Messige_ID nvarchar(50),
    User_ID nvarchar(50),
    Collect_Type int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    Messige_Date datetime
)
GO

CREATE TABLE PRINOVIO_Messige_Send (
    Send_ID nvarchar(50) PRIMARY KEY,
    Send_FID nvarchar(50),
    Send_Content nvarchar(max),
    Send_Date datetime DEFAULT (getdate()),
    Send_UserID nvarchar(50),
    Send_UserName nvarchar(max),
    Send_GetUserID nvarchar(50),
    Send_GetUserName nvarchar(max),
    Send_Status int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_notes (
    notes_ItId nvarchar(50) PRIMARY KEY,
    notes_Datetime datetime DEFAULT (getdate()),
    notes_CsId nvarchar(50),
    notes_AnswerId nvarchar(50),
    notes_AnswerName nvarchar(max),
    DeleteMark int DEFAULT 1,
    Shares_AnswerContext nvarchar(max),
    PlayTime float DEFAULT 0,
    CoursewareDetail_CdId nvarchar(50),
    notes_ImgPath nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Param (
    ParamName nvarchar(50) PRIMARY KEY,
    ParamValue nvarchar(max),
    ParamRemark nvarchar(max),
    ParamExplain nvarchar(max),
    Param_Coeffic nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_PhoneCheckLog (
    ID nvarchar(50) PRIMARY KEY,
    UserName nvarchar(max),
    Createdate datetime DEFAULT (getdate()),
    CheckID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_QA (
    QA_ID nvarchar(50) PRIMARY KEY,
    QA_Title nvarchar(max),
    QA_Content nvarchar(max),
    QA_TypeId nvarchar(50),
    QA_TypeName nvarchar(max),
    QA_UserID nvarchar(50),
    QA_UserName nvarchar(max),
    QA_CreateDate datetime DEFAULT (getdate()),
    QA_Explain nvarchar(max),
    QA_Take int DEFAULT 0,
    QA_FaceUserName nvarchar(max),
    QA_FaceUserId nvarchar(50),
    QA_OtherId nvarchar(50),
    QA_OtherName nvarchar(max),
    QA_Order int DEFAULT 0,
    QA_Count int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_QADetail (
    QADetail_Id nvarchar(50) PRIMARY KEY,
    QA_ID nvarchar(50),
    QADetail_Content nvarchar(max),
    QADetail_Take nvarchar(max),
    QADetail_UserId nvarchar(50),
    QADetail_UserName nvarchar(max),
    QADetail_CrateDate datetime DEFAULT (getdate()),
    QADetail_Explain nvarchar(max),
    DeleteMark int DEFAULT 1,
    QAdetail_CrateCount int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_QAType (
    QAType_Id nvarchar(50) PRIMARY KEY,
    QAType_Name nvarchar(max),
    QAType_PrantId nvarchar(50),
    QAType_Explain nvarchar(max),
    QAType_Order int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_QueNaiDetail (
    PRINOVIO_QueNaiDetail_Id nvarchar(50) PRIMARY KEY,
    PRINOVIO_QueNaiDetail_QuestionsId nvarchar(50),
    PRINOVIO_QueNaiDetail_UserName nvarchar(max),
    PRINOVIO_QueNaiDetail_UserId nvarchar(50),
    PRINOVIO_QueNaiDetail_IP nvarchar(max),
    Questions_OptionOne int DEFAULT 0,
    Questions_OptionTwo int DEFAULT 0,
    Questions_OptionThree int DEFAULT 0,
    Questions_OptionFour int DEFAULT 0,
    Questions_OptionFive int DEFAULT 0,
    Questions_OptionSix int DEFAULT 0,
    Questions_OptionSeven int DEFAULT 0,
    Questions_OptionEight int DEFAULT 0,
    Questions_OptionNine int DEFAULT 0,
    Questions_OptionTen int DEFAULT 0,
    Questions_As nvarchar(max),
    PRINOVIO_QueNaiLeft_Id nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_QueNaiLeft (
    PRINOVIO_QueNaiLeft_Id nvarchar(50) PRIMARY KEY,
    PRINOVIO_QueNaiLeft_ExamId nvarchar(50),
    PRINOVIO_QueNaiLeft_CreateDate datetime DEFAULT (getdate()),
    prinoVio_QueNaiLeft_UserId nvarchar(50),
    DeleteMark int DEFAULT 1,
    PRINOVIO_QueNaiLeft_UserName nvarchar(max),
    QQ nvarchar(max),
    Phone nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Questions (
    Questions_Id nvarchar(50) PRIMARY KEY,
    Questions_ReferencePoint nvarchar(max),
    DeleteMark int DEFAULT 1,
    Questions_FID nvarchar(50),
    Questions_Title nvarchar(max),
    Questions_Answer nvarchar(max),
    Questions_Level int DEFAULT 0,
    Questions_Discription nvarchar(max),
    Questions_DefaultScore float DEFAULT 0,
    Questions_SourceToMember nvarchar(max),
    Questions_SourceToDate datetime,
    Questions_OptionOne nvarchar(max),
    Questions_OptionTwo nvarchar(max),
    Questions_OptionThree nvarchar(max),
    Questions_OptionFour nvarchar(max),
    Questions_OptionFive nvarchar(max),
    Questions_OptionSix nvarchar(max),
    Questions_OptionSeven nvarchar(max),
    Questions_OptionEight nvarchar(max),
    Questions_OptionNine nvarchar(max),
    Questions_OptionTen nvarchar(max),
    Questions_Count int DEFAULT 0,
    Questions_LastUpdateDate datetime DEFAULT (getdate()),
    Questions_LastUpdateMember nvarchar(max),
    Questions_QtId nvarchar(50),
    Questions_Time int DEFAULT 0,
    Questions_status int DEFAULT 0,
    Questions_Tags nvarchar(max),
    Questions_Wrong int DEFAULT 0,
    Questions_Yes int DEFAULT 0,
    Questions_accuracy float DEFAULT 0,
    Questions_qCount int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_QuestionsCollect (
    QE_id nvarchar(50) PRIMARY KEY,
    Questions_Id nvarchar(50),
    User_ID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_QuestionsErr (
    QE_id nvarchar(50) PRIMARY KEY,
    Questions_Id nvarchar(50),
    ErrCount int DEFAULT 0,
    User_ID nvarchar(50),
    YesCount int DEFAULT 0,
    SumCount int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    Accuracy float DEFAULT 0,
    quesTypeId nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_QuestionTypes (
    QuestionTypes_QtId nvarchar(50) PRIMARY KEY,
    QuestionTypes_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    QuestionTypes_SortCode int DEFAULT 0,
    QuestionTypes_Craete datetime DEFAULT (getdate()),
    QuestionTypes_CreateMemberName nvarchar(max),
    QuestionTypes_Discription nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_RaisePlan (
    RaisePlanID nvarchar(50) PRIMARY KEY,
    RaisePlanName nvarchar(max),
    RaisePlanAddData datetime DEFAULT (getdate()),
    RaisePlanQualified nvarchar(max),
    RaisePlanStarData datetime,
    RaisePlanEndData datetime,
    RaisePlanState int DEFAULT 0,
    User_ID nvarchar(50),
    User_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    RaiseUserNum int DEFAULT 0,
    RaisePlanDescribe nvarchar(max),
    RaisePlanImg nvarchar(max),
    RaisePlanType nvarchar(max),
    Remark nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_RaisePlanCS (
    RPCSID nvarchar(50) PRIMARY KEY,
    RaisePlanID nvarchar(50),
    Courseware_CsID nvarchar(50),
    Courseware_CsName nvarchar(max),
    PCScredit decimal(18,2) DEFAULT 0,
    PCStype int DEFAULT 0,
    PCSperiod int DEFAULT 0,
    PCLearning int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_Recorded (
    Recorded_Id nvarchar(50) PRIMARY KEY,
    LiveTelecast_Id nvarchar(50),
    Recorded_url nvarchar(max),
    userId nvarchar(50),
    Recorded_AddDate datetime DEFAULT (getdate()),
    Recorded_type int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Recorded2 (
    Recorded_Id nvarchar(50) PRIMARY KEY,
    LiveTelecast_Id nvarchar(50),
    Recorded_url nvarchar(max),
    userId nvarchar(50),
    Recorded_AddDate datetime DEFAULT (getdate()),
    Recorded_type int DEFAULT 0,
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Remind (
    Rem_ID nvarchar(50) PRIMARY KEY,
    Rem_GetUserID nvarchar(50),
    Rem_ToMemberID nvarchar(50),
    Rem_Status int DEFAULT 0,
    Rem_Type int DEFAULT 0,
    Rem_Context nvarchar(max),
    Rem_Date datetime DEFAULT (getdate()),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_ResourceDownloadPermissions (
    DownPerm_ID nvarchar(50) PRIMARY KEY,
    Resource_ID nvarchar(50),
    DPuserClassID nvarchar(50),
    DUserClassName nvarchar(max),
    DUserClassType nvarchar(max),
    DeleteMark int DEFAULT 1,
    DPTimeLimit_Start datetime,
    DPTimeLimit_End datetime
)
GO

CREATE TABLE PRINOVIO_ResourceLibrary (
    Resource_ID nvarchar(50) PRIMARY KEY,
    Resource_Name nvarchar(max),
    Resource_Dis nvarchar(max),
    Resource_Url nvarchar(max),
    Resource_FileSize int DEFAULT 0,
    Resource_FilePostfix nvarchar(max),
    Resource_TypeID nvarchar(50),
    Resource_TypeName nvarchar(max),
    Resource_UserId nvarchar(50),
    Resource_UserName nvarchar(max),
    Resource_UseCount int DEFAULT 0,
    Resource_DownCount int DEFAULT 0,
    Resource_DownCredit int DEFAULT 0,
    Resource_Date datetime DEFAULT (getdate()),
    Resource_IsShow int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    Resource_Code nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_ResourceViewPermissions (
    ViewPerm_ID nvarchar(50) PRIMARY KEY,
    Resource_ID nvarchar(50),
    VPuserClassID nvarchar(50),
    VPUserClassName nvarchar(max),
    VPUserClassType nvarchar(max),
    DeleteMark int DEFAULT 1,
    VPTimeLimit_Start datetime,
    VPTimeLimit_End datetime
)
GO

CREATE TABLE PRINOVIO_Result (
    Result_Id nvarchar(50) PRIMARY KEY,
    Result_ExamPlanId nvarchar(50),
    Result_ResultToMember nvarchar(max),
    Result_State int DEFAULT 0,
    Result_ExamId nvarchar(50),
    Result_SumScore float DEFAULT 0,
    result_accuracy float DEFAULT 0,
    Result_AnswerTime nvarchar(max),
    DeleteMark int DEFAULT 1,
    Result_CreateDate datetime DEFAULT (getdate()),
    Result_IsThrough int DEFAULT 0,
    Result_ToUserName nvarchar(max),
    Result_Discription nvarchar(max),
    Result_IsCorrect int DEFAULT 0,
    Result_WrongQuestion nvarchar(max),
    Result_RightQuestion nvarchar(max),
    Result_NotQuestion nvarchar(max),
    Result_FilePath nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_Review (
    PRINOVIO_Review_ID nvarchar(50) PRIMARY KEY,
    PRINOVIO_Review_Name nvarchar(max),
    PRINOVIO_Review_date datetime DEFAULT (getdate()),
    PRINOVIO_Review_sudate datetime,
    PRINOVIO_Review_eudate datetime,
    RWorksAttribute_id nvarchar(50),
    PRINOVIO_Review_rdate datetime,
    PRINOVIO_Review_Description nvarchar(max),
    User_ID nvarchar(50),
    User_Name nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Review_UE (
    PRINOVIO_Review_UEID nvarchar(50) PRIMARY KEY,
    PRINOVIO_Review_UEContent nvarchar(max),
    PRINOVIO_Review_UEScore nvarchar(max),
    PRINOVIO_Review_UEVote int DEFAULT 0,
    PRINOVIO_Review_UEDate datetime DEFAULT (getdate()),
    User_ID nvarchar(50),
    User_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    PRINOVIO_Review_UploadID nvarchar(50),
    PRINOVIO_Review_ID nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_Review_Upload (
    PRINOVIO_Review_UploadID nvarchar(50) PRIMARY KEY,
    RWorksAttribute_id nvarchar(50),
    PRINOVIO_Review_UploadURL nvarchar(max),
    PRINOVIO_Review_UploadNmae nvarchar(max),
    PRINOVIO_Review_UploadDate datetime DEFAULT (getdate()),
    PRINOVIO_Review_UploadUser nvarchar(max),
    PRINOVIO_Review_UploadUserID nvarchar(50),
    DeleteMark int DEFAULT 1,
    PRINOVIO_Review_ID nvarchar(50),
    inFinals int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_Review_WA (
    RWorksAttribute_id nvarchar(50) PRIMARY KEY,
    RWorksAttribute_name nvarchar(max),
    DeleteMark int DEFAULT 1,
    RWorksAttribute_format nvarchar(max),
    RWorksAttribute_size nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_ReviewUser (
    PRINOVIO_ReviewUser_ID nvarchar(50) PRIMARY KEY,
    PRINOVIO_Review_ID nvarchar(50),
    UserClass nvarchar(max),
    UserClassID nvarchar(50),
    UserClassName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Schedule (
    Schedule_ID nvarchar(50) PRIMARY KEY,
    Courseware_CsName nvarchar(max),
    Schedule_Fen float DEFAULT 0,
    Schedule_Time int DEFAULT 0,
    Schedule_Exam int DEFAULT 0,
    Schedule_LastDate datetime DEFAULT (getdate()),
    Schedule_Process nvarchar(max),
    USER_ID nvarchar(50),
    USER_Name nvarchar(max),
    Courseware_CsID nvarchar(50),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_Shares (
    Shares_SaId nvarchar(50) PRIMARY KEY,
    Shares_FileName nvarchar(max),
    Shares_FilePath nvarchar(max),
    Shares_SaMemberId nvarchar(50),
    Shares_SaShareDate datetime DEFAULT (getdate()),
    Shares_SaDownloadCount int DEFAULT 0,
    Shares_SaCsId nvarchar(50),
    Shares_SaLastDatetime nvarchar(max),
    Shares_SaDiscription nvarchar(max),
    DeleteMark int DEFAULT 1,
    Shares_FileSize bigint DEFAULT 0,
    Shares_FilePostfix nvarchar(max),
    Shares_LibId nvarchar(50),
    Shares_Sort int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_Skin (
    Skin_ID nvarchar(50) PRIMARY KEY,
    Skin_Uname nvarchar(max),
    Skin_Name nvarchar(max),
    SortIndex int DEFAULT 0,
    Createdate datetime DEFAULT (getdate()),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_StuReview (
    StuReview_ID nvarchar(50) PRIMARY KEY,
    Teacher_ID nvarchar(50),
    Student_id nvarchar(50),
    CreateDate datetime DEFAULT (getdate()),
    score int DEFAULT 0,
    Review nvarchar(max),
    DeleteMark int DEFAULT 1,
    LiveTelecast_ID nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_Tags (
    Tags_Id nvarchar(50) PRIMARY KEY,
    Tags_Name nvarchar(max),
    Tags_DataId nvarchar(50),
    Tags_Date datetime DEFAULT (getdate()),
    Tags_TableName nvarchar(max),
    Tags_TableKey nvarchar(max),
    DeleteMark int DEFAULT 1,
    Tags_Color nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_ToolClassResult (
    ToolClassResult_Id nvarchar(50) PRIMARY KEY,
    ToolClassResult_Class nvarchar(max),
    ToolClassResult_Count int DEFAULT 0,
    ToolClassResult_SumScore float DEFAULT 0,
    ToolClassResult_AvgScore nvarchar(max),
    ToolClassResult_PassCount int DEFAULT 0,
    ToolClassResult_PassRate nvarchar(max),
    ToolClassResult_GoodCount int DEFAULT 0,
    ToolClassResult_GoodRate nvarchar(max),
    ToolClassResult_FineCount int DEFAULT 0,
    ToolClassResult_FineRate nvarchar(max),
    ToolClassResult_BestCount int DEFAULT 0,
    ToolClassResult_BestRate nvarchar(max),
    ToolClassResult_TeacherScore float,
    ToolClassResult_Teacher nvarchar(max),
    ToolClassResult_Nums int DEFAULT 0,
    ToolClassResult_ExamCode_Id nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_ToolExamCode (
    ToolExamCode_Id nvarchar(50) PRIMARY KEY,
    ToolExamCode_Name nvarchar(max),
    ToolExamCode_Spell nvarchar(max),
    ToolExamCode_Date datetime DEFAULT (getdate())
)
GO

CREATE TABLE PRINOVIO_ToolResuSou (
    ToolResuSou_Id nvarchar(50) PRIMARY KEY,
    ToolResuSou_Class nvarchar(max),
    ToolResuSou_ExamCode_Id nvarchar(50),
    ToolResuSou_SumResult float DEFAULT 0,
    ToolResuSou_ExamId nvarchar(50),
    ToolResuSou_Name nvarchar(max),
    ToolResuSou_Chinese float DEFAULT 0,
    ToolResuSou_Math float DEFAULT 0,
    ToolResuSou_English float DEFAULT 0,
    ToolResuSou_Physics float DEFAULT 0,
    ToolResuSou_Chem float DEFAULT 0,
    ToolResuSou_Politics float DEFAULT 0,
    ToolResuSou_History float DEFAULT 0,
    ToolResuSou_ClassTeacher nvarchar(max),
    ToolResuSou_ClassRanking int DEFAULT 0,
    ToolResuSou_SchoolRanking int DEFAULT 0,
    ToolResuSou_Former int DEFAULT 0,
    ToolResuSou_Compare int DEFAULT 0,
    ToolResuSou_Organism float DEFAULT 0,
    ToolResuSou_Geography float DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_ToolStaResu (
    ToolStaResu_Id nvarchar(50) PRIMARY KEY,
    ToolStaResu_Subject nvarchar(max),
    ToolStaResu_SubjectTeacher nvarchar(max),
    ToolStaResu_ClassName nvarchar(max),
    ToolStaResu_Count int DEFAULT 0,
    ToolStaResu_SumScore float DEFAULT 0,
    ToolStaResu_AvgScore float DEFAULT 0,
    ToolStaResu_PassCount int DEFAULT 0,
    ToolStaResu_PassRate float DEFAULT 0,
    ToolStaResu_GoodCount int DEFAULT 0,
    ToolStaResu_GoodRate float DEFAULT 0,
    ToolStaResu_ExcellenceCount int DEFAULT 0,
    ToolStaResu__ExcellenceRate float DEFAULT 0,
    ToolStaResu_BestGoodCount int DEFAULT 0,
    ToolStaResu_BestGoodRate float DEFAULT 0,
    ToolStaResu_ExamCode_Id nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_TrainingPlan (
    PlanID nvarchar(50) PRIMARY KEY,
    PlanName nvarchar(max),
    PlanDescribe nvarchar(max),
    PlanAddData datetime DEFAULT (getdate()),
    PlanQualified nvarchar(max),
    PlanStarData datetime,
    PlanEndData datetime,
    PlanState int DEFAULT 0,
    User_ID nvarchar(50),
    User_Name nvarchar(max),
    DeleteMark int DEFAULT 1,
    Plan_ExamCredit int DEFAULT 0,
    PlanAssessment nvarchar(max),
    SortIndex int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_TrainingPlanCS (
    PCSID nvarchar(50) PRIMARY KEY,
    PlanID nvarchar(50),
    Courseware_CsID nvarchar(50),
    Courseware_CsName nvarchar(max),
    PCScredit decimal(18,2) DEFAULT 0,
    PCStype int DEFAULT 0,
    PCSperiod int DEFAULT 0,
    PCLearning int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_TrainingPlanCSType (
    PCSTID nvarchar(50) PRIMARY KEY,
    PlanID nvarchar(50),
    CSTypeID nvarchar(50),
    CSTypeName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_TrainingPlanUser (
    PUserID nvarchar(50) PRIMARY KEY,
    PlanID nvarchar(50),
    PUserClass nvarchar(max),
    PUserClassID nvarchar(50),
    PUserClassName nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_TrainingRecord (
    TR_ID nvarchar(50) PRIMARY KEY,
    Courseware_CsID nvarchar(50),
    User_ID nvarchar(50),
    TR_CreateTime datetime DEFAULT (getdate()),
    DeleteMark int DEFAULT 1,
    TR_LearningTime nvarchar(max),
    TR_Remark nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_UserRightCE (
    URC_ID nvarchar(50) PRIMARY KEY,
    User_ID nvarchar(50),
    CEId nvarchar(50),
    DeleteMark int DEFAULT 1,
    Status int DEFAULT 0
)
GO

CREATE TABLE PRINOVIO_WeiXinAutoAnswer (
    WeiXinAutoAnswer_Id nvarchar(50) PRIMARY KEY,
    WeiXinAutoAnswer_CreateDate datetime DEFAULT (getdate()),
    WeiXinAutoAnswer_UserId nvarchar(50),
    WeiXinAutoAnswer_UserName nvarchar(max),
    WeiXinAutoAnswer_Update datetime,
    WeiXinAutoAnswer_Type nvarchar(max),
    WeiXinAutoAnswer_Context nvarchar(max),
    WeiXinAutoAnswer_Title nvarchar(max),
    WeiXinAutoAnswer_Url nvarchar(max),
    WeiXinAutoAnswer_PicUrl nvarchar(max),
    WeiXinAutoAnswer_ToContent nvarchar(max)
)
GO

CREATE TABLE PRINOVIO_WeiXinInfo (
    WeiXinInfo_Id nvarchar(50) PRIMARY KEY,
    WeiXinInfo_Date datetime DEFAULT (getdate()),
    WeiXinInfo_UserId nvarchar(50),
    WeiXinInfo_IsAnswer int DEFAULT 0,
    WeiXinInfo_IsCanAnswer int DEFAULT 0,
    WeiXinInfo_Context nvarchar(max),
    WeiXinInfo_Type int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    WeiXinAutoAnswer_UserNickname nvarchar(max),
    WeiXinInfo_ToUserId nvarchar(50)
)
GO

CREATE TABLE PRINOVIO_WeiXinPage (
    WeiXinPage_Id nvarchar(50) PRIMARY KEY,
    WeiXinPage_Title nvarchar(max),
    WeiXinPage_StaticUrl nvarchar(max),
    WeiXinPage_Url nvarchar(max),
    WeiXinPage_CreateDate datetime DEFAULT (getdate()),
    WeiXinPage_Context nvarchar(max),
    WeiXinPage_FileName nvarchar(max),
    WeiXinPage_CreateUserId nvarchar(50),
    WeiXinPage_CreateUserName nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO

CREATE TABLE PRINOVIO_WeiXinUser (
    WeiXinUser_Id nvarchar(50) PRIMARY KEY,
    WeiXinUser_Name nvarchar(max),
    WeiXinUser_Province nvarchar(max),
    WeiXinUser_City nvarchar(max),
    WeiXinUser_Zone nvarchar(max),
    WeiXinUser_Autograph nvarchar(max),
    WeiXinUser_Group nvarchar(max),
    WeiXinUser_Gender int DEFAULT 0,
    DeleteMark int DEFAULT 1,
    WeiXinUser_UserImg nvarchar(max),
    WeiXinUser_Subscribe_time datetime,
    WeiXinUser_Language nvarchar(max),
    WeiXinUser_Country nvarchar(max)
)
GO

CREATE TABLE Warehouse_ProductsType (
    PT_ID nvarchar(50) PRIMARY KEY,
    PT_FID nvarchar(50) DEFAULT '0',
    PT_Name nvarchar(max),
    DeleteMark int DEFAULT 1
)
GO
-- ======================================================================
-- Rows the program needs to start
-- Administrator: account admin, password 123456 (User_Pwd = MD5 as Md5Helper.MD5(pwd, 32) stores it)
-- ======================================================================
-- 新闻的根分类 (新闻表单必须选分类, 程序里没有新建分类的页面)
INSERT INTO Mall_NewType (T_FID, T_TypeName, DeleteMark, Sort) VALUES (0, N'新闻资讯', 1, 1)
GO
INSERT INTO Base_Organization (Organization_ID, ParentId, Organization_Code, Organization_Name, SortCode, DeleteMark, CreateDate) VALUES (N'00000000-0000-0000-0000-0000000000a1', N'0', N'0001', N'总部', 1, 1, getdate())
GO
INSERT INTO Base_Roles (Roles_ID, ParentId, Roles_Name, SortCode, DeleteMark, CreateDate) VALUES (N'00000000-0000-0000-0000-0000000000b1', N'0', N'系统管理员', 1, 1, getdate())
GO
INSERT INTO Base_UserGroup (UserGroup_ID, ParentId, UserGroup_Code, UserGroup_Name, SortCode, DeleteMark, CreateDate) VALUES (N'75555555-5555-fc38-5555-58ce42f38275', N'0', N'open', N'开放用户组', 1, 1, getdate())
GO
INSERT INTO Base_UserInfo (User_ID, User_Code, User_Account, User_Pwd, User_Name, User_Sex, User_RoleType, User_Remark, DeleteMark, CreateDate, CreateUserName) VALUES (N'48f3889c-af8d-401f-ada2-c383031af92d', N'admin', N'admin', N'e10adc3949ba59abbe56e057f20f883e', N'系统管理员', N'1', 1, N'系统管理员', 1, getdate(), N'系统')
GO
INSERT INTO Base_StaffOrganize (StaffOrganize_Id, Organization_ID, User_ID, CreateUserName, CreateDate) VALUES (N'00000000-0000-0000-0000-0000000000c1', N'00000000-0000-0000-0000-0000000000a1', N'48f3889c-af8d-401f-ada2-c383031af92d', N'系统', getdate())
GO
INSERT INTO Base_UserRole (UserRole_ID, User_ID, Roles_ID, CreateUserName, CreateDate) VALUES (N'00000000-0000-0000-0000-0000000000d1', N'48f3889c-af8d-401f-ada2-c383031af92d', N'00000000-0000-0000-0000-0000000000b1', N'系统', getdate())
GO
INSERT INTO Member_Main (Member_ID, Member_Name, UserID, UserName, FIN_AvailableMoney, FIN_BillCount, FIN_ConsumedMoney, DeleteMark) VALUES (N'48f3889c-af8d-401f-ada2-c383031af92d', N'系统管理员', N'48f3889c-af8d-401f-ada2-c383031af92d', N'系统管理员', 0, 0, 0, 1)
GO
-- 主框架菜单 (Base_SysMenu): ParentId 0 = 一级菜单; 管理员角色和管理员用户都有全部菜单权限
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M01', N'0', N'培训管理', N'培训管理', NULL, 1, NULL, N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M01', N'00000000-0000-0000-0000-0000000000b1', N'M01', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M01', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M01', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0101', N'M01', N'课件分类', N'课件分类', NULL, 1, N'/Training/Courseware/CoursewareType_List.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0101', N'00000000-0000-0000-0000-0000000000b1', N'M0101', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0101', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0101', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0102', N'M01', N'课件管理', N'课件管理', NULL, 1, N'/Training/Courseware/CS_List.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0102', N'00000000-0000-0000-0000-0000000000b1', N'M0102', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0102', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0102', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0103', N'M01', N'课件共享', N'课件共享', NULL, 1, N'/Training/Courseware/CS_SharesGroup.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0103', N'00000000-0000-0000-0000-0000000000b1', N'M0103', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0103', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0103', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0104', N'M01', N'学习设置', N'学习设置', NULL, 1, N'/Training/LearnToSet/LearnToSet_List.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0104', N'00000000-0000-0000-0000-0000000000b1', N'M0104', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0104', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0104', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0105', N'M01', N'课件审核', N'课件审核', NULL, 1, N'/Training/LearnToSet/Courseware_ToExamineList.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0105', N'00000000-0000-0000-0000-0000000000b1', N'M0105', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0105', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0105', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0106', N'M01', N'培训计划', N'培训计划', NULL, 1, N'/Training/plan/Plan_List.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0106', N'00000000-0000-0000-0000-0000000000b1', N'M0106', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0106', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0106', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0107', N'M01', N'培养计划', N'培养计划', NULL, 1, N'/Training/plan/RaisePlan_List.aspx', N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0107', N'00000000-0000-0000-0000-0000000000b1', N'M0107', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0107', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0107', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0108', N'M01', N'章节计划', N'章节计划', NULL, 1, N'/Training/Chapter/ChapterPlan_List.aspx', N'Iframe', 0, 8, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0108', N'00000000-0000-0000-0000-0000000000b1', N'M0108', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0108', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0108', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0109', N'M01', N'资源库', N'资源库', NULL, 1, N'/Training/ResourceLibrary/ResourceLibrary_List.aspx', N'Iframe', 0, 9, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0109', N'00000000-0000-0000-0000-0000000000b1', N'M0109', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0109', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0109', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0110', N'M01', N'通知公告', N'通知公告', NULL, 1, N'/Training/Affichet/Affichet_List.aspx', N'Iframe', 0, 10, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0110', N'00000000-0000-0000-0000-0000000000b1', N'M0110', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0110', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0110', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0111', N'M01', N'自定义组', N'自定义组', NULL, 1, N'/Training/CustomGroup/CustomGroup_List.aspx', N'Iframe', 0, 11, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0111', N'00000000-0000-0000-0000-0000000000b1', N'M0111', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0111', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0111', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0112', N'M01', N'学习模式', N'学习模式', NULL, 1, N'/Training/Learn/LearnModel_List.aspx', N'Iframe', 0, 12, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0112', N'00000000-0000-0000-0000-0000000000b1', N'M0112', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0112', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0112', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0113', N'M01', N'互动审核', N'互动审核', NULL, 1, N'/Training/LearnToSet/InteractsSet_List.aspx', N'Iframe', 0, 13, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0113', N'00000000-0000-0000-0000-0000000000b1', N'M0113', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0113', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0113', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0114', N'M01', N'评价审核', N'评价审核', NULL, 1, N'/Training/LearnToSet/EvaluationSet_List.aspx', N'Iframe', 0, 14, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0114', N'00000000-0000-0000-0000-0000000000b1', N'M0114', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0114', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0114', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0115', N'M01', N'资讯审核', N'资讯审核', NULL, 1, N'/Training/LearnToSet/NewsSet_List.aspx', N'Iframe', 0, 15, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0115', N'00000000-0000-0000-0000-0000000000b1', N'M0115', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0115', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0115', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0116', N'M01', N'教学管理', N'教学管理', NULL, 1, N'/Training/TeachingMent/Teaching_management.aspx', N'Open', 0, 16, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0116', N'00000000-0000-0000-0000-0000000000b1', N'M0116', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0116', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0116', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0117', N'M01', N'教师首页', N'教师首页', NULL, 1, N'/Training/TeacherOperate/Teacher_Index.aspx', N'Open', 0, 17, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0117', N'00000000-0000-0000-0000-0000000000b1', N'M0117', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0117', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0117', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0118', N'M01', N'互动交流', N'互动交流', NULL, 1, N'/Training/Learn/Interacts_List.aspx', N'Iframe', 0, 18, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0118', N'00000000-0000-0000-0000-0000000000b1', N'M0118', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0118', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0118', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0119', N'M01', N'课件录像', N'课件录像', NULL, 1, N'/Training/Courseware/PRINOVIO_Recorded.aspx', N'Iframe', 0, 19, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0119', N'00000000-0000-0000-0000-0000000000b1', N'M0119', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0119', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0119', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0120', N'M01', N'章节管理', N'章节管理', NULL, 1, N'/Training/Chapter/Chapter_Manager.aspx', N'Iframe', 0, 20, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0120', N'00000000-0000-0000-0000-0000000000b1', N'M0120', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0120', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0120', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0121', N'M01', N'成长计划', N'成长计划', NULL, 1, N'/Training/GrowthPlan_Manager.aspx', N'Iframe', 0, 21, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0121', N'00000000-0000-0000-0000-0000000000b1', N'M0121', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0121', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0121', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M02', N'0', N'考试管理', N'考试管理', NULL, 1, NULL, N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M02', N'00000000-0000-0000-0000-0000000000b1', N'M02', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M02', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M02', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0201', N'M02', N'试题管理', N'试题管理', NULL, 1, N'/Training/TrainingTest/Question_Manager.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0201', N'00000000-0000-0000-0000-0000000000b1', N'M0201', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0201', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0201', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0202', N'M02', N'试卷管理', N'试卷管理', NULL, 1, N'/Training/TrainingTest/ExaminationPaper_List.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0202', N'00000000-0000-0000-0000-0000000000b1', N'M0202', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0202', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0202', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0203', N'M02', N'考试计划', N'考试计划', NULL, 1, N'/Training/ExamPlan/ExamPlan_List.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0203', N'00000000-0000-0000-0000-0000000000b1', N'M0203', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0203', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0203', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0204', N'M02', N'自定义考试', N'自定义考试', NULL, 1, N'/Training/ExamPlan/CustomExam_List.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0204', N'00000000-0000-0000-0000-0000000000b1', N'M0204', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0204', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0204', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0205', N'M02', N'考试竞赛', N'考试竞赛', NULL, 1, N'/Training/ExamPlan/ExamCompet_List.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0205', N'00000000-0000-0000-0000-0000000000b1', N'M0205', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0205', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0205', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0206', N'M02', N'阅卷', N'阅卷', NULL, 1, N'/Training/Exam/CorrectExam_List.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0206', N'00000000-0000-0000-0000-0000000000b1', N'M0206', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0206', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0206', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0207', N'M02', N'考试统计', N'考试统计', NULL, 1, N'/Training/Exam/ExamStatisticsList.aspx', N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0207', N'00000000-0000-0000-0000-0000000000b1', N'M0207', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0207', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0207', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0208', N'M02', N'成绩导入', N'成绩导入', NULL, 1, N'/Training/Exam/ExamImport_List.aspx', N'Iframe', 0, 8, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0208', N'00000000-0000-0000-0000-0000000000b1', N'M0208', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0208', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0208', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0209', N'M02', N'Word导入', N'Word导入', NULL, 1, N'/Training/ExamImportWord/ExamImportWord_List.aspx', N'Iframe', 0, 9, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0209', N'00000000-0000-0000-0000-0000000000b1', N'M0209', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0209', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0209', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0210', N'M02', N'读卡导入', N'读卡导入', NULL, 1, N'/Training/Exam/ImportCardReader.aspx', N'Iframe', 0, 10, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0210', N'00000000-0000-0000-0000-0000000000b1', N'M0210', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0210', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0210', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0211', N'M02', N'作业批改', N'作业批改', NULL, 1, N'/Training/Exam/ExamBusyworkCorrect.aspx', N'Iframe', 0, 11, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0211', N'00000000-0000-0000-0000-0000000000b1', N'M0211', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0211', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0211', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0212', N'M02', N'竞赛成绩', N'竞赛成绩', NULL, 1, N'/Training/ExamCompet/CompetResult.aspx', N'Iframe', 0, 12, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0212', N'00000000-0000-0000-0000-0000000000b1', N'M0212', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0212', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0212', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0213', N'M02', N'竞赛报名人员', N'竞赛报名人员', NULL, 1, N'/Training/ExamCompet/User_List.aspx', N'Iframe', 0, 13, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0213', N'00000000-0000-0000-0000-0000000000b1', N'M0213', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0213', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0213', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0214', N'M02', N'考试进度', N'考试进度', NULL, 1, N'/Training/ExamPlan/UserController/ExamSchedule_List.aspx', N'Iframe', 0, 14, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0214', N'00000000-0000-0000-0000-0000000000b1', N'M0214', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0214', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0214', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M03', N'0', N'问卷评审', N'问卷评审', NULL, 1, NULL, N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M03', N'00000000-0000-0000-0000-0000000000b1', N'M03', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M03', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M03', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0301', N'M03', N'问卷', N'问卷', NULL, 1, N'/Training/QuesNaire/Questionnaire_List.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0301', N'00000000-0000-0000-0000-0000000000b1', N'M0301', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0301', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0301', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0302', N'M03', N'调查卷', N'调查卷', NULL, 1, N'/Training/AskVolume/AskVolume_List.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0302', N'00000000-0000-0000-0000-0000000000b1', N'M0302', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0302', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0302', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0303', N'M03', N'评审', N'评审', NULL, 1, N'/Training/Review/PRINOVIO_Review_List.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0303', N'00000000-0000-0000-0000-0000000000b1', N'M0303', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0303', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0303', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0304', N'M03', N'作品属性', N'作品属性', NULL, 1, N'/Training/Review/PRINOVIO_Review_WA_List.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0304', N'00000000-0000-0000-0000-0000000000b1', N'M0304', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0304', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0304', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0305', N'M03', N'作品审核', N'作品审核', NULL, 1, N'/Training/Review/StuReview.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0305', N'00000000-0000-0000-0000-0000000000b1', N'M0305', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0305', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0305', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0306', N'M03', N'作品评审', N'作品评审', NULL, 1, N'/Training/Review/PYStuReview.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0306', N'00000000-0000-0000-0000-0000000000b1', N'M0306', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0306', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0306', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0307', N'M03', N'评审成绩', N'评审成绩', NULL, 1, N'/Training/Review/PRINOVIO_Review_UE_List.aspx', N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0307', N'00000000-0000-0000-0000-0000000000b1', N'M0307', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0307', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0307', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M04', N'0', N'证书学分', N'证书学分', NULL, 1, NULL, N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M04', N'00000000-0000-0000-0000-0000000000b1', N'M04', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M04', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M04', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0401', N'M04', N'证书类型', N'证书类型', NULL, 1, N'/Training/Certificate/CertificateTypeList.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0401', N'00000000-0000-0000-0000-0000000000b1', N'M0401', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0401', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0401', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0402', N'M04', N'证书', N'证书', NULL, 1, N'/Training/Certificate/CertificateManager.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0402', N'00000000-0000-0000-0000-0000000000b1', N'M0402', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0402', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0402', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0403', N'M04', N'线下证书', N'线下证书', NULL, 1, N'/Training/Certificate/UnderlineUser_List.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0403', N'00000000-0000-0000-0000-0000000000b1', N'M0403', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0403', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0403', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0404', N'M04', N'学分', N'学分', NULL, 1, N'/Training/Credit/Credit_Manager.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0404', N'00000000-0000-0000-0000-0000000000b1', N'M0404', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0404', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0404', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0405', N'M04', N'学分设置', N'学分设置', NULL, 1, N'/Training/Credit/Credit_Set.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0405', N'00000000-0000-0000-0000-0000000000b1', N'M0405', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0405', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0405', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0406', N'M04', N'积分', N'积分', NULL, 1, N'/Training/Credit/Integra_List.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0406', N'00000000-0000-0000-0000-0000000000b1', N'M0406', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0406', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0406', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0407', N'M04', N'积分设置', N'积分设置', NULL, 1, N'/Training/Credit/Integra_Set.aspx', N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0407', N'00000000-0000-0000-0000-0000000000b1', N'M0407', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0407', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0407', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0408', N'M04', N'星级排名', N'星级排名', NULL, 1, N'/Training/CreditRanking/Ranking_List.aspx', N'Iframe', 0, 8, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0408', N'00000000-0000-0000-0000-0000000000b1', N'M0408', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0408', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0408', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M05', N'0', N'用户管理', N'用户管理', NULL, 1, NULL, N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M05', N'00000000-0000-0000-0000-0000000000b1', N'M05', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M05', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M05', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0501', N'M05', N'学员', N'学员', NULL, 1, N'/Training/UserStudents/UserStudent_Index.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0501', N'00000000-0000-0000-0000-0000000000b1', N'M0501', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0501', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0501', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0502', N'M05', N'教师', N'教师', NULL, 1, N'/Training/UserTeachers/UserTeacher_Index.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0502', N'00000000-0000-0000-0000-0000000000b1', N'M0502', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0502', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0502', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0503', N'M05', N'会员', N'会员', NULL, 1, N'/Member/Member_List.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0503', N'00000000-0000-0000-0000-0000000000b1', N'M0503', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0503', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0503', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0504', N'M05', N'人脸记录', N'人脸记录', NULL, 1, N'/Training/Face/Face_List.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0504', N'00000000-0000-0000-0000-0000000000b1', N'M0504', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0504', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0504', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0505', N'M05', N'站内消息', N'站内消息', NULL, 1, N'/Training/UserMessige/Messige_List.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0505', N'00000000-0000-0000-0000-0000000000b1', N'M0505', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0505', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0505', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M06', N'0', N'活动直播', N'活动直播', NULL, 1, NULL, N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M06', N'00000000-0000-0000-0000-0000000000b1', N'M06', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M06', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M06', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0601', N'M06', N'活动', N'活动', NULL, 1, N'/Training/Campaign/CampaignList.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0601', N'00000000-0000-0000-0000-0000000000b1', N'M0601', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0601', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0601', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0602', N'M06', N'直播', N'直播', NULL, 1, N'/LiveTelecast/Live_TelecastList.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0602', N'00000000-0000-0000-0000-0000000000b1', N'M0602', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0602', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0602', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0603', N'M06', N'直播评价', N'直播评价', NULL, 1, N'/LiveTelecast/StuReview_List.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0603', N'00000000-0000-0000-0000-0000000000b1', N'M0603', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0603', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0603', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0604', N'M06', N'新建直播', N'新建直播', NULL, 1, N'/LiveTelecast/LiveTelecast_Form.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0604', N'00000000-0000-0000-0000-0000000000b1', N'M0604', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0604', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0604', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0605', N'M06', N'直播信息', N'直播信息', NULL, 1, N'/Training/LiveTelecast/LiveTelecastFrom.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0605', N'00000000-0000-0000-0000-0000000000b1', N'M0605', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0605', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0605', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M07', N'0', N'统计', N'统计', NULL, 1, NULL, N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M07', N'00000000-0000-0000-0000-0000000000b1', N'M07', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M07', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M07', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0701', N'M07', N'数据统计', N'数据统计', NULL, 1, N'/Training/DataStatistics/DataList.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0701', N'00000000-0000-0000-0000-0000000000b1', N'M0701', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0701', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0701', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0702', N'M07', N'登录日志', N'登录日志', NULL, 1, N'/Training/DataStatistics/StudentLoginLog.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0702', N'00000000-0000-0000-0000-0000000000b1', N'M0702', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0702', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0702', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0703', N'M07', N'学习进度', N'学习进度', NULL, 1, N'/Training/DataStatistics/StudentsLearningProgressStatistics.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0703', N'00000000-0000-0000-0000-0000000000b1', N'M0703', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0703', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0703', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0704', N'M07', N'班级成绩', N'班级成绩', NULL, 1, N'/Training/Tool/ClassResult.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0704', N'00000000-0000-0000-0000-0000000000b1', N'M0704', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0704', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0704', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0705', N'M07', N'答卷统计', N'答卷统计', NULL, 1, N'/Training/Tool/CountAnswerNum.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0705', N'00000000-0000-0000-0000-0000000000b1', N'M0705', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0705', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0705', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0706', N'M07', N'学习记录', N'学习记录', NULL, 1, N'/Training/Learn/Schedule_List.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0706', N'00000000-0000-0000-0000-0000000000b1', N'M0706', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0706', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0706', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0707', N'M07', N'自定义考试统计', N'自定义考试统计', NULL, 1, N'/Training/DataStatistics/CustomExam_DataStatistics.aspx', N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0707', N'00000000-0000-0000-0000-0000000000b1', N'M0707', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0707', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0707', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0708', N'M07', N'培训计划学员统计', N'培训计划学员统计', NULL, 1, N'/Training/DataStatistics/GetPlanUserStatistics.aspx', N'Iframe', 0, 8, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0708', N'00000000-0000-0000-0000-0000000000b1', N'M0708', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0708', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0708', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0709', N'M07', N'直播评价统计', N'直播评价统计', NULL, 1, N'/Training/DataStatistics/StuLiveReview.aspx', N'Iframe', 0, 9, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0709', N'00000000-0000-0000-0000-0000000000b1', N'M0709', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0709', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0709', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0710', N'M07', N'长期未登录', N'长期未登录', NULL, 1, N'/Training/DataStatistics/StuLongTermUnknown.aspx', N'Iframe', 0, 10, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0710', N'00000000-0000-0000-0000-0000000000b1', N'M0710', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0710', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0710', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0711', N'M07', N'知识分类统计', N'知识分类统计', NULL, 1, N'/Training/Exam/ExampaperType_Statistics.aspx', N'Iframe', 0, 11, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0711', N'00000000-0000-0000-0000-0000000000b1', N'M0711', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0711', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0711', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0712', N'M07', N'导入成绩', N'导入成绩', NULL, 1, N'/Training/Tool/ImportNowData.aspx', N'Iframe', 0, 12, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0712', N'00000000-0000-0000-0000-0000000000b1', N'M0712', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0712', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0712', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0713', N'M07', N'班级统计', N'班级统计', NULL, 1, N'/Training/Tool/ClassCompute.aspx', N'Iframe', 0, 13, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0713', N'00000000-0000-0000-0000-0000000000b1', N'M0713', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0713', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0713', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0714', N'M07', N'学科成绩', N'学科成绩', NULL, 1, N'/Training/Tool/NowDataManager.aspx', N'Iframe', 0, 14, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0714', N'00000000-0000-0000-0000-0000000000b1', N'M0714', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0714', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0714', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0715', N'M07', N'学员成绩', N'学员成绩', NULL, 1, N'/Training/Tool/StudentResultQuery.aspx', N'Iframe', 0, 15, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0715', N'00000000-0000-0000-0000-0000000000b1', N'M0715', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0715', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0715', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0716', N'M07', N'成绩查询', N'成绩查询', NULL, 1, N'/Training/Tool/QueryResult.aspx', N'Iframe', 0, 16, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0716', N'00000000-0000-0000-0000-0000000000b1', N'M0716', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0716', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0716', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M08', N'0', N'商城', N'商城', NULL, 1, NULL, N'Iframe', 0, 8, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M08', N'00000000-0000-0000-0000-0000000000b1', N'M08', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M08', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M08', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0801', N'M08', N'新闻', N'新闻', NULL, 1, N'/Mall/Admin/New_List.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0801', N'00000000-0000-0000-0000-0000000000b1', N'M0801', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0801', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0801', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0802', N'M08', N'新闻分类', N'新闻分类', NULL, 1, N'/Mall/Admin/New_TyleList.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0802', N'00000000-0000-0000-0000-0000000000b1', N'M0802', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0802', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0802', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0803', N'M08', N'广告', N'广告', NULL, 1, N'/Mall/AD/Mall_ADList.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0803', N'00000000-0000-0000-0000-0000000000b1', N'M0803', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0803', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0803', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0804', N'M08', N'商品', N'商品', NULL, 1, N'/Mall/AppendShop/AppendProductList.aspx', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0804', N'00000000-0000-0000-0000-0000000000b1', N'M0804', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0804', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0804', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0805', N'M08', N'店铺', N'店铺', NULL, 1, N'/Mall/AppendShop/AppendShopManager.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0805', N'00000000-0000-0000-0000-0000000000b1', N'M0805', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0805', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0805', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0806', N'M08', N'订单', N'订单', NULL, 1, N'/Mall/FinanceList/Mall_FinanceList.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0806', N'00000000-0000-0000-0000-0000000000b1', N'M0806', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0806', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0806', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0807', N'M08', N'问答分类', N'问答分类', NULL, 1, N'/Mall/QA/QAType_List.aspx', N'Iframe', 0, 7, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0807', N'00000000-0000-0000-0000-0000000000b1', N'M0807', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0807', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0807', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0808', N'M08', N'问答审核', N'问答审核', NULL, 1, N'/Mall/QA/QA_Check.aspx', N'Iframe', 0, 8, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0808', N'00000000-0000-0000-0000-0000000000b1', N'M0808', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0808', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0808', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0809', N'M08', N'商城课件', N'商城课件', NULL, 1, N'/Mall/Admin/Mall_Courseware.aspx', N'Iframe', 0, 9, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0809', N'00000000-0000-0000-0000-0000000000b1', N'M0809', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0809', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0809', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0810', N'M08', N'回复审核', N'回复审核', NULL, 1, N'/Mall/QA/QA_CheckInfo.aspx', N'Iframe', 0, 10, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0810', N'00000000-0000-0000-0000-0000000000b1', N'M0810', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0810', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0810', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0811', N'M08', N'友情链接', N'友情链接', NULL, 1, N'/Mall/Admin/Link_Form.aspx', N'Iframe', 0, 11, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0811', N'00000000-0000-0000-0000-0000000000b1', N'M0811', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0811', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0811', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0812', N'M08', N'其他信息', N'其他信息', NULL, 1, N'/Mall/Admin/GLSList.aspx', N'Iframe', 0, 12, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0812', N'00000000-0000-0000-0000-0000000000b1', N'M0812', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0812', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0812', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0813', N'M08', N'产品种类', N'产品种类', NULL, 1, N'/Warehouse/ProductsType_Form.aspx', N'Iframe', 0, 13, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0813', N'00000000-0000-0000-0000-0000000000b1', N'M0813', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0813', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0813', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M09', N'0', N'财务', N'财务', NULL, 1, NULL, N'Iframe', 0, 9, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M09', N'00000000-0000-0000-0000-0000000000b1', N'M09', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M09', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M09', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0901', N'M09', N'充值卡', N'充值卡', NULL, 1, N'/Finance/Card/Funance_CardForm.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0901', N'00000000-0000-0000-0000-0000000000b1', N'M0901', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0901', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0901', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0902', N'M09', N'财务流水', N'财务流水', NULL, 1, N'/Finance/Finflow_List.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0902', N'00000000-0000-0000-0000-0000000000b1', N'M0902', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0902', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0902', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0903', N'M09', N'学员财务', N'学员财务', NULL, 1, N'/Finance/FinStuList.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0903', N'00000000-0000-0000-0000-0000000000b1', N'M0903', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M0903', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M0903', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M10', N'0', N'系统设置', N'系统设置', NULL, 1, NULL, N'Iframe', 0, 10, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M10', N'00000000-0000-0000-0000-0000000000b1', N'M10', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M10', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M10', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1001', N'M10', N'前台菜单', N'前台菜单', NULL, 1, N'/RMBase/SysFrontMenu/FrontMenu_List.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1001', N'00000000-0000-0000-0000-0000000000b1', N'M1001', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1001', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1001', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1002', N'M10', N'注册设置', N'注册设置', NULL, 1, N'/RMBase/SysConfig/Zhuce.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1002', N'00000000-0000-0000-0000-0000000000b1', N'M1002', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1002', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1002', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1003', N'M10', N'人脸设置', N'人脸设置', NULL, 1, N'/RMBase/SysConfig/face_configform.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1003', N'00000000-0000-0000-0000-0000000000b1', N'M1003', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1003', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1003', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1005', N'M10', N'微信自定义', N'微信自定义', NULL, 1, N'/WeiXin/Custom_List.aspx', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1005', N'00000000-0000-0000-0000-0000000000b1', N'M1005', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1005', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1005', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1006', N'M10', N'二级课件分类', N'二级课件分类', NULL, 1, N'/Training/Courseware/Courseware_ClassTypeTwo_List.aspx', N'Iframe', 0, 6, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1006', N'00000000-0000-0000-0000-0000000000b1', N'M1006', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1006', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1006', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M11', N'0', N'假币鉴别', N'假币鉴别', NULL, 1, NULL, N'Iframe', 0, 11, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M11', N'00000000-0000-0000-0000-0000000000b1', N'M11', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M11', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M11', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1101', N'M11', N'假币考试', N'假币考试', NULL, 1, N'/jiabi/jbwelcome.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1101', N'00000000-0000-0000-0000-0000000000b1', N'M1101', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1101', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1101', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1102', N'M11', N'假币信息', N'假币信息', NULL, 1, N'/jiabi/jblist.aspx', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1102', N'00000000-0000-0000-0000-0000000000b1', N'M1102', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1102', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1102', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M1103', N'M11', N'考试成绩', N'考试成绩', NULL, 1, N'/jiabi/jbResult.aspx', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M1103', N'00000000-0000-0000-0000-0000000000b1', N'M1103', N'系统')
GO
INSERT INTO Base_UserRight (UserRight_ID, User_ID, Menu_Id, CreateUserName) VALUES (N'UR-M1103', N'48f3889c-af8d-401f-ada2-c383031af92d', N'M1103', N'系统')
GO
-- 列表页工具栏按钮 (Menu_Type 3, ParentId = 列表页菜单; LoadButton 显示): NavigateUrl 为网址则打开, 否则是列表页标记中的脚本 (edit()/del() 取选中行的主键); 管理员角色有权限
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0101B1', N'M0101', N'新增', N'新增', NULL, 3, N'/Training/Courseware/CoursewareType_Form.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0101B1', N'00000000-0000-0000-0000-0000000000b1', N'M0101B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0101B2', N'M0101', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0101B2', N'00000000-0000-0000-0000-0000000000b1', N'M0101B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0102B1', N'M0102', N'新增', N'新增', NULL, 3, N'/Training/Courseware/Courseware_Form.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0102B1', N'00000000-0000-0000-0000-0000000000b1', N'M0102B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0102B2', N'M0102', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0102B2', N'00000000-0000-0000-0000-0000000000b1', N'M0102B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0102B3', N'M0102', N'脚本', N'脚本', NULL, 3, N'script()', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0102B3', N'00000000-0000-0000-0000-0000000000b1', N'M0102B3', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0102B4', N'M0102', N'附件', N'附件', NULL, 3, N'shares()', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0102B4', N'00000000-0000-0000-0000-0000000000b1', N'M0102B4', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0103B1', N'M0103', N'附件', N'附件', NULL, 3, N'shares()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0103B1', N'00000000-0000-0000-0000-0000000000b1', N'M0103B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0104B1', N'M0104', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0104B1', N'00000000-0000-0000-0000-0000000000b1', N'M0104B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0105B1', N'M0105', N'审核', N'审核', NULL, 3, N'shenhe()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0105B1', N'00000000-0000-0000-0000-0000000000b1', N'M0105B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0109B1', N'M0109', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0109B1', N'00000000-0000-0000-0000-0000000000b1', N'M0109B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0112B1', N'M0112', N'查看', N'查看', NULL, 3, N'edit()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0112B1', N'00000000-0000-0000-0000-0000000000b1', N'M0112B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0113B1', N'M0113', N'审核', N'审核', NULL, 3, N'shenhe()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0113B1', N'00000000-0000-0000-0000-0000000000b1', N'M0113B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0114B1', N'M0114', N'审核', N'审核', NULL, 3, N'shenhe()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0114B1', N'00000000-0000-0000-0000-0000000000b1', N'M0114B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0106B1', N'M0106', N'新增', N'新增', NULL, 3, N'/Training/plan/Plan_Form.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0106B1', N'00000000-0000-0000-0000-0000000000b1', N'M0106B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0106B2', N'M0106', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0106B2', N'00000000-0000-0000-0000-0000000000b1', N'M0106B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0201B1', N'M0201L', N'新增', N'新增', NULL, 3, N'/Training/TrainingTest/TrainingTest_AddQuestions.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0201B1', N'00000000-0000-0000-0000-0000000000b1', N'M0201B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0201B3', N'M0201L', N'删除', N'删除', NULL, 3, N'del()', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0201B3', N'00000000-0000-0000-0000-0000000000b1', N'M0201B3', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0203B1', N'M0203', N'新增', N'新增', NULL, 3, N'/Training/ExamPlan/ExamPlan_Form.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0203B1', N'00000000-0000-0000-0000-0000000000b1', N'M0203B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0203B2', N'M0203', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0203B2', N'00000000-0000-0000-0000-0000000000b1', N'M0203B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0203B3', N'M0203', N'删除', N'删除', NULL, 3, N'del()', N'Iframe', 0, 3, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0203B3', N'00000000-0000-0000-0000-0000000000b1', N'M0203B3', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0401B1', N'M0401', N'新增', N'新增', NULL, 3, N'/Training/Certificate/CertificateTypeForm.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0401B1', N'00000000-0000-0000-0000-0000000000b1', N'M0401B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0401B2', N'M0401', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0401B2', N'00000000-0000-0000-0000-0000000000b1', N'M0401B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0402B1', N'M0402L', N'新增', N'新增', NULL, 3, N'/Training/Certificate/CertificateForm.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0402B1', N'00000000-0000-0000-0000-0000000000b1', N'M0402B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0402B2', N'M0402L', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0402B2', N'00000000-0000-0000-0000-0000000000b1', N'M0402B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0801B1', N'M0801', N'新增', N'新增', NULL, 3, N'/Mall/Admin/New_Form.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0801B1', N'00000000-0000-0000-0000-0000000000b1', N'M0801B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0801B2', N'M0801', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0801B2', N'00000000-0000-0000-0000-0000000000b1', N'M0801B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0803B1', N'M0803', N'新增', N'新增', NULL, 3, N'/Mall/AD/Mall_ADForm.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0803B1', N'00000000-0000-0000-0000-0000000000b1', N'M0803B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0803B2', N'M0803', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0803B2', N'00000000-0000-0000-0000-0000000000b1', N'M0803B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0804B1', N'M0804', N'新增', N'新增', NULL, 3, N'/Mall/AppendShop/AppendProductForm.aspx', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0804B1', N'00000000-0000-0000-0000-0000000000b1', N'M0804B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0804B2', N'M0804', N'编辑', N'编辑', NULL, 3, N'edit()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0804B2', N'00000000-0000-0000-0000-0000000000b1', N'M0804B2', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0102B5', N'M0102', N'考试', N'考试', NULL, 3, N'exam()', N'Iframe', 0, 5, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0102B5', N'00000000-0000-0000-0000-0000000000b1', N'M0102B5', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0601B1', N'M0601', N'人员', N'人员', NULL, 3, N'people()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0601B1', N'00000000-0000-0000-0000-0000000000b1', N'M0601B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0212B1', N'M0212', N'评语', N'评语', NULL, 3, N'pingyu()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0212B1', N'00000000-0000-0000-0000-0000000000b1', N'M0212B1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0808B1', N'M0808', N'回复', N'回复', NULL, 3, N'detail()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0808B1', N'00000000-0000-0000-0000-0000000000b1', N'M0808B1', N'系统')
GO
-- 试题列表、证书列表 (试题、证书管理页的右框架) 的菜单行: Menu_Type 3 不进导航, IsShow 1 不作管理页的按钮; 其下是列表的按钮
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0201L', N'M0201', N'试题列表', N'试题列表', NULL, 3, N'/Training/TrainingTest/Question_List.aspx', N'Iframe', 1, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0201L', N'00000000-0000-0000-0000-0000000000b1', N'M0201L', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0201LB4', N'M0201L', N'移动', N'移动', NULL, 3, N'move()', N'Iframe', 0, 4, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0201LB4', N'00000000-0000-0000-0000-0000000000b1', N'M0201LB4', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0402L', N'M0402', N'证书列表', N'证书列表', NULL, 3, N'/Training/Certificate/Certificate_List.aspx', N'Iframe', 1, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0402L', N'00000000-0000-0000-0000-0000000000b1', N'M0402L', N'系统')
GO
-- 学员列表 (学员页的右框架) 的菜单行: Menu_Type 3 不进导航, IsShow 1 不作学员页的按钮; 其下是列表的按钮
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0501L', N'M0501', N'学员列表', N'学员列表', NULL, 3, N'/Training/UserStudents/UserStudent_List.aspx', N'Iframe', 1, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0501L', N'00000000-0000-0000-0000-0000000000b1', N'M0501L', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0501LB1', N'M0501L', N'审核', N'审核', NULL, 3, N'shenhe()', N'Iframe', 0, 1, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0501LB1', N'00000000-0000-0000-0000-0000000000b1', N'M0501LB1', N'系统')
GO
INSERT INTO Base_SysMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, Menu_Img, Menu_Type, NavigateUrl, Target, IsShow, SortCode, DeleteMark, CreateUserName) VALUES (N'M0501LB2', N'M0501L', N'课程权限', N'课程权限', NULL, 3, N'right()', N'Iframe', 0, 2, 1, N'系统')
GO
INSERT INTO Base_RoleRight (RoleRight_ID, Roles_ID, Menu_Id, CreateUserName) VALUES (N'RR-M0501LB2', N'00000000-0000-0000-0000-0000000000b1', N'M0501LB2', N'系统')
GO
-- 前台菜单 (Base_FrontMenu): Menu_Type 1 学员, 0 在校; IsShow 0 = 显示
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F101', N'0', N'首页', N'首页', N'/Mall/Mall_Index.aspx', N'_self', 0, 1, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F102', N'0', N'课程中心', N'课程中心', N'/Mall/Mall_CourseCenterList.aspx', N'_self', 0, 2, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F103', N'0', N'我的学习', N'我的学习', N'/Training/Learn/MyLearn_List.aspx', N'_self', 0, 3, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F104', N'0', N'我的考试', N'我的考试', N'/Training/ExamPlan/MyExamPlan_List.aspx', N'_self', 0, 4, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F105', N'0', N'题库练习', N'题库练习', N'/Training/tiku/index.aspx', N'_self', 0, 5, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F106', N'0', N'课程', N'课程', N'/Mall/Mall_List.aspx', N'_self', 0, 6, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F107', N'0', N'商品', N'商品', N'/Mall/Mall_ProductList.aspx', N'_self', 0, 7, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F108', N'0', N'商店', N'商店', N'/Mall/Mall_AppendShopList.aspx', N'_self', 0, 8, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F109', N'0', N'讲师', N'讲师', N'/Mall/Mall_Teacher.aspx', N'_self', 0, 9, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F110', N'0', N'资讯', N'资讯', N'/Mall/Nlist.aspx', N'_self', 0, 10, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F111', N'0', N'问答', N'问答', N'/Mall/QA/QA_Index.aspx', N'_self', 0, 11, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F112', N'0', N'直播', N'直播', N'/LiveTelecast/Live_TelecastList.aspx', N'_self', 0, 12, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F113', N'0', N'章节练习', N'章节练习', N'/Training/Chapter/Index.aspx', N'_self', 0, 13, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F114', N'0', N'我的竞赛', N'我的竞赛', N'/Training/ExamCompet/MyExamCompet_Manager.aspx', N'_self', 0, 14, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F115', N'0', N'竞赛报名', N'竞赛报名', N'/Training/ExamCompet/UserCompet_List.aspx', N'_self', 0, 15, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F116', N'0', N'上传作品', N'上传作品', N'/Training/Review/StuReview_Up.aspx', N'_self', 0, 16, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F117', N'0', N'学习卡充值', N'学习卡充值', N'/Finance/Finance_RechargeCard.aspx', N'_self', 0, 17, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F118', N'0', N'证书查询', N'证书查询', N'/Mall/Query.aspx', N'_self', 0, 18, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F119', N'0', N'人脸采集', N'人脸采集', N'/Training/Face/Face.aspx', N'_self', 0, 19, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F120', N'0', N'快速入口', N'快速入口', N'/Training/Quick.aspx', N'_self', 0, 20, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F121', N'0', N'我的数据中心', N'我的数据中心', N'/Mall/MyDataCenter.aspx', N'_self', 0, 21, 1, 1, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F001', N'0', N'首页', N'首页', N'/Mall/Mall_Index.aspx', N'_self', 0, 1, 1, 0, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F002', N'0', N'课程中心', N'课程中心', N'/Mall/Mall_CourseCenterList.aspx', N'_self', 0, 2, 1, 0, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F003', N'0', N'我的学习', N'我的学习', N'/Training/Learn/MyLearn_List.aspx', N'_self', 0, 3, 1, 0, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F004', N'0', N'我的考试', N'我的考试', N'/Training/ExamPlan/MyExamPlan_List.aspx', N'_self', 0, 4, 1, 0, N'系统')
GO
INSERT INTO Base_FrontMenu (Menu_Id, ParentId, Menu_Name, Menu_Title, NavigateUrl, Target, IsShow, SortCode, DeleteMark, Menu_Type, CreateUserName) VALUES (N'F005', N'0', N'题库练习', N'题库练习', N'/Training/tiku/index.aspx', N'_self', 0, 5, 1, 0, N'系统')
GO
-- 题型 (代码按这些 Id 判断题型)
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'ae393b43-9163-4c1a-8ae7-33c8c3b19271', N'单选题', 1, getdate(), N'系统', N'单选题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'9fa3b2b4-c5e5-400a-99a4-2033c00ac776', N'多选题', 2, getdate(), N'系统', N'多选题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'33404960-f317-4fdc-8d4b-ede53436afe3', N'问答题', 3, getdate(), N'系统', N'问答题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'50367a53-a774-40fa-8cfa-d21e9ca43b9e', N'判断题', 4, getdate(), N'系统', N'判断题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'bb393b43-9162-5e6b-8ae7-33c8z3b19221', N'排序题', 5, getdate(), N'系统', N'排序题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'ae393b43-9163-4c1a-8ae7-33c8c3b12', N'填空题', 6, getdate(), N'系统', N'填空题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'bb393b43-9162-5e6b-8ae7-33c8z12', N'综合题', 7, getdate(), N'系统', N'综合题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'czp67a53-a774-40fa-8cfa-d21e9ca43czp', N'B型题', 8, getdate(), N'系统', N'B型题', 1)
GO
INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId, QuestionTypes_Name, QuestionTypes_SortCode, QuestionTypes_Craete, QuestionTypes_CreateMemberName, QuestionTypes_Discription, DeleteMark) VALUES (N'67aczp53-a774-40fa-8cfa-d21e9cczpa43', N'三项选择题', 9, getdate(), N'系统', N'三项选择题', 1)
GO
-- 试卷类型 (代码按这些 Id/名称 区分统考、自考、作业、练习、问卷)
INSERT INTO PRINOVIO_ExaminationType (ExaminationType_EtId, ExaminationType_Name, ExaminationType_Discription, ExaminationType_SortCode, DeleteMark) VALUES (N'd1c3024d-ff70-4bd2-9c92-25fc20910603', N'统考', N'统考', 1, 1)
GO
INSERT INTO PRINOVIO_ExaminationType (ExaminationType_EtId, ExaminationType_Name, ExaminationType_Discription, ExaminationType_SortCode, DeleteMark) VALUES (N'4a3d1232-7a77-4ee0-891d-00a516f24ca4', N'自考', N'自考', 2, 1)
GO
INSERT INTO PRINOVIO_ExaminationType (ExaminationType_EtId, ExaminationType_Name, ExaminationType_Discription, ExaminationType_SortCode, DeleteMark) VALUES (N'fc87ba05-dac9-4ba5-8a2a-9e80292405fc', N'作业', N'作业', 3, 1)
GO
INSERT INTO PRINOVIO_ExaminationType (ExaminationType_EtId, ExaminationType_Name, ExaminationType_Discription, ExaminationType_SortCode, DeleteMark) VALUES (N'bafd1a75-5143-4210-acb5-2072002820e2', N'练习', N'练习', 4, 1)
GO
INSERT INTO PRINOVIO_ExaminationType (ExaminationType_EtId, ExaminationType_Name, ExaminationType_Discription, ExaminationType_SortCode, DeleteMark) VALUES (N'72f6cd82-430c-493b-baf2-b3fab2ab4d62', N'问卷', N'问卷', 5, 1)
GO
-- 学习设置开关 (PRINOVIO_LearnToSet, 按 Set_ID 读取; Set_IsOpen 0 = 开启)
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'guanxixuanze', N'考试计划按部门/工作组/角色分配', getdate(), N'系统', N'考试计划按部门/工作组/角色分配', 1, 0, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'shifoukaiqifufeizhuanhuan', N'是否开启付费转换 (Word 导入)', getdate(), N'系统', N'0 开启: 用 Edupaas 付费转换; 1 不开启: 用免费转换服务', 9, 1, 1)
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'suijichutiguizeshezhi', N'随机出题规则', getdate(), N'系统', N'随机出题规则', 2, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'2D3A59D3-DA7C-65F2-2AFA-59E020238CC5', N'学习互动需审核', getdate(), N'系统', N'学习互动需审核', 3, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'383CD57C-764C-B228-AAFC-2D25F77DCD12', N'数据统计', getdate(), N'系统', N'数据统计', 4, 0, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'fsdff5577-b7a4-e2cb-e06e-fb49779e25fe', N'新课件自动加入同类培训计划', getdate(), N'系统', N'新课件自动加入同类培训计划', 5, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'czpff5577-b7a4-e2cb-e06e-fb49779e2czp', N'成绩报告统计', getdate(), N'系统', N'成绩报告统计', 6, 0, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'shenheguanli', N'问答回复需审核', getdate(), N'系统', N'问答回复需审核', 7, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'1b9a5577-b7a4-e2cb-e06e-fb49779sdfz', N'培训计划设置', getdate(), N'系统', N'培训计划设置', 8, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'1b9a5577-b7a4-e2cb-e06e-fb49779e25fe', N'下单设置', getdate(), N'系统', N'下单设置', 9, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'1', N'考试通过自动认证证书', getdate(), N'系统', N'考试通过自动认证证书', 10, 1, 1)
GO
INSERT INTO PRINOVIO_LearnToSet (Set_ID, Set_Name, Set_CreateDate, Set_UserName, Set_Dis, Set_SortIndex, Set_IsOpen, DeleteMark) VALUES (N'8208995D-D079-CF9E-C1D7-A5E5C3165240', N'课程评价需审核', getdate(), N'系统', N'课程评价需审核', 11, 1, 1)
GO
-- 学分/积分参数 (PRINOVIO_Param, 按 ParamName 读取)
INSERT INTO PRINOVIO_Param (ParamName, ParamValue, ParamRemark, ParamExplain, Param_Coeffic) VALUES (N'Credit_Startdate', N'2000-01-01', NULL, N'学分统计开始日期', N'1')
GO
INSERT INTO PRINOVIO_Param (ParamName, ParamValue, ParamRemark, ParamExplain, Param_Coeffic) VALUES (N'Credit_Enddate', N'2099-12-31', NULL, N'学分统计结束日期', N'1')
GO
INSERT INTO PRINOVIO_Param (ParamName, ParamValue, ParamRemark, ParamExplain, Param_Coeffic) VALUES (N'Credit_AddType', N'1,2', NULL, N'学分计算方式 (1 学习时长, 2 考试通过, 3 互动, 4 公式)', N'1')
GO
INSERT INTO PRINOVIO_Param (ParamName, ParamValue, ParamRemark, ParamExplain, Param_Coeffic) VALUES (N'Integra_Startdate', N'2000-01-01', NULL, N'积分统计开始日期', N'1')
GO
INSERT INTO PRINOVIO_Param (ParamName, ParamValue, ParamRemark, ParamExplain, Param_Coeffic) VALUES (N'Integra_Enddate', N'2099-12-31', NULL, N'积分统计结束日期', N'1')
GO
INSERT INTO PRINOVIO_Param (ParamName, ParamValue, ParamRemark, ParamExplain, Param_Coeffic) VALUES (N'Integra_AddType', N'1', NULL, N'积分计算方式', N'1')
GO
-- 注册表单字段 (Member_Register, Mr_System 0 = 系统字段)
INSERT INTO Member_Register (Mr_Code, Mr_Name, Mr_Explain, Mr_System, Mr_Order, DeleteMark) VALUES (N'User_Account', N'用户名', N'登录用的账号', 0, 1, 1)
GO
INSERT INTO Member_Register (Mr_Code, Mr_Name, Mr_Explain, Mr_System, Mr_Order, DeleteMark) VALUES (N'User_Pwd', N'密码', N'', 0, 2, 1)
GO
INSERT INTO Member_Register (Mr_Code, Mr_Name, Mr_Explain, Mr_System, Mr_Order, DeleteMark) VALUES (N'User_Name', N'姓名', N'', 0, 3, 1)
GO
INSERT INTO Member_Register (Mr_Code, Mr_Name, Mr_Explain, Mr_System, Mr_Order, DeleteMark) VALUES (N'User_Sex', N'性别', N'', 0, 4, 1)
GO
INSERT INTO Member_Register (Mr_Code, Mr_Name, Mr_Explain, Mr_System, Mr_Order, DeleteMark) VALUES (N'Email', N'邮箱', N'', 0, 5, 1)
GO
INSERT INTO Member_Register (Mr_Code, Mr_Name, Mr_Explain, Mr_System, Mr_Order, DeleteMark) VALUES (N'User_Phone', N'手机号', N'', 0, 6, 1)
GO
-- 竞赛报名表的字段 (compet_Form.aspx 按 Property_Function='竞赛报名信息' 写出, 报名时存为报名人的附加属性; 程序里没有维护它们的页面)
INSERT INTO Base_AppendProperty (Property_ID, Property_Function, Property_Control_ID, Property_Name, Property_Control_Type, Property_Control_Length, Property_Control_Validator, Property_Colspan, SortCode, DeleteMark) VALUES (N'compet-phone', N'竞赛报名信息', N'Compet_Phone', N'联系电话', N'1', N'200', N'NotNull', N'0', 1, 1)
GO
INSERT INTO Base_AppendProperty (Property_ID, Property_Function, Property_Control_ID, Property_Name, Property_Control_Type, Property_Control_Length, Property_Control_Validator, Property_Colspan, SortCode, DeleteMark) VALUES (N'compet-email', N'竞赛报名信息', N'Compet_Email', N'电子邮箱', N'1', N'200', N'EmailOrNull', N'0', 2, 1)
GO
