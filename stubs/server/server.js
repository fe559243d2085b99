// Stand-in for the retailer server: the HTTP API and the socket.io endpoint that the program calls.
// Starts from data.json (dates are days counted from today), keeps everything in memory and
// listens on loopback only, on the port of the PORT setting (3000 by default).
const http = require('http');
const crypto = require('crypto');
const { Server } = require('socket.io');
const data = require('./data.json');

const secret = crypto.randomBytes(32);
const letters = 'ABCDEFGHIJ';
const series = '1356';

function today(offset) {
  const now = new Date();
  return new Date(now.getFullYear(), now.getMonth(), now.getDate() + offset);
}

// Y-M-D built from its numbers, so a day past the month's end rolls over.
function fromNumbers(text) {
  const [y, m, d] = String(text).split('-').map(Number);
  return new Date(y, m - 1, d);
}

function ymd(date) {
  return `${date.getFullYear()}-${date.getMonth() + 1}-${date.getDate()}`;
}

const retailers = data.retailers.map((r) => ({ ...r }));
const tickets = data.tickets.map((t) => ({ ...t, date: today(t.day), status: 'active' }));
const draws = data.draws.map((d) => {
  const draw = { date: today(d.day) };
  [...letters].forEach((l, i) => [...series].forEach((s, j) => {
    const k = (i * 4 + j) * 2;
    draw[l + s] = d.numbers.slice(k, k + 2);
  }));
  return draw;
});
let announcement = data.announcement;
const complaints = [];

const b64 = (obj) => Buffer.from(JSON.stringify(obj)).toString('base64url');
const sign = (text) => crypto.createHmac('sha256', secret).update(text).digest('base64url');

function makeToken(r) {
  const head = b64({ alg: 'HS256', typ: 'JWT' }) + '.' + b64({ id: r.id, userName: r.userName, creditPoint: r.creditPoint, name: r.name });
  return head + '.' + sign(head);
}

function retailerOf(bearer) {
  const parts = String(bearer || '').replace(/^Bearer /, '').split('.');
  if (parts.length !== 3 || sign(parts[0] + '.' + parts[1]) !== parts[2]) return null;
  const { id } = JSON.parse(Buffer.from(parts[1], 'base64url').toString());
  return retailers.find((r) => r.id === id) || null;
}

function ticketView(t) {
  return { ticketId: t.ticketId, date: ymd(t.date), number: t.number, points: t.points, status: t.status };
}

function claim(retailer, ticketId) {
  const t = tickets.find((x) => x.ticketId === ticketId && x.retailerId === retailer.id);
  if (!t) return [404, 'Ticket not found'];
  if (t.status === 'cancelled') return [400, 'Ticket is cancelled'];
  if (t.status === 'claimed') return [400, 'Ticket already claimed'];
  if (!(t.win > 0)) return [400, 'Ticket is not a winner'];
  t.status = 'claimed';
  retailer.creditPoint -= t.win;
  return [200, `Paid ${t.win} points for ticket ${t.ticketId}`];
}

function removeBet(retailer, ticketId) {
  const t = retailer && tickets.find((x) => x.ticketId === ticketId && x.retailerId === retailer.id);
  if (!t) return `Ticket ${ticketId} not found`;
  if (t.status === 'cancelled') return `Ticket ${ticketId} is already cancelled`;
  if (t.status === 'claimed') return `Ticket ${ticketId} is claimed and can't be cancelled`;
  t.status = 'cancelled';
  retailer.creditPoint += t.points;
  return `Ticket ${ticketId} cancelled, ${t.points} points returned`;
}

function report(retailer, start, end) {
  const list = tickets.filter((t) => t.retailerId === retailer.id && t.date >= start && t.date < end);
  const sum = (items, key) => items.reduce((total, t) => total + t[key], 0);
  const sold = list.filter((t) => t.status !== 'cancelled');
  const claimed = list.filter((t) => t.status === 'claimed');
  return {
    dateStart: ymd(start), dateEnd: ymd(end), tickets: list.length, cancelled: list.length - sold.length,
    points: sum(sold, 'points'), claimed: claimed.length, paid: sum(claimed, 'win'),
  };
}

