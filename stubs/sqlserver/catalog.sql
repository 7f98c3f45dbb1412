-- Stand-in for SQL Server, used because no SQL Server is available here.
-- SQL Server catalog views and functions emulated on PostgreSQL (schema stub_sys, searched after the database schema).
create schema if not exists stub_sys;
create schema if not exists master;
create table if not exists stub_sys.procs (db text, name text, params text, body text, id serial, primary key (db, name));

create or replace function stub_sys.xtype(t oid) returns int language sql immutable as $$
    select case t when 'varchar'::regtype then 167 when 'bpchar'::regtype then 175 when 'numeric'::regtype then 108
        when 'int4'::regtype then 56 when 'int2'::regtype then 52 when 'int8'::regtype then 127
        when 'timestamp'::regtype then 61 when 'timestamptz'::regtype then 61 when 'date'::regtype then 61
        when 'text'::regtype then 35 when 'bool'::regtype then 104 when 'float8'::regtype then 62
        when 'float4'::regtype then 59 when 'bytea'::regtype then 165 else 231 end $$;

create or replace function stub_sys.xlength(t oid, m int) returns int language sql immutable as $$
    select case when t in ('varchar'::regtype, 'bpchar'::regtype) then case when m > 4 then m - 4 else 8000 end
        when t = 'numeric'::regtype then case when m < 0 then 17 when ((m - 4) >> 16) <= 9 then 5
            when ((m - 4) >> 16) <= 19 then 9 when ((m - 4) >> 16) <= 28 then 13 else 17 end
        when t = 'int4'::regtype then 4 when t = 'int2'::regtype then 2 when t = 'int8'::regtype then 8
        when t in ('timestamp'::regtype, 'timestamptz'::regtype, 'date'::regtype) then 8
        when t = 'text'::regtype then 16 when t = 'bool'::regtype then 1 when t = 'float8'::regtype then 8
        when t = 'float4'::regtype then 4 else -1 end $$;

create or replace view stub_sys.sysobjects as
    select c.oid::int as id, c.relname::varchar as name, (case when c.relkind = 'v' then 'V' else 'U' end)::varchar as type,
        (case when c.relkind = 'v' then 'V' else 'U' end)::varchar as xtype, 1 as uid, 0 as parent_obj,
        localtimestamp as crdate
    from pg_class c where c.relnamespace = current_schema()::regnamespace and c.relkind in ('r', 'v', 'p')
    union all
    select -p.id, p.name::varchar, 'P'::varchar, 'P'::varchar, 1, 0, localtimestamp from stub_sys.procs p where p.db = current_schema();

create or replace view stub_sys.syscolumns as
    select a.attrelid::int as id, a.attname::varchar as name, stub_sys.xtype(a.atttypid) as xtype,
        stub_sys.xtype(a.atttypid) as xusertype, stub_sys.xlength(a.atttypid, a.atttypmod)::smallint as length,
        a.attnum::smallint as colid, (case when a.attidentity <> '' then 1 else 0 end)::smallint as colstat,
        (case when a.atttypid = 'numeric'::regtype and a.atttypmod > 0 then (a.atttypmod - 4) >> 16 else 0 end)::smallint as prec,
        (case when a.atttypid = 'numeric'::regtype and a.atttypmod > 0 then (a.atttypmod - 4) & 65535 else 0 end)::int as scale,
        (case when a.attnotnull then 0 else 1 end) as isnullable
    from pg_attribute a join pg_class c on c.oid = a.attrelid
    where c.relnamespace = current_schema()::regnamespace and c.relkind in ('r', 'v', 'p') and a.attnum > 0 and not a.attisdropped;

create or replace view stub_sys.systypes as
    select v.name::varchar as name, v.x as xtype, v.x as xusertype, v.l::smallint as length from (values
        ('varchar', 167, 8000), ('char', 175, 8000), ('numeric', 108, 17), ('decimal', 106, 17), ('int', 56, 4),
        ('smallint', 52, 2), ('bigint', 127, 8), ('tinyint', 48, 1), ('datetime', 61, 8), ('smalldatetime', 58, 4),
        ('text', 35, 16), ('bit', 104, 1), ('float', 62, 8), ('real', 59, 4), ('money', 60, 8), ('nvarchar', 231, 8000),
        ('nchar', 239, 8000), ('ntext', 99, 16), ('image', 34, 16), ('varbinary', 165, 8000)) v(name, x, l);

