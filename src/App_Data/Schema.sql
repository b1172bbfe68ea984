-- Schema and first rows of the PelsaVio site (SQLite). host/start runs: sqlite3 PelsaVio.db < Schema.sql
-- Names keep the code's spelling; SQLite matches names without case. Text columns are COLLATE NOCASE,
-- so text compares without case as on SQL Server. Dates are stored as text yyyy-MM-dd HH:mm:ss.
-- Language codes (SiteLanguage): 1 = 中文 (zh-CN), 2 = English (en-US).

-- ============================ TABLES ============================
CREATE TABLE [menu] (
  [MenuId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuName] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Attributer] INT NOT NULL DEFAULT 0,
  [Location] INT NOT NULL DEFAULT 0,
  [Href] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Target] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Encrypt] BIT NOT NULL DEFAULT 0,
  [Show] BIT NOT NULL DEFAULT 1,
  [OrderId] INT NOT NULL DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [UpTime] DATETIME DEFAULT (datetime('now','localtime'))
);

CREATE TABLE [SinglePage] (
  [SinglePageId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ParentId] INT NOT NULL DEFAULT 0,
  [Title] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [PageContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [OrderId] INT NOT NULL DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [ArticleClass] (
  [ArticleClassId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ParentId] INT NOT NULL DEFAULT 0,
  [ClassName] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [OrderId] INT NOT NULL DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [Article] (
  [ArticleId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ArticleClassId] INT DEFAULT 0,
  [Title] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [Author] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [ArticleContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [PicClass] (
  [PicClassId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ParentId] INT NOT NULL DEFAULT 0,
  [ClassName] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [OrderId] INT NOT NULL DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [Pic] (
  [PicId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [PicClassId] INT DEFAULT 0,
  [Title] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [PicShortContent] NVARCHAR(500) DEFAULT '' COLLATE NOCASE,
  [PicContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [PicPathSmall] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [PicPathBig] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [ProductClass] (
  [ProductClassId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ParentId] INT NOT NULL DEFAULT 0,
  [ClassName] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [OrderId] INT NOT NULL DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [Product] (
  [ProductId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ProductClassId] INT DEFAULT 0,
  [ProductName] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [ProductNumber] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Price] MONEY DEFAULT 0,
  [ProductShortContent] NVARCHAR(500) DEFAULT '' COLLATE NOCASE,
  [ProductContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [PicPathSmall] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [PicPathBig] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute0] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute1] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute2] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute3] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute4] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute5] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute6] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute7] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute8] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute9] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute10] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute11] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute12] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute13] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute14] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [ProductConfig] (
  [ProductConfigId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuId] INT DEFAULT 0,
  [AttributeNum] INT NOT NULL DEFAULT 0,
  [Attribute0] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute1] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute2] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute3] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute4] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute5] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute6] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute7] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute8] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute9] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute10] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute11] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute12] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute13] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Attribute14] NVARCHAR(255) DEFAULT '' COLLATE NOCASE
);

CREATE TABLE [MessageConfig] (
  [MessageConfigId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuId] INT DEFAULT 0,
  [MenuName] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0,
  [FieldNum] INT NOT NULL DEFAULT 0,
  [Secrecy] INT NOT NULL DEFAULT 0,
  [Field0] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field1] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field2] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field3] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field4] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field5] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field6] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field7] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field8] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field9] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field10] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field11] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field12] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field13] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Field14] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Required0] BIT NOT NULL DEFAULT 0,
  [Required1] BIT NOT NULL DEFAULT 0,
  [Required2] BIT NOT NULL DEFAULT 0,
  [Required3] BIT NOT NULL DEFAULT 0,
  [Required4] BIT NOT NULL DEFAULT 0,
  [Required5] BIT NOT NULL DEFAULT 0,
  [Required6] BIT NOT NULL DEFAULT 0,
  [Required7] BIT NOT NULL DEFAULT 0,
  [Required8] BIT NOT NULL DEFAULT 0,
  [Required9] BIT NOT NULL DEFAULT 0,
  [Required10] BIT NOT NULL DEFAULT 0,
  [Required11] BIT NOT NULL DEFAULT 0,
  [Required12] BIT NOT NULL DEFAULT 0,
  [Required13] BIT NOT NULL DEFAULT 0,
  [Required14] BIT NOT NULL DEFAULT 0,
  [RegularExpression0] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression1] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression2] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression3] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression4] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression5] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression6] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression7] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression8] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression9] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression10] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression11] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression12] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression13] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpression14] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg0] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg1] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg2] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg3] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg4] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg5] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg6] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg7] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg8] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg9] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg10] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg11] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg12] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg13] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [RegularExpressionMsg14] NVARCHAR(255) DEFAULT '' COLLATE NOCASE
);

