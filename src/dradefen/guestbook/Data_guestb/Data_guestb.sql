-- The guestbook's database; start.sh makes Data_guestb.mdb (a SQLite file) from it with sqlite3.
create table guestbook (Gid integer primary key autoincrement, Gcontent text, Gname text, Gtime text, Gpic text, Gip text, Gqq text, Gweb text, Gmail text);
create table info (Ititle text, Icp text, Iscript text);
insert into info values ('留言板', '', '');
-- Apass: upper-case md5 hex. The administrator admin, password admin (see README).
create table admin_admin (Aid integer primary key autoincrement, Aname text, Apass text, Atype text);
insert into admin_admin (Aname, Apass, Atype) values ('admin', '21232F297A57A5A743894A0E4A801FC3', '管理员');
