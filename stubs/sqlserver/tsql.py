# Stand-in for SQL Server: T-SQL -> PostgreSQL 15 translation and a small statement interpreter
# (DECLARE/SET/IF/BEGIN..END, SELECT @v=..., SCOPE_IDENTITY, SET IDENTITY_INSERT/FMTONLY, BACKUP).
# Only the constructs the HR code and its schema use are handled; the rest goes to PostgreSQL as is.
import re, datetime, decimal, uuid, os, subprocess, threading
import psycopg2

TOKEN_RE = re.compile(r"""
 (?P<ws>\s+)
|(?P<com>--[^\n]*|/\*.*?\*/)
|(?P<str>[Nn]?'(?:[^']|'')*')
|(?P<hex>0[xX][0-9a-fA-F]*)
|(?P<num>(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?)
|(?P<br>\[(?:[^\]]|\]\])*\])
|(?P<dq>"(?:[^"]|"")*")
|(?P<var>@@?[\w#$@]+)
|(?P<id>[^\W\d][\w$\#@]*|\#[\w\#$]+)
|(?P<op><=|>=|<>|!=|!<|!>|::|\|\||[-+*/%=<>(),.;~&|^!{}])
""", re.X | re.S)

KW = set("""select from where and or not in is null like on join left right inner outer full cross group order by
having asc desc union all as distinct top case when then else end between exists set values into insert update
delete limit offset over partition with collate escape except intersect apply output declare begin if while
return exec execute go nulls first last percent ties for rows row fetch next only using returning some any
option pivot unpivot table truncate primary key references default identity constraint within filter restart""".split())
CMP = {'=', '<>', '!=', '<', '>', '<=', '>=', '!<', '!>'}
UNITS = {'year': 'year', 'yy': 'year', 'yyyy': 'year', 'quarter': 'quarter', 'qq': 'quarter', 'q': 'quarter',
         'month': 'month', 'mm': 'month', 'm': 'month', 'dayofyear': 'dayofyear', 'dy': 'dayofyear',
         'y': 'dayofyear', 'day': 'day', 'dd': 'day', 'd': 'day', 'week': 'week', 'wk': 'week', 'ww': 'week',
         'weekday': 'weekday', 'dw': 'weekday', 'w': 'weekday', 'hour': 'hour', 'hh': 'hour', 'minute': 'minute',
         'mi': 'minute', 'n': 'minute', 'second': 'second', 'ss': 'second', 's': 'second',
         'millisecond': 'millisecond', 'ms': 'millisecond'}
STR_T = {'varchar', 'nvarchar', 'char', 'nchar', 'text', 'ntext', 'sysname', 'xml'}
INT_T = {'int', 'bigint', 'smallint', 'tinyint'}
DT_T = {'datetime', 'smalldatetime', 'datetime2', 'date', 'datetimeoffset'}


class SqlError(Exception):
    pass


class T:
    """A token: k = kind (id, qid, str, num, var, op, lit, raw), s = text to emit, v = value."""
    __slots__ = ('k', 's', 'v', 'o')

    def __init__(self, k, s, v=None, o=None):
        self.k, self.s, self.v, self.o = k, s, v, o if o is not None else s

    def w(self, *words):  # is it one of these (unquoted) words?
        return self.k == 'id' and self.v in words

    def __repr__(self):
        return self.s


def qstr(s):
    return "'" + s.replace('\x00', '').replace("'", "''") + "'"


def qid(name):
    return T('qid', '"' + name.lower().replace('"', '""') + '"', name.lower(), name)


def raw(s):
    return T('raw', s)


def retok(toks):
    """Generated text back into tokens, so that later passes see its parentheses."""
    out = []
    for t in toks:
        if t.k == 'raw': out += tokenize(t.s)
        else: out.append(t)
    return out


def tokenize(sql):
    out, pos, n = [], 0, len(sql)
    while pos < n:
        m = TOKEN_RE.match(sql, pos)
        if not m:
            out.append(T('op', sql[pos])); pos += 1; continue
        pos = m.end(); g = m.lastgroup; s = m.group()
        if g in ('ws', 'com'):
            continue
        if g == 'str':
            v = s[s.index("'") + 1:-1].replace("''", "'")
            out.append(T('str', qstr(v), v))
        elif g == 'hex':
            out.append(T('lit', "'\\x%s'::bytea" % s[2:], bytes.fromhex(s[2:] if len(s) % 2 == 0 else '0' + s[2:])))
        elif g == 'br':
            out.append(qid(s[1:-1].replace(']]', ']')))
        elif g == 'dq':
            out.append(qid(s[1:-1].replace('""', '"')))
        elif g == 'id':
            out.append(T('id', s, s.lower()))
        else:
            out.append(T(g, s, s.lower() if g == 'var' else s))
    return out


def render(toks):
    parts, prev = [], None
    for t in toks:
        if prev is not None and t.s not in ('.', ',', ')') and prev.s not in ('.', '('):
            parts.append(' ')
        parts.append(t.s); prev = t
    return ''.join(parts)


def close_of(toks, i):
    """Index of the ')' matching the '(' at i."""
    d = 0
    for j in range(i, len(toks)):
        if toks[j].s == '(': d += 1
        elif toks[j].s == ')':
            d -= 1
            if d == 0: return j
    raise SqlError("Incorrect syntax: missing ')'")


def split_commas(toks):
    out, cur, d = [], [], 0
    for t in toks:
        if t.s == '(': d += 1
        elif t.s == ')': d -= 1
        if t.s == ',' and d == 0:
            out.append(cur); cur = []
        else:
            cur.append(t)
    out.append(cur)
    return out


def join_commas(lists):
    out = []
    for i, l in enumerate(lists):
        if i: out.append(T('op', ','))
        out += l
    return out


def find0(toks, pred, start=0):
    """First index >= start at paren depth 0 where pred(token) holds, else -1."""
    d = 0
    for j in range(start, len(toks)):
        t = toks[j]
        if d == 0 and pred(t): return j
        if t.s == '(': d += 1
        elif t.s == ')': d -= 1
    return -1


# ---------------------------------------------------------------- literal values and implicit conversions
def lit(v):
    """Token for a variable/parameter value."""
    if v is None: s = 'NULL'
    elif isinstance(v, bool): s = '1' if v else '0'
    elif isinstance(v, int): s = str(v) if v >= 0 else '(%d)' % v
    elif isinstance(v, float): s = repr(v) if v >= 0 else '(%r)' % v
    elif isinstance(v, decimal.Decimal): s = str(v) if v >= 0 else '(%s)' % v
    elif isinstance(v, datetime.datetime): s = "'%s'::timestamp" % v.isoformat(' ')
    elif isinstance(v, datetime.date): s = "'%s'::date" % v.isoformat()
    elif isinstance(v, (bytes, bytearray, memoryview)): s = "'\\x%s'::bytea" % bytes(v).hex()
    else: s = qstr(str(v))
    return T('lit', s, v)


