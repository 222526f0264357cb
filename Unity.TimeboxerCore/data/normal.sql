-- Template project (normal.tbx): the schema of a project file and the rows a new project starts with.
-- The build turns this file into normal.tbx beside Unity.TimeboxerCore.dll.
CREATE TABLE Metadata (property VARCHAR(50) PRIMARY KEY, value VARCHAR(50));
CREATE TABLE TB_FileVersion (FileVersion VARCHAR(20));
CREATE TABLE TB_SystemParameter (SystemParameterID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(50) NOT NULL UNIQUE,
  Value TEXT, CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_Timebox (TimeboxID INTEGER PRIMARY KEY AUTOINCREMENT, ParentTimeboxID INTEGER, Title VARCHAR(255),
  Objective TEXT, Notes TEXT, StartDate DATETIME, EndDate DATETIME, Status CHAR(1), WorkingWeek CHAR(7),
  CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_LeafTimebox (TimeboxID INTEGER PRIMARY KEY, PlannedLoad REAL, PlannedContingency REAL);
CREATE TABLE TB_CompositeTimebox (TimeboxID INTEGER PRIMARY KEY);
CREATE TABLE TB_NonWorkingDay (TimeboxID INTEGER NOT NULL, NonWorkingDate DATETIME NOT NULL,
  PRIMARY KEY (TimeboxID, NonWorkingDate));
CREATE TABLE TB_TimeboxAttachment (TimeboxAttachmentID INTEGER PRIMARY KEY AUTOINCREMENT, TimeboxID INTEGER,
  Path TEXT, Data BLOB, CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_Task (TaskID INTEGER PRIMARY KEY AUTOINCREMENT, ParentTimeboxID INTEGER, ParentTaskID INTEGER,
  Name VARCHAR(255), Description TEXT, Notes TEXT, InitialEstimate REAL, MoSCoW INTEGER, DsdmStage INTEGER,
  TaskType INTEGER, Closed BOOLEAN, Suspended BOOLEAN, DerivedTaskType VARCHAR(20),
  CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_TaskAttachment (TaskAttachmentID INTEGER PRIMARY KEY AUTOINCREMENT, TaskID INTEGER,
  Path TEXT, Data BLOB, CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_Resource (ResourceID INTEGER PRIMARY KEY AUTOINCREMENT, FullName VARCHAR(255), ShortName VARCHAR(50),
  Active BOOLEAN, CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_ResourceCommitment (ResourceCommitmentID INTEGER PRIMARY KEY AUTOINCREMENT, TimeboxID INTEGER,
  ResourceID INTEGER, ActiveTaskAllocationID INTEGER, Availability REAL, TaskAllocationsLastUpdated DATETIME,
  CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_COMMITMENT (CommitmentID INTEGER PRIMARY KEY AUTOINCREMENT, TaskID INTEGER, ResourceCommitmentID INTEGER,
  ActualDurationWorked REAL, ActualDurationRemaining REAL, EstimatedDurationWorked REAL, EstimatedDurationRemaining REAL,
  CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_CustomTaskAttribute (CustomTaskAttributeID INTEGER PRIMARY KEY AUTOINCREMENT, Name VARCHAR(255),
  Type VARCHAR(100), CreatedWhen DATETIME, UpdatedWhen DATETIME);
CREATE TABLE TB_CustomTaskAttributeValue (CustomTaskAttributeValueID INTEGER PRIMARY KEY AUTOINCREMENT,
  CustomTaskAttributeID INTEGER, TaskID INTEGER, Value TEXT, CreatedWhen DATETIME, UpdatedWhen DATETIME);

INSERT INTO Metadata (property, value) VALUES ('Version', '1.0.49');
INSERT INTO TB_FileVersion (FileVersion) VALUES ('1.0.49');
INSERT INTO TB_SystemParameter (Name, Value) VALUES ('DEFAULT_WORKING_WEEK', '1111100');
INSERT INTO TB_SystemParameter (Name, Value) VALUES ('PROJECT_NAME', '');
INSERT INTO TB_SystemParameter (Name, Value) VALUES ('PROJECT_START_DATE', '');
INSERT INTO TB_SystemParameter (Name, Value) VALUES ('PROJECT_END_DATE', '');
INSERT INTO TB_SystemParameter (Name, Value) VALUES ('PROJECT_NOTES', '');
