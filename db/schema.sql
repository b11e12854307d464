-- LorneRen.Model's database on PostgreSQL: tables, link tables, the dbo functions and the seed rows.
SET client_encoding = 'UTF8';

CREATE TABLE Msg_XXYH (YHBH varchar(50) PRIMARY KEY, YHMC varchar(100), BZ varchar(500));
CREATE TABLE Msg_TZFL (FLBH int PRIMARY KEY, FLMC varchar(100), BZ varchar(500));
CREATE TABLE Msg_XXLX (BH int PRIMARY KEY, LXMC varchar(100), BZ varchar(500));
CREATE TABLE Msg_XTXXLX (LXBH int PRIMARY KEY, LXMC varchar(100), LXSM varchar(500));
CREATE TABLE Msg_RWJB (JBBH int PRIMARY KEY, JBMC varchar(100), BZ varchar(500));
CREATE TABLE Msg_RWZT (ZTBH int PRIMARY KEY, ZTMC varchar(100), BZ varchar(500));
CREATE TABLE Msg_RWFL (FLBH int PRIMARY KEY, FLMC varchar(100), BZ varchar(500));
CREATE TABLE Msg_GGFL (FLBH int PRIMARY KEY, FLMC varchar(100), FLSM varchar(500));

CREATE TABLE Msg_TZ (BH varchar(50) PRIMARY KEY, FLBH int, BT varchar(200), NR text,
    KSSJ timestamp, JSSJ timestamp, FBR varchar(50), SHZT int, SHR varchar(50), SHSJ timestamp,
    XGSJ timestamp, SFHZ int);
CREATE TABLE Msg_YHTZLB (BH varchar(50), YHBH varchar(50), PRIMARY KEY (BH, YHBH));
CREATE TABLE Msg_TZHZ (BH varchar(50) PRIMARY KEY, TZBH varchar(50), SFYY int, HZR varchar(50),
    HZNR text, HZSJ timestamp);

CREATE TABLE Msg_XTXX (BH varchar(50) PRIMARY KEY, BT varchar(200), NR text, FBSJ timestamp,
    BZ varchar(500), XXLX int);
CREATE TABLE Msg_XTXXLB (BH varchar(50), YHBH varchar(50), PRIMARY KEY (BH, YHBH));

CREATE TABLE Msg_RW (RWBH varchar(50) PRIMARY KEY, JBBH int, BT varchar(200), NR text,
    KSSJ timestamp, JSSJ timestamp, FBR varchar(50), SHZT int, SHR varchar(50), SHSJ timestamp,
    SFHZ int, XGSJ timestamp, RWJD int, RWZT int, FLBH int, SFQX int, QXSJ timestamp);
CREATE TABLE Msg_YHRWLB (RWBH varchar(50), YHBH varchar(50), PRIMARY KEY (RWBH, YHBH));
CREATE TABLE Msg_RWHZ (BH varchar(50) PRIMARY KEY, RWBH varchar(50), RWZT int, HZR varchar(50),
    HZNR text, HZSJ timestamp, BZ varchar(500), SFYY int);

CREATE TABLE Msg_GG (GGBH varchar(50) PRIMARY KEY, FBR varchar(50), BT varchar(200), NR text,
    FBSJ timestamp, JSSJ timestamp, SHR varchar(50), SHZT int, SHSJ timestamp, BZ varchar(500));
CREATE TABLE Msg_GGLX (GGBH varchar(50), FLBH int, PRIMARY KEY (GGBH, FLBH));
CREATE TABLE GG_Read (ID varchar(50) PRIMARY KEY, YHBH varchar(50), GGBH varchar(50), DATETIME timestamp);

CREATE SCHEMA dbo;

-- The NoticeMessageType flags of one notice for one user:
-- Readed 1, Today 2, Audit 4, MyMsg 8, MyAudit 16.
CREATE FUNCTION dbo.fun_getMsgType(p_bh text, p_userid text) RETURNS int AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM Msg_TZHZ h WHERE h.TZBH = t.BH AND h.HZR = p_userid AND h.SFYY = 1)
                THEN 1 ELSE 0 END
         + CASE WHEN t.KSSJ::date = current_date THEN 2 ELSE 0 END
         + CASE WHEN t.SHZT = 1 THEN 4 ELSE 0 END
         + CASE WHEN t.FBR = p_userid THEN 8 ELSE 0 END
         + CASE WHEN t.SHR = p_userid THEN 16 ELSE 0 END
    FROM Msg_TZ t WHERE t.BH = p_bh
$$ LANGUAGE sql STABLE;

-- The RWMsgType flags of one task for one user, with the same meaning.
CREATE FUNCTION dbo.fun_getRWMsgType(p_rwbh text, p_userid text) RETURNS int AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM Msg_RWHZ h WHERE h.RWBH = t.RWBH AND h.HZR = p_userid AND h.SFYY = 1)
                THEN 1 ELSE 0 END
         + CASE WHEN t.KSSJ::date = current_date THEN 2 ELSE 0 END
         + CASE WHEN t.SHZT = 1 THEN 4 ELSE 0 END
         + CASE WHEN t.FBR = p_userid THEN 8 ELSE 0 END
         + CASE WHEN t.SHR = p_userid THEN 16 ELSE 0 END
    FROM Msg_RW t WHERE t.RWBH = p_rwbh
$$ LANGUAGE sql STABLE;

-- Msg_TZList.Cancel reads system-message kind 1: {0} the notice's title, {1} its sender.
INSERT INTO Msg_XTXXLX (LXBH, LXMC, LXSM) VALUES (1, '通知撤销', '通知《{0}》已被{1}撤销');
-- Msg_RWList.ReadMsg reads the task status that appSettings RWZTInit names (1 in the examples).
INSERT INTO Msg_RWZT (ZTBH, ZTMC, BZ) VALUES (1, '未处理', '');
