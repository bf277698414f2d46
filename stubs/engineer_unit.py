#!/usr/bin/env python3
"""Stand-in for the "Engineer" audio DSP unit (models 818 / 418).

This is NOT the real device and contains none of its firmware. It is a small
emulator that answers the unit's RS-232 protocol, as the editor in src/ speaks
it, over a pseudo-terminal. A symlink COM<n> in --dir
points at the pty's slave side; start the editor in that directory and let it
open port n. Every frame in both directions is logged, so a human can check
that edits reach the "unit".

    python3 stubs/engineer_unit.py --port 1 --dir /path/where/editor/runs
"""
import argparse
import datetime
import math
import os
import queue
import select
import signal
import sys
import threading
import time
import tty

ACK, NACK = 0x3E, 0x3F
NO_ACK = {0x3E, 0x3F, 0x13, 0x3D}        # PC classes the unit never ACKs
DOWNLOAD_REQUESTS = {0x01, 0x02, 0x20, 0x3D}
REPEAT_WINDOW = 3.0                      # s after an answer in which a repeat is ignored
BYTE_TIME = 10 / 19200                   # one byte at 19200 Bd 8N1
MAX_PC_FRAME = 40                        # longest PC frame is 19 bytes
METER_PERIOD = 0.15
KEEPALIVE_TIMEOUT = 10.0
UNITY = 180                              # gain index taken as 0 dB (bypass gain of 03)

# Parameter frames kept in the live state: class -> (payload length, key position
# or None for a single-instance block, allowed key range or None, name).
PARAMS = {
    0x03: (5, 1, None, 'FILTER'),
    0x07: (4, 0, range(0, 11), 'LIMITER'),
    0x08: (1, None, None, 'BASSCREATOR'),
    0x09: (6, None, None, 'LEVELLER'),
    0x0A: (8, None, None, 'DEQ HIGH'),
    0x0B: (8, None, None, 'DEQ LOW'),
    0x0C: (2, 0, None, 'GAIN'),
    0x0F: (3, 1, range(0, 16), 'CROSSOVER'),
    0x11: (4, 3, range(0, 8), 'DELAY'),
    0x12: (2, 0, range(0, 8), 'PHASE'),
    0x17: (2, 0, None, 'MUTE'),
    0x1C: (2, 0, range(0, 8), 'ZONE'),
    0x1F: (2, 0, (0, 1, 2, 3, 5, 6, 7, 8), 'LINK'),
}
# Order of parameter frames in a download answer: (rank, sub-rank); 17 goes
# right before the 0C of the same node, 11 before the 12 of the same channel.
SEND_ORDER = {0x03: (0, 0), 0x0F: (1, 0), 0x11: (2, 0), 0x12: (2, 1), 0x07: (3, 0),
              0x08: (4, 0), 0x09: (5, 0), 0x0A: (6, 0), 0x0B: (7, 0), 0x17: (8, 0),
              0x0C: (8, 1), 0x1C: (9, 0), 0x1F: (10, 0)}
NAMES = {0x01: 'WORKSPACE request', 0x02: 'PRESET request', 0x0E: 'RECALL', 0x10: 'AUTOCATCH request',
         0x14: 'SYNC START', 0x15: 'SYNC STOP', 0x19: 'TIME request', 0x1D: 'ERASE',
         0x20: 'PROJECT request', 0x2A: 'DST START request', 0x2B: 'DST END request',
         0x3D: 'SCHEDULER request', 0x3E: 'ACK', 0x3F: 'NACK', 0x44: 'NO PRESET',
         0x55: 'END OF PRESET'}
RECURRENCE = ('Disabled', 'Once', 'Daily', 'Weekly')
PRESET_TYPES = ('Complete', 'Output', 'Input', 'Routing', 'Engineer')


def text12(raw):
    """Decode a 12-byte text field for the log."""
    return bytes(raw[:12]).decode('ascii', 'replace').rstrip()


