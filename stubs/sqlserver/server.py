#!/usr/bin/python3
# Stand-in for SQL Server: a small TDS 7.4 server for Mono's System.Data.SqlClient. Each batch or
# sp_executesql call is translated to PostgreSQL 15 (tsql.py) and answered with the tokens and column
# types SQL Server would send. Usage:
#   /usr/bin/python3 stubs/sqlserver/server.py [--listen 127.0.0.1:1433] [--schema hr.sql] [--seed seed.sql] [-v]
# PostgreSQL comes from the libpq variables PGHOST, PGPORT, PGUSER, PGPASSWORD, PGDATABASE (default "hr").
import argparse, datetime, decimal, os, re, socket, struct, sys, threading, traceback, uuid
import psycopg2
sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
import tsql

COLL = b'\x09\x04\xd0\x00\x34'          # Latin1_General_CI_AS (LCID 1033, code page 1252)
DT0 = datetime.datetime(1900, 1, 1)
CAT = tsql.Catalog()
VERBOSE = False


def log(*a):
    if VERBOSE or a[0] == 'ERR':
        print(threading.current_thread().name, *a, file=sys.stderr, flush=True)


def bvar(s):
    b = s.encode('utf-16-le'); return bytes([len(b) // 2]) + b


def usvar(s):
    b = s.encode('utf-16-le'); return struct.pack('<H', len(b) // 2) + b


# ---------------------------------------------------------------- reading client data (RPC params, bulk rows)
FIXED = {0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x7F: 8, 0x3A: 4, 0x3B: 4, 0x3C: 8, 0x3D: 8, 0x3E: 8, 0x7A: 4, 0x1F: 0}
BYTELEN = {0x26, 0x68, 0x6D, 0x6F, 0x6E, 0x24, 0x6A, 0x6C, 0x28, 0x29, 0x2A, 0x2B}
USLEN = {0xA7, 0xAF, 0xE7, 0xEF, 0xA5, 0xAD}
LONGLEN = {0x23, 0x63, 0x22}


class Reader:
    def __init__(self, data, pos=0):
        self.d, self.p = data, pos

    def take(self, n):
        b = self.d[self.p:self.p + n]; self.p += n; return bytes(b)

    def u8(self): return self.take(1)[0]
    def u16(self): return struct.unpack('<H', self.take(2))[0]
    def u32(self): return struct.unpack('<I', self.take(4))[0]
    def u64(self): return struct.unpack('<Q', self.take(8))[0]
    def bvar(self): return self.take(self.u8() * 2).decode('utf-16-le')


def read_typeinfo(r, colmeta=False):
    t = r.u8(); ti = {'t': t}
    if t in FIXED: ti['len'] = FIXED[t]
    elif t in (0x29, 0x2A, 0x2B): ti['scale'] = r.u8()
    elif t == 0x28: pass
    elif t in BYTELEN:
        ti['len'] = r.u8()
        if t in (0x6A, 0x6C): ti['prec'], ti['scale'] = r.u8(), r.u8()
    elif t in USLEN:
        ti['len'] = r.u16()
        if t in (0xA7, 0xAF, 0xE7, 0xEF): ti['coll'] = r.take(5)
    elif t in LONGLEN:
        ti['len'] = r.u32()
        if t != 0x22: ti['coll'] = r.take(5)
        if colmeta:
            for _ in range(r.u8()): r.take(r.u16() * 2)
    elif t == 0xF1:
        if r.u8(): r.bvar(); r.bvar(); r.take(r.u16() * 2)
        ti['len'] = 0xFFFF
    else:
        raise tsql.SqlError('unsupported TDS type 0x%02x' % t)
    return ti


def read_plp(r):
    total = r.u64()
    if total == 0xFFFFFFFFFFFFFFFF: return None
    out = bytearray()
    while True:
        n = r.u32()
        if n == 0: return bytes(out)
        out += r.take(n)


def read_value(r, ti, bulk=False):
    t = ti['t']
    if t in FIXED: b = r.take(ti['len'])
    elif t in BYTELEN:
        n = r.u8()
        if n == 0: return None
        b = r.take(n)
    elif t in USLEN or t == 0xF1:
        if ti['len'] == 0xFFFF: b = read_plp(r)
        else:
            n = r.u16(); b = None if n == 0xFFFF else r.take(n)
        if b is None: return None
    elif t in LONGLEN:
        if bulk:
            if r.u8() == 0: return None
            r.take(24)  # text pointer + timestamp
        n = r.u32()
        if n == 0xFFFFFFFF: return None
        b = r.take(n)
    if t == 0x1F: return None
    if t in (0x30,): return b[0]
    if t in (0x34, 0x38, 0x7F, 0x26):
        return int.from_bytes(b, 'little', signed=not (t == 0x26 and len(b) == 1))
    if t in (0x32, 0x68): return b[0] != 0
    if t in (0x3B, 0x3E, 0x6D): return struct.unpack('<f' if len(b) == 4 else '<d', b)[0]
    if t in (0x3C, 0x7A, 0x6E):
        if len(b) == 4: return decimal.Decimal(struct.unpack('<i', b)[0]) / 10000
        hi, lo = struct.unpack('<iI', b); return decimal.Decimal((hi << 32) | lo) / 10000
    if t in (0x6A, 0x6C):
        v = decimal.Decimal(int.from_bytes(b[1:], 'little')).scaleb(-ti['scale'])
        return v if b[0] else -v
    if t in (0x3D, 0x3A, 0x6F):
        if len(b) == 4:
            d, m = struct.unpack('<HH', b); return DT0 + datetime.timedelta(days=d, minutes=m)
        d, ticks = struct.unpack('<iI', b)
        return DT0 + datetime.timedelta(days=d, milliseconds=round(ticks * 10 / 3))
    if t == 0x28: return datetime.date.fromordinal(int.from_bytes(b, 'little') + 1)
    if t in (0x29, 0x2A, 0x2B):
        tl = {0: 3, 1: 3, 2: 3, 3: 4, 4: 4, 5: 5, 6: 5, 7: 5}[ti['scale']]
        tm = datetime.timedelta(microseconds=int.from_bytes(b[:tl], 'little') * 10 ** (6 - ti['scale']) / 1) \
            if ti['scale'] <= 6 else datetime.timedelta(microseconds=int.from_bytes(b[:tl], 'little') // 10)
        if t == 0x29: return (datetime.datetime.min + tm).time()
        dt = datetime.datetime.fromordinal(int.from_bytes(b[tl:tl + 3], 'little') + 1) + tm
        if t == 0x2B: dt += datetime.timedelta(minutes=struct.unpack('<h', b[tl + 3:tl + 5])[0])
        return dt
    if t == 0x24: return uuid.UUID(bytes_le=b)
    if t in (0xE7, 0xEF, 0x63, 0xF1): return b.decode('utf-16-le')
    if t in (0xA7, 0xAF, 0x23): return b.decode('cp1252', 'replace')
    return b


# ---------------------------------------------------------------- writing results
def dt_bytes(v):
    if not isinstance(v, datetime.datetime):
        v = datetime.datetime(v.year, v.month, v.day)
    delta = v - DT0
    days, secs = delta.days, delta.seconds + delta.microseconds / 1e6
    ticks = int(round(secs * 300))
    if ticks >= 25920000: days, ticks = days + 1, 0
    return struct.pack('<iI', days, ticks)


def plp(b):
    if b is None: return b'\xff' * 8
    return struct.pack('<Q', len(b)) + (struct.pack('<I', len(b)) + b if b else b'') + b'\x00\x00\x00\x00'


class Col:
    """SQL Server type of a result column: kind in int bit flt dec dt date nvc vbin guid."""

    def __init__(self, kind, size=None, prec=38, scale=0, name=''):
        self.kind, self.size, self.prec, self.scale, self.name = kind, size, prec, scale, name

    def typeinfo(self):
        k = self.kind
        if k == 'int': return bytes([0x26, self.size])
        if k == 'bit': return b'\x68\x01'
        if k == 'flt': return bytes([0x6D, self.size])
        if k == 'dec': return bytes([0x6A, 17, self.prec, self.scale])
        if k == 'dt': return b'\x6f\x08'
        if k == 'date': return b'\x28'
        if k == 'guid': return b'\x24\x10'
        if k == 'vbin': return b'\xa5' + struct.pack('<H', 0xFFFF if self.size is None else self.size)
        return b'\xe7' + struct.pack('<H', 0xFFFF if self.size is None else self.size * 2) + COLL

    def value(self, v):
        k = self.kind
        if k == 'nvc':
            if v is not None and not isinstance(v, str): v = str(v)
            b = None if v is None else v.replace('\x00', '').encode('utf-16-le')
            if self.size is None: return plp(b)
            return b'\xff\xff' if b is None else struct.pack('<H', len(b)) + b
        if k == 'vbin': return plp(None if v is None else bytes(v))
        if v is None: return b'\x00'
        if k == 'int': return bytes([self.size]) + int(v).to_bytes(self.size, 'little', signed=True)
        if k == 'bit': return b'\x01' + (b'\x01' if v else b'\x00')
        if k == 'flt': return bytes([self.size]) + struct.pack('<f' if self.size == 4 else '<d', float(v))
        if k == 'dec':
            i = int(decimal.Decimal(v).scaleb(self.scale).to_integral_value(decimal.ROUND_HALF_UP))
            return b'\x11' + (b'\x01' if i >= 0 else b'\x00') + abs(i).to_bytes(16, 'little')
        if k == 'dt': return b'\x08' + dt_bytes(v)
        if k == 'date': return b'\x03' + (v.toordinal() - 1).to_bytes(3, 'little')
        if k == 'guid': return b'\x10' + uuid.UUID(str(v)).bytes_le
        raise ValueError(k)


def col_for(d, values):
    """SQL Server type for a PostgreSQL result column (psycopg2 description item) and its values."""
    oid = d.type_code
    decl = (CAT.declared(d.table_oid, d.table_column) or '') if d.table_oid else ''
    base = decl.split('(')[0]
    if oid == 16: return Col('bit')
    if oid == 21: return Col('int', 2)
    if oid == 23: return Col('int', 4)
    if oid == 20: return Col('int', 8)
    if oid == 700: return Col('flt', 4)
    if oid == 701: return Col('flt', 8)
    if oid == 1700:
        if d.scale is not None and d.precision is not None and 0 < d.precision <= 38:
            return Col('dec', prec=d.precision, scale=d.scale)
        sc = max([-v.as_tuple().exponent for v in values if v is not None and v.is_finite()] + [0])
        return Col('dec', prec=38, scale=min(sc, 38))
    if oid in (1114, 1184): return Col('dt')
    if oid == 1082: return Col('date')
    if oid == 17: return Col('vbin')
    if oid == 2950: return Col('guid')
    if base in ('ntext', 'text', 'xml') or decl.endswith('(max)'): return Col('nvc', None)
    m = re.match(r'n?(?:var)?char\((\d+)\)', decl)
    longest = max([len(str(v)) for v in values if v is not None] + [0])
    if longest > 4000: return Col('nvc', None)
    return Col('nvc', min(int(m.group(1)), 4000) if m else 4000)


class Sink:
    """Collects the response tokens of one request."""

    def __init__(self, rpc=False):
        self.buf, self.rpc, self.error = bytearray(), rpc, False

    def done_tok(self, status, count, tok=None, cmd=0xC5):
        tok = tok or (0xFF if self.rpc else 0xFD)
        self.buf += struct.pack('<BHHQ', tok, status, cmd if count is not None else 0, count or 0)

    def done(self, count):
        self.done_tok(0x01 | (0x10 if count is not None else 0), count)

    def result(self, desc, rows, names):
        cols = []
        for i, d in enumerate(desc):
            c = col_for(d, [r[i] for r in rows])
            n = d.name
            tc = CAT.attr.get((d.table_oid, d.table_column)) if d.table_oid else None
            c.name = names.get(n) or CAT.orig.get(tc) or CAT.orig.get(n) or ('' if n == '?column?' else n)
            cols.append(c)
        self.colmetadata(cols, [d for d in desc])
        for r in rows:
            self.buf += b'\xd1' + b''.join(c.value(v) for c, v in zip(cols, r))
        self.done_tok(0x11, len(rows), cmd=0xC1)

    def colmetadata(self, cols, desc):
        self.buf += b'\x81' + struct.pack('<H', len(cols))
        for c, d in zip(cols, desc):
            ident = d.table_oid and CAT.ident.get(CAT.attr.get((d.table_oid, d.table_column), ('', ''))[0]) == d.name
            self.buf += struct.pack('<IH', 0, 0x11 if ident else 0x09) + c.typeinfo() + bvar(c.name)

    def err(self, msg, number=50000):
        self.error = True
        body = struct.pack('<iBB', number, 1, 16) + usvar(msg[:4000]) + bvar('localhost') + bvar('') + struct.pack('<i', 1)
        self.buf += b'\xaa' + struct.pack('<H', len(body)) + body
        self.done_tok(0x02, None)

    def finish(self, extra=b''):
        if self.rpc:
            self.buf += b'\x79' + struct.pack('<i', 0) + extra
            self.done_tok(0x02 if self.error else 0x00, None, 0xFE)
        else:
            self.done_tok(0x02 if self.error else 0x00, None, 0xFD)
        return bytes(self.buf)


# ---------------------------------------------------------------- the connection
def env_change(typ, new, old=b''):
    body = bytes([typ]) + new + old
    return b'\xe3' + struct.pack('<H', len(body)) + body


class Client:
    def __init__(self, sock, args):
        self.sock, self.args, self.size, self.sess = sock, args, 4096, None

    def recv(self, n):
        b = bytearray()
        while len(b) < n:
            chunk = self.sock.recv(n - len(b))
            if not chunk: raise EOFError
            b += chunk
        return bytes(b)

    def read_message(self):
        data, first = bytearray(), None
        while True:
            typ, status, length = struct.unpack('>BBH', self.recv(4))
            self.recv(4)
            data += self.recv(length - 8)
            first = first or (typ, status)
            if status & 0x01: return first[0], first[1], bytes(data)

    def send(self, typ, data):
        n, i, pid = self.size - 8, 0, 1
        while True:
            chunk = data[i:i + n]; i += n
            last = i >= len(data)
            self.sock.sendall(struct.pack('>BBHHBB', typ, 1 if last else 0, len(chunk) + 8, 51, pid & 0xFF, 0) + chunk)
            pid += 1
            if last: return

    def serve(self):
        try:
            while True:
                typ, status, data = self.read_message()
                if typ == 0x12: self.send(4, self.prelogin())
                elif typ == 0x10: self.send(4, self.login(data))
                elif typ == 0x06: self.send(4, struct.pack('<BHHQ', 0xFD, 0x20, 0, 0))
                else:
                    reset = b''
                    if status & 0x08 and self.sess:
                        self.sess.reset(); reset = env_change(18, b'\x00', b'\x00')
                    self.send(4, reset + self.request(typ, data))
        except (EOFError, ConnectionError):
            pass
        except Exception:
            traceback.print_exc()
        finally:
            self.sock.close()
            if self.sess and not self.sess.pg.closed: self.sess.pg.close()

    def prelogin(self):
        opts = [(0, bytes([11, 0, 0x0c, 0x38, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        off, head, body = 5 * len(opts) + 1, b'', b''
        for tok, val in opts:
            head += struct.pack('>BHH', tok, off + len(body), len(val)); body += val
        return head + b'\xff' + body

    def login(self, data):
        self.size = struct.unpack('<I', data[8:12])[0] or 4096
        self.size = max(512, min(self.size, 32767))
        off, ln = struct.unpack('<HH', data[68:72])
        db = data[off:off + 2 * ln].decode('utf-16-le') or os.environ.get('PGDATABASE', 'hr')
        self.sess = tsql.Session(pg_connect, CAT, log)
        out = env_change(1, bvar(db), bvar('master'))
        out += env_change(7, bytes([5]) + COLL, b'\x00')
        out += env_change(4, bvar(str(self.size)), bvar('4096'))
        ack = b'\x01' + bytes([0x74, 0, 0, 4]) + bvar('Microsoft SQL Server') + bytes([11, 0, 0x0c, 0x38])
        out += b'\xad' + struct.pack('<H', len(ack)) + ack
        return out + struct.pack('<BHHQ', 0xFD, 0, 0, 0)

    def request(self, typ, data):
        if typ == 0x01:
            r = Reader(data); r.p = r.u32() if len(data) >= 4 and struct.unpack('<I', data[:4])[0] <= len(data) else 0
            sql = data[r.p:].decode('utf-16-le')
            log('BATCH', sql)
            sink = Sink()
            self.run(sql, sink, None)
            return sink.finish()
        if typ == 0x03: return self.rpc(data)
        if typ == 0x07: return self.bulk(data)
        if typ == 0x0E: return self.tm(data)
        sink = Sink(); sink.err('unsupported TDS packet type %d' % typ)
        return sink.finish()

    def run(self, sql, sink, params):
        try:
            self.sess.run_batch(sql, sink, params)
        except tsql.SqlError as e:
            log('ERR', 'in batch:', sql.strip()[:2000])
            sink.err(str(e))
        except psycopg2.Error as e:
            sink.err(str(e).strip())
        except Exception as e:
            traceback.print_exc(); sink.err('stand-in failure: %r' % e)

    def rpc(self, data):
        r = Reader(data); r.p = r.u32()
        nl = r.u16()
        proc = {10: 'sp_executesql'}.get(r.u16(), '?') if nl == 0xFFFF else r.take(nl * 2).decode('utf-16-le')
        r.u16()
        params = []
        while r.p < len(data) and data[r.p] not in (0x80, 0xFF, 0xFE):
            name = r.bvar(); status = r.u8(); ti = read_typeinfo(r)
            params.append((name, status, ti, read_value(r, ti)))
        sink = Sink(rpc=True)
        if proc.lower().split('.')[-1] != 'sp_executesql':
            sink.err("Could not find stored procedure '%s'." % proc)
            return sink.finish()
        sql = params[0][3] or ''
        defs = {}
        for d in tsql.split_commas(tsql.tokenize(params[1][3] or '')) if len(params) > 1 else []:
            if d and d[0].k == 'var':
                defs[d[0].v[1:]] = tsql.render([t for t in d[1:] if not t.w('output', 'out')]).lower().replace(' ', '')
        vals = {}
        for name, status, ti, v in params[2:]:
            k = name.lower().lstrip('@')
            vals[k] = (defs.get(k, ''), v)
        log('RPC', sql, {k: v[1] for k, v in vals.items()})
        self.run(sql, sink, vals)
        extra = b''
        for i, (name, status, ti, v) in enumerate(params):
            if i >= 2 and status & 1:
                nv = self.sess.vars.get(name.lower().lstrip('@'), ('', None))[1]
                extra += b'\xac' + struct.pack('<H', i) + bvar(name) + b'\x01' + struct.pack('<IH', 0, 0x09) + ret_value(ti, nv)
        return sink.finish(extra)

    def bulk(self, data):
        r, sink, rows = Reader(data), Sink(), []
        tis = []
        while r.p < len(data):
            tok = r.u8()
            if tok == 0x81:
                for _ in range(r.u16()):
                    r.u32(); r.u16(); tis.append(read_typeinfo(r, colmeta=True)); r.bvar()
            elif tok == 0xD1:
                rows.append(tuple(read_value(r, ti, bulk=True) for ti in tis))
            else:
                break
        try:
            if not self.sess.bulk: raise tsql.SqlError('INSERT BULK expected before bulk data')
            sink.done_tok(0x10, self.sess.bulk_insert(rows))
        except tsql.SqlError as e:
            sink.err(str(e))
        return sink.finish()

    def tm(self, data):
        r = Reader(data); r.p = r.u32()
        req = r.u16()
        sink = Sink()
        if req == 5:
            self.sess.query('BEGIN'); sink.buf += env_change(8, b'\x08' + b'\x01' * 8, b'\x00')
        elif req in (7, 8):
            self.sess.query('COMMIT' if req == 7 else 'ROLLBACK')
            sink.buf += env_change(9 if req == 7 else 10, b'\x00', b'\x08' + b'\x01' * 8)
        return sink.finish()


def ret_value(ti, v):
    """TYPE_INFO + value of an output parameter, in the type the client declared."""
    t = ti['t']
    if t in (0x26, 0x38, 0x34, 0x30, 0x7F): c = Col('int', ti.get('len', 4) if t == 0x26 else FIXED[t])
    elif t in (0x68, 0x32): c = Col('bit')
    elif t in (0x6D, 0x3E, 0x3B): c = Col('flt', 8)
    elif t in (0x6A, 0x6C): c = Col('dec', prec=ti['prec'], scale=ti['scale'])
    elif t in (0x6F, 0x3D): c = Col('dt')
    elif t == 0x24: c = Col('guid')
    elif t in (0xA5, 0xAD, 0x22): c = Col('vbin')
    else: c = Col('nvc', None if ti.get('len', 0) == 0xFFFF else max(ti.get('len', 8000) // 2, 1))
    if c.kind == 'int' and v is not None: v = int(v)
    return c.typeinfo() + c.value(v)


def pg_connect(db=None):
    kw = {'dbname': db or os.environ.get('PGDATABASE', 'hr')}
    conn = psycopg2.connect(**kw)
    conn.autocommit = True
    return conn


def setup(args):
    db = os.environ.get('PGDATABASE', 'hr')
    c = pg_connect('postgres')
    cur = c.cursor()
    cur.execute('SELECT 1 FROM pg_database WHERE datname = %s', (db,))
    if not cur.fetchone():
        cur.execute('CREATE DATABASE "%s"' % db.replace('"', '""'))
    c.close()
    conn = pg_connect()
    conn.cursor().execute(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'functions.sql'), encoding='utf-8').read())
    CAT.load(conn)
    cur = conn.cursor()
    cur.execute("SELECT count(*) FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace "
                "WHERE n.nspname = 'public' AND c.relkind = 'r' AND c.relname NOT LIKE '\\_tsql%'")
    if cur.fetchone()[0] == 0:
        sess = tsql.Session(lambda: conn, CAT, log)
        for f in (args.schema, args.seed):
            if not f: continue
            raw = open(f, 'rb').read()
            text = raw.decode('utf-16') if raw[:2] in (b'\xff\xfe', b'\xfe\xff') else raw.decode('utf-8-sig')
            for batch in re.split(r'(?im)^[ \t]*go[ \t]*;?[ \t]*$', text):
                if not batch.strip(): continue
                sink = Sink()
                try:
                    sess.run_batch(batch, sink)
                except tsql.SqlError as e:
                    print('stand-in: %s: %s\n  in: %s' % (f, e, batch.strip()[:300]), file=sys.stderr)
            print('stand-in: loaded %s' % f, file=sys.stderr)
        CAT.load(conn)
    conn.close()


def main():
    global VERBOSE
    ap = argparse.ArgumentParser(description='Stand-in for SQL Server (TDS) over PostgreSQL')
    ap.add_argument('--listen', default='127.0.0.1:1433')
    ap.add_argument('--schema'); ap.add_argument('--seed')
    ap.add_argument('-v', '--verbose', action='store_true')
    args = ap.parse_args()
    VERBOSE = args.verbose
    setup(args)
    host, port = args.listen.rsplit(':', 1)
    srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind((host, int(port))); srv.listen(64)
    print('stand-in for SQL Server listening on %s (PostgreSQL database %s)' % (args.listen, os.environ.get('PGDATABASE', 'hr')),
          file=sys.stderr, flush=True)
    while True:
        s, _ = srv.accept()
        s.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
        threading.Thread(target=Client(s, args).serve, daemon=True).start()


if __name__ == '__main__':
    main()
