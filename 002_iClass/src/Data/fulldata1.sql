-- Schema of fulldata1.db, the content database that comes with the customer's content; the
-- rows are the customer's. ChapterViewModel reads ChapterMaster by position: ChapterID first,
-- ChapterNumber fourth, ChapterName fifth.
CREATE TABLE IF NOT EXISTS ChapterMaster (
    ChapterID INTEGER PRIMARY KEY NOT NULL,
    SubjectStandardID INTEGER NOT NULL,
    ChapterImagePath TEXT,
    ChapterNumber TEXT NOT NULL,
    ChapterName TEXT NOT NULL,
    IsActive INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS TopicMaster (
    TopicID INTEGER PRIMARY KEY NOT NULL,
    ChapterID INTEGER NOT NULL,
    TopicNumber TEXT NOT NULL,
    TopicName TEXT NOT NULL,
    IsActive INTEGER NOT NULL DEFAULT 1,
    CreatedON DATETIME,
    UpdatedON DATETIME
);

-- FileType: 2 board work, 3 PDF, 4 video. FileCategory: the RecordType numbers of the resources
-- (101 to 104, 201 to 207), 208 for a topic's board-work and Q&A images.
CREATE TABLE IF NOT EXISTS MediaFileMaster (
    MFID INTEGER PRIMARY KEY NOT NULL,
    StandardSubjectMapID INTEGER,
    MFChapterID INTEGER,
    MFTopicID INTEGER,
    MFPath TEXT NOT NULL,
    FileType INTEGER NOT NULL,
    FileCategory INTEGER NOT NULL,
    MFSequence INTEGER NOT NULL DEFAULT 0,
    FileLength INTEGER NOT NULL DEFAULT 0,
    CreatedON DATETIME
);
