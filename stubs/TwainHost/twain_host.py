#!/usr/bin/env python3
"""Stand-in for a TWAIN host program and its data source manager, which can't be had here.

It connects to the program's TWAIN source on 127.0.0.1 (port: the program's TwainPort setting),
then takes commands typed on its standard input:
  open        open the source: the program switches to TWAIN, Capture to TWAIN is enabled
  foreground  ask for the program's window
  close       close the source
  quit        close the source and end
Images the source transfers are saved into the folder given (default: the current one) and
reported; so is the source's notice that its window was hidden.
usage: twain_host.py [port] [folder]
"""
import os, socket, sys, threading, time

port = int(sys.argv[1]) if len(sys.argv) > 1 else 47811
folder = sys.argv[2] if len(sys.argv) > 2 else '.'
sock = socket.create_connection(('127.0.0.1', port))
stream = sock.makefile('rb')


def receive():
    count = 0
    for line in iter(stream.readline, b''):
        words = line.decode().split()
        if words and words[0] == 'IMAGE':
            data = stream.read(int(words[1]))
            count += 1
            name = os.path.join(folder, 'twain_%d_%d.png' % (int(time.time()), count))
            with open(name, 'wb') as f:
                f.write(data)
            print('received image %s (%d bytes)' % (name, len(data)), flush=True)
        elif words:
            print('source: ' + ' '.join(words), flush=True)


threading.Thread(target=receive, daemon=True).start()
for command in sys.stdin:
    command = command.strip().lower()
    if command in ('open', 'close', 'foreground'):
        sock.sendall((command.upper() + '\n').encode())
    elif command == 'quit':
        break
sock.sendall(b'CLOSE\n')
time.sleep(0.5)
sock.close()
