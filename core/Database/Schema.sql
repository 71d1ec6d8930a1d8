-- QuabeLix database, created by QuabeLixDB when its file is missing.
-- IDs are AUTOINCREMENT so that an ID (and the practice file named after it) is never reused.

CREATE TABLE tblPracticeBanks (
	PB_ID		INTEGER PRIMARY KEY AUTOINCREMENT,
	PB_Title	TEXT
);

CREATE TABLE tblPractices (
	PR_ID				INTEGER PRIMARY KEY AUTOINCREMENT,
	PR_Title			TEXT,
	PR_NBDrills			INTEGER,
	PR_DateCreation		DATETIME,
	PR_DateModification	DATETIME,
	PR_Language			TEXT,
	SS_ID				TEXT,
	PB_ID				INTEGER
);

CREATE TABLE tblPracticeKeyPoints (
	PR_ID		INTEGER NOT NULL,
	PP_ID		INTEGER NOT NULL,
	PP_Value	TEXT,
	PRIMARY KEY (PR_ID, PP_ID)
);

CREATE TABLE tblPracticeTemplates (
	PT_ID		INTEGER PRIMARY KEY AUTOINCREMENT,
	PT_Title	TEXT,
	PT_Language	TEXT,
	PT_Module	TEXT
);

CREATE TABLE tblPracticeTemplatesSports (
	PT_ID	INTEGER NOT NULL,
	SS_ID	TEXT NOT NULL,
	PRIMARY KEY (PT_ID, SS_ID)
);

-- A first save needs a bank.
INSERT INTO tblPracticeBanks (PB_Title) VALUES ('My practices');
