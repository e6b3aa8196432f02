-- WebVote database (MariaDB). Flags: -1 yes, 0 no.
SET NAMES utf8mb4;

-- The committee site's system users; column order is read by position (0 id, 1 name, 2 password, 3 email, 4 mobile, 6 power).
CREATE TABLE tUser (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tUserName VARCHAR(50) NOT NULL,
  tPassword VARCHAR(32) NOT NULL DEFAULT '',
  tUserEmail VARCHAR(100) NOT NULL DEFAULT '',
  tMobile VARCHAR(30) NOT NULL DEFAULT '',
  tUserPassword VARCHAR(32) NOT NULL DEFAULT '',
  nUserPower INT NOT NULL DEFAULT 0,
  tPasswordTip VARCHAR(50) NOT NULL DEFAULT '',
  tNote VARCHAR(200) NOT NULL DEFAULT '',
  bIsValid SMALLINT NOT NULL DEFAULT -1,
  tUserWebModel VARCHAR(500) NOT NULL DEFAULT '',
  tHouseModel VARCHAR(500) NOT NULL DEFAULT '',
  tUserDistrict VARCHAR(500) NOT NULL DEFAULT '',
  tUserTrade VARCHAR(500) NOT NULL DEFAULT '',
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  dLastLogin DATETIME NULL
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tMessage (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tUserName VARCHAR(50) NOT NULL,
  tContent VARCHAR(1000) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- Owners; they sign in with their mobile and password.
CREATE TABLE tOwner (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tName VARCHAR(50) NOT NULL DEFAULT '',
  tNickName VARCHAR(50) NOT NULL DEFAULT '',
  tMobile VARCHAR(30) NOT NULL DEFAULT '',
  tPassword VARCHAR(50) NOT NULL DEFAULT '',
  tIdentifyCode VARCHAR(30) NOT NULL DEFAULT '',
  tBuildingNo VARCHAR(20) NOT NULL DEFAULT '',
  tFloor VARCHAR(20) NOT NULL DEFAULT '',
  tRoom VARCHAR(20) NOT NULL DEFAULT '',
  tUnitNo VARCHAR(30) NOT NULL DEFAULT '',
  tRemark VARCHAR(200) NOT NULL DEFAULT '',
  bManager SMALLINT NOT NULL DEFAULT 0,
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  nArea DECIMAL(12,2) NOT NULL DEFAULT 0,
  bVote SMALLINT NOT NULL DEFAULT 0,
  tOwnerList VARCHAR(50) NOT NULL DEFAULT '',
  tImportFrom VARCHAR(100) NOT NULL DEFAULT '',
  dImportDate DATETIME NULL,
  mAmount1 DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount2 DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount3 DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount4 DECIMAL(12,2) NOT NULL DEFAULT 0,
  tKind VARCHAR(20) NOT NULL DEFAULT '业主',
  tRelation VARCHAR(50) NOT NULL DEFAULT '',
  nUserPower INT NOT NULL DEFAULT 0,
  tInputOper VARCHAR(50) NOT NULL DEFAULT '',
  dInputDate DATETIME NULL
) DEFAULT CHARSET=utf8mb4;

-- Mobile site: tBuilding, tQuestionnaire, tVoteList, tDocPdfList.
-- Buildings: the mobile pages' name, title, address, telephones and the class code of documents uploaded from the phone.
CREATE TABLE tBuilding (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tCode VARCHAR(20) NOT NULL,
  tName VARCHAR(100) NOT NULL DEFAULT '',
  tTitle VARCHAR(100) NOT NULL DEFAULT '',
  tAddress VARCHAR(200) NOT NULL DEFAULT '',
  tTelephone VARCHAR(30) NOT NULL DEFAULT '',
  tYWHPhone VARCHAR(30) NOT NULL DEFAULT '',
  tClass VARCHAR(50) NOT NULL DEFAULT '0101'
) DEFAULT CHARSET=utf8mb4;

-- Inspections (测评): tCpItem, tCpOption (each building's standard), tEvaluationLog, tEvaluationRecord, tEvaluationPicList.
CREATE TABLE tCpItem (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tCode VARCHAR(10) NOT NULL DEFAULT '',
  tName VARCHAR(100) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tCpOption (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tItemName VARCHAR(100) NOT NULL DEFAULT '',
  tCode VARCHAR(10) NOT NULL DEFAULT '',
  tName VARCHAR(200) NOT NULL DEFAULT '',
  nScore INT NOT NULL DEFAULT 0,
  bNeedPic SMALLINT NOT NULL DEFAULT 0,
  tStandardCode VARCHAR(30) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tEvaluationLog (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tCheckOper VARCHAR(50) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  dCheckDate DATETIME NULL,
  dUpdtDate DATETIME NULL,
  tStatus VARCHAR(20) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tEvaluationRecord (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iEvaluationLogId INT NOT NULL DEFAULT 0,
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tItemName VARCHAR(100) NOT NULL DEFAULT '',
  tOptionCode VARCHAR(10) NOT NULL DEFAULT '',
  tOptionName VARCHAR(200) NOT NULL DEFAULT '',
  nScore INT NOT NULL DEFAULT 0,
  tStandardCode VARCHAR(30) NOT NULL DEFAULT '',
  tCheckOper VARCHAR(50) NOT NULL DEFAULT '',
  dCheckDate DATETIME NULL,
  tPicList VARCHAR(500) NOT NULL DEFAULT '',
  tUpdateOper VARCHAR(50) NOT NULL DEFAULT '',
  dUpdateDate DATETIME NULL,
  tAuditTitle VARCHAR(200) NOT NULL DEFAULT '',
  tAuditOper VARCHAR(50) NOT NULL DEFAULT '',
  dAuditDate DATETIME NULL,
  tResult VARCHAR(500) NOT NULL DEFAULT '',
  tResultPicList VARCHAR(500) NOT NULL DEFAULT '',
  nResultPicNum INT NOT NULL DEFAULT 0,
  tResultOper VARCHAR(50) NOT NULL DEFAULT '',
  dResultDate DATETIME NULL,
  nResultState1 SMALLINT NOT NULL DEFAULT 0,
  nResultState2 SMALLINT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tEvaluationPicList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iEvaluationLogId INT NOT NULL DEFAULT 0,
  iEvaluationRecordId INT NOT NULL DEFAULT 0,
  bSelected SMALLINT NOT NULL DEFAULT 0,
  tPicPath VARCHAR(255) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- Fees: tWaterRent (water bills), tCar and tCarFeeList (cars and parking fees), tPropertyFeeList (property fees).
CREATE TABLE tWaterRent (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tUnitNo VARCHAR(30) NOT NULL DEFAULT '',
  tMonth VARCHAR(6) NOT NULL DEFAULT '',
  tWaterNumberLast VARCHAR(20) NOT NULL DEFAULT '',
  tWaterNumber VARCHAR(20) NOT NULL DEFAULT '',
  nWaterQty INT NOT NULL DEFAULT 0,
  mWaterFee DECIMAL(12,2) NOT NULL DEFAULT 0,
  tStatus VARCHAR(10) NOT NULL DEFAULT '未缴'
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tCar (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tCarNumber VARCHAR(20) NOT NULL DEFAULT '',
  tParkNo VARCHAR(30) NOT NULL DEFAULT '',
  tUnitNo VARCHAR(30) NOT NULL DEFAULT '',
  tDriverName VARCHAR(50) NOT NULL DEFAULT '',
  tRelation VARCHAR(20) NOT NULL DEFAULT '',
  tDriverMobile VARCHAR(30) NOT NULL DEFAULT '',
  tDriverPhone VARCHAR(30) NOT NULL DEFAULT '',
  tRemark VARCHAR(200) NOT NULL DEFAULT '',
  mParkFee DECIMAL(12,2) NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tCarFeeList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tCarNumber VARCHAR(20) NOT NULL DEFAULT '',
  dPayDate DATETIME NULL,
  mAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  dStartDate DATE NULL,
  dEndDate DATE NULL,
  tRemark VARCHAR(200) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

CREATE TABLE tPropertyFeeList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tUnitNo VARCHAR(30) NOT NULL DEFAULT '',
  dPayDate DATETIME NULL,
  mAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  dStartDate DATE NULL,
  dEndDate DATE NULL,
  tRemark VARCHAR(200) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
-- The menu entries (vote_index_h5's TreeView values) each main-page class opens to every owner (iOwnerId 0) or to one owner.
CREATE TABLE tUserPower (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iOwnerId INT NOT NULL DEFAULT 0,
  tClass VARCHAR(10) NOT NULL,
  tCode VARCHAR(10) NOT NULL
) DEFAULT CHARSET=utf8mb4;
INSERT INTO tUserPower (tClass, tCode) VALUES ('11','0101'), ('11','0102'), ('11','0103'), ('11','0104'), ('21','0320'),
  ('22','0410'), ('22','0420'), ('22','0440'), ('22','0450'), ('22','0460');
-- Questionnaires of a building (questionnaire_h5): the name and the address of the form.
CREATE TABLE tQuestionnaire (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tFileName VARCHAR(200) NOT NULL DEFAULT '',
  tUrl VARCHAR(500) NOT NULL DEFAULT '',
  dIssueDate DATETIME NULL
) DEFAULT CHARSET=utf8mb4;
-- Owners' votes on documents (vote_word_h5).
CREATE TABLE tVoteList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iOwnerId INT NOT NULL,
  tOwner VARCHAR(50) NOT NULL DEFAULT '',
  iDocListId INT NOT NULL,
  tFileName VARCHAR(500) NOT NULL DEFAULT '',
  tOption VARCHAR(50) NULL,
  dVoteDate DATETIME NULL
) DEFAULT CHARSET=utf8mb4;
-- PDF attachments of a document.
CREATE TABLE tDocPdfList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iDocId INT NOT NULL,
  tFilePath VARCHAR(500) NOT NULL DEFAULT '',
  dUpdtDate DATETIME NULL,
  tUpdtOper VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
-- Committee: tUnitNo, tBuildingNo, tRoomNo, tKind, tClass, tStatus, tDocList, tDocPicList.
-- Units: unit number = building number + floor + room; area and amounts used by the owners' ledgers.
CREATE TABLE tUnitNo (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuildingNo VARCHAR(20) NOT NULL DEFAULT '',
  tFloor VARCHAR(20) NOT NULL DEFAULT '',
  tRoom VARCHAR(20) NOT NULL DEFAULT '',
  tUnitNo VARCHAR(30) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  nArea DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount1 DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount2 DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount3 DECIMAL(12,2) NOT NULL DEFAULT 0,
  mAmount4 DECIMAL(12,2) NOT NULL DEFAULT 0,
  tKind VARCHAR(20) NOT NULL DEFAULT '业主',
  tOwnerList VARCHAR(200) NOT NULL DEFAULT '',
  mPrice DECIMAL(12,2) NOT NULL DEFAULT 0,
  mPropertyFee DECIMAL(12,2) NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;
-- Code tables of a building (tBuilding '' : every building): building numbers, room numbers, owner kinds.
CREATE TABLE tBuildingNo (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tCode VARCHAR(20) NOT NULL DEFAULT '',
  tName VARCHAR(50) NOT NULL DEFAULT '',
  tIndexCode VARCHAR(50) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
CREATE TABLE tRoomNo LIKE tBuildingNo;
CREATE TABLE tKind LIKE tBuildingNo;
INSERT INTO tKind (tCode, tName, tIndexCode) VALUES ('1', '业主', 'YZ'), ('2', '物业', 'WY');
-- Document classes and statuses of a building (tBuildingCode '' : every building).
CREATE TABLE tClass (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tCode VARCHAR(20) NOT NULL DEFAULT '',
  tName VARCHAR(50) NOT NULL DEFAULT '',
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
CREATE TABLE tStatus LIKE tClass;
INSERT INTO tClass (tCode, tName) VALUES ('0101', '最新信息'), ('0102', '通知公告'), ('0103', '业委会文件');
INSERT INTO tStatus (tCode, tName) VALUES ('01', '草稿'), ('02', '发布'), ('03', '归档');
-- Documents (tClass holds a class name or code) and their pictures.
CREATE TABLE tDocList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iNo INT NOT NULL DEFAULT 0,
  tFileName VARCHAR(500) NOT NULL DEFAULT '',
  tFilePath VARCHAR(500) NOT NULL DEFAULT '',
  tClass VARCHAR(50) NOT NULL DEFAULT '',
  tStatus VARCHAR(50) NOT NULL DEFAULT '草稿',
  tStatusCode VARCHAR(20) NOT NULL DEFAULT '01',
  bDisp SMALLINT NOT NULL DEFAULT -1,
  bVote SMALLINT NOT NULL DEFAULT 0,
  bManager SMALLINT NOT NULL DEFAULT 0,
  bWuYe SMALLINT NOT NULL DEFAULT 0,
  bHasWord SMALLINT NOT NULL DEFAULT 0,
  dIssueDate DATETIME NULL,
  dDeadLine DATETIME NULL,
  dCurrentDate DATETIME NULL,
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tInputOper VARCHAR(50) NOT NULL DEFAULT '',
  dInputDate DATETIME NULL,
  tUpdtOper VARCHAR(50) NOT NULL DEFAULT '',
  dUpdtDate DATETIME NULL
) DEFAULT CHARSET=utf8mb4;
CREATE TABLE tDocPicList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iDocId INT NOT NULL,
  tPicPath VARCHAR(500) NOT NULL DEFAULT '',
  dUpdtDate DATETIME NULL,
  tUpdtOper VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- Repair requests: tRepairRequest, tRepairLog, tRepairPicList.
CREATE TABLE tRepairRequest (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tBuildingCode VARCHAR(20) NOT NULL DEFAULT '',
  tBuilding VARCHAR(100) NOT NULL DEFAULT '',
  tUnitNo VARCHAR(30) NOT NULL DEFAULT '',
  tCode VARCHAR(20) NOT NULL DEFAULT '',
  tTitle VARCHAR(100) NOT NULL DEFAULT '',
  tContent VARCHAR(1000) NOT NULL DEFAULT '',
  tCreateOper VARCHAR(50) NOT NULL DEFAULT '',
  dCreateDate DATETIME NULL,
  tSolve VARCHAR(200) NOT NULL DEFAULT '',
  tMobile VARCHAR(30) NOT NULL DEFAULT '',
  tRelation VARCHAR(50) NOT NULL DEFAULT '',
  tStatus VARCHAR(20) NOT NULL DEFAULT '新建',
  tScore VARCHAR(20) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
-- A request's log; nType 0 text, 1 photo, 2 video, 3 audio (tContent then names the kind).
CREATE TABLE tRepairLog (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iRepairRequestId INT NOT NULL,
  tInputOper VARCHAR(50) NOT NULL DEFAULT '',
  dInputDate DATETIME NULL,
  tRelation VARCHAR(50) NOT NULL DEFAULT '',
  tContent VARCHAR(1000) NOT NULL DEFAULT '',
  nType SMALLINT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;
-- The files of the log's photo, video and audio entries, as links.
CREATE TABLE tRepairPicList (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  iRepairRequestId INT NOT NULL,
  iRepairLogId INT NOT NULL,
  tPicPath VARCHAR(500) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- Back office: Admin_Infor, Admin_channel, tWebModel.
-- Administrators; read by position (1 name, 4 power: 2 sees every menu entry, 5 the menu entries' codes, comma-separated).
CREATE TABLE Admin_Infor (
  AdminId INT AUTO_INCREMENT PRIMARY KEY,
  AdminName VARCHAR(50) NOT NULL,
  AdminPassword VARCHAR(32) NOT NULL DEFAULT '',
  AdminLastLogin DATETIME NULL,
  AdminPower INT NOT NULL DEFAULT 0,
  AdminChannel VARCHAR(500) NOT NULL DEFAULT '',
  AdminLastLoginIP VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- The back-office menu: headings (ChannelParent 0) and their entries, with links relative to /AboutAdmin/.
CREATE TABLE Admin_channel (
  ChannelId INT PRIMARY KEY,
  ChannelName VARCHAR(50) NOT NULL,
  ChannelUrl VARCHAR(200) NOT NULL DEFAULT '',
  ChannelParent INT NOT NULL DEFAULT 0,
  ChannelCode VARCHAR(20) NOT NULL DEFAULT '',
  ChannelOrder INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;
INSERT INTO Admin_channel VALUES (1, '系统管理', '', 0, '01', 1), (2, '操作员管理', '', 0, '02', 2),
  (3, '修改密码', 'Admin/admin_passedit.aspx', 1, '0101', 3),
  (4, '操作员列表', 'AdminUser/admin_User.aspx', 2, '0201', 4),
  (5, '添加操作员', 'AdminUser/admin_User_add.aspx', 2, '0202', 5),
  (6, '修改管理员密码', 'AdminUser/admin_User_passedit.aspx', 2, '0203', 6);

-- The committee site's modules an operator may be given (tUser.tUserWebModel).
CREATE TABLE tWebModel (
  iId INT AUTO_INCREMENT PRIMARY KEY,
  tName VARCHAR(50) NOT NULL
) DEFAULT CHARSET=utf8mb4;
INSERT INTO tWebModel (tName) VALUES ('业委会信息管理');
