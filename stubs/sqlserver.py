#!/usr/bin/python3
# SQL Server stand-in: answers the page's SqlClient over TDS, running procedures on SQLite.
import io, re, socketserver, sqlite3, struct, sys

database = sqlite3.connect(sys.argv[1], check_same_thread=False, isolation_level=None)
procedures = {}
ANSWERS = {0x12: bytes.fromhex('00000b00060100110001ff000000000000 02'), 0x10: bytes.fromhex('e3080007050904d0003400 ad0a0001740000040000000000 fd') + bytes(12)}
for path in sys.argv[2:]:
    script = open(path).read()
    procedures.update(re.findall(r'CREATE PROCEDURE (\w+).*?\bAS\b(.*?)^GO$', script, re.S | re.M))
    database.executescript(re.sub(r'CREATE PROCEDURE.*?^GO$|^GO$', '', script, flags=re.S | re.M))


def run(data):
    stream = io.BytesIO(data)
    number = lambda size: int.from_bytes(stream.read(size), 'little', signed=True)
    text = lambda size: stream.read(size).decode('utf-16-le')
    stream.seek(number(4))
    name = text(2 * number(2))
    stream.read(2)
    parameters = {}
    while key := text(2 * number(1))[1:]:
        if stream.read(2)[1] == 0x26:
            stream.read(1)
            parameters[key] = number(number(1))
        else:
            stream.read(7)
            parameters[key] = text(number(2))
    for statement in procedures[name].split(';'):
        cursor = database.execute(statement, parameters)
    rows = cursor.fetchall()
    answer = b'\x81' + struct.pack('<H', len(cursor.description))
    for column in cursor.description:
        answer += b'\0\0\0\0\x01\0\x26\x08' + bytes([len(column[0])]) + column[0].encode('utf-16-le')
    for row in rows:
        answer += b'\xd1' + b''.join(b'\x08' + struct.pack('<q', value) for value in row)
    return answer + b'\xfd' + struct.pack('<HHQ', 0x10, 0, len(rows))


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        while header := self.rfile.read(8):
            data = self.rfile.read(struct.unpack_from('>H', header, 2)[0] - 8)
            answer = ANSWERS.get(header[0]) or run(data)
            self.wfile.write(struct.pack('>BBHHBB', 4, 1, len(answer) + 8, 0, 1, 0) + answer)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Handler).serve_forever()
