-- Stand-in for SQL Server: PostgreSQL helpers (functions, operators, catalog views) that let the
-- translated T-SQL run. Loaded by server.py at every start; every object is created idempotently.
CREATE EXTENSION IF NOT EXISTS citext;

-- Declared T-SQL types of the schema's columns (written by the DDL translation in tsql.py).
CREATE TABLE IF NOT EXISTS _tsql_cols(tbl text, col text, orig text, ttype text, PRIMARY KEY (tbl, col));

-- int -> bit(boolean) on assignment, as SQL Server converts 1/0 into a bit column.
DO $$ BEGIN
  UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
EXCEPTION WHEN insufficient_privilege THEN NULL; END $$;

CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp(3) LANGUAGE sql VOLATILE AS $$SELECT localtimestamp(3)$$;
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp(3) LANGUAGE sql VOLATILE AS $$SELECT (now() AT TIME ZONE 'utc')::timestamp(3)$$;
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$SELECT gen_random_uuid()$$;
CREATE OR REPLACE FUNCTION len(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT length(rtrim($1))$$;
CREATE OR REPLACE FUNCTION charindex(text, text, int DEFAULT 1) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN p = 0 THEN 0 ELSE p + greatest($3, 1) - 1 END
  FROM (SELECT strpos(lower(substr($2, greatest($3, 1))), lower($1)) AS p) s $$;

-- Conversions (CONVERT/CAST), with SQL Server's implicit rules ('' -> 0, '' -> 1900-01-01).
CREATE OR REPLACE FUNCTION _int(text) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN btrim($1) = '' THEN 0 ELSE btrim($1)::int END $$;
CREATE OR REPLACE FUNCTION _int(numeric) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT trunc($1)::int$$;
CREATE OR REPLACE FUNCTION _int(double precision) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT trunc($1)::int$$;
CREATE OR REPLACE FUNCTION _int(bigint) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT $1::int$$;
CREATE OR REPLACE FUNCTION _int(int) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT $1$$;
CREATE OR REPLACE FUNCTION _int(boolean) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT $1::int$$;
CREATE OR REPLACE FUNCTION _float(text) RETURNS float8 LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN btrim($1) = '' THEN 0 ELSE btrim($1)::float8 END $$;
CREATE OR REPLACE FUNCTION _float(float8) RETURNS float8 LANGUAGE sql IMMUTABLE AS $$SELECT $1$$;
CREATE OR REPLACE FUNCTION _float(boolean) RETURNS float8 LANGUAGE sql IMMUTABLE AS $$SELECT $1::int::float8$$;
CREATE OR REPLACE FUNCTION _num(text) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN btrim($1) = '' THEN 0 ELSE btrim($1)::numeric END $$;
CREATE OR REPLACE FUNCTION _num(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$SELECT $1$$;
CREATE OR REPLACE FUNCTION _num(float8) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$SELECT $1::numeric$$;
CREATE OR REPLACE FUNCTION _num(boolean) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$SELECT $1::int::numeric$$;
CREATE OR REPLACE FUNCTION _tobit(text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN btrim($1) = '' THEN false ELSE btrim($1)::boolean END $$;
CREATE OR REPLACE FUNCTION _tobit(numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1 <> 0$$;
CREATE OR REPLACE FUNCTION _tobit(boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1$$;
CREATE OR REPLACE FUNCTION _dt(text) RETURNS timestamp(3) LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN btrim($1) = '' THEN timestamp '1900-01-01' ELSE btrim($1)::timestamp(3) END $$;
CREATE OR REPLACE FUNCTION _dt(timestamp) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS $$SELECT $1::timestamp(3)$$;
CREATE OR REPLACE FUNCTION _dt(int) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS $$SELECT timestamp '1900-01-01' + $1 * interval '1 day'$$;

-- CONVERT(varchar, x, style): dates by style, everything else as text.
CREATE OR REPLACE FUNCTION _str(timestamp, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT to_char($1, CASE coalesce($2, 0)
    WHEN 1 THEN 'MM/DD/YY' WHEN 101 THEN 'MM/DD/YYYY' WHEN 2 THEN 'YY.MM.DD' WHEN 102 THEN 'YYYY.MM.DD'
    WHEN 8 THEN 'HH24:MI:SS' WHEN 108 THEN 'HH24:MI:SS' WHEN 11 THEN 'YY/MM/DD' WHEN 111 THEN 'YYYY/MM/DD'
    WHEN 12 THEN 'YYMMDD' WHEN 112 THEN 'YYYYMMDD' WHEN 23 THEN 'YYYY-MM-DD'
    WHEN 20 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS'
    WHEN 21 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS'
    WHEN 126 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS'
    ELSE 'Mon DD YYYY FMHH12:MIAM' END) $$;
CREATE OR REPLACE FUNCTION _str(date, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT _str($1::timestamp, $2)$$;
CREATE OR REPLACE FUNCTION _str(text, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT $1$$;
CREATE OR REPLACE FUNCTION _str(numeric, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT $1::text$$;
CREATE OR REPLACE FUNCTION _str(float8, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT $1::text$$;
CREATE OR REPLACE FUNCTION _str(boolean, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT $1::int::text$$;
CREATE OR REPLACE FUNCTION _str(uuid, int) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT upper($1::text)$$;

-- DATEDIFF / DATEADD / DATEPART / DATENAME; the unit arrives as a canonical word from tsql.py.
CREATE OR REPLACE FUNCTION _weekno(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT floor(((($1::date - date '1970-01-04')))::numeric / 7)::int $$;
CREATE OR REPLACE FUNCTION _datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT (CASE $1
    WHEN 'year' THEN extract(year FROM $3) - extract(year FROM $2)
    WHEN 'quarter' THEN (extract(year FROM $3) * 4 + extract(quarter FROM $3)) - (extract(year FROM $2) * 4 + extract(quarter FROM $2))
    WHEN 'month' THEN (extract(year FROM $3) * 12 + extract(month FROM $3)) - (extract(year FROM $2) * 12 + extract(month FROM $2))
    WHEN 'day' THEN $3::date - $2::date
    WHEN 'week' THEN _weekno($3) - _weekno($2)
    WHEN 'hour' THEN (extract(epoch FROM date_trunc('hour', $3)) - extract(epoch FROM date_trunc('hour', $2))) / 3600
    WHEN 'minute' THEN (extract(epoch FROM date_trunc('minute', $3)) - extract(epoch FROM date_trunc('minute', $2))) / 60
    WHEN 'second' THEN extract(epoch FROM date_trunc('second', $3)) - extract(epoch FROM date_trunc('second', $2))
    WHEN 'millisecond' THEN (extract(epoch FROM $3) - extract(epoch FROM $2)) * 1000
  END)::int $$;
CREATE OR REPLACE FUNCTION _dateadd(text, numeric, timestamp) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS $$
  SELECT $3 + trunc($2) * (CASE $1 WHEN 'year' THEN interval '1 year' WHEN 'quarter' THEN interval '3 month'
    WHEN 'month' THEN interval '1 month' WHEN 'week' THEN interval '7 day' WHEN 'hour' THEN interval '1 hour'
    WHEN 'minute' THEN interval '1 minute' WHEN 'second' THEN interval '1 second'
    WHEN 'millisecond' THEN interval '1 millisecond' ELSE interval '1 day' END) $$;
CREATE OR REPLACE FUNCTION _datepart(text, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$
  SELECT (CASE $1 WHEN 'year' THEN extract(year FROM $2) WHEN 'quarter' THEN extract(quarter FROM $2)
    WHEN 'month' THEN extract(month FROM $2) WHEN 'dayofyear' THEN extract(doy FROM $2)
    WHEN 'day' THEN extract(day FROM $2) WHEN 'weekday' THEN extract(dow FROM $2) + 1
    WHEN 'week' THEN _weekno($2) - _weekno(date_trunc('year', $2)) + 1
    WHEN 'hour' THEN extract(hour FROM $2) WHEN 'minute' THEN extract(minute FROM $2)
    WHEN 'second' THEN floor(extract(second FROM $2)) WHEN 'millisecond' THEN floor(extract(milliseconds FROM $2))::int % 1000
  END)::int $$;
CREATE OR REPLACE FUNCTION _datename(text, timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE $1 WHEN 'month' THEN to_char($2, 'FMMonth') WHEN 'weekday' THEN to_char($2, 'FMDay')
    ELSE _datepart($1, $2)::text END $$;

-- String + string (NULL yields NULL), case-insensitive result like the columns.
CREATE OR REPLACE FUNCTION _concat(text, text) RETURNS citext LANGUAGE sql IMMUTABLE AS $$SELECT ($1 || $2)::citext$$;
CREATE OR REPLACE FUNCTION _concat(citext, citext) RETURNS citext LANGUAGE sql IMMUTABLE AS $$SELECT ($1::text || $2::text)::citext$$;
CREATE OR REPLACE FUNCTION _concat(text, citext) RETURNS citext LANGUAGE sql IMMUTABLE AS $$SELECT ($1 || $2::text)::citext$$;
CREATE OR REPLACE FUNCTION _concat(citext, text) RETURNS citext LANGUAGE sql IMMUTABLE AS $$SELECT ($1::text || $2)::citext$$;
-- datetime + n (days), bit = 1, LIKE on non-text values.
CREATE OR REPLACE FUNCTION _tsaddn(timestamp, numeric) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS $$SELECT $1 + $2 * interval '1 day'$$;
CREATE OR REPLACE FUNCTION _tssubn(timestamp, numeric) RETURNS timestamp(3) LANGUAGE sql IMMUTABLE AS $$SELECT $1 - $2 * interval '1 day'$$;
CREATE OR REPLACE FUNCTION _booleq(boolean, int) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1 = ($2 <> 0)$$;
CREATE OR REPLACE FUNCTION _boolne(boolean, int) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1 <> ($2 <> 0)$$;
CREATE OR REPLACE FUNCTION _inteqb(int, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $2 = ($1 <> 0)$$;
CREATE OR REPLACE FUNCTION _intneb(int, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $2 <> ($1 <> 0)$$;
CREATE OR REPLACE FUNCTION _like(timestamp, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT _str($1, 0) ILIKE $2$$;
CREATE OR REPLACE FUNCTION _like(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1::text ILIKE $2$$;
CREATE OR REPLACE FUNCTION _notlike(timestamp, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT NOT _str($1, 0) ILIKE $2$$;
CREATE OR REPLACE FUNCTION _notlike(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT NOT $1::text ILIKE $2$$;

DO $$
DECLARE d text;
BEGIN
  FOREACH d IN ARRAY ARRAY[
    'OPERATOR + (leftarg = text, rightarg = text, function = _concat)',
    'OPERATOR + (leftarg = citext, rightarg = citext, function = _concat)',
    'OPERATOR + (leftarg = text, rightarg = citext, function = _concat)',
    'OPERATOR + (leftarg = citext, rightarg = text, function = _concat)',
    'OPERATOR + (leftarg = timestamp, rightarg = numeric, function = _tsaddn)',
    'OPERATOR - (leftarg = timestamp, rightarg = numeric, function = _tssubn)',
    'OPERATOR = (leftarg = boolean, rightarg = int, function = _booleq, commutator = =)',
    'OPERATOR = (leftarg = int, rightarg = boolean, function = _inteqb, commutator = =)',
    'OPERATOR <> (leftarg = boolean, rightarg = int, function = _boolne, commutator = <>)',
    'OPERATOR <> (leftarg = int, rightarg = boolean, function = _intneb, commutator = <>)',
    'OPERATOR ~~ (leftarg = timestamp, rightarg = text, function = _like)',
    'OPERATOR ~~ (leftarg = numeric, rightarg = text, function = _like)',
    'OPERATOR !~~ (leftarg = timestamp, rightarg = text, function = _notlike)',
    'OPERATOR !~~ (leftarg = numeric, rightarg = text, function = _notlike)']
  LOOP
    BEGIN EXECUTE 'CREATE ' || d; EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL; END;
  END LOOP;
END $$;

-- Catalogs the code reads: sysobjects, syscolumns, sys.objects/tables/columns, OBJECT_NAME/OBJECT_ID.
CREATE OR REPLACE VIEW sysobjects AS
  SELECT c.relname::citext AS name, c.oid::int AS id, (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::citext AS xtype,
         (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::citext AS type, 0 AS uid, localtimestamp(3) AS crdate
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
  WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v') AND c.relname NOT LIKE '\_tsql%';
CREATE OR REPLACE VIEW syscolumns AS
  SELECT a.attrelid::int AS id, coalesce(t.orig, a.attname)::citext AS name, a.attnum::int AS colid,
         format_type(a.atttypid, a.atttypmod)::citext AS typename, a.attlen::int AS length
  FROM pg_attribute a JOIN sysobjects o ON o.id = a.attrelid::int
  LEFT JOIN _tsql_cols t ON t.tbl = o.name::text AND t.col = a.attname
  WHERE a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attrelid, a.attnum;
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.objects AS SELECT name, id AS object_id, type, 1 AS schema_id FROM sysobjects;
CREATE OR REPLACE VIEW sys.tables AS SELECT name, object_id, type, schema_id FROM sys.objects WHERE type = 'U';
CREATE OR REPLACE VIEW sys.views AS SELECT name, object_id, type, schema_id FROM sys.objects WHERE type = 'V';
CREATE OR REPLACE VIEW sys.columns AS
  SELECT c.id AS object_id, c.name, c.colid AS column_id, (a.attnotnull = false) AS is_nullable,
         (a.attidentity <> '') AS is_identity
  FROM syscolumns c JOIN pg_attribute a ON a.attrelid = c.id::oid AND a.attnum = c.colid ORDER BY c.id, c.colid;
CREATE OR REPLACE FUNCTION object_name(int) RETURNS citext LANGUAGE sql STABLE AS $$SELECT name FROM sysobjects WHERE id = $1$$;
CREATE OR REPLACE FUNCTION object_id(text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT id FROM sysobjects WHERE name = regexp_replace(replace(replace($1, '[', ''), ']', ''), '^.*\.', '')::citext $$;
CREATE OR REPLACE FUNCTION object_id(text, text) RETURNS int LANGUAGE sql STABLE AS $$SELECT object_id($1)$$;