CREATE TABLE [Message] (
  [MessageId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuId] INT DEFAULT 0,
  [Title] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [MessageContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [AddIp] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Answer] NTEXT DEFAULT '' COLLATE NOCASE,
  [AnswerTime] DATETIME,
  [IsAnswer] BIT NOT NULL DEFAULT 0,
  [IsAuditing] BIT NOT NULL DEFAULT 0,
  [MemberId] INT NOT NULL DEFAULT 0,
  [Field0] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field1] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field2] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field3] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field4] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field5] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field6] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field7] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field8] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field9] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field10] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field11] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field12] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field13] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Field14] NVARCHAR(255) DEFAULT '' COLLATE NOCASE
);

CREATE TABLE [JobConfig] (
  [JobConfigId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuId] INT DEFAULT 0,
  [MenuName] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [FileName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0,
  [JobContentTemplate] NTEXT DEFAULT '' COLLATE NOCASE,
  [ResumeContentTemplate] NTEXT DEFAULT '' COLLATE NOCASE
);

CREATE TABLE [Job] (
  [JobId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuId] INT DEFAULT 0,
  [Title] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [JobContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [StartTime] DATETIME DEFAULT (datetime('now','localtime')),
  [EndTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [Resume] (
  [ResumeId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MenuId] INT DEFAULT 0,
  [JobTitle] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [ResumeContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [FullName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0,
  [Remark] NVARCHAR(255) DEFAULT '' COLLATE NOCASE
);

CREATE TABLE [Notice] (
  [NoticeId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Title] NVARCHAR(200) DEFAULT '' COLLATE NOCASE,
  [NoticeContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [CustomTag] (
  [CustomTagId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CustomTagName] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [CustomTagContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [CustomTagRemark] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [FriendLink] (
  [FriendLinkId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Title] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Type] BIT NOT NULL DEFAULT 0,
  [Url] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [friendLinkDescribe] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [LogoPath] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [Vote] (
  [VoteId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Title] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [VoteNum] INT DEFAULT 0,
  [Type] BIT NOT NULL DEFAULT 0,
  [Locked] BIT NOT NULL DEFAULT 0,
  [LabelStr] NTEXT DEFAULT '' COLLATE NOCASE,
  [ValueStr] NTEXT DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0
);

CREATE TABLE [Delivery] (
  [DeliveryId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DeliveryName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [DeliveryMoney] MONEY DEFAULT 0,
  [DeliveryContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0,
  [IsDel] BIT NOT NULL DEFAULT 0
);

CREATE TABLE [Payment] (
  [PaymentId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [PaymentName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [PaymentContent] NTEXT DEFAULT '' COLLATE NOCASE,
  [MenuId] INT DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0,
  [IsDel] BIT NOT NULL DEFAULT 0
);

CREATE TABLE [orderTable] (
  [OrderId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [OrderNum] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [MemberId] INT DEFAULT 0,
  [ConsigneeName] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [ConsigneeEmail] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [ConsigneeTel] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [ConsigneeAddress] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [ConsigneePost] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [ConsigneeRemark] NTEXT DEFAULT '' COLLATE NOCASE,
  [TotalPrices] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [DeliveryId] INT DEFAULT 0,
  [PaymentId] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [AddIP] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0,
  [PurchaserState] INT NOT NULL DEFAULT 0,
  [BargainorState] INT NOT NULL DEFAULT 0
);

CREATE TABLE [goods] (
  [GoodsId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [OrderNum] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [ProductId] INT DEFAULT 0,
  [Num] INT DEFAULT 1
);

CREATE TABLE [Member] (
  [MemberId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [MemberName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Password] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [FullName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Sex] BIT NOT NULL DEFAULT 1,
  [Email] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [Tel] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Fax] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Address] NVARCHAR(100) DEFAULT '' COLLATE NOCASE,
  [QQ] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Msn] NVARCHAR(50) DEFAULT '' COLLATE NOCASE,
  [RegIp] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [RegTime] DATETIME DEFAULT (datetime('now','localtime')),
  [SiteLanguage] INT DEFAULT 0,
  [RoleId] INT DEFAULT 0
);

CREATE TABLE [memberRole] (
  [RoleId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Title] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [RoleList] NTEXT DEFAULT '' COLLATE NOCASE,
  [SiteLanguage] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [UpTime] DATETIME DEFAULT (datetime('now','localtime'))
);

CREATE TABLE [manager] (
  [ManagerId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ManagerName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Password] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [PenName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [RoleId] NVARCHAR(255) DEFAULT ',' COLLATE NOCASE,
  [LoginUrl] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [UpTime] DATETIME DEFAULT (datetime('now','localtime')),
  [LoginTime] DATETIME DEFAULT (datetime('now','localtime')),
  [LastLoginTime] DATETIME DEFAULT (datetime('now','localtime')),
  [LoginIP] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [LastLoginIP] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [LoginCount] INT NOT NULL DEFAULT 0
);

CREATE TABLE [managerRole] (
  [RoleId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Title] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [RoleList] NTEXT DEFAULT '' COLLATE NOCASE,
  [IsAdmin] INT NOT NULL DEFAULT 0,
  [SiteLanguage] INT DEFAULT 0,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [UpTime] DATETIME DEFAULT (datetime('now','localtime'))
);

CREATE TABLE [log] (
  [LogId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ManagerName] NVARCHAR(32) DEFAULT '' COLLATE NOCASE,
  [Url] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [Info] NVARCHAR(255) DEFAULT '' COLLATE NOCASE,
  [AddTime] DATETIME DEFAULT (datetime('now','localtime')),
  [AddIp] NVARCHAR(32) DEFAULT '' COLLATE NOCASE
);

-- ============================ VIEWS ============================
CREATE VIEW [ArticleList] AS
SELECT a.[ArticleId] AS [ArticleId], a.[ArticleClassId] AS [ArticleClassId], a.[Title] AS [Title],
       a.[Author] AS [Author], a.[ArticleContent] AS [ArticleContent], a.[AddTime] AS [AddTime],
       a.[MenuId] AS [MenuId], a.[SiteLanguage] AS [SiteLanguage],
       c.[ClassName] AS [ClassName], c.[FileName] AS [FileName], c.[OrderId] AS [OrderId]
FROM [Article] a
INNER JOIN [ArticleClass] c ON c.[ArticleClassId] = a.[ArticleClassId];

CREATE VIEW [PicList] AS
SELECT p.[PicId] AS [PicId], p.[PicClassId] AS [PicClassId], p.[Title] AS [Title],
       p.[PicShortContent] AS [PicShortContent], p.[PicContent] AS [PicContent],
       p.[PicPathSmall] AS [PicPathSmall], p.[PicPathBig] AS [PicPathBig], p.[AddTime] AS [AddTime],
       p.[MenuId] AS [MenuId], p.[SiteLanguage] AS [SiteLanguage],
       c.[ClassName] AS [ClassName], c.[FileName] AS [FileName], c.[OrderId] AS [OrderId]
FROM [Pic] p
INNER JOIN [PicClass] c ON c.[PicClassId] = p.[PicClassId];

CREATE VIEW [ProductList] AS
SELECT p.[ProductId] AS [ProductId], p.[ProductClassId] AS [ProductClassId], p.[ProductName] AS [ProductName],
       p.[ProductNumber] AS [ProductNumber], p.[Price] AS [Price],
       p.[ProductShortContent] AS [ProductShortContent], p.[ProductContent] AS [ProductContent],
       p.[PicPathSmall] AS [PicPathSmall], p.[PicPathBig] AS [PicPathBig], p.[AddTime] AS [AddTime],
       p.[MenuId] AS [MenuId], p.[SiteLanguage] AS [SiteLanguage],
       p.[Attribute0] AS [Attribute0], p.[Attribute1] AS [Attribute1], p.[Attribute2] AS [Attribute2],
       p.[Attribute3] AS [Attribute3], p.[Attribute4] AS [Attribute4], p.[Attribute5] AS [Attribute5],
       p.[Attribute6] AS [Attribute6], p.[Attribute7] AS [Attribute7], p.[Attribute8] AS [Attribute8],
       p.[Attribute9] AS [Attribute9], p.[Attribute10] AS [Attribute10], p.[Attribute11] AS [Attribute11],
       p.[Attribute12] AS [Attribute12], p.[Attribute13] AS [Attribute13], p.[Attribute14] AS [Attribute14],
       c.[ClassName] AS [ClassName], c.[FileName] AS [FileName], c.[OrderId] AS [OrderId]
FROM [Product] p
INNER JOIN [ProductClass] c ON c.[ProductClassId] = p.[ProductClassId];

CREATE VIEW [JobList] AS
SELECT j.[JobId] AS [JobId], j.[MenuId] AS [MenuId], j.[Title] AS [Title], j.[JobContent] AS [JobContent],
       j.[StartTime] AS [StartTime], j.[EndTime] AS [EndTime], j.[SiteLanguage] AS [SiteLanguage],
       c.[JobConfigId] AS [JobConfigId], c.[MenuName] AS [MenuName], c.[FileName] AS [FileName],
       c.[ResumeContentTemplate] AS [ResumeContentTemplate]
FROM [Job] j
INNER JOIN [JobConfig] c ON c.[MenuId] = j.[MenuId];

CREATE VIEW [orderList] AS
SELECT o.[OrderId] AS [OrderId], o.[OrderNum] AS [OrderNum], o.[MemberId] AS [MemberId],
       o.[ConsigneeName] AS [ConsigneeName], o.[ConsigneeEmail] AS [ConsigneeEmail],
       o.[ConsigneeTel] AS [ConsigneeTel], o.[ConsigneeAddress] AS [ConsigneeAddress],
       o.[ConsigneePost] AS [ConsigneePost], o.[ConsigneeRemark] AS [ConsigneeRemark],
       o.[TotalPrices] AS [TotalPrices], o.[DeliveryId] AS [DeliveryId], o.[PaymentId] AS [PaymentId],
       o.[AddTime] AS [AddTime], o.[AddIP] AS [AddIP], o.[SiteLanguage] AS [SiteLanguage],
       o.[PurchaserState] AS [PurchaserState], o.[BargainorState] AS [BargainorState],
       COALESCE(d.[DeliveryName], '')    AS [DeliveryName],
       COALESCE(d.[DeliveryMoney], 0)    AS [DeliveryMoney],
       COALESCE(d.[DeliveryContent], '') AS [DeliveryContent],
       COALESCE(p.[PaymentName], '')     AS [PaymentName],
       COALESCE(p.[PaymentContent], '')  AS [PaymentContent]
FROM [orderTable] o
LEFT JOIN [Delivery] d ON d.[DeliveryId] = o.[DeliveryId]
LEFT JOIN [Payment]  p ON p.[PaymentId]  = o.[PaymentId];

CREATE VIEW [goodsList] AS
SELECT g.[GoodsId] AS [GoodsId], g.[OrderNum] AS [OrderNum], g.[ProductId] AS [ProductId], g.[Num] AS [Num],
       COALESCE(o.[SiteLanguage], p.[SiteLanguage]) AS [SiteLanguage],
       p.[ProductName] AS [ProductName], p.[ProductNumber] AS [ProductNumber], p.[Price] AS [Price],
       p.[PicPathSmall] AS [PicPathSmall], p.[ProductClassId] AS [ProductClassId],
       c.[ClassName] AS [ClassName], c.[FileName] AS [FileName]
FROM [goods] g
LEFT JOIN [orderTable]   o ON o.[OrderNum] = g.[OrderNum]
LEFT JOIN [Product]      p ON p.[ProductId] = g.[ProductId]
LEFT JOIN [ProductClass] c ON c.[ProductClassId] = p.[ProductClassId];

CREATE VIEW [memberList] AS
SELECT m.[MemberId] AS [MemberId], m.[MemberName] AS [MemberName], m.[FullName] AS [FullName],
       m.[Email] AS [Email], m.[RegTime] AS [RegTime], m.[SiteLanguage] AS [SiteLanguage],
       m.[RoleId] AS [RoleId], r.[Title] AS [RoleTitle]
FROM [Member] m
LEFT JOIN [memberRole] r ON r.[RoleId] = m.[RoleId];

CREATE VIEW [memberMessageList] AS
SELECT m.[MessageId] AS [MessageId], m.[MenuId] AS [MenuId], m.[MemberId] AS [MemberId], m.[Title] AS [Title],
       m.[MessageContent] AS [MessageContent], m.[AddTime] AS [AddTime], m.[AddIp] AS [AddIp],
       m.[Answer] AS [Answer], m.[AnswerTime] AS [AnswerTime], m.[IsAnswer] AS [IsAnswer], m.[IsAuditing] AS [IsAuditing],
       m.[Field0] AS [Field0], m.[Field1] AS [Field1], m.[Field2] AS [Field2], m.[Field3] AS [Field3],
       m.[Field4] AS [Field4], m.[Field5] AS [Field5], m.[Field6] AS [Field6], m.[Field7] AS [Field7],
       m.[Field8] AS [Field8], m.[Field9] AS [Field9], m.[Field10] AS [Field10], m.[Field11] AS [Field11],
       m.[Field12] AS [Field12], m.[Field13] AS [Field13], m.[Field14] AS [Field14],
       c.[MessageConfigId] AS [MessageConfigId], c.[MenuName] AS [MenuName], c.[FileName] AS [FileName],
       c.[FieldNum] AS [FieldNum], c.[Secrecy] AS [Secrecy], c.[SiteLanguage] AS [SiteLanguage],
       c.[Field0] AS [FieldName0], c.[Field1] AS [FieldName1], c.[Field2] AS [FieldName2], c.[Field3] AS [FieldName3],
       c.[Field4] AS [FieldName4], c.[Field5] AS [FieldName5], c.[Field6] AS [FieldName6], c.[Field7] AS [FieldName7],
       c.[Field8] AS [FieldName8], c.[Field9] AS [FieldName9], c.[Field10] AS [FieldName10], c.[Field11] AS [FieldName11],
       c.[Field12] AS [FieldName12], c.[Field13] AS [FieldName13], c.[Field14] AS [FieldName14]
FROM [Message] m
INNER JOIN [MessageConfig] c ON c.[MenuId] = m.[MenuId];

-- ============================ FIRST ROWS ============================
-- Administrators' group: IsAdmin 1 gives every right.
INSERT INTO [managerRole] ([RoleId],[Title],[RoleList],[IsAdmin],[SiteLanguage],[AddTime],[UpTime])
VALUES (1, '超级管理员', '', 1, 1, datetime('now','localtime'), datetime('now','localtime'));

-- Manager admin, password admin (Function.MD5: upper-case hex MD5). RoleId is a comma list of group ids.
INSERT INTO [manager] ([ManagerId],[ManagerName],[Password],[PenName],[RoleId],[LoginUrl],
                       [AddTime],[UpTime],[LoginTime],[LastLoginTime],[LoginIP],[LastLoginIP],[LoginCount])
VALUES (1, 'admin', '21232F297A57A5A743894A0E4A801FC3', 'admin', ',1,', 'Default.aspx',
        datetime('now','localtime'), datetime('now','localtime'), datetime('now','localtime'), datetime('now','localtime'), '', '', 0);

-- Member groups of language 1: visitors and registered members.
INSERT INTO [memberRole] ([RoleId],[Title],[RoleList],[SiteLanguage],[AddTime],[UpTime])
VALUES (1, '游客', '', 1, datetime('now','localtime'), datetime('now','localtime'));
INSERT INTO [memberRole] ([RoleId],[Title],[RoleList],[SiteLanguage],[AddTime],[UpTime])
VALUES (2, '注册会员', '', 1, datetime('now','localtime'), datetime('now','localtime'));