def pad12(text):
    """Encode text as the 12-byte field of the wire (cut or space-padded)."""
    return text.encode('ascii', 'replace')[:12].ljust(12, b' ')


def unit_frame(cls, data):
    """Build FC cls data FD cs; an FD data byte is clamped to FC."""
    data = bytes(0xFC if b == 0xFD else b for b in data)
    return bytes([0xFC, cls]) + data + bytes([0xFD, (0xFC + cls + sum(data) + 0xFD) % 128])


def describe(cls, d):
    """Short human-readable decoding of a frame payload (either direction)."""
    try:
        if cls in PARAMS and len(d) < PARAMS[cls][0]:
            return PARAMS[cls][3] + ' (short)'
        if cls == 0x03:
            return 'FILTER idx %d type %d freq %d q/s %d gain %d' % (d[1], d[0], d[2], d[3], d[4])
        if cls == 0x07:
            return 'LIMITER idx %d thr %d atk %d rel %d' % tuple(d[:4])
        if cls == 0x08:
            return 'BASSCREATOR freq %d' % d[0]
        if cls == 0x09:
            return 'LEVELLER speed %d tol %d boost %d thr %d react %d' % (d[0], d[2], d[3], 6 - d[4], d[5])
        if cls in (0x0A, 0x0B):
            return '%s speed %d tol %d boost %d cut %d thr %d react %d' % (
                PARAMS[cls][3], d[0], d[2], d[3], d[4], 6 - d[5], d[6])
        if cls == 0x0C:
            return 'GAIN node %d idx %d' % (d[0], d[1])
        if cls == 0x17:
            return 'MUTE node %d %s' % (d[0], 'muted' if d[1] == 1 else 'routed')
        if cls == 0x0F:
            return 'CROSSOVER idx %d code %d freq %d' % (d[1], d[0], d[2])
        if cls == 0x11:
            return 'DELAY ch %d samples %d' % (d[3], d[0] * 16384 + d[1] * 128 + d[2])
        if cls == 0x12:
            return 'PHASE ch %d %s' % (d[0], 'inverted' if d[1] == 1 else 'normal')
        if cls == 0x1C:
            return 'ZONE ch %d zone %d' % (d[0], d[1])
        if cls == 0x1F:
            return 'LINK pair %d %s' % (d[0], 'linked' if d[1] == 1 else 'unlinked')
        if cls == 0x21:
            return "STRING slot %d '%s'" % (d[0], text12(d[1:13]))
        if cls == 0x04:
            return "PASSWORD slot %d '%s'" % (d[0], text12(d[1:13]))
        if cls == 0x05:
            return 'PASSWORD request slot %d' % d[0]
        if cls == 0x0D:
            return "STORE slot %d type %d '%s'" % (d[0], d[1], text12(d[2:14]))
        if cls in (0x02, 0x0E, 0x1D):
            return '%s slot %d' % (NAMES[cls], d[0])
        if cls == 0x13:
            return 'KEEPALIVE meters %s' % ('on' if d[0] == 1 else 'off')
        if cls == 0x16:
            return 'SCHEDULER slot %d preset %d %s %02d:%02d %02d.%02d.%d wd %d' % (
                d[0], d[1] >> 2, RECURRENCE[d[1] & 3], d[3], d[2], d[5], d[6], 2000 + d[7], d[4])
        if cls == 0x18:
            return 'TIME 20%02d-%02d-%02d %02d:%02d:%02d wd %d' % (d[6], d[5], d[4], d[2], d[1], d[0], d[3])
        if cls in (0x28, 0x29):
            return 'DST %s %s %02d.%02d %02d:%02d' % ('START' if cls == 0x28 else 'END',
                                                     'on' if d[0] == 1 else 'off', d[3], d[4], d[2], d[1])
        if cls == 0x22:
            return 'PRESET TABLE slot %d type %02X%s' % (d[0], d[1], '' if d[1] else ' (empty)')
        if cls == 0x38:
            return 'FLASH STATUS %d' % d[0] if d else 'FLASH STATUS request'
        if cls == 0x3B:
            return "FIRMWARE '%s'" % bytes(d).decode('ascii', 'replace') if d else 'FIRMWARE request'
        if cls == 0x24:
            return 'AUTOCATCH data'
        if cls in (0x40, 0x42, 0x43):
            return {0x40: 'VU', 0x42: 'LIMITER GR', 0x43: 'CORRECTION'}[cls] + ' ' + ','.join(map(str, d))
        return NAMES.get(cls, 'unknown class')
    except (IndexError, ValueError):
        return NAMES.get(cls, 'class %02X' % cls) + ' (short)'