DT_RE = re.compile(r'^(\d{4})[-/.年](\d{1,2})[-/.月](\d{1,2})日?(?:[ T]+(上午|下午|AM|PM)?\s*(\d{1,2}):(\d{1,2})'
                   r'(?::(\d{1,2})(?:\.(\d+))?)?\s*(上午|下午|AM|PM)?)?$', re.I)
MDY_RE = re.compile(r'^(\d{1,2})/(\d{1,2})/(\d{4})(?:\s+(\d{1,2}):(\d{1,2})(?::(\d{1,2}))?\s*(AM|PM)?)?$', re.I)


def norm_dt(s):
    """SQL Server's reading of date text -> ISO text, or None to leave it to PostgreSQL."""
    s = s.strip()
    if s == '': return '1900-01-01 00:00:00'
    if re.match(r'^\d{8}$', s): return '%s-%s-%s' % (s[:4], s[4:6], s[6:])
    m = DT_RE.match(s)
    if m:
        y, mo, d, ap1, h, mi, sec, frac, ap2 = m.groups()
        h = int(h or 0); ap = (ap1 or ap2 or '').upper()
        if ap in ('PM', '下午') and h < 12: h += 12
        if ap in ('AM', '上午') and h == 12: h = 0
        return '%04d-%02d-%02d %02d:%02d:%02d%s' % (int(y), int(mo), int(d), h, int(mi or 0), int(sec or 0),
                                                   '.' + frac[:3] if frac else '')
    m = MDY_RE.match(s)
    if m:
        mo, d, y, h, mi, sec, ap = m.groups()
        h = int(h or 0)
        if (ap or '').upper() == 'PM' and h < 12: h += 12
        if (ap or '').upper() == 'AM' and h == 12: h = 0
        return '%04d-%02d-%02d %02d:%02d:%02d' % (int(y), int(mo), int(d), h, int(mi or 0), int(sec or 0))
    return None


def type_cat(pgtype):
    t = pgtype.split('(')[0].strip()
    if t in ('integer', 'smallint', 'bigint'): return 'int'
    if t in ('numeric', 'money'): return 'num'
    if t in ('double precision', 'real'): return 'float'
    if t.startswith('timestamp') or t == 'date': return 'dt'
    if t == 'boolean': return 'bit'
    if t == 'bytea': return 'bin'
    return 'str'


def is_litlike(t):
    return t.k in ('str', 'num', 'lit') and not (t.k == 'lit' and t.v is None)


def fix_lit(t, cat):
    """Turn a literal compared with / stored into a column of category cat into what SQL Server would use."""
    v = t.v
    if t.k == 'num': v = t.s
    if cat == 'bit':
        if isinstance(v, (bytes, datetime.date)): return t
        sv = str(v).strip().lower()
        if sv in ('1', 'true', '1.0'): return raw('true')
        if sv in ('0', 'false', '', '0.0'): return raw('false')
        return t
    if cat == 'str' and (t.k == 'num' or isinstance(v, (int, float, decimal.Decimal))):
        return raw(qstr(t.s if t.k == 'num' else str(int(v) if isinstance(v, bool) else v)))  # close to SQL Server's numeric compare
    if not isinstance(v, str) or t.k == 'num':
        return t
    if cat in ('int', 'num', 'float'):
        sv = v.strip()
        if sv == '': return raw('0')
        try:
            decimal.Decimal(sv); return raw(sv if not sv.startswith('-') else '(%s)' % sv)
        except decimal.InvalidOperation:
            return t
    if cat == 'dt':
        iso = norm_dt(v)
        return raw("'%s'::timestamp" % iso) if iso else t
    return t


# ---------------------------------------------------------------- catalog (shared by all sessions)
class Catalog:
    def __init__(self):
        self.lock = threading.Lock()
        self.tables, self.ident, self.orig, self.decl, self.attr = {}, {}, {}, {}, {}

    def load(self, conn):
        cur = conn.cursor()
        cur.execute("""SELECT c.relname, a.attname, format_type(a.atttypid, a.atttypmod), a.attidentity, c.oid, a.attnum,
                              t.orig, t.ttype
                       FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
                       JOIN pg_namespace n ON n.oid = c.relnamespace LEFT JOIN _tsql_cols t ON t.tbl = c.relname AND t.col = a.attname
                       WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v') AND a.attnum > 0 AND NOT a.attisdropped
                       ORDER BY c.relname, a.attnum""")
        tables, ident, orig, decl, attr = {}, {}, {}, {}, {}
        for tb, col, typ, idn, oid, num, o, tt in cur.fetchall():
            tables.setdefault(tb, {})[col] = type_cat(typ)
            if idn: ident[tb] = col
            if o: orig[col] = orig[(tb, col)] = o
            decl[(tb, col)] = tt or typ
            attr[(oid, num)] = (tb, col)
        with self.lock:
            self.tables, self.ident, self.orig, self.decl, self.attr = tables, ident, orig, decl, attr

    def col_cat(self, col, tables):
        for tb in tables:
            c = self.tables.get(tb, {}).get(col)
            if c: return c
        cats = {cols[col] for cols in self.tables.values() if col in cols}
        return cats.pop() if len(cats) == 1 else None

    def declared(self, table_oid, attnum):
        tc = self.attr.get((table_oid, attnum))
        return self.decl.get(tc) if tc else None


# ---------------------------------------------------------------- splitting a batch into statements
STMT_START = {'select', 'insert', 'update', 'delete', 'declare', 'set', 'truncate', 'use', 'backup', 'create',
              'alter', 'drop', 'exec', 'execute', 'print', 'return', 'grant', 'commit', 'rollback', 'save'}