create or replace view stub_sys.sysfiles as
    select 1::smallint as fileid, current_schema()::varchar as name, ('C:\Data\' || current_schema() || '.mdf')::varchar as filename,
        1 as groupid, 1024 as size;

create or replace view stub_sys.sysdatabases as
    select n.nspname::varchar as name, n.oid::int as dbid, ('C:\Data\' || n.nspname || '.mdf')::varchar as filename
    from pg_namespace n where n.nspname not like 'pg\_%' and n.nspname not in ('information_schema', 'stub_sys', 'public');

create or replace function stub_sys.object_id(n text, t text = null) returns int language sql stable as $$
    with p as (select string_to_array(lower(replace(replace(n, '[', ''), ']', '')), '.') as a)
    select coalesce(
        (select c.oid::int from pg_class c, p where c.relname = a[array_length(a, 1)] and c.relkind in ('r', 'v', 'p')
            and c.relnamespace = (case when array_length(a, 1) = 3 and a[1] <> '' then a[1] else current_schema() end)::regnamespace),
        (select -pr.id from stub_sys.procs pr, p where pr.name = a[array_length(a, 1)]
            and pr.db = (case when array_length(a, 1) = 3 and a[1] <> '' then a[1] else current_schema() end)))
    from p where n not like '%#%' $$;

create or replace function stub_sys.object_name(i int) returns varchar language sql stable as $$
    select coalesce((select relname::varchar from pg_class where i > 0 and oid = i::oid), (select name from stub_sys.procs where id = -i)) $$;

create or replace function stub_sys.objectproperty(i int, p text) returns int language sql stable as $$
    select case lower(p) when 'isusertable' then (select count(*)::int from pg_class where i > 0 and oid = i::oid and relkind in ('r', 'p'))
        when 'isprocedure' then (select count(*)::int from stub_sys.procs where id = -i)
        when 'isview' then (select count(*)::int from pg_class where i > 0 and oid = i::oid and relkind = 'v') else null end $$;

create or replace function stub_sys.getdate() returns timestamp language sql volatile as $$ select localtimestamp(3) $$;
create or replace function stub_sys.len(s text) returns int language sql immutable as $$ select length(rtrim(s)) $$;
create or replace function stub_sys.charindex(a text, b text) returns int language sql immutable as $$ select strpos(b, a) $$;
create or replace function stub_sys.charindex(a text, b text, s int) returns int language sql immutable as $$
    select case when strpos(substr(b, greatest(s, 1)), a) = 0 then 0 else strpos(substr(b, greatest(s, 1)), a) + greatest(s, 1) - 1 end $$;
create or replace function stub_sys.datalength(s text) returns int language sql immutable as $$ select octet_length(s) $$;
create or replace function stub_sys.tsql_concat(a text, b text) returns text language sql immutable as $$ select a || b $$;
do $$ begin
    if not exists (select 1 from pg_operator where oprname = '+' and oprnamespace = 'stub_sys'::regnamespace) then
        create operator stub_sys.+ (leftarg = text, rightarg = text, function = stub_sys.tsql_concat);
    end if;
end $$;
create or replace function stub_sys.datediff(p text, a timestamp, b timestamp) returns int language sql immutable as $$
    select case when p in ('day', 'dd', 'd') then b::date - a::date
        when p in ('month', 'mm', 'm') then (extract(year from b) * 12 + extract(month from b) - extract(year from a) * 12 - extract(month from a))::int
        when p in ('year', 'yy', 'yyyy') then (extract(year from b) - extract(year from a))::int
        when p in ('hour', 'hh') then floor(extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::int
        when p in ('minute', 'mi', 'n') then floor(extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60)::int
        else floor(extract(epoch from date_trunc('second', b) - date_trunc('second', a)))::int end $$;
create or replace function stub_sys.dateadd(p text, n float8, d timestamp) returns timestamp language sql immutable as $$
    select d + n * (case when p in ('day', 'dd', 'd') then interval '1 day' when p in ('month', 'mm', 'm') then interval '1 month'
        when p in ('year', 'yy', 'yyyy') then interval '1 year' when p in ('hour', 'hh') then interval '1 hour'
        when p in ('minute', 'mi', 'n') then interval '1 minute' when p in ('week', 'wk', 'ww') then interval '1 week'
        else interval '1 second' end) $$;
create or replace function stub_sys.datepart(p text, d timestamp) returns int language sql immutable as $$
    select date_part(case when p in ('day', 'dd', 'd') then 'day' when p in ('month', 'mm', 'm') then 'month'
        when p in ('year', 'yy', 'yyyy') then 'year' when p in ('hour', 'hh') then 'hour' when p in ('minute', 'mi', 'n') then 'minute'
        when p in ('weekday', 'dw') then 'dow' else 'second' end, d)::int + (case when p in ('weekday', 'dw') then 1 else 0 end) $$;
create or replace function stub_sys.year(d timestamp) returns int language sql immutable as $$ select extract(year from d)::int $$;
create or replace function stub_sys.month(d timestamp) returns int language sql immutable as $$ select extract(month from d)::int $$;
create or replace function stub_sys.day(d timestamp) returns int language sql immutable as $$ select extract(day from d)::int $$;
create or replace function stub_sys.space(n int) returns text language sql immutable as $$ select repeat(' ', n) $$;
create or replace function stub_sys.replicate(s text, n int) returns text language sql immutable as $$ select repeat(s, n) $$;
