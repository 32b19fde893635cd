-- Stands in for SQL Server's built-in functions, types and operators that DaP's SQL uses, on PostgreSQL.
-- Loaded by scripts/setup.sh into schema dbo (the users' search_path is "$user", dbo, public).
-- What can't be a function here (TOP n, [names], convert(type, ...), datepart(day, ...), #temp tables,
-- db.dbo.table, ...) is rewritten by stubs/VO/Data/SqlDialect.cs before a statement runs:
-- convert(datetime, x, 103) arrives as dbo.convert_datetime(0, x, 103), convert(char(10), x, 104) as
-- dbo.convert_char(10, x, 104), datepart(day, x) as datepart('day', x).

-- types
CREATE DOMAIN datetime AS timestamp(3);
CREATE DOMAIN smalldatetime AS timestamp(0);
CREATE DOMAIN nvarchar AS varchar;
CREATE DOMAIN nchar AS char;
CREATE DOMAIN ntext AS text;
CREATE DOMAIN tinyint AS smallint;
CREATE DOMAIN money AS numeric(19,4);

-- string + string
CREATE FUNCTION textplus(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT a || b $$;
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textplus);

-- isnull(x, y)
CREATE FUNCTION isnull(a anycompatible, b anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS $$ SELECT coalesce(a, b) $$;

-- len: characters without the trailing blanks
CREATE FUNCTION len(s text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT length(rtrim(s)) $$;
CREATE FUNCTION len(n numeric) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT length(n::text) $$;

CREATE FUNCTION charindex(sub text, s text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT strpos(s, sub) $$;
CREATE FUNCTION charindex(sub text, s text, start integer) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT CASE WHEN strpos(substr(s, greatest(start, 1)), sub) = 0 THEN 0 ELSE strpos(substr(s, greatest(start, 1)), sub) + greatest(start, 1) - 1 END $$;
CREATE FUNCTION replicate(s text, n integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT repeat(s, greatest(n, 0)) $$;
CREATE FUNCTION space(n integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT repeat(' ', greatest(n, 0)) $$;
CREATE FUNCTION ltrim(n numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT n::text $$;
CREATE FUNCTION rtrim(n numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT n::text $$;
CREATE FUNCTION left(s text, n numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT pg_catalog.left(s, n::integer) $$;
CREATE FUNCTION right(s text, n numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT pg_catalog.right(s, n::integer) $$;
CREATE FUNCTION isnumeric(s text) RETURNS integer LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN s ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;

-- str(number[, length[, decimals]]): right-justified in length (default 10), rounded; '*' when it does not fit
CREATE FUNCTION str(n numeric, nlen integer DEFAULT 10, ndec integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT CASE WHEN length(to_char(round(n, ndec), 'FM999999999999999990' || CASE WHEN ndec > 0 THEN '.' || repeat('0', ndec) ELSE '' END)) > nlen
               THEN repeat('*', nlen)
               ELSE lpad(to_char(round(n, ndec), 'FM999999999999999990' || CASE WHEN ndec > 0 THEN '.' || repeat('0', ndec) ELSE '' END), nlen) END $$;
CREATE FUNCTION str(n double precision, nlen integer DEFAULT 10, ndec integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT str(n::numeric, nlen, ndec) $$;
CREATE FUNCTION str(s text, nlen integer DEFAULT 10, ndec integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT str(nullif(trim(s), '')::numeric, nlen, ndec) $$;

CREATE FUNCTION round(n double precision, ndec integer) RETURNS double precision LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT round(n::numeric, ndec)::double precision $$;
CREATE FUNCTION round(n numeric, ndec integer, ntrunc integer) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT CASE WHEN ntrunc = 0 THEN round(n, ndec) ELSE trunc(n, ndec) END $$;

-- dates
CREATE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT localtimestamp(3) $$;
CREATE FUNCTION serverproperty(p text) RETURNS text LANGUAGE sql STABLE AS
$$ SELECT CASE lower(p) WHEN 'servername' THEN 'localhost' WHEN 'machinename' THEN 'localhost' ELSE NULL END $$;
CREATE FUNCTION scope_identity() RETURNS bigint LANGUAGE sql VOLATILE AS $$ SELECT lastval() $$;

-- text to datetime as SQL Server reads it: dd.mm.yyyy / dd/mm/yyyy (styles 103, 104 and the Slovak default),
-- yyyy-mm-dd, yyyymmdd, "dd mon yyyy" (style 113, as convert(char(24), current_timestamp, 113) writes the time
-- stamps), "mon dd yyyy" (style 0), each with an optional time hh:mi[:ss[:mmm|.mmm]][AM|PM]; '' is 1.1.1900
CREATE FUNCTION month_number(m text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE lower(left(m, 3))
  WHEN 'jan' THEN 1 WHEN 'feb' THEN 2 WHEN 'mar' THEN 3 WHEN 'apr' THEN 4 WHEN 'may' THEN 5 WHEN 'máj' THEN 5 WHEN 'maj' THEN 5
  WHEN 'jun' THEN 6 WHEN 'jún' THEN 6 WHEN 'jul' THEN 7 WHEN 'júl' THEN 7 WHEN 'aug' THEN 8 WHEN 'sep' THEN 9
  WHEN 'oct' THEN 10 WHEN 'okt' THEN 10 WHEN 'nov' THEN 11 WHEN 'dec' THEN 12 END $$;
CREATE FUNCTION convert_datetime(n integer, s text, style integer DEFAULT 0) RETURNS timestamp LANGUAGE plpgsql IMMUTABLE STRICT AS $$
DECLARE m text[]; d date; t interval := '0'; rest text; h integer;
BEGIN
  s := trim(s);
  IF s = '' THEN RETURN timestamp '1900-01-01'; END IF;
  m := regexp_match(s, '^(\d{1,2})[./-](\d{1,2})[./-](\d{2,4})\s*(.*)$');
  IF m IS NOT NULL THEN
    d := make_date(CASE WHEN length(m[3]) = 2 THEN 2000 + m[3]::int - CASE WHEN m[3]::int >= 50 THEN 100 ELSE 0 END ELSE m[3]::int END,
                   m[2]::int, m[1]::int);
    rest := m[4];
  ELSE
    m := regexp_match(s, '^(\d{4})-?(\d{2})-?(\d{2})(?:T|\s*)(.*)$');
    IF m IS NOT NULL THEN
      d := make_date(m[1]::int, m[2]::int, m[3]::int); rest := m[4];
    ELSE
      m := regexp_match(s, '^(\d{1,2})\s+([^\s\d.]+)\.?\s+(\d{4})\s*(.*)$');
      IF m IS NOT NULL AND month_number(m[2]) IS NOT NULL THEN
        d := make_date(m[3]::int, month_number(m[2]), m[1]::int); rest := m[4];
      ELSE
        m := regexp_match(s, '^([^\s\d.]+)\.?\s+(\d{1,2})\s+(\d{4})\s*(.*)$');
        IF m IS NULL OR month_number(m[1]) IS NULL THEN
          RAISE EXCEPTION 'Conversion failed when converting date and/or time from character string: %', s USING ERRCODE = '22007';
        END IF;
        d := make_date(m[3]::int, month_number(m[1]), m[2]::int); rest := m[4];
      END IF;
    END IF;
  END IF;
  IF rest <> '' THEN
    m := regexp_match(rest, '^(\d{1,2}):(\d{2})(?::(\d{2}))?(?:[:.](\d{1,3}))?\s*([AaPp][Mm])?');
    IF m IS NOT NULL THEN
      h := m[1]::int;
      IF upper(m[5]) = 'PM' AND h < 12 THEN h := h + 12; ELSIF upper(m[5]) = 'AM' AND h = 12 THEN h := 0; END IF;
      t := make_interval(hours => h, mins => m[2]::int,
                         secs => coalesce(m[3], '0')::int + coalesce(rpad(m[4], 3, '0'), '0')::int / 1000.0);
    END IF;
  END IF;
  RETURN d + t;
END $$;
CREATE FUNCTION convert_datetime(n integer, d timestamp, style integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT d $$;
CREATE FUNCTION convert_datetime(n integer, d timestamptz, style integer DEFAULT 0) RETURNS timestamp LANGUAGE sql STABLE STRICT AS $$ SELECT d::timestamp $$;
CREATE FUNCTION convert_datetime(n integer, d date, style integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT d::timestamp $$;
CREATE FUNCTION convert_smalldatetime(n integer, s text, style integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT convert_datetime(n, s, style) $$;
CREATE FUNCTION convert_date(n integer, s text, style integer DEFAULT 0) RETURNS date LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT convert_datetime(n, s, style)::date $$;
CREATE FUNCTION convert_date(n integer, d timestamp, style integer DEFAULT 0) RETURNS date LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT d::date $$;

-- datetime to text by style: 103 dd/mm/yyyy, 104 dd.mm.yyyy, 102 yyyy.mm.dd, 112 yyyymmdd, 108 hh:mi:ss,
-- 113 dd mon yyyy hh:mi:ss:mmm, 120 yyyy-mm-dd hh:mi:ss, 0 mon dd yyyy hh:miAM
CREATE FUNCTION datetime_text(d timestamp, style integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE style
  WHEN 103 THEN to_char(d, 'DD/MM/YYYY') WHEN 104 THEN to_char(d, 'DD.MM.YYYY') WHEN 102 THEN to_char(d, 'YYYY.MM.DD')
  WHEN 101 THEN to_char(d, 'MM/DD/YYYY') WHEN 112 THEN to_char(d, 'YYYYMMDD') WHEN 108 THEN to_char(d, 'HH24:MI:SS')
  WHEN 113 THEN to_char(d, 'DD Mon YYYY HH24:MI:SS:MS') WHEN 120 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS')
  WHEN 121 THEN to_char(d, 'YYYY-MM-DD HH24:MI:SS.MS')
  ELSE to_char(d, 'Mon FMDD YYYY FMHH12:MIAM') END $$;
CREATE FUNCTION sized(s text, n integer, pad boolean) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN n > 0 AND pad THEN rpad(s, n) WHEN n > 0 THEN pg_catalog.left(s, n) WHEN pad THEN rpad(s, 30) ELSE pg_catalog.left(s, 30) END $$;
CREATE FUNCTION convert_char(n integer, s text, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(s, n, true) $$;
CREATE FUNCTION convert_char(n integer, x numeric, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(x::text, n, true) $$;
CREATE FUNCTION convert_char(n integer, x double precision, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(x::text, n, true) $$;
CREATE FUNCTION convert_char(n integer, d timestamp, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(datetime_text(d, style), n, true) $$;
CREATE FUNCTION convert_char(n integer, d timestamptz, style integer DEFAULT 0) RETURNS text LANGUAGE sql STABLE STRICT AS $$ SELECT sized(datetime_text(d::timestamp, style), n, true) $$;
CREATE FUNCTION convert_varchar(n integer, s text, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(s, n, false) $$;
CREATE FUNCTION convert_varchar(n integer, x numeric, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(x::text, n, false) $$;
CREATE FUNCTION convert_varchar(n integer, x double precision, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(x::text, n, false) $$;
CREATE FUNCTION convert_varchar(n integer, d timestamp, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(datetime_text(d, style), n, false) $$;
CREATE FUNCTION convert_varchar(n integer, d timestamptz, style integer DEFAULT 0) RETURNS text LANGUAGE sql STABLE STRICT AS $$ SELECT sized(datetime_text(d::timestamp, style), n, false) $$;
CREATE FUNCTION convert_nvarchar(n integer, s text, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(s, n, false) $$;
CREATE FUNCTION convert_nchar(n integer, s text, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT sized(s, n, true) $$;

-- text/number to numbers: text as SQL Server reads it (blanks around, empty = 0)
CREATE FUNCTION num(s text) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(nullif(trim(s), ''), '0')::numeric $$;
CREATE FUNCTION convert_int(n integer, s text, style integer DEFAULT 0) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trim(s)::numeric::integer $$;
CREATE FUNCTION convert_int(n integer, x numeric, style integer DEFAULT 0) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trunc(x)::integer $$;
CREATE FUNCTION convert_int(n integer, x double precision, style integer DEFAULT 0) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trunc(x)::integer $$;
CREATE FUNCTION convert_bigint(n integer, s text, style integer DEFAULT 0) RETURNS bigint LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trim(s)::numeric::bigint $$;
CREATE FUNCTION convert_bigint(n integer, x numeric, style integer DEFAULT 0) RETURNS bigint LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT trunc(x)::bigint $$;
CREATE FUNCTION convert_float(n integer, s text, style integer DEFAULT 0) RETURNS double precision LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT num(s)::double precision $$;
CREATE FUNCTION convert_float(n integer, x numeric, style integer DEFAULT 0) RETURNS double precision LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT x::double precision $$;
CREATE FUNCTION convert_numeric(n integer, s text, style integer DEFAULT 0) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT num(s) $$;
CREATE FUNCTION convert_numeric(n integer, x numeric, style integer DEFAULT 0) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT x $$;
CREATE FUNCTION convert_decimal(n integer, s text, style integer DEFAULT 0) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT num(s) $$;
CREATE FUNCTION convert_decimal(n integer, x numeric, style integer DEFAULT 0) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT x $$;

-- date parts and arithmetic: datepart('day', d), datediff('day', a, b), dateadd('day', n, d), year/month/day,
-- datetime + days, datetime + 'hh:mi' (a time given as text)
CREATE FUNCTION datepart(part text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE lower(part)
  WHEN 'yy' THEN extract(year FROM d) WHEN 'yyyy' THEN extract(year FROM d) WHEN 'mm' THEN extract(month FROM d) WHEN 'm' THEN extract(month FROM d)
  WHEN 'dd' THEN extract(day FROM d) WHEN 'd' THEN extract(day FROM d) WHEN 'dy' THEN extract(doy FROM d) WHEN 'dayofyear' THEN extract(doy FROM d)
  WHEN 'weekday' THEN extract(dow FROM d) + 1 WHEN 'dw' THEN extract(dow FROM d) + 1 WHEN 'hh' THEN extract(hour FROM d)
  WHEN 'qq' THEN extract(quarter FROM d) WHEN 'wk' THEN extract(week FROM d)
  ELSE date_part(lower(part), d) END::integer $$;
CREATE FUNCTION datepart(part text, s text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT datepart(part, convert_datetime(0, s)) $$;
CREATE FUNCTION datediff(part text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE lower(part)
  WHEN 'year' THEN extract(year FROM b) - extract(year FROM a) WHEN 'yy' THEN extract(year FROM b) - extract(year FROM a)
  WHEN 'yyyy' THEN extract(year FROM b) - extract(year FROM a)
  WHEN 'month' THEN (extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a)
  WHEN 'mm' THEN (extract(year FROM b) - extract(year FROM a)) * 12 + extract(month FROM b) - extract(month FROM a)
  WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', b) - date_trunc('hour', a)) / 3600)
  WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', b) - date_trunc('minute', a)) / 60)
  WHEN 'second' THEN floor(extract(epoch FROM date_trunc('second', b) - date_trunc('second', a)))
  ELSE b::date - a::date END::integer $$;
CREATE FUNCTION datediff(part text, a text, b text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT datediff(part, convert_datetime(0, a), convert_datetime(0, b)) $$;
CREATE FUNCTION dateadd(part text, n numeric, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE lower(part)
  WHEN 'year' THEN d + make_interval(years => n::int) WHEN 'yy' THEN d + make_interval(years => n::int) WHEN 'yyyy' THEN d + make_interval(years => n::int)
  WHEN 'month' THEN d + make_interval(months => n::int) WHEN 'mm' THEN d + make_interval(months => n::int) WHEN 'm' THEN d + make_interval(months => n::int)
  WHEN 'hour' THEN d + make_interval(hours => n::int) WHEN 'minute' THEN d + make_interval(mins => n::int)
  ELSE d + make_interval(days => n::int) END $$;
CREATE FUNCTION dateadd(part text, n numeric, s text) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT dateadd(part, n, convert_datetime(0, s)) $$;
CREATE FUNCTION year(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT extract(year FROM d)::integer $$;
CREATE FUNCTION month(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT extract(month FROM d)::integer $$;
CREATE FUNCTION day(d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT extract(day FROM d)::integer $$;
CREATE FUNCTION year(s text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT year(convert_datetime(0, s)) $$;
CREATE FUNCTION month(s text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT month(convert_datetime(0, s)) $$;
CREATE FUNCTION day(s text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT day(convert_datetime(0, s)) $$;
CREATE FUNCTION ts_plus_days(d timestamp, n numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT d + n * interval '1 day' $$;
CREATE FUNCTION ts_minus_days(d timestamp, n numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT d - n * interval '1 day' $$;
CREATE FUNCTION ts_plus_text(d timestamp, t text) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT d + (convert_datetime(0, '01.01.1900 ' || trim(t)) - timestamp '1900-01-01') $$;
CREATE FUNCTION ts_minus_ts(a timestamp, b timestamp) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT (extract(epoch FROM a - b) / 86400)::numeric $$;
CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = ts_plus_days);
CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = ts_minus_days);
CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = ts_plus_text);

-- sysobjects: the tables and views of the database (name, id, xtype/type 'U' or 'V'), as SQL Server lists them;
-- their names (and syscolumns') as citext: compared (=, in, like) regardless of case, as SQL Server's default
-- collation does (name='UROK_BROWSER2026' finds urok_browser2026, which PostgreSQL created in lower case)
CREATE EXTENSION IF NOT EXISTS citext;
CREATE VIEW sysobjects AS
  SELECT c.relname::citext AS name, c.oid::integer AS id,
         (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::char(2) AS xtype,
         (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::char(2) AS type,
         1 AS uid, now()::timestamp AS crdate
  FROM pg_class c JOIN pg_namespace s ON s.oid = c.relnamespace
  WHERE c.relkind IN ('r', 'v', 'p') AND (s.nspname = 'dbo' OR s.oid = pg_my_temp_schema());
CREATE VIEW syscolumns AS
  SELECT a.attname::citext AS name, a.attrelid::integer AS id, a.attnum::integer AS colid
  FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace s ON s.oid = c.relnamespace
  WHERE a.attnum > 0 AND NOT a.attisdropped AND s.nspname = 'dbo';
CREATE FUNCTION object_id(name text) RETURNS integer LANGUAGE sql STABLE STRICT AS
$$ SELECT id FROM sysobjects WHERE name = lower(regexp_replace(object_id.name, '^.*\.', '')) LIMIT 1 $$;
GRANT SELECT ON sysobjects, syscolumns TO PUBLIC;

-- text compared with a number, as SQL Server does it (the text is read as a number): kpv = 1 on a char column,
-- rodcis = '12' is PostgreSQL's own (the literal becomes a number)
CREATE FUNCTION text_num_cmp(a text, b numeric) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS
$$ SELECT CASE WHEN a ~ '^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)\s*$' THEN sign(trim(a)::numeric - b)::integer END $$;
CREATE FUNCTION text_num_eq(a text, b numeric) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(text_num_cmp(a, b) = 0, false) $$;
CREATE FUNCTION text_num_ne(a text, b numeric) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(text_num_cmp(a, b) <> 0, true) $$;
CREATE FUNCTION text_num_lt(a text, b numeric) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(text_num_cmp(a, b) < 0, false) $$;
CREATE FUNCTION text_num_le(a text, b numeric) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(text_num_cmp(a, b) <= 0, false) $$;
CREATE FUNCTION text_num_gt(a text, b numeric) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(text_num_cmp(a, b) > 0, false) $$;
CREATE FUNCTION text_num_ge(a text, b numeric) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT coalesce(text_num_cmp(a, b) >= 0, false) $$;
CREATE FUNCTION num_text_eq(b numeric, a text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT text_num_eq(a, b) $$;
CREATE FUNCTION num_text_ne(b numeric, a text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT text_num_ne(a, b) $$;
CREATE FUNCTION num_text_lt(b numeric, a text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT text_num_gt(a, b) $$;
CREATE FUNCTION num_text_le(b numeric, a text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT text_num_ge(a, b) $$;
CREATE FUNCTION num_text_gt(b numeric, a text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT text_num_lt(a, b) $$;
CREATE FUNCTION num_text_ge(b numeric, a text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT text_num_le(a, b) $$;
CREATE OPERATOR = (LEFTARG = text, RIGHTARG = numeric, FUNCTION = text_num_eq);
CREATE OPERATOR <> (LEFTARG = text, RIGHTARG = numeric, FUNCTION = text_num_ne);
CREATE OPERATOR < (LEFTARG = text, RIGHTARG = numeric, FUNCTION = text_num_lt);
CREATE OPERATOR <= (LEFTARG = text, RIGHTARG = numeric, FUNCTION = text_num_le);
CREATE OPERATOR > (LEFTARG = text, RIGHTARG = numeric, FUNCTION = text_num_gt);
CREATE OPERATOR >= (LEFTARG = text, RIGHTARG = numeric, FUNCTION = text_num_ge);
CREATE OPERATOR = (LEFTARG = numeric, RIGHTARG = text, FUNCTION = num_text_eq);
CREATE OPERATOR <> (LEFTARG = numeric, RIGHTARG = text, FUNCTION = num_text_ne);
CREATE OPERATOR < (LEFTARG = numeric, RIGHTARG = text, FUNCTION = num_text_lt);
CREATE OPERATOR <= (LEFTARG = numeric, RIGHTARG = text, FUNCTION = num_text_le);
CREATE OPERATOR > (LEFTARG = numeric, RIGHTARG = text, FUNCTION = num_text_gt);
CREATE OPERATOR >= (LEFTARG = numeric, RIGHTARG = text, FUNCTION = num_text_ge);

-- HashBytes('MD5' | 'SHA1' | 'SHA2_256', text) and the binary-to-text convert (style 1: 0x..., 2: hex without 0x)
CREATE FUNCTION hashbytes(alg text, s text) RETURNS bytea LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT CASE upper(alg) WHEN 'MD5' THEN decode(md5(convert_to(s, 'WIN1250')), 'hex')
                       WHEN 'SHA2_256' THEN sha256(convert_to(s, 'WIN1250'))
                       WHEN 'SHA2_512' THEN sha512(convert_to(s, 'WIN1250')) END $$;
CREATE FUNCTION convert_varchar(n integer, b bytea, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT sized(CASE style WHEN 1 THEN '0x' || upper(encode(b, 'hex')) WHEN 2 THEN upper(encode(b, 'hex')) ELSE convert_from(b, 'WIN1250') END, n, false) $$;
CREATE FUNCTION convert_char(n integer, b bytea, style integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$
SELECT sized(convert_varchar(n, b, style), n, true) $$;

-- [GCryptZdroj].[dbo].[Crypt](text, 31): the GDPR cipher of names and birth numbers, what the program's own Crypt
-- (stubs/XSharp/Functions/Misc.cs, XSharp.VO.Functions.Crypt) computes with the key as text, so a second pass restores
CREATE FUNCTION crypt(s text, k text) RETURNS text LANGUAGE plpgsql IMMUTABLE STRICT AS $$
DECLARE
  a text := ' !#$%&()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[]^_`abcdefghijklmnopqrstuvwxyz{|}~'
            || 'áäčďéíĺľňóôŕšťúýžÁÄČĎÉÍĹĽŇÓÔŔŠŤÚÝŽ';
  n bigint := length(a); st bigint := 2166136261; r text := ''; i integer; p integer;
BEGIN
  IF s = '' OR k = '' THEN RETURN s; END IF;
  FOR i IN 1..length(k) LOOP st := ((st # ascii(substr(k, i, 1))) * 16777619) % 4294967296; END LOOP;
  FOR i IN 1..length(s) LOOP
    st := (st * 1103515245 + 12345 + ascii(substr(k, (i - 1) % length(k) + 1, 1))) % 4294967296;
    p := strpos(a, substr(s, i, 1));
    r := r || CASE WHEN p = 0 THEN substr(s, i, 1) ELSE substr(a, (((st >> 8) % n + n - (p - 1)) % n + 1)::integer, 1) END;
  END LOOP;
  RETURN r;
END $$;
CREATE FUNCTION crypt(s text, k integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS $$ SELECT crypt(s, k::text) $$;