def split_batch(toks):
    """List of statements (token lists) and markers ('IF', cond) / ('BEGIN',) / ('END',) / ('ELSE',)."""
    out, cur, d, case, i, n = [], [], 0, 0, 0, len(toks)

    def flush():
        nonlocal cur
        if cur: out.append(cur)
        cur = []
    while i < n:
        t = toks[i]
        if t.s == '(': d += 1
        elif t.s == ')': d -= 1
        if d == 0 and t.s == ';':
            flush(); i += 1; continue
        if t.w('case'): case += 1
        elif t.w('end') and case > 0:
            case -= 1; cur.append(t); i += 1; continue
        if d == 0 and case == 0 and t.k == 'id':
            w = t.v
            nxt = toks[i + 1] if i + 1 < n else None
            if w == 'begin' and not (nxt and nxt.w('tran', 'transaction', 'try', 'catch', 'distributed')):
                flush(); out.append(('BEGIN',)); i += 1; continue
            if w == 'end' and not (nxt and nxt.w('tran', 'transaction', 'try', 'catch')):
                flush(); out.append(('END',)); i += 1; continue
            if w == 'else':
                flush(); out.append(('ELSE',)); i += 1; continue
            if w == 'if' and not cur:
                j, cd = i + 1, 0
                while j < n:
                    u = toks[j]
                    if cd == 0 and j > i + 1 and u.k == 'id' and (u.v in STMT_START or u.v in ('begin', 'if')):
                        break
                    if u.s == '(': cd += 1
                    elif u.s == ')': cd -= 1
                    j += 1
                out.append(('IF', toks[i + 1:j])); i = j; continue
            if w == 'if':
                flush(); continue
            if cur and (w in STMT_START or w == 'begin') and starts_new(w, cur, toks[i - 1]):
                flush()
        cur.append(t); i += 1
    flush()
    return out


def starts_new(w, cur, prev):
    first = cur[0].v if cur[0].k == 'id' else None
    if first in ('create', 'alter'):
        return w in ('create', 'alter', 'set', 'insert', 'exec', 'execute', 'grant', 'drop') or \
            (w in ('update', 'delete') and not prev.w('on'))
    if w == 'select':
        if prev.w('union', 'all', 'except', 'intersect') or prev.s == '(':
            return False
        if first == 'insert':
            return find0(cur, lambda t: t.w('values', 'select')) >= 0
        return True
    if w == 'set':
        return not (first == 'update' and find0(cur, lambda t: t.w('set')) < 0)
    if w in ('commit', 'rollback', 'save') or (w in ('update', 'delete') and prev.w('on')):
        return False if prev.w('on') else True
    return True


def build(stmts, i=0):
    s = stmts[i]
    if isinstance(s, tuple):
        if s[0] == 'IF':
            then, i = build(stmts, i + 1) if i + 1 < len(stmts) else (('block', []), i + 1)
            els = None
            if i < len(stmts) and stmts[i] == ('ELSE',):
                els, i = build(stmts, i + 1)
            return ('if', s[1], then, els), i
        if s[0] == 'BEGIN':
            body, i = [], i + 1
            while i < len(stmts) and stmts[i] != ('END',):
                node, i = build(stmts, i); body.append(node)
            return ('block', body), i + 1
        return ('block', []), i + 1
    return ('stmt', s), i + 1


# ---------------------------------------------------------------- expression / statement translation
def parse_type(toks):
    """[name, (args)] -> (name, [args]) e.g. ('nvarchar', ['50']) or ('decimal', ['18', '2'])."""
    name = toks[0].v if toks else 'nvarchar'
    args = [render(a) for a in split_commas(toks[2:-1])] if len(toks) > 1 and toks[1].s == '(' else []
    return name, [a.lower() for a in args]


def conv(typ, expr, style=None):
    name, args = typ
    style = style or [raw('NULL')]
    if len(expr) == 1 and is_litlike(expr[0]) and name in DT_T:
        expr = [fix_lit(expr[0], 'dt')]
    if name in STR_T:
        e = [raw('_str(')] + expr + [raw(',')] + style + [raw(')')]
        n = args[0] if args else ('30' if name in ('varchar', 'nvarchar', 'char', 'nchar') else 'max')
        if n == 'max': return e
        if name in ('char', 'nchar'): return [raw('rpad(')] + e + [raw(', %s)' % n)]
        return [raw('left(')] + e + [raw(', %s)' % n)]
    if name in INT_T: return [raw('_int(')] + expr + [raw(')' + ('::bigint' if name == 'bigint' else ''))]
    if name == 'bit': return [raw('_tobit(')] + expr + [raw(')')]
    if name in ('float', 'real'): return [raw('_float(')] + expr + [raw(')')]
    if name in DT_T: return [raw('_dt(')] + expr + [raw(')' + ('::date' if name == 'date' else ''))]
    if name in ('decimal', 'numeric', 'money', 'smallmoney'):
        ps = '(%s)' % ','.join(args) if args else ('(19,4)' if 'money' in name else '(18,0)')
        return [raw('CAST(_num(')] + expr + [raw(') AS numeric%s)' % ps)]
    return [raw('CAST(')] + expr + [raw(' AS %s)' % pg_type(name, args))]


def pg_type(name, args):
    if name in STR_T: return 'citext'
    if name in ('int', 'smallint', 'bigint'): return {'int': 'integer'}.get(name, name)
    if name == 'tinyint': return 'smallint'
    if name == 'bit': return 'boolean'
    if name in ('datetime', 'smalldatetime', 'datetime2'): return 'timestamp(3)'
    if name in ('date', 'time'): return name
    if name == 'datetimeoffset': return 'timestamptz'
    if name == 'float': return 'double precision'
    if name == 'real': return 'real'
    if name in ('money', 'smallmoney'): return 'numeric(19,4)'
    if name in ('decimal', 'numeric'): return 'numeric(%s)' % ','.join(args) if args else 'numeric(18,0)'
    if name in ('image', 'varbinary', 'binary', 'timestamp', 'rowversion'): return 'bytea'
    if name == 'uniqueidentifier': return 'uuid'
    return name