class Unit:
    """State and protocol engine of the emulated unit."""

    def __init__(self, args, master, logfile):
        self.args = args
        self.master = master
        self.logfile = logfile
        self.wlock = threading.Lock()        # serialises writes to the pty
        self.slock = threading.RLock()       # guards the state below
        self.loglock = threading.Lock()
        self.stop = threading.Event()
        self.last_frame = None
        # state
        self.strings = [b' ' * 12 for _ in range(56)]
        self.live = {}                       # (class, key) -> payload
        self.presets = [None] * 28           # dict(type, name, snap) or None
        self.scheduler = {}                  # slot 0-27 -> 8-byte payload
        self.passwords = [pad12(p) for p in args.passwords]
        self.clock_offset = args.clock_offset
        year = self.now().year
        self.dst = {0x28: bytes([1, 0, 2, last_sunday(year, 3), 3]),
                    0x29: bytes([1, 0, 2, last_sunday(year, 10), 10])}
        # meters
        self.meters_on = False
        self.last_keepalive = 0.0
        self.t0 = time.monotonic()           # time base of the simulated programme
        # answer worker and repeat detection
        self.jobs = queue.Queue()
        self.pending = []                    # request keys queued or being answered
        self.last_request = None             # latest download request accepted
        self.last_end = 0.0                  # monotonic time its answer was complete

    # ---------- logging and writing ----------

    def log(self, text):
        """Write one timestamped line to the log and flush it."""
        stamp = datetime.datetime.now().strftime('%H:%M:%S.%f')[:-3]
        with self.loglock:
            print('%s %s' % (stamp, text), file=self.logfile, flush=True)

    def log_frame(self, direction, cls, data, extra=''):
        """Log one frame: direction, class, hex payload and decoding."""
        if self.args.quiet_meters and cls in (0x40, 0x42, 0x43):
            return
        self.log('%s %02X [%s] %s%s' % (direction, cls, bytes(data).hex(' ').upper(),
                                        describe(cls, data), extra))

    def write_raw(self, raw):
        """Write bytes to the pty master, waiting at most 2 s for room."""
        view, deadline = memoryview(raw), time.monotonic() + 2.0
        while view:
            try:
                view = view[os.write(self.master, view):]
            except BlockingIOError:
                if time.monotonic() > deadline:
                    self.log('-- output blocked (nobody reading the port?): %d bytes dropped' % len(view))
                    return
                select.select([], [self.master], [], 0.1)
            except OSError as e:
                self.log('-- write failed: %s' % e)
                return

    def send(self, cls, data=b''):
        """Frame, log and write one unit frame; remembers it for a NACK."""
        frame = unit_frame(cls, data)
        with self.wlock:
            extra = ' (FD clamped to FC)' if 0xFD in bytes(data) else ''
            self.log_frame('TX', cls, frame[2:-2], extra)
            self.write_raw(frame)
            self.last_frame = frame
        return len(frame)

    def resend_last(self):
        """Answer a PC NACK by writing the last frame again."""
        with self.wlock:
            if self.last_frame is None:
                self.log('-- NACK but nothing sent yet')
                return
            f = self.last_frame
            self.log_frame('TX', f[1], f[2:-2], ' (repeat after NACK)')
            self.write_raw(f)

    # ---------- answers (queued, written in order by the worker) ----------

    def answer(self, frames, key=None):
        """Queue frames (list of (class, data)) to be sent by the worker."""
        with self.slock:
            if key is not None:
                self.pending.append(key)
                self.last_request = key
        self.jobs.put((key, frames))

    def is_repeat(self, key):
        """True if key repeats the latest download request while or just after it was answered."""
        with self.slock:
            if key != self.last_request:
                return False
            return key in self.pending or time.monotonic() - self.last_end < REPEAT_WINDOW

    def worker(self):
        """Send queued answers frame by frame, paced at the line rate."""
        while not self.stop.is_set():
            try:
                key, frames = self.jobs.get(timeout=0.2)
            except queue.Empty:
                continue
            for cls, data in frames:
                n = self.send(cls, data)
                time.sleep(n * BYTE_TIME)
            with self.slock:
                if key is not None:
                    self.pending.remove(key)
                    self.last_end = time.monotonic()

    # ---------- state helpers ----------

    def now(self):
        """The unit's clock: PC time plus the configured offset."""
        return datetime.datetime.now() + datetime.timedelta(seconds=self.clock_offset)

    def state_frames(self, state):
        """All parameter frames of a state dict, in a stable order."""
        def order(item):
            (cls, key), _ = item
            rank, sub = SEND_ORDER[cls]
            return rank, -1 if key is None else key, sub
        return [(cls, payload) for (cls, _), payload in sorted(state.items(), key=order)]

    def gain(self, node):
        """Gain index of a node (UNITY if never sent)."""
        p = self.live.get((0x0C, node))
        return p[1] if p else UNITY

    def muted(self, node):
        """True if the PC muted the node (17 node 01)."""
        p = self.live.get((0x17, node))
        return bool(p) and p[1] == 1

    def output_levels(self, t):
        """Simulated output levels 0..127 from programme, gains, mutes and routing."""
        levels = []
        for ch in range(8):
            known = [n for n in range(ch * 12, ch * 12 + 12) if (0x17, n) in self.live]
            silent = known and all(self.muted(n) for n in known)
            if silent or self.muted(96 + ch) or self.muted(135):
                levels.append(0)
                continue
            prog = 0.55 + 0.25 * math.sin(0.7 * t + 0.4 * ch) + 0.12 * math.sin(2.3 * t + ch)
            level = 20 + 70 * prog + (self.gain(96 + ch) - UNITY) / 2 + (self.gain(135) - UNITY) / 2
            levels.append(max(0, min(127, int(level))))
        return levels

    def autocatch(self, t):
        """Settings caught from the programme the unit hears now: leveller threshold and max
        boost, then threshold, max boost and max cut of the low and the high dynamic EQ
        (thresholds as 6 - index, as in the 09 / 0A / 0B frames)."""
        levels = self.output_levels(t)
        avg = sum(levels) / len(levels)
        spread = max(levels) - min(levels)
        thr = 6 - max(0, min(6, round(avg * 6 / 127)))
        boost = max(0, min(7, round((127 - avg) / 16)))
        deq = max(0, min(31, round(spread / 4)))
        return bytes([thr, boost, thr, deq, deq // 2, thr, deq // 2, deq])

    def meter_frames(self, t):
        """The 40 / 42 / 43 frames of one meter burst (32 bytes)."""
        with self.slock:
            levels = self.output_levels(t)
            gr = []
            for ch, lv in enumerate(levels):
                lim = self.live.get((0x07, ch))
                gr.append(max(0, min(127, (lv - lim[1]) // 2)) if lim else 0)
            prog = 0.55 + 0.25 * math.sin(0.7 * t)
            marks = [32, 32, 32, 32]
            lev = self.live.get((0x09, None))
            if lev:
                marks[0] = 32 + max(-8, min(2 * lev[3], round((0.55 - prog) * 40)))
            for pos, cls, phase in ((2, 0x0B, 0.0), (3, 0x0A, 1.7)):
                deq = self.live.get((cls, None))
                if deq:
                    marks[pos] = 32 + max(-deq[4], min(deq[3], round(10 * math.sin(0.9 * t + phase))))
        return [(0x40, bytes(levels)), (0x42, bytes(gr)), (0x43, bytes(marks))]

    def meter_loop(self):
        """Send meter bursts every ~150 ms while the PC keeps asking for them."""
        while not self.stop.wait(METER_PERIOD):
            if not self.meters_on:
                continue
            if time.monotonic() - self.last_keepalive > KEEPALIVE_TIMEOUT:
                self.meters_on = False
                self.log('-- meters off: no keep-alive for %.0f s' % KEEPALIVE_TIMEOUT)
                continue
            if self.jobs.empty() and not self.pending:
                for cls, data in self.meter_frames(time.monotonic() - self.t0):
                    self.send(cls, data)

    def set_meters(self, on, why):
        """Switch the meter stream on (refreshing the keep-alive time) or off."""
        if on:
            self.last_keepalive = time.monotonic()
        if on != self.meters_on:
            self.log('-- meters %s (%s)' % ('on' if on else 'off', why))
        self.meters_on = on

    # ---------- PC frames ----------

    def on_frame(self, cls, d):
        """Handle one good PC frame: ACK first, then apply and/or answer."""
        self.log_frame('RX', cls, d)
        if cls not in NO_ACK:
            self.send(ACK)
        try:
            with self.slock:
                self.handle(cls, bytes(d))
        except IndexError:
            self.log('-- frame %02X too short, ignored' % cls)

    def handle(self, cls, d):
        """Apply a PC frame to the state and queue any answer."""
        if cls == ACK:
            return
        if cls == NACK:
            self.resend_last()
        elif cls in PARAMS:
            self.store_param(cls, d)
        elif cls == 0x13:
            self.set_meters(d[0] == 1, 'keep-alive')
        elif cls == 0x14:
            self.set_meters(False, 'sync start')
        elif cls == 0x15:
            pass
        elif cls in DOWNLOAD_REQUESTS:
            if cls == 0x20:
                self.set_meters(False, 'project request')
            key = bytes([cls]) + d[:1 if cls == 0x02 else 0]
            if self.is_repeat(key):
                self.log('-- repeated %s: acknowledged, not answered again' % describe(cls, d))
                return
            self.answer(self.download_answer(cls, d), key)
        elif cls == 0x3B:
            a = self.args
            fw = '%s%s   %s%s' % (a.model, a.version, a.boards, ' ' if a.no_expansion else 'S')
            self.answer([(0x3B, fw.encode('ascii'))])
        elif cls == 0x05:
            if d[0] < 4:
                self.answer([(0x04, bytes([d[0]]) + self.passwords[d[0]])])
            else:
                self.log('-- password slot %d out of range' % d[0])
        elif cls == 0x04:
            if d[0] < 4 and len(d) >= 13:
                self.passwords[d[0]] = d[1:13]
            else:
                self.log('-- bad password frame ignored')
        elif cls == 0x21:
            if d[0] < 56 and len(d) >= 13:
                self.strings[d[0]] = d[1:13]
            else:
                self.log('-- bad string frame ignored')
        elif cls == 0x0D:
            if d[0] < 28 and len(d) >= 14:
                self.presets[d[0]] = {'type': d[1], 'name': d[2:14], 'snap': dict(self.live)}
                self.strings[17 + d[0]] = d[2:14]
                self.log('-- slot %d stored: %d parameters' % (d[0], len(self.live)))
            else:
                self.log('-- bad store frame ignored')
        elif cls == 0x1D:
            if d[0] < 28:
                self.presets[d[0]] = None
        elif cls == 0x0E:
            p = self.presets[d[0]] if d[0] < 28 else None
            if p:
                self.live.update(p['snap'])
                self.log('-- slot %d recalled into live state' % d[0])
            else:
                self.log('-- recall of empty slot %d ignored' % d[0])
        elif cls == 0x16:
            if d[0] < 28 and len(d) >= 8:
                if d[1] & 3 == 0:
                    self.scheduler.pop(d[0], None)
                else:
                    self.scheduler[d[0]] = d[:8]
            else:
                self.log('-- bad scheduler frame ignored')
        elif cls == 0x18:
            try:
                t = datetime.datetime(2000 + d[6], d[5], d[4], d[2], d[1], d[0])
                self.clock_offset = (t - datetime.datetime.now()).total_seconds()
                self.log('-- clock set, offset to PC now %+.0f s' % self.clock_offset)
            except ValueError:
                self.log('-- invalid time ignored')
        elif cls == 0x19:
            n = self.now()
            self.answer([(0x18, bytes([n.second, n.minute, n.hour, n.isoweekday() % 7 + 1,
                                       n.day, n.month, n.year - 2000]))])
        elif cls in (0x28, 0x29):
            if len(d) >= 5:
                self.dst[cls] = d[:5]
        elif cls in (0x2A, 0x2B):
            self.answer([(cls - 2, self.dst[cls - 2])])
        elif cls == 0x10:
            self.answer([(0x24, self.autocatch(time.monotonic() - self.t0))])
        elif cls == 0x38:
            self.answer([(0x38, b'\x00')])
        else:
            self.log('-- class %02X not handled (acknowledged only)' % cls)

    def store_param(self, cls, d):
        """Store a parameter frame in the live state, keyed per PARAMS."""
        length, pos, allowed, name = PARAMS[cls]
        if len(d) < length:
            self.log('-- %s frame too short, ignored' % name)
            return
        key = None if pos is None else d[pos]
        if allowed is not None and key not in allowed:
            self.log('-- %s index %d outside the protocol map, ignored' % (name, key))
            return
        self.live[(cls, key)] = d[:length]

    def download_answer(self, cls, d):
        """Frames answering 20, 01, 02 s or 3D, release frame last."""
        if cls == 0x20:
            frames = [(0x21, bytes([s]) + t) for s, t in enumerate(self.strings) if t.strip(b' \0')]
            for s, p in enumerate(self.presets):
                frames.append((0x22, bytes([s, 0x80 | (p['type'] & 7) if p else 0])))
            return frames
        if cls == 0x01:
            return self.state_frames(self.live) + [(0x55, b'')]
        if cls == 0x02:
            p = self.presets[d[0]] if d[0] < 28 else None
            return self.state_frames(p['snap']) + [(0x55, b'')] if p else [(0x44, b'')]
        empty = lambda s: bytes([s, 0, 0, 0, 1, 0, 0, 0])
        high = [self.scheduler[s] for s in sorted(self.scheduler) if s > 15]
        return [(0x16, p) for p in high] + [(0x16, self.scheduler.get(s, empty(s))) for s in range(16)]


def last_sunday(year, month):
    """Day of month of the last Sunday of a month."""
    d = datetime.date(year + (month == 12), month % 12 + 1, 1) - datetime.timedelta(days=1)
    return d.day - (d.weekday() + 1) % 7


def frames_from(buf):
    """Cut PC frames (FE cls data FF cs) off the front of buf.

    Yields (ok, cls, data, raw); stray bytes before a start byte are dropped.
    """
    while True:
        start = buf.find(0xFE)
        if start < 0:
            buf.clear()
            return
        del buf[:start]
        stop = buf.find(0xFF, 1)
        if stop < 0 or stop > MAX_PC_FRAME:
            if stop > MAX_PC_FRAME or len(buf) > MAX_PC_FRAME:
                del buf[:1]                    # no end in sight: resynchronise
                continue
            return
        if stop + 1 >= len(buf):
            return                             # checksum not here yet
        raw = bytes(buf[:stop + 2])
        del buf[:stop + 2]
        body = raw[1:stop]
        if not body:
            continue
        yield (0xFE + sum(body)) % 128 == raw[-1], body[0], body[1:], raw


def parse_args(argv=None):
    p = argparse.ArgumentParser(description='Stand-in for the Engineer DSP unit on a pseudo-terminal '
                                            '(not the real device).')
    p.add_argument('--port', type=int, default=1, help='create the link COM<N> (default 1)')
    p.add_argument('--dir', default='.', help='directory for the COM link (default: current)')
    p.add_argument('--model', choices=('818', '418'), default='818')
    p.add_argument('--version', default='142', help='firmware version x 100, three digits (default 142)')
    p.add_argument('--boards', default='AA', help='input boards A and B: A line, B mic, C AES (default AA)')
    p.add_argument('--no-expansion', action='store_true', help="do not report memory expansion 'S'")
    p.add_argument('--passwords', default='GUEST,OPERATOR,ENGINEER,MASTER',
                   help='four comma-separated passwords for slots 0-3 (max 12 ASCII chars each)')
    p.add_argument('--clock-offset', type=float, default=0.0, metavar='SECONDS',
                   help='unit clock = PC time + offset (default 0)')
    p.add_argument('--log', help='log file (default stderr)')
    p.add_argument('--quiet-meters', action='store_true', help='do not log meter frames 40/42/43')
    a = p.parse_args(argv)
    if len(a.version) != 3 or not a.version.isdigit():
        p.error('--version must be three digits, e.g. 142')
    a.boards = a.boards.upper()
    if len(a.boards) != 2 or any(c not in 'ABC' for c in a.boards):
        p.error('--boards must be two letters out of A, B, C')
    a.passwords = a.passwords.split(',')
    if len(a.passwords) != 4 or any(not w.strip() or len(w) > 12 or not w.isascii()
                                    or not w.isprintable() for w in a.passwords):
        p.error('--passwords needs four non-blank ASCII words of at most 12 characters')
    if len(set(w.strip().upper() for w in a.passwords)) != 4:
        p.error('--passwords must be distinct (the editor compares them case-insensitively)')
    return a


def main(argv=None):
    args = parse_args(argv)
    logfile = open(args.log, 'a', buffering=1) if args.log else sys.stderr
    master, slave = os.openpty()
    tty.setraw(slave)                          # keep our slave fd open: the editor may reopen
    os.set_blocking(master, False)
    slave_name = os.ttyname(slave)
    link = os.path.join(os.path.abspath(args.dir), 'COM%d' % args.port)
    if os.path.islink(link):
        os.unlink(link)
    elif os.path.exists(link):
        sys.exit('%s exists and is not a symlink; not replacing it' % link)
    try:
        os.symlink(slave_name, link)
    except OSError as e:
        sys.exit('cannot create %s: %s' % (link, e))

    unit = Unit(args, master, logfile)
    unit.log('-- stand-in unit (not the real device): %s -> %s, firmware %s%s   %s%s' % (
        link, slave_name, args.model, args.version, args.boards, ' ' if args.no_expansion else 'S'))
    unit.log('-- RX = PC to unit, TX = unit to PC; [payload after the class byte]')

    def on_signal(signum, _frame):
        unit.stop.set()
    signal.signal(signal.SIGINT, on_signal)
    signal.signal(signal.SIGTERM, on_signal)

    threading.Thread(target=unit.worker, daemon=True).start()
    threading.Thread(target=unit.meter_loop, daemon=True).start()
    buf = bytearray()
    try:
        while not unit.stop.is_set():
            try:
                ready, _, _ = select.select([master], [], [], 0.2)
            except InterruptedError:
                continue
            if not ready:
                continue
            try:
                chunk = os.read(master, 4096)
            except (BlockingIOError, InterruptedError):
                continue
            except OSError:                    # should not happen while we hold the slave
                time.sleep(0.1)
                continue
            buf += chunk
            for ok, cls, data, raw in frames_from(buf):
                if ok:
                    unit.on_frame(cls, data)
                else:
                    unit.log('RX bad checksum [%s] -> NACK' % raw.hex(' ').upper())
                    unit.send(NACK)
    finally:
        unit.stop.set()
        try:
            if os.readlink(link) == slave_name:
                os.unlink(link)
        except OSError:
            pass
        unit.log('-- stopped, %s removed' % link)
        os.close(slave)
        os.close(master)


if __name__ == '__main__':
    main()