function route(method, path, query, form, retailer) {
  let m;
  if (method === 'GET' && (m = path.match(/^\/api\/retailers\/days7\/([\d-]+)$/))) {
    const end = fromNumbers(m[1]);
    const start = new Date(end.getFullYear(), end.getMonth(), end.getDate() - 7);
    const list = draws.filter((d) => d.date >= start && d.date < end).sort((a, b) => b.date - a.date);
    return [200, list.map((d) => ({ ...d, date: ymd(d.date) }))];
  }
  if (method === 'GET' && (m = path.match(/^\/api\/retailers\/ticket\/(.+)$/))) {
    const t = tickets.find((x) => x.ticketId === decodeURIComponent(m[1]) && x.retailerId === retailer.id);
    return t ? [200, [ticketView(t)]] : [404, 'Ticket not found'];
  }
  if (method === 'GET' && (m = path.match(/^\/api\/retailers\/reprint\/(\d+)$/))) {
    const own = tickets.filter((t) => t.retailerId === retailer.id).sort((a, b) => b.date - a.date);
    return [200, own.slice(0, Number(m[1])).map(ticketView)];
  }
  if (method === 'GET' && path === '/api/retailers/betHistoryReports') {
    return [200, report(retailer, fromNumbers(query.get('dateStart')), fromNumbers(query.get('dateEnd')))];
  }
  if (method === 'PUT' && path === '/api/retailers/claim/') return claim(retailer, form.get('ticketId'));
  if (method === 'GET' && path === '/api/retailers/announcement') return [200, announcement];
  if (method === 'PUT' && path === '/api/auth/updatepassword') {
    if (form.get('currentPassword') !== retailer.password) return [400, 'Current password is wrong'];
    retailer.password = form.get('newPassword');
    return [200, 'Password changed'];
  }
  if (method === 'POST' && path === '/api/retailers/complaint') {
    if (!form.get('content')) return [400, 'Complaint content is required'];
    complaints.push({ retailerId: retailer.id, title: form.get('title'), content: form.get('content') });
    return [200, 'Complaint registered'];
  }
  if (method === 'GET' && path.startsWith('/api/auth/retailerLogout/')) return [200, 'Logged out'];
  return [404, 'Not found'];
}

function send(res, status, body) {
  res.writeHead(status, { 'Content-Type': 'application/json' });
  res.end(JSON.stringify(body));
}

const server = http.createServer((req, res) => {
  let body = '';
  req.on('data', (chunk) => { body += chunk; });
  req.on('end', () => {
    const url = new URL(req.url, 'http://localhost');
    const form = new URLSearchParams(body);
    console.log(req.method, url.pathname);
    if (req.method === 'POST' && url.pathname === '/api/auth/retailer/login') {
      const r = retailers.find((x) => x.userName === form.get('userName') && x.password === form.get('password'));
      return r ? send(res, 200, { success: true, token: makeToken(r) })
        : send(res, 401, { success: false, error: 'Invalid user name or password' });
    }
    const retailer = retailerOf(req.headers.authorization);
    if (!retailer) return send(res, 401, { success: false, error: 'Unauthorized' });
    const [status, result] = route(req.method, url.pathname, url.searchParams, form, retailer);
    if (status === 200) send(res, 200, { success: true, data: result });
    else send(res, status, { success: false, error: result });
  });
});

const io = new Server(server);
io.on('connection', (socket) => {
  socket.on('join', (msg) => { socket.data.retailer = retailerOf(msg && msg.token); });
  socket.on('removeBet', (msg) => {
    const retailer = socket.data.retailer && msg && msg.retailerId === socket.data.retailer.id ? socket.data.retailer : null;
    socket.emit('removeBet', removeBet(retailer, msg && msg.ticketId));
  });
});

const port = Number(process.env.PORT || 3000);
server.listen(port, '127.0.0.1', () => console.log(`Retailer server stand-in listening on http://127.0.0.1:${port}`));