class Translator:
    def __init__(self, sess):
        self.s = sess

    def xf(self, toks):
        """Function calls: CONVERT/CAST, date functions, ISNULL, COUNT, SCOPE_IDENTITY..."""
        out, i, n = [], 0, len(toks)
        while i < n:
            t = toks[i]
            if t.k == 'id' and i + 1 < n and toks[i + 1].s == '(' and t.v in FUNCS and \
                    not (out and out[-1].s == '.'):
                j = close_of(toks, i + 1)
                args = split_commas(toks[i + 2:j]) if j > i + 2 else []
                out += FUNCS[t.v](self, args, toks[j + 1] if j + 1 < n else None)
                i = j + 1; continue
            out.append(t); i += 1
        return out

    def date_args(self, args, lits=()):
        res = []
        for k, a in enumerate(args):
            if k in lits and len(a) == 1 and is_litlike(a[0]):
                a = [fix_lit(a[0], 'dt')]
            res.append(self.xf(a))
        return res

    def fix_literals(self, toks):
        cat, n = self.s.cat, len(toks)
        tables = [t.v for t in toks if t.k in ('id', 'qid') and t.v in cat.tables]
        alone_r = lambda j: j + 1 >= n or toks[j + 1].s not in ('+', '-', '*', '/', '%', '||', '.', '(', '::')
        colref = lambda j: toks[j].k in ('id', 'qid') and toks[j].v not in KW
        for i, t in enumerate(toks):
            if t.k == 'op' and t.s in CMP:
                if i + 1 < n and is_litlike(toks[i + 1]) and i > 0 and colref(i - 1) and alone_r(i + 1):
                    c = cat.col_cat(toks[i - 1].v, tables)
                    if c: toks[i + 1] = fix_lit(toks[i + 1], c)
                elif i > 0 and is_litlike(toks[i - 1]) and i + 1 < n and colref(i + 1) and alone_r(i + 1) and \
                        (i < 2 or toks[i - 2].s not in ('+', '-', '*', '/', '||', '.')):
                    c = cat.col_cat(toks[i + 1].v, tables)
                    if c: toks[i - 1] = fix_lit(toks[i - 1], c)
            elif t.w('in', 'between') and i > 0 and colref(i - 1) and i + 1 < n:
                c = cat.col_cat(toks[i - 1].v, tables)
                if not c: continue
                if t.v == 'in' and toks[i + 1].s == '(':
                    j = close_of(toks, i + 1)
                    for k in range(i + 2, j):
                        if is_litlike(toks[k]) and toks[k - 1].s in ('(', ',') and toks[k + 1].s in (')', ','):
                            toks[k] = fix_lit(toks[k], c)
                elif t.v == 'between':
                    for k in (i + 1, i + 3):
                        if k < n and is_litlike(toks[k]): toks[k] = fix_lit(toks[k], c)
        return toks

    def insert(self, toks):
        """INSERT: INTO, column list for identity tables, literal conversions per target column, RETURNING."""
        i = 1
        if not toks[i].w('into'):
            toks.insert(1, T('id', 'INTO', 'into'))
        i = 2
        if i + 2 < len(toks) and toks[i + 1].s == '.':
            i += 2
        tb = toks[i].v
        cols_t = self.s.cat.tables.get(tb)
        ident = self.s.cat.ident.get(tb)
        p = i + 1
        if p < len(toks) and toks[p].s == '(' and not (p + 1 < len(toks) and toks[p + 1].w('select')):
            j = close_of(toks, p)
            cols = [c[-1].v for c in split_commas(toks[p + 1:j])]
            p = j + 1
        elif cols_t is not None:
            cols = [c for c in cols_t if c != ident]
            if ident:
                toks[p:p] = [T('op', '(')] + join_commas([[qid(c)] for c in cols]) + [T('op', ')')]
                p += 2 * len(cols) + 1
        else:
            cols = []
        cats = [(cols_t or {}).get(c) for c in cols]
        if p < len(toks) and toks[p].w('values'):
            k = p + 1
            while k < len(toks) and toks[k].s == '(':
                j = close_of(toks, k)
                items = split_commas(toks[k + 1:j])
                for a, c in zip(items, cats):
                    if len(a) == 1 and c and is_litlike(a[0]): a[0] = fix_lit(a[0], c)
                toks[k + 1:j] = join_commas(items)
                k = close_of(toks, k) + 1
                if k < len(toks) and toks[k].s == ',': k += 1
        elif p < len(toks) and toks[p].w('select'):
            q = p + 1
            while q < len(toks) and toks[q].w('distinct', 'all'): q += 1
            e = find0(toks, lambda t: t.w('from', 'union', 'where'), q)
            e = len(toks) if e < 0 else e
            items = split_commas(toks[q:e])
            for a, c in zip(items, cats):
                if a and c and is_litlike(a[0]) and (len(a) == 1 or a[1].w('as') or a[1].k in ('id', 'qid')):
                    a[0] = fix_lit(a[0], c)
            toks[q:e] = join_commas(items)
        return toks, tb, ident, (ident in cols)

    def update(self, toks):
        """UPDATE t SET t.c=... FROM t JOIN u ON ... -> PostgreSQL's UPDATE ... FROM ... WHERE."""
        s = find0(toks, lambda t: t.w('set'))
        f = find0(toks, lambda t: t.w('from'), s)
        w = find0(toks, lambda t: t.w('where'), max(f, s))
        end = w if w >= 0 else len(toks)
        sets = split_commas(toks[s + 1:(f if f >= 0 else end)])
        sets = [a[2:] if len(a) > 2 and a[1].s == '.' and a[0].k in ('id', 'qid') else a for a in sets]
        target = toks[1:s]
        where = toks[w + 1:] if w >= 0 else []
        if f < 0:
            return toks[:s + 1] + join_commas(sets) + toks[end:]
        frm = toks[f + 1:end]
        first_end = find0(frm, lambda t: t.s == ',' or t.w('join', 'inner', 'left', 'right', 'full', 'cross'))
        first = frm[:first_end if first_end >= 0 else len(frm)]
        rest = frm[len(first):]
        base = first[0].v
        alias = first[-1].v if len(first) > 1 else base
        tname = target[-1].v
        if tname not in (base, alias):  # target is another table of the join: keep PostgreSQL's form
            return [toks[0]] + target + [T('id', 'SET', 'set')] + join_commas(sets) + [T('id', 'FROM', 'from')] + frm + \
                (([T('id', 'WHERE', 'where')] + where) if where else [])
        if any(t.w('left', 'right', 'full') for t in rest):
            head = [toks[0], first[0], raw('AS _upd'), T('id', 'SET', 'set')] + join_commas(sets)
            cond = [raw('_upd.ctid = %s.ctid' % render([first[-1]]))]
            return head + [T('id', 'FROM', 'from')] + frm + [T('id', 'WHERE', 'where')] + cond + \
                ([raw('AND (')] + where + [raw(')')] if where else [])
        others, conds = self.joins_to_where(rest)
        out = [toks[0]] + first + [T('id', 'SET', 'set')] + join_commas(sets)
        if others: out += [T('id', 'FROM', 'from')] + join_commas(others)
        conds += [where] if where else []
        if conds:
            out += [T('id', 'WHERE', 'where')] + sum(([raw('(')] + c + [raw(')'), raw('AND')] for c in conds), [])[:-1]
        return out

    def joins_to_where(self, rest):
        """', u' / 'INNER JOIN u ON c' pieces -> ([u], [c])."""
        others, conds, k = [], [], 0
        while k < len(rest):
            t = rest[k]
            if t.s == ',' or t.w('inner', 'join', 'cross'):
                k += 1; continue
            e = find0(rest, lambda u: u.s == ',' or u.w('inner', 'join', 'cross', 'on'), k)
            e = len(rest) if e < 0 else e
            others.append(rest[k:e])
            k = e
            if k < len(rest) and rest[k].w('on'):
                e = find0(rest, lambda u: u.s == ',' or u.w('inner', 'join', 'cross'), k + 1)
                e = len(rest) if e < 0 else e
                conds.append(rest[k + 1:e]); k = e
        return others, conds

    def delete(self, toks):
        """DELETE t FROM t JOIN u ON c WHERE w -> DELETE FROM t USING u WHERE c AND w."""
        k = 2 if len(toks) > 1 and toks[1].w('from') else 1
        f = find0(toks, lambda t: t.w('from'), k)
        w = find0(toks, lambda t: t.w('where'), k)
        if f < 0:
            return [toks[0], T('id', 'FROM', 'from')] + toks[k:]
        end = w if w >= 0 else len(toks)
        frm = toks[f + 1:end]
        first_end = find0(frm, lambda t: t.s == ',' or t.w('join', 'inner', 'left', 'cross'))
        first = frm[:first_end if first_end >= 0 else len(frm)]
        others, conds = self.joins_to_where(frm[len(first):])
        out = [toks[0], T('id', 'FROM', 'from')] + first
        if others: out += [T('id', 'USING', 'using')] + join_commas(others)
        conds += [toks[w + 1:]] if w >= 0 else []
        if conds:
            out += [T('id', 'WHERE', 'where')] + sum(([raw('(')] + c + [raw(')'), raw('AND')] for c in conds), [])[:-1]
        return out

    def add_as(self, toks):
        """Aliases without AS (also Chinese and keyword-like ones) -> AS "alias"."""
        out = []
        for i, t in enumerate(toks):
            if out and t.k in ('id', 'qid') and (t.k == 'qid' or t.v not in KW):
                p = out[-1]
                nxt = toks[i + 1] if i + 1 < len(toks) else None
                end_expr = p.s in (')', '*') and p.k in ('op', 'raw') or p.k in ('qid', 'str', 'num', 'lit') or \
                    (p.k == 'id' and (p.v not in KW or p.v in ('end', 'null'))) or (p.k == 'raw' and p.s[-1:] not in '(,')
                if end_expr and (len(out) < 2 or out[-1].s != '.') and not (nxt and nxt.s in ('.', '(')) \
                        and not (p.s == '*' and len(out) > 1 and out[-2].s not in (')',) and out[-2].k == 'op'):
                    out.append(T('id', 'AS', 'as')); out.append(qid(t.v)); continue
            out.append(t)
        return out

    def order_nulls(self, toks):
        """SQL Server sorts NULL first ascending, last descending."""
        out, i, n = [], 0, len(toks)
        while i < n:
            t = toks[i]
            out.append(t)
            if t.w('order') and i + 1 < n and toks[i + 1].w('by'):
                out.append(toks[i + 1]); j, d = i + 2, 0
                while j < n:
                    u = toks[j]
                    if u.s == '(': d += 1
                    elif u.s == ')': d -= 1
                    stop = d < 0 or (d == 0 and (u.s in (',', ';') or u.w('limit', 'union', 'except', 'intersect',
                                                                               'for', 'offset', 'option')))
                    if stop or j == n - 1:
                        if not stop: out.append(u)
                        if not out[-1].w('last', 'first'):
                            out.append(raw('NULLS LAST' if out[-1].w('desc') else 'NULLS FIRST'))
                        if not stop: j += 1
                        if stop and u.s != ',': break
                        if u.s == ',': out.append(u); j += 1; continue
                        break
                    out.append(u); j += 1
                i = j; continue
            i += 1
        return out

    def top(self, toks):
        """SELECT [DISTINCT] TOP n | TOP (n) [PERCENT] -> ... LIMIT n at the end of that SELECT."""
        while True:
            k = next((i for i, t in enumerate(toks) if t.w('top') and i > 0 and
                      (toks[i - 1].w('select') or toks[i - 1].w('distinct', 'all') and toks[i - 2].w('select'))), -1)
            if k < 0: return toks
            if toks[k + 1].s == '(':
                j = close_of(toks, k + 1); nval = toks[k + 2:j]; e = j + 1
            else:
                nval = [toks[k + 1]]; e = k + 2
            pct = e < len(toks) and toks[e].w('percent')
            if pct: e += 1
            if e + 1 < len(toks) and toks[e].w('with') and toks[e + 1].w('ties'): e += 2
            toks = toks[:k] + toks[e:]
            if pct: continue  # TOP 100 PERCENT (views): all rows
            d, j = 0, k
            while j < len(toks):
                u = toks[j]
                if u.s == '(': d += 1
                elif u.s == ')':
                    d -= 1
                    if d < 0: break
                if d == 0 and (u.s == ';' or u.w('union', 'except', 'intersect')): break
                j += 1
            toks = toks[:j] + [T('id', 'LIMIT', 'limit')] + nval + toks[j:]

    def clean(self, toks):
        """dbo./db.. prefixes, COLLATE, WITH (NOLOCK), unary + before a string."""
        out, i, n = [], 0, len(toks)
        while i < n:
            t = toks[i]
            if t.k in ('id', 'qid') and i + 1 < n and toks[i + 1].s == '.' and not (out and out[-1].s == '.'):
                if t.v == 'dbo' or (i + 2 < n and (toks[i + 2].s == '.' or (toks[i + 2].v == 'dbo' and i + 3 < n and toks[i + 3].s == '.'))):
                    i += 2 if (t.v == 'dbo' or toks[i + 2].s == '.') else 4
                    if i < n and toks[i].s == '.': i += 1
                    continue
            if t.w('collate') and i + 1 < n:
                i += 2; continue
            if t.w('with') and i + 2 < n and toks[i + 1].s == '(' and toks[i + 2].w('nolock', 'rowlock', 'updlock', 'readpast'):
                i = close_of(toks, i + 1) + 1; continue
            if t.s == '+' and i + 1 < n and toks[i + 1].k in ('str', 'lit') and \
                    (not out or out[-1].s in ('(', ',', '=') or out[-1].w('select', 'values', 'then', 'else')):
                i += 1; continue
            out.append(t); i += 1
        return out

    def dml(self, toks):
        """A SELECT/INSERT/UPDATE/DELETE/... statement -> (sql, info)."""
        info = {}
        toks = self.clean(toks)
        w0 = toks[0].v if toks[0].k == 'id' else ''
        if w0 == 'insert':
            toks, info['table'], info['ident'], info['explicit_ident'] = self.insert(toks)
        toks = self.fix_literals(toks)
        toks = self.xf(toks)
        if w0 == 'update': toks = self.update(toks)
        elif w0 == 'delete': toks = self.delete(toks)
        elif w0 == 'truncate':
            toks = toks + [raw('RESTART IDENTITY')]
        toks = self.top(retok(toks))
        toks = self.add_as(toks)
        toks = self.order_nulls(toks)
        if w0 == 'insert' and info.get('ident'):
            toks = toks + [raw('RETURNING %s' % render([qid(info['ident'])]))]
        return render(toks), info

    # ------------------------------------------------------------ DDL
    def ddl(self, toks):
        w = [t.v if t.k == 'id' else '' for t in toks[:4]]
        toks = self.clean(toks)
        if w[0] == 'create' and w[1] == 'table': return self.create_table(toks)
        if w[0] in ('create', 'alter') and w[1] == 'view':
            a = find0(toks, lambda t: t.w('as'))
            sql, _ = self.dml(toks[a + 1:])
            return ['DROP VIEW IF EXISTS %s' % render([qid(toks[2].v)]), 'CREATE VIEW %s AS %s' % (render([qid(toks[2].v)]), sql)]
        if w[0] == 'create' and 'index' in [t.v for t in toks[:4] if t.k == 'id']:
            k = next(i for i, t in enumerate(toks) if t.w('index'))
            on = next(i for i, t in enumerate(toks) if t.w('on'))
            tb = toks[on + 1].v
            j = close_of(toks, on + 2)
            cols = [c[0] for c in split_commas(toks[on + 3:j])]
            return ['CREATE %sINDEX IF NOT EXISTS %s ON %s (%s)' % ('UNIQUE ' if toks[1].w('unique') else '',
                    render([qid(tb + '_' + toks[k + 1].v)]), render([qid(tb)]), render(join_commas([[c] for c in cols])))]
        if w[0] == 'alter' and w[1] == 'table':
            tb = toks[2].v
            rest = toks[3:]
            if rest and rest[0].w('with'): rest = rest[2:]
            if rest and rest[0].w('check', 'nocheck'): return []
            if rest and rest[0].w('add'):
                body = rest[1:]
                if body and body[0].w('constraint'):
                    d = find0(body, lambda t: t.w('default'))
                    if d >= 0:
                        f = find0(body, lambda t: t.w('for'))
                        col = body[f + 1].v
                        expr = self.default_expr(body[d + 1:f], self.s.cat.decl.get((tb, col), ''))
                        return ['ALTER TABLE %s ALTER COLUMN %s SET DEFAULT %s' % (render([qid(tb)]), render([qid(col)]), expr)]
                    c = self.constraint(body)
                    return ['ALTER TABLE %s ADD %s' % (render([qid(tb)]), c)] if c else []
                return ['ALTER TABLE %s ADD COLUMN %s' % (render([qid(tb)]), d) for d in
                        (self.column(tb, c) for c in split_commas(body))]
            if rest and rest[0].w('alter') and rest[1].w('column'):
                name, args = parse_type(rest[3:])
                return ['ALTER TABLE %s ALTER COLUMN %s TYPE %s' % (render([qid(tb)]), render([qid(rest[2].v)]), pg_type(name, args))]
            return ['ALTER TABLE %s %s' % (render([qid(tb)]), render(rest))]
        if w[0] == 'drop':
            return ['%s IF EXISTS %s' % (render(toks[:2]), render(toks[2:]))]
        if w[0] == 'create' and w[1] in ('procedure', 'proc', 'function', 'trigger', 'schema'):
            return []  # not used by the code
        return [render(toks)]

    def default_expr(self, e, decl):
        while len(e) > 2 and e[0].s == '(' and close_of(e, 0) == len(e) - 1:
            e = e[1:-1]
        if decl.split('(')[0] == 'bit' and len(e) == 1: return fix_lit(e[0], 'bit').s
        return render(self.xf(e))

    def constraint(self, body):
        if body and body[0].w('constraint'): body = body[2:]
        if body[0].w('primary', 'unique'):
            p = find0(body, lambda t: t.s == '(')
            cols = [c[0] for c in split_commas(body[p + 1:close_of(body, p)])]
            return '%s (%s)' % ('PRIMARY KEY' if body[0].w('primary') else 'UNIQUE', render(join_commas([[c] for c in cols])))
        return None  # FOREIGN KEY / CHECK: left out

    def column(self, tb, c):
        name = c[0].v
        k = 2 if len(c) > 2 and c[2].s == '(' else 1
        te = close_of(c, 2) + 1 if k == 2 else 2
        tname, targs = parse_type(c[1:te])
        ttype = tname + ('(%s)' % ','.join(targs) if targs else '')
        self.s.exec_raw("INSERT INTO _tsql_cols VALUES (%s, %s, %s, %s) ON CONFLICT (tbl, col) DO UPDATE SET orig = EXCLUDED.orig, ttype = EXCLUDED.ttype"
                        % (qstr(tb), qstr(name), qstr(c[0].o), qstr(ttype)))
        out = [render([qid(name)]), pg_type(tname, targs)]
        i = te
        while i < len(c):
            t = c[i]
            if t.w('identity'):
                seed = '1'
                if i + 1 < len(c) and c[i + 1].s == '(':
                    j = close_of(c, i + 1); seed = render(split_commas(c[i + 2:j])[0]); i = j
                out.append('GENERATED BY DEFAULT AS IDENTITY (START WITH %s)' % seed)
            elif t.w('not') and i + 1 < len(c) and c[i + 1].w('null'):
                out.append('NOT NULL'); i += 1
            elif t.w('null'): out.append('NULL')
            elif t.w('constraint'): i += 1
            elif t.w('primary'):
                out.append('PRIMARY KEY'); i += 1
                while i + 1 < len(c) and c[i + 1].w('clustered', 'nonclustered', 'asc', 'desc'): i += 1
            elif t.w('unique'): out.append('UNIQUE')
            elif t.w('default'):
                e = i + 1
                while e < len(c) and not c[e].w('not', 'null', 'constraint', 'primary', 'unique', 'identity', 'collate'):
                    e = close_of(c, e) + 1 if c[e].s == '(' else e + 1
                out.append('DEFAULT ' + self.default_expr(c[i + 1:e], ttype)); i = e - 1
            elif t.w('collate'): i += 1
            i += 1
        return ' '.join(out)

    def create_table(self, toks):
        tb = toks[2].v
        p = find0(toks, lambda t: t.s == '(')
        items = split_commas(toks[p + 1:close_of(toks, p)])
        defs = []
        for it in items:
            if it[0].k == 'id' and it[0].v in ('constraint', 'primary', 'unique', 'foreign', 'check', 'index'):
                c = self.constraint(it)
                if c: defs.append(c)
            else:
                defs.append(self.column(tb, it))
        return ['CREATE TABLE %s (%s)' % (render([qid(tb)]), ', '.join(defs))]


