#!/usr/bin/env python3
"""Stands in for the data-collector terminals and their radio base station.

serial  plays the 433 MHz radio base on a serial port (the far end of a socat pty pair) with the
        terminals behind it: answers the program's open/close codes (FD FC FF / FD FC 00), then sends
        scan frames (with record serials and channels) and look-up requests, and reads the replies.
wifi    plays one WiFi terminal: a TCP client bound to 127.0.0.N, so the program sees terminal id N
        (the last octet of its address); sends scan packets, look-ups and file requests.
usb-records
        writes the scans stored in a terminal that sits in the USB cradle: the records file that the
        cradle stand-in (stubs/usb, libOBMSLABHIDDevice.so) uploads, one record per line in hex.

Steps run in the order given:
  --scan CH:SERIAL:BARCODE[:QTY[:TYPE[:PRICE[:BILL]]]]
        a stored scan: channel (terminal number), record serial, barcode, quantity (default 1),
        record type (0 in, 1 out, 2 stock-take (default), 3 bad, 4 fill), price, bill number.
        All scans of one run carry the time the script started.
  --repeat
        sends the previous scan again unchanged (over WiFi: the same packet, with its packet serial),
        as a terminal does when the acknowledgement was lost.
  --query CH:SERIAL:KIND[:TEXT]
        a look-up with query serial SERIAL: goods (goods info by barcode), list (goods list by
        barcode, paged), lots (lots of a barcode, paged), bills (lines of bill TEXT, paged),
        billnos (bill numbers, paged), count (records per type).
  --file KIND
        (wifi) downloads a file from the program: goods (GOODS.DLF), goodsindex (GOODSI.DLF).
  --wait SECONDS

Each result is written as one JSON line to --log (default: standard output); after the last step a line
{"event": "done"} follows. The script ends when the program closes the link, or after --lifetime seconds.
Protocol details: the frame layouts of the program's ClsRealTimeControl (serial) and ClsWIFI* (WiFi).
"""
import argparse
import json
import os
import select
import socket
import struct
import sys
import termios
import time
import tty

QUERY_TYPES = {"count": 0x01, "goods": 0x10, "list": 0x11, "lots": 0x12, "bills": 0x13, "billnos": 0x18}
PAGED = {0x11, 0x12, 0x13, 0x14, 0x18}
WIFI_QUERY_TYPES = {"list": 0x11, "lots": 0x12, "bills": 0x13}
WIFI_FILES = {"goods": 0x01, "goodsindex": 0x04}


