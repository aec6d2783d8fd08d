// Stand-in for a MongoDB server: keeps its databases in memory and listens on 127.0.0.1 at the port
// given as its argument. It speaks the wire protocol the MongoDB .NET driver uses (OP_QUERY for the
// first handshake, OP_MSG after it) and answers the commands the Pricing module makes the driver send;
// the npm packages `bson` (wire documents) and `mingo` (MongoDB's query language) do the real work.
'use strict';
const net = require('net');
const { BSON, Long } = require('bson');
const { Query, Aggregator, update: updateObject } = require('mingo');

const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
const databases = new Map();
let nextRequestId = 1;

function collection(db, name) {
  if (!databases.has(db)) databases.set(db, new Map());
  const colls = databases.get(db);
  if (!colls.has(name)) colls.set(name, []);
  return colls.get(name);
}

function clone(doc) {
  return BSON.deserialize(BSON.serialize(doc));
}

function isOperatorUpdate(update) {
  return Object.keys(update).some(k => k.startsWith('$'));
}

function duplicateKeyError(index, id) {
  return { index, code: 11000, errmsg: `E11000 duplicate key error dup key: { _id: ${JSON.stringify(id)} }` };
}

const commands = {
  hello: () => ({
    helloOk: true, ismaster: true, isWritablePrimary: true, maxBsonObjectSize: 16 * 1024 * 1024,
    maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000, localTime: new Date(),
    minWireVersion: 0, maxWireVersion: 17, connectionId: 1, ok: 1
  }),
  ping: () => ({ ok: 1 }),
  insert: (cmd, db) => {
    const docs = collection(db, cmd.insert);
    const writeErrors = [];
    let n = 0;
    cmd.documents.forEach((doc, index) => {
      if (docs.some(d => d._id === doc._id)) writeErrors.push(duplicateKeyError(index, doc._id));
      else { docs.push(clone(doc)); n++; }
    });
    return writeErrors.length ? { n, writeErrors, ok: 1 } : { n, ok: 1 };
  },
  find: (cmd, db) => {
    let cursor = new Query(cmd.filter || {}).find(collection(db, cmd.find), cmd.projection);
    if (cmd.sort) cursor = cursor.sort(cmd.sort);
    if (cmd.skip) cursor = cursor.skip(cmd.skip);
    if (cmd.limit) cursor = cursor.limit(Math.abs(cmd.limit));
    return { cursor: { id: Long.fromNumber(0), ns: `${db}.${cmd.find}`, firstBatch: cursor.all().map(clone) }, ok: 1 };
  },
  aggregate: (cmd, db) => {
    const result = new Aggregator(cmd.pipeline).run(collection(db, cmd.aggregate));
    return { cursor: { id: Long.fromNumber(0), ns: `${db}.${cmd.aggregate}`, firstBatch: result.map(clone) }, ok: 1 };
  },
  update: (cmd, db) => {
    const docs = collection(db, cmd.update);
    let n = 0, nModified = 0;
    for (const { q, u, multi } of cmd.updates) {
      const matches = new Query(q).find(docs).all();
      for (const doc of multi ? matches : matches.slice(0, 1)) {
        n++;
        if (isOperatorUpdate(u)) {
          if (updateObject(doc, u).length) nModified++;
        } else {
          const index = docs.indexOf(doc);
          docs[index] = { ...clone(u), _id: doc._id };
          nModified++;
        }
      }
    }
    return { n, nModified, ok: 1 };
  },
  delete: (cmd, db) => {
    const docs = collection(db, cmd.delete);
    let n = 0;
    for (const { q, limit } of cmd.deletes) {
      const matches = new Query(q).find(docs).all();
      for (const doc of limit === 1 ? matches.slice(0, 1) : matches) {
        docs.splice(docs.indexOf(doc), 1);
        n++;
      }
    }
    return { n, ok: 1 };
  },
  drop: (cmd, db) => {
    databases.get(db)?.delete(cmd.drop);
    return { ok: 1 };
  },
  dropDatabase: (cmd, db) => {
    databases.delete(db);
    return { ok: 1 };
  },
  endSessions: () => ({ ok: 1 })
};
commands.isMaster = commands.ismaster = commands.hello;

function run(cmd, db) {
  const name = Object.keys(cmd)[0];
  const handler = commands[name];
  if (!handler) return { ok: 0, errmsg: `no such command: '${name}'`, code: 59, codeName: 'CommandNotFound' };
  try {
    return handler(cmd, cmd.$db || db);
  } catch (error) {
    return { ok: 0, errmsg: `${name}: ${error.message}`, code: 1, codeName: 'InternalError' };
  }
}

function readCString(buffer, offset) {
  const end = buffer.indexOf(0, offset);
  return [buffer.toString('utf8', offset, end), end + 1];
}

function readMessage(opCode, body) {
  if (opCode === OP_QUERY) {
    const [fullName, offset] = readCString(body, 4);
    const size = body.readInt32LE(offset + 8);
    const query = BSON.deserialize(body.subarray(offset + 8, offset + 8 + size));
    return { cmd: query.$query || query, db: fullName.split('.')[0] };
  }
  const flags = body.readUInt32LE(0);
  const end = body.length - (flags & 1 ? 4 : 0);
  let cmd = null;
  const sequences = {};
  for (let offset = 4; offset < end;) {
    const kind = body[offset++];
    const size = body.readInt32LE(offset);
    if (kind === 0) {
      cmd = BSON.deserialize(body.subarray(offset, offset + size));
    } else {
      const [identifier, start] = readCString(body, offset + 4);
      const docs = [];
      for (let at = start; at < offset + size; at += body.readInt32LE(at)) {
        docs.push(BSON.deserialize(body.subarray(at, at + body.readInt32LE(at))));
      }
      sequences[identifier] = docs;
    }
    offset += size;
  }
  return { cmd: Object.assign(cmd, sequences), db: cmd.$db };
}

function writeMessage(socket, requestId, opCode, reply) {
  const doc = BSON.serialize(reply);
  const prefix = Buffer.alloc(opCode === OP_QUERY ? 20 : 5);
  if (opCode === OP_QUERY) {
    prefix.writeInt32LE(1, 16);
  }
  const header = Buffer.alloc(16);
  header.writeInt32LE(16 + prefix.length + doc.length, 0);
  header.writeInt32LE(nextRequestId++, 4);
  header.writeInt32LE(requestId, 8);
  header.writeInt32LE(opCode === OP_QUERY ? OP_REPLY : OP_MSG, 12);
  socket.write(Buffer.concat([header, prefix, doc]));
}

const server = net.createServer(socket => {
  let pending = Buffer.alloc(0);
  socket.on('data', data => {
    pending = Buffer.concat([pending, data]);
    while (pending.length >= 4 && pending.length >= pending.readInt32LE(0)) {
      const length = pending.readInt32LE(0);
      const requestId = pending.readInt32LE(4);
      const opCode = pending.readInt32LE(12);
      const { cmd, db } = readMessage(opCode, pending.subarray(16, length));
      pending = pending.subarray(length);
      writeMessage(socket, requestId, opCode, run(cmd, db));
    }
  });
  socket.on('error', () => socket.destroy());
});

server.listen(Number(process.argv[2] || 27017), '127.0.0.1', () => {
  console.log(`mongod stand-in listening on 127.0.0.1:${server.address().port}`);
});