def f_convert(tr, args, nxt):
    return conv(parse_type(args[0]), tr.xf(args[1]), tr.xf(args[2]) if len(args) > 2 else None)


def f_cast(tr, args, nxt):
    a = args[0]
    k = max(i for i, t in enumerate(a) if t.w('as'))
    return conv(parse_type(a[k + 1:]), tr.xf(a[:k]))


def f_datefn(name, lits):
    def f(tr, args, nxt):
        unit = UNITS.get(args[0][0].v if args and args[0] and args[0][0].k in ('id', 'str', 'qid') else '', None)
        if unit is None: raise SqlError("Invalid parameter 1 specified for %s." % name)
        a = tr.date_args(args[1:], lits)
        return [raw("_%s('%s'," % (name, unit))] + join_commas(a) + [raw(')')]
    return f


def f_part(unit):
    return lambda tr, args, nxt: [raw("_datepart('%s'," % unit)] + tr.date_args(args, (0,))[0] + [raw(')')]


def f_count(tr, args, nxt):
    body = [raw('count(')] + join_commas([tr.xf(a) for a in args]) + [raw(')')]
    return body if nxt is not None and nxt.w('over') else [raw('CAST(')] + body + [raw(' AS int)')]


def f_rename(pgname):
    return lambda tr, args, nxt: [raw(pgname + '(')] + join_commas([tr.xf(a) for a in args]) + [raw(')')]