def bcd(n):
    return ((n // 10) << 4) | (n % 10)


def checksum(frame):
    """16-bit sum of the bytes from offset 2, high byte first."""
    s = sum(frame[2:]) & 0xFFFF
    return bytes([s >> 8, s & 0xFF])


def when_bytes(when):
    return bytes(bcd(v) for v in (when.tm_year % 100, when.tm_mon, when.tm_mday,
                                  when.tm_hour, when.tm_min, when.tm_sec))


def text(value):
    return value.encode("utf-8")


class Scan:
    def __init__(self, spec, when):
        parts = spec.split(":")
        if len(parts) < 3:
            raise SystemExit("--scan needs CH:SERIAL:BARCODE")
        self.channel = int(parts[0])
        self.serial = int(parts[1])
        self.barcode = text(parts[2])
        self.qty = float(parts[3]) if len(parts) > 3 and parts[3] else 1.0
        self.type = int(parts[4]) if len(parts) > 4 and parts[4] else 2
        self.price = float(parts[5]) if len(parts) > 5 and parts[5] else 0.0
        self.bill = text(parts[6]) if len(parts) > 6 else b""
        self.when = when

    def numbers(self):
        # price and quantity travel as hundredths (the program's default of two decimals)
        return struct.pack(">i", round(self.price * 100)) + struct.pack(">i", round(self.qty * 100))

    def serial_frame(self):
        """Scan frame of the serial link (package type 01)."""
        body = bytes([0x01, self.type & 0x0F, len(self.barcode), 0, 0, len(self.bill), 0, 0])
        body += struct.pack(">H", self.serial) + when_bytes(self.when) + self.numbers()
        body += self.barcode + self.bill
        frame = bytes([0xFD, 0xFA, self.channel, 4 + len(body)]) + body
        return frame + checksum(frame)

    def usb_record(self):
        """Record as the USB cradle uploads it (the serial layout shifted down by one byte)."""
        r = bytes([0x01, 0, 0x03, self.channel, self.type & 0x0F, len(self.barcode), 0, 0,
                   len(self.bill), 0, 0])
        r += struct.pack(">H", self.serial) + when_bytes(self.when) + self.numbers()
        r += self.barcode + self.bill
        return bytes([r[0], len(r) & 0xFF]) + r[2:]

    def wifi_record(self):
        """Record of a WiFi scan packet (the layout of Cls787RealTimeControl, power-on flag A1)."""
        r = bytes([0x03, self.channel, self.type & 0x0F, len(self.barcode), 0, 0, len(self.bill),
                   0, 0, 0, 0, 0])
        r += struct.pack(">H", self.serial) + when_bytes(self.when) + bytes([0xA1, 0])
        return r + self.numbers() + self.barcode + self.bill


def parse_goods_info(data):
    """Reply of goods info (type 0x10)."""
    if len(data) < 14:
        return None
    name_len, unit_len = data[0], data[1]
    inprice, outprice, stock = struct.unpack(">iii", data[2:14])
    rest = data[14:]
    name, spec = "", ""
    if name_len:
        label = rest[:name_len - 1]
        cut = label.find(b"\x20\x07")
        name = label[:cut].decode("utf-8", "replace") if cut >= 0 else label.decode("utf-8", "replace")
        spec = label[cut + 2:].decode("utf-8", "replace") if cut >= 0 else ""
        rest = rest[name_len:]
    unit = rest[:unit_len - 1].decode("utf-8", "replace") if unit_len else ""
    return {"name": name, "spec": spec, "unit": unit, "inprice": inprice / 100.0,
            "outprice": outprice / 100.0, "stock": stock / 100.0}


def parse_goods_entries(data):
    """Entries of a goods list or bill lines (ReturnGoodsInfo3 layout)."""
    entries = []
    pos = 0
    while pos + 21 <= len(data):
        code_len, barcode_len, name_len, spec_len = data[pos] & 0x7F, data[pos + 1], data[pos + 2], data[pos + 3]
        inprice, outprice, outprice2, stock = struct.unpack(">iiii", data[pos + 5:pos + 21])
        pos += 21
        fields = []
        for length in (barcode_len, code_len, name_len, spec_len):
            fields.append(data[pos:pos + length - 1].decode("utf-8", "replace") if length else "")
            pos += length
        spec, _, unit = fields[3].partition("\t")
        entries.append({"barcode": fields[0], "code": fields[1], "name": fields[2], "spec": spec,
                        "unit": unit, "inprice": inprice / 100.0, "outprice": outprice / 100.0,
                        "outprice2": outprice2 / 100.0, "stock": stock / 100.0})
    return entries


def parse_wifi_goods_entries(data):
    """Entries of a WiFi goods list (ReturnGoodsInfo4 layout)."""
    entries = []
    pos = 0
    while pos + 24 <= len(data):
        lengths = [data[pos] & 0x7F] + list(data[pos + 1:pos + 7])
        inprice, outprice, outprice2, stock = struct.unpack(">iiii", data[pos + 8:pos + 24])
        pos += 24
        fields = {}
        # stored order: barcode, code, name, spec, unit, area, remark
        for key, index in (("barcode", 1), ("code", 0), ("name", 2), ("spec", 3), ("unit", 4),
                           ("area", 5), ("remark", 6)):
            length = lengths[index]
            fields[key] = data[pos:pos + length - 1].decode("utf-8", "replace") if length else ""
            pos += length
        fields.update(inprice=inprice / 100.0, outprice=outprice / 100.0, outprice2=outprice2 / 100.0,
                      stock=stock / 100.0)
        entries.append(fields)
    return entries


class Log:
    def __init__(self, path):
        self.out = open(path, "a", buffering=1) if path else sys.stdout

    def write(self, **record):
        self.out.write(json.dumps(record, ensure_ascii=False) + "\n")
        self.out.flush()


class SerialTerminal:
    """The radio base and its terminals on the far end of the serial line."""

    def __init__(self, path, log, mute):
        self.fd = os.open(path, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(self.fd, termios.TCSANOW)
        # bytes left on the line from an earlier session mean nothing to a base just switched on
        termios.tcflush(self.fd, termios.TCIFLUSH)
        self.log = log
        self.mute = mute
        self.opened_at = None
        self.closed = False
        self.pending = b""

    def send(self, data):
        os.write(self.fd, data)

    def read_burst(self, first_timeout, quiet=0.08):
        """Bytes of one reply: waits first_timeout for the first byte, then until the line is quiet."""
        data = b""
        deadline = time.monotonic() + first_timeout
        while True:
            wait = quiet if data else deadline - time.monotonic()
            if wait <= 0:
                break
            ready, _, _ = select.select([self.fd], [], [], wait)
            if not ready:
                if data:
                    break
                continue
            try:
                chunk = os.read(self.fd, 4096)
            except OSError:
                self.closed = True
                break
            if not chunk:
                self.closed = True
                break
            data += chunk
        return self.answer_codes(data)

    def answer_codes(self, data):
        """Answers the program's open/close codes found in data; returns the other bytes."""
        rest = b""
        i = 0
        while i < len(data):
            if data[i:i + 2] == b"\xFD\xFC" and i + 2 < len(data):
                code = data[i + 2]
                if code == 0xFF:
                    if self.opened_at is None:
                        self.opened_at = time.monotonic()
                        self.log.write(event="open")
                elif code == 0x00 and self.opened_at is not None:
                    self.closed = True
                    self.log.write(event="close")
                if not self.mute:
                    self.send(bytes([0xFD, 0xFC, code]))
                i += 3
                continue
            rest += data[i:i + 1]
            i += 1
        return rest

    def wait_for_open(self, lifetime_end):
        while self.opened_at is None and not self.closed and time.monotonic() < lifetime_end:
            self.read_burst(0.2)
        if self.opened_at is None:
            return False
        # the program sends its open code three times, 300 ms apart, and takes frames only after that
        settled = min(lifetime_end, self.opened_at + 1.2)
        while not self.closed and time.monotonic() < settled:
            self.read_burst(0.1)
        return not self.closed

    def scan(self, frame, scan):
        ack = bytes([0xFD, 0xFA, scan.channel, 0x01])
        for attempt in range(1, 6):
            self.send(frame)
            reply = self.read_burst(1.0)
            if ack in reply:
                self.log.write(step="scan", channel=scan.channel, serial=scan.serial,
                               barcode=scan.barcode.decode(), acked=True, attempts=attempt)
                return
            if self.closed:
                break
        self.log.write(step="scan", channel=scan.channel, serial=scan.serial,
                       barcode=scan.barcode.decode(), acked=False)

    def query(self, channel, serial, kind, arg):
        qtype = QUERY_TYPES[kind]
        value = text(arg)
        flag = 0
        packages = []
        sizes = []
        data = b""
        total = None
        for _ in range(16):
            if qtype == 0x10:
                payload = bytes([0, len(value), 0, 0]) + value
            elif qtype == 0x01:
                payload = b""
            elif qtype == 0x13:
                payload = bytes([flag, len(value), 0, 0]) + value
            elif qtype == 0x18:
                payload = bytes([flag])
            else:
                payload = bytes([flag, len(value), 0]) + value
            body = bytes([0x02, qtype, serial & 0xFF]) + payload
            frame = bytes([0xFD, 0xFA, channel, 4 + len(body)]) + body
            self.send(frame + checksum(frame))
            reply = self.read_burst(1.5)
            head = bytes([0xFD, 0xFA, channel, 0x02])
            if not reply.startswith(head):
                break
            if qtype not in PAGED:
                data = reply[4:]
                break
            if len(reply) < 7:
                break
            flag = reply[6]
            packages.append(flag)
            sizes.append(len(reply) - 7)
            data += reply[7:]
            total, current = flag >> 4, flag & 0x0F
            if current >= total:
                break
        record = {"step": "query", "kind": kind, "channel": channel, "serial": serial}
        if qtype == 0x10:
            record["goods"] = parse_goods_info(data)
        elif qtype == 0x01:
            record["counts"] = list(struct.unpack(">5i", data[:20])) if len(data) >= 20 else None
        else:
            record["packages"] = packages
            record["sizes"] = sizes
            record["bytes"] = len(data)
            if qtype in (0x11, 0x13):
                record["entries"] = parse_goods_entries(data)
        # a further request for the same serial once all packages are in gets no answer
        if qtype in PAGED and total is not None and packages and (packages[-1] & 0x0F) == total:
            frame = bytes([0xFD, 0xFA, channel, 4 + len(body)]) + body[:3] + bytes([flag]) + body[4:]
            self.send(frame + checksum(frame))
            record["after_last"] = len(self.read_burst(0.5))
        self.log.write(**record)

    def run(self, steps, lifetime):
        lifetime_end = time.monotonic() + lifetime
        if not self.wait_for_open(lifetime_end):
            self.log.write(event="no open" if self.opened_at is None else "closed early")
            return
        if not self.mute:
            last = None
            for kind, value in steps:
                if self.closed:
                    break
                if kind == "scan":
                    last = (value.serial_frame(), value)
                    self.scan(*last)
                elif kind == "repeat" and last:
                    self.scan(*last)
                elif kind == "query":
                    self.query(*value)
                elif kind == "wait":
                    end = time.monotonic() + value
                    while time.monotonic() < end and not self.closed:
                        self.read_burst(min(0.1, end - time.monotonic()))
            self.log.write(event="done")
        while not self.closed and time.monotonic() < lifetime_end:
            self.read_burst(0.2)


class WifiTerminal:
    """One WiFi terminal: a TCP client of the program, terminal id = the last octet of its address."""

    def __init__(self, host, port, terminal_id, log, save_dir):
        self.sock = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
        self.sock.bind(("127.0.0.%d" % terminal_id, 0))
        self.sock.settimeout(5)
        self.sock.connect((host, port))
        self.id = terminal_id
        self.log = log
        self.save_dir = save_dir
        self.serial = 0
        self.buffer = b""
        self.sent = set()

    def frame(self, serial, command, payload):
        n = 7 + len(payload) + 2
        f = bytes([0xFD, 0xFA, self.id & 0xFF, serial & 0xFF, n >> 8, n & 0xFF, command]) + payload
        return f + checksum(f)

    def next_serial(self):
        # packet serials start at 1 and run to 255, then wrap past 0
        self.serial = self.serial % 255 + 1
        return self.serial

    def read_frame(self, serial, timeout):
        """The program's next frame for packet serial, skipping echoes of what was sent."""
        deadline = time.monotonic() + timeout
        while True:
            while len(self.buffer) >= 6:
                start = self.buffer.find(b"\xFD\xFA")
                if start < 0:
                    self.buffer = b""
                    break
                self.buffer = self.buffer[start:]
                if len(self.buffer) < 6:
                    break
                n = (self.buffer[4] << 8) | self.buffer[5]
                if n < 8:
                    self.buffer = self.buffer[2:]
                    continue
                if len(self.buffer) < n:
                    break
                frame, self.buffer = self.buffer[:n], self.buffer[n:]
                if frame in self.sent or frame[3] != serial:
                    continue  # the program sends every processed frame back (twice)
                return frame
            left = deadline - time.monotonic()
            if left <= 0:
                return None
            self.sock.settimeout(left)
            try:
                chunk = self.sock.recv(4096)
            except socket.timeout:
                return None
            if not chunk:
                return None
            self.buffer += chunk

    def exchange(self, serial, command, payload):
        sent = self.frame(serial, command, payload)
        self.sent.add(sent)
        self.sock.sendall(sent)
        return self.read_frame(serial, 3.0)

    def scan(self, scans, again=False):
        """A scan packet; again sends the previous packet once more with its packet serial."""
        serial = self.serial if again else self.next_serial()
        payload = bytes([len(scans)]) + b"".join(s.wifi_record() for s in scans)
        reply = self.exchange(serial, 0x01, payload)
        acked = reply is not None and len(reply) == 8 and reply[3] == serial
        self.log.write(step="scan", packet=serial, serials=[s.serial for s in scans],
                       barcodes=[s.barcode.decode() for s in scans], acked=acked)

    def paged(self, command, sub, body):
        """Asks for package 1, 2, ... with one packet serial; returns the joined data, or None."""
        serial = self.next_serial()
        data = b""
        total = None
        packages = 0
        for package in range(1, 200):
            reply = self.exchange(serial, command, bytes([sub]) + struct.pack(">H", package) + body)
            if reply is None or len(reply) < 12:
                break
            chunk = reply[10:-2]
            if package == 1:
                total = struct.unpack(">i", chunk[:4])[0]
                chunk = chunk[4:]
            data += chunk
            packages += 1
            if len(data) >= total:
                break
        return (data, packages) if total is not None else (None, 0)

    def query(self, channel, serial, kind, arg):
        value = text(arg)
        body = bytes([len(value), 0, 0]) + value
        data, packages = self.paged(0x02, WIFI_QUERY_TYPES[kind], body)
        record = {"step": "query", "kind": kind, "packages": packages}
        if data is not None:
            record["bytes"] = len(data)
            if kind == "list":
                record["entries"] = parse_wifi_goods_entries(data)
        self.log.write(**record)

    def file(self, kind):
        data, packages = self.paged(0x03, WIFI_FILES[kind], bytes(3))
        record = {"step": "file", "kind": kind, "packages": packages,
                  "bytes": None if data is None else len(data)}
        if data is not None and self.save_dir:
            name = {"goods": "GOODS.DLF", "goodsindex": "GOODSI.DLF"}[kind]
            path = os.path.join(self.save_dir, name)
            with open(path, "wb") as f:
                f.write(data)
            record["saved"] = path
        self.log.write(**record)

    def run(self, steps, lifetime):
        lifetime_end = time.monotonic() + lifetime
        self.log.write(event="open")
        last = None
        for kind, value in steps:
            if kind == "scan":
                last = value
                self.scan([value])
            elif kind == "repeat" and last:
                self.scan([last], again=True)
            elif kind == "query":
                self.query(*value)
            elif kind == "file":
                self.file(value)
            elif kind == "wait":
                time.sleep(value)
        self.log.write(event="done")
        # stays connected until the program closes the link
        while time.monotonic() < lifetime_end:
            self.sock.settimeout(max(0.1, min(0.5, lifetime_end - time.monotonic())))
            try:
                if not self.sock.recv(4096):
                    break
            except socket.timeout:
                continue
            except OSError:
                break
        self.log.write(event="close")


class StepAction(argparse.Action):
    def __call__(self, parser, namespace, values, option_string=None):
        steps = getattr(namespace, "steps", None) or []
        name = option_string.lstrip("-")
        if name == "scan":
            steps.append(("scan", Scan(values, namespace.started)))
        elif name == "repeat":
            steps.append(("repeat", None))
        elif name == "query":
            parts = values.split(":", 3)
            if len(parts) < 3 or parts[2] not in QUERY_TYPES:
                parser.error("--query needs CH:SERIAL:KIND[:TEXT], KIND one of " + ", ".join(QUERY_TYPES))
            steps.append(("query", (int(parts[0]), int(parts[1]), parts[2], parts[3] if len(parts) > 3 else "")))
        elif name == "file":
            if values not in WIFI_FILES:
                parser.error("--file KIND, KIND one of " + ", ".join(WIFI_FILES))
            steps.append(("file", values))
        elif name == "wait":
            steps.append(("wait", float(values)))
        namespace.steps = steps


def main(argv):
    parser = argparse.ArgumentParser(description=__doc__.split("\n\n")[0])
    parser.add_argument("link", choices=["serial", "wifi", "usb-records"])
    parser.add_argument("target", help="serial: the terminal side of the pty pair; wifi: HOST:PORT of "
                                       "the program; usb-records: the records file to write")
    parser.add_argument("--id", type=int, default=1, help="wifi: terminal id N, the client binds 127.0.0.N")
    parser.add_argument("--log", help="file for the JSON lines (default: standard output)")
    parser.add_argument("--save", help="wifi: folder for downloaded files")
    parser.add_argument("--mute", action="store_true", help="serial: a terminal that never answers")
    parser.add_argument("--lifetime", type=float, default=60, help="seconds before the script gives up")
    for option in ("--scan", "--query", "--file", "--wait"):
        parser.add_argument(option, action=StepAction)
    parser.add_argument("--repeat", action=StepAction, nargs=0)
    parser.set_defaults(steps=[], started=time.localtime())
    args = parser.parse_args(argv)
    log = Log(args.log)
    if args.link == "usb-records":
        with open(args.target, "w") as f:
            f.write("# scans stored in the terminal, one USB record per line (hex)\n")
            for kind, value in args.steps:
                if kind == "scan":
                    f.write(value.usb_record().hex(" ").upper() + "\n")
        return 0
    if args.link == "serial":
        SerialTerminal(args.target, log, args.mute).run(args.steps, args.lifetime)
    else:
        host, _, port = args.target.rpartition(":")
        WifiTerminal(host, int(port), args.id, log, args.save).run(args.steps, args.lifetime)
    return 0


if __name__ == "__main__":
    sys.exit(main(sys.argv[1:]))
