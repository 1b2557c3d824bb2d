-- The Users table of Mono's SqliteMembershipProvider. ./start creates App_Data/aspnetdb.sqlite
-- from this file when it is missing.
CREATE TABLE Users (
    pId TEXT PRIMARY KEY,
    Username TEXT,
    ApplicationName TEXT,
    Email TEXT,
    Comment TEXT,
    Password TEXT,
    PasswordQuestion TEXT,
    PasswordAnswer TEXT,
    IsApproved BOOLEAN,
    LastActivityDate DATETIME,
    LastLoginDate DATETIME,
    LastPasswordChangedDate DATETIME,
    CreationDate DATETIME,
    IsOnLine BOOLEAN,
    IsLockedOut BOOLEAN,
    LastLockedOutDate DATETIME,
    FailedPasswordAttemptCount INTEGER,
    FailedPasswordAttemptWindowStart DATETIME,
    FailedPasswordAnswerAttemptCount INTEGER,
    FailedPasswordAnswerAttemptWindowStart DATETIME
);