def f_identity(tr, args, nxt):
    v = tr.s.identity
    return [raw('CAST(%s AS numeric(38,0))' % ('NULL' if v is None else v))]


FUNCS = {'convert': f_convert, 'cast': f_cast, 'datediff': f_datefn('datediff', (0, 1)),
         'dateadd': f_datefn('dateadd', (1,)), 'datepart': f_datefn('datepart', (0,)),
         'datename': f_datefn('datename', (0,)), 'year': f_part('year'), 'month': f_part('month'),
         'day': f_part('day'), 'count': f_count, 'isnull': f_rename('coalesce'), 'scope_identity': f_identity,
         'datalength': f_rename('octet_length'), 'ident_current': f_identity}


# ---------------------------------------------------------------- the interpreter
class Session:
    """One client connection: its PostgreSQL connection, variables, identity, options."""

    def __init__(self, pgconnect, cat, log=None):
        self.pgconnect, self.cat, self.log = pgconnect, cat, log or (lambda *a: None)
        self.pg = pgconnect()
        self.tr = Translator(self)
        self.reset()

    def reset(self):
        if getattr(self, 'pg', None) and not self.pg.closed and self.pg.info.transaction_status != 0:
            self.pg.cursor().execute('ROLLBACK')
        self.vars, self.identity, self.rowcount, self.fmtonly, self.nocount = {}, None, 0, False, False
        self.bulk = None

    def exec_raw(self, sql):
        cur = self.pg.cursor()
        cur.execute(sql)
        return cur

    def run_batch(self, sql, sink, params=None):
        """Runs a batch; results go to sink.result(desc, rows, names) / sink.done(count) / raises SqlError."""
        if self.pg.closed:
            self.pg = self.pgconnect()
        self.vars = dict(params or {})
        self.sink = sink
        toks = tokenize(sql)
        self.names = {}
        for t in toks:
            if t.k in ('id', 'qid'):
                self.names.setdefault(t.v, t.o)
        stmts = split_batch(toks)
        i = 0
        while i < len(stmts):
            node, i = build(stmts, i)
            self.run(node)

    def run(self, node):
        if node[0] == 'block':
            for n in node[1]: self.run(n)
        elif node[0] == 'if':
            if self.cond(node[1]): self.run(node[2])
            elif node[3]: self.run(node[3])
        else:
            self.stmt(node[1])

    def subst(self, toks):
        out = []
        for i, t in enumerate(toks):
            if t.k == 'var':
                out.append(self.var_lit(t))
            else:
                out.append(t)
        return out

    def var_lit(self, t):
        name = t.v
        if name.startswith('@@'):
            g = {'@@identity': self.identity, '@@rowcount': self.rowcount, '@@trancount': 0, '@@error': 0,
                 '@@spid': 51, '@@version': 'Microsoft SQL Server (stand-in over PostgreSQL)',
                 '@@servername': 'localhost'}.get(name)
            if name == '@@identity':
                return raw('CAST(%s AS numeric(38,0))' % ('NULL' if g is None else g))
            return lit(g)
        if name[1:] not in self.vars:
            raise SqlError('Must declare the scalar variable "%s".' % t.s)
        return lit(self.vars[name[1:]][1])

    def query(self, sql):
        self.log('PG', sql)
        try:
            cur = self.pg.cursor()
            cur.execute(sql)
            return cur
        except psycopg2.Error as e:
            msg = (e.pgerror or str(e)).strip()
            self.log('ERR', msg.split('\n')[0], '| PG:', sql[:3000])
            raise SqlError(msg.replace('ERROR:  ', '', 1).split('\n')[0])

    def scalar_expr(self, toks):
        sql, _ = self.tr.dml([T('id', 'SELECT', 'select')] + self.subst(toks))
        r = self.query(sql).fetchone()
        return r[0] if r else None

    def cond(self, toks):
        sql, _ = self.tr.dml([T('id', 'SELECT', 'select'), raw('CASE WHEN')] + self.subst(toks) + [raw('THEN 1 ELSE 0 END')])
        return self.query(sql).fetchone()[0] == 1

    def assign(self, name, v):
        typ = self.vars.get(name, ('', None))[0]
        base = typ.split('(')[0]
        if v is not None:
            if base in INT_T: v = int(v) if not isinstance(v, str) or v.strip() else 0
            elif base in STR_T or base == 'uniqueidentifier':
                v = v if isinstance(v, str) else ('%s' % v)
            elif base in ('float', 'real'): v = float(v)
            elif base in ('decimal', 'numeric', 'money'): v = decimal.Decimal(str(v))
        self.vars[name] = (typ, v)

    def stmt(self, toks):
        t0 = toks[0]
        w0 = t0.v if t0.k == 'id' else ''
        if w0 == 'declare':
            for d in split_commas(toks[1:]):
                name = d[0].v[1:]
                k = 2 if len(d) > 1 and d[1].w('as') else 1
                e = find0(d, lambda t: t.s == '=', k)
                typ = render(d[k:e if e >= 0 else len(d)]).lower().replace(' ', '')
                self.vars[name] = (typ, None)
                if e >= 0: self.assign(name, self.scalar_expr(d[e + 1:]))
            return
        if w0 == 'set' and len(toks) > 2 and toks[1].k == 'var':
            op = toks[2].s
            self.assign(toks[1].v[1:], self.scalar_expr(toks[3:] if op == '=' else [toks[1], T('op', op[0])] + toks[4:]))
            return
        if w0 == 'set':
            opt = toks[1].v if len(toks) > 1 else ''
            on = toks[-1].w('on')
            if opt == 'nocount': self.nocount = on
            elif opt == 'fmtonly': self.fmtonly = on
            elif opt == 'identity_insert' and not on:
                self.sync_identity(self.tr.clean(toks[2:-1])[-1].v)
            return
        if w0 == 'select' and len(toks) > 2 and toks[1].k == 'var' and toks[2].s == '=':
            f = find0(toks, lambda t: t.w('from', 'where', 'order', 'group'))
            items = split_commas(toks[1:f if f >= 0 else len(toks)])
            names = [a[0].v[1:] for a in items]
            q = [toks[0]] + join_commas([a[2:] for a in items]) + (toks[f:] if f >= 0 else [])
            sql, _ = self.tr.dml(self.subst(q))
            rows = self.query(sql).fetchall()
            if rows:
                for nm, v in zip(names, rows[-1]): self.assign(nm, v)
            self.rowcount = len(rows)
            return
        if w0 in ('use', 'print', 'commit', 'rollback', 'save', 'return') or \
                (w0 == 'begin' and len(toks) > 1 and toks[1].w('tran', 'transaction')) or \
                (w0 == 'dbcc' and len(toks) > 1 and toks[1].w('checkident')):
            self.sink.done(None); return
        if w0 == 'backup':
            return self.backup(toks)
        if w0 in ('exec', 'execute'):
            return self.exec_proc(self.subst(toks[1:]))
        if w0 == 'insert' and len(toks) > 1 and toks[1].w('bulk'):
            p = find0(toks, lambda t: t.s == '(')
            tb = self.tr.clean(toks[2:p])[-1].v
            cols = [c[0].v for c in split_commas(toks[p + 1:close_of(toks, p)])]
            self.bulk = (tb, cols)
            self.sink.done(None); return
        if w0 in ('create', 'alter', 'drop'):
            for sql in self.tr.ddl(self.subst(toks)):
                self.query(sql)
            self.cat.load(self.pg)
            self.sink.done(None); return
        sql, info = self.tr.dml(self.subst(toks))
        if self.fmtonly and w0 == 'select':
            sql += ' LIMIT 0'
        cur = self.query(sql)
        if info.get('ident'):
            rows = cur.fetchall()
            if rows: self.identity = rows[-1][0]
            if info.get('explicit_ident'): self.sync_identity(info['table'])
            self.rowcount = len(rows)
            self.sink.done(None if self.nocount else len(rows))
        elif cur.description is not None:
            rows = cur.fetchall()
            self.rowcount = len(rows)
            self.sink.result(cur.description, rows, self.names)
        else:
            self.rowcount = max(cur.rowcount, 0)
            self.sink.done(None if self.nocount or w0 not in ('insert', 'update', 'delete') else self.rowcount)

    def sync_identity(self, tb):
        col = self.cat.ident.get(tb)
        if col:
            self.query("SELECT setval(pg_get_serial_sequence('%s', '%s'), coalesce(max(%s), 0) + 1, false) FROM %s"
                       % (tb, col, render([qid(col)]), render([qid(tb)])))

    def exec_proc(self, toks):
        while toks and toks[0].s == '.': toks = toks[1:]  # exec ..sp_x / exec db..sp_x
        toks = self.tr.clean(toks)
        name = toks[0].v
        if name.startswith('sp_tablecollations'):
            tb = tokenize(toks[1].v)[-1].v
            cur = self.query("SELECT a.attnum::int AS colid, a.attname::text AS name, '\\x0904d00034'::bytea AS tds_collation, "
                             "CASE WHEN format_type(a.atttypid, a.atttypmod) IN ('citext', 'text') THEN 'SQL_Latin1_General_CP1_CI_AS' END AS collation_name "
                             "FROM pg_attribute a WHERE a.attrelid = '%s'::regclass AND a.attnum > 0 AND NOT a.attisdropped ORDER BY a.attnum"
                             % render([qid(tb)]).replace("'", "''"))
            self.sink.result(cur.description, cur.fetchall(), {})
            return
        if name.startswith('sp_addextendedproperty') or name.startswith('sp_dropextendedproperty'):
            self.sink.done(None); return
        raise SqlError("Could not find stored procedure '%s'." % name)

    def backup(self, toks):
        k = find0(toks, lambda t: t.w('disk'))
        path = toks[k + 2].v
        env = dict(os.environ, PGDATABASE=self.pg.info.dbname)
        exe = next((p for p in ('/usr/lib/postgresql/15/bin/pg_dump', '/usr/bin/pg_dump') if os.path.exists(p)), 'pg_dump')
        r = subprocess.run([exe, '-f', path], env=env, capture_output=True, text=True)
        if r.returncode:
            raise SqlError('Cannot open backup device \'%s\'. %s' % (path, r.stderr.strip()))
        self.sink.done(None)

    def bulk_insert(self, rows):
        """Rows that followed INSERT BULK (TDS BulkLoad)."""
        tb, cols = self.bulk
        self.bulk = None
        if rows:
            from psycopg2.extras import execute_values
            conv_rows = [tuple(psycopg2.Binary(v) if isinstance(v, (bytes, bytearray)) else
                               (str(v) if isinstance(v, uuid.UUID) else v) for v in r) for r in rows]
            try:
                execute_values(self.pg.cursor(), 'INSERT INTO %s (%s) VALUES %%s' % (render([qid(tb)]), ', '.join(
                    render([qid(c)]) for c in cols)), conv_rows, page_size=500)
            except psycopg2.Error as e:
                raise SqlError((e.pgerror or str(e)).replace('ERROR:  ', '', 1).strip())
            if self.cat.ident.get(tb) in cols: self.sync_identity(tb)
        return len(rows)
