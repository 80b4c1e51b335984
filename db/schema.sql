-- Webdisk database schema for PostgreSQL.
-- The given SQL is SQL Server's dialect; these two operators let it run as written.
create function text_add(text, text) returns text as 'select $1 || $2' language sql immutable;
create operator + (leftarg = text, rightarg = text, function = text_add);
create function text_eq_int(text, integer) returns boolean as 'select $1 = $2::text' language sql immutable;
create operator = (leftarg = text, rightarg = integer, function = text_eq_int);

-- files and folders; Postion is the folder path ('/' or '/a/b/'), url the path under config.userpath
create table AllPath (
    id serial primary key,
    username text, postion text, dirname text, filename text, note text,
    filesize bigint, datetime timestamp default now(),
    isdel int default 0, share int default 0, root text, mark text default '0',
    recommend text, sharemark text,
    kind int, zykind text, zytype text, jcvar text, km text, nj text,
    downloadcount int default 0, pickcode text, uploadcode text,
    share1company text, share1dept text, share1workgroup text, share1user text,
    share2company text, share2dept text, share2workgroup text, share2user text,
    share3company text, share3dept text, share3workgroup text, share3user text,
    share4company text, share4dept text, share4workgroup text, share4user text,
    url text generated always as (username || postion || coalesce(dirname, filename, '')) stored
);

create table Reg (
    id serial primary key,
    uusername text unique, role int, company text,
    dept text, dept2 text, dept3 text, dept4 text, dept5 text,
    usetrash text, listcount text, space bigint, usespace bigint default 0, TeamPath text
);

-- audit = '1': the role reviews resources, and its own shares need no review
create table role (id serial primary key, name text, audit text);
create table company (id serial primary key, name text);
create table dept (id serial primary key, name text, company int);
create table Admin (id serial primary key, username text unique, password text);
create table Admin_Log (id serial primary key, username text, action text, content text, datetime timestamp default now());
create table message (id serial primary key, receiver text, sender text, content text, date text default now()::text, memo text, remind text, param text);
create table safe (id serial primary key, word text);

-- resource kinds: root kinds have root = 0, the others the id of their root kind
create table kind (id serial primary key, name text, parentid int default 0, root int default 0, level text, sort int default 0);
create table ZyMenu (id serial primary key, name text, parentid int default 0, sort int default 0);
create table Menu (id serial primary key, name text, url text, parentid int default 0, sort int default 0);

create table Relevance (id serial primary key, fileid int, relevanceid int, tag text);
create table Question (id serial primary key, title text, content text, username text, isaudit text default 'N', answercount int default 0, datetime timestamp default now());
create table Answer (id serial primary key, questionid text, content text, username text, isaudit text default 'N', datetime timestamp default now());
create table FileComments (id serial primary key, fileid int, username text, content text, datetime timestamp default now());
create table FileOperation (id serial primary key, fileid int, username text, operation text, datetime timestamp default now());
create table GG (id serial primary key, title text, content text, username text, type text, level text, datetime timestamp default now());
create table friend (id serial primary key, username text, friendname text, team int default 0);
create table friendteam (id serial primary key, username text, name text);

-- gguser: the site's own account, left out of the shared folder lists
create table config (userpath text, QuestionNeedToAudit text, picfiletype text, gguser text);
insert into config (userpath, QuestionNeedToAudit, picfiletype, gguser) values ('UserFiles/', '0', 'jpg|jpeg|gif|png|bmp', '');
