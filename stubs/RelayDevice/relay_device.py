#!/usr/bin/env python3
"""Stand-in for the programmable relay on a serial port (021's upload), for a pseudo-terminal pair
made with socat. It reads lines of hex digits: first the load command (address, 0x4C), then one
loader frame a line. A frame whose length and Fletcher-32 over loader versions, header and data
check out is stored at its address and answered with 0x55; any other frame is answered with the
device and loader versions (two big-endian 16-bit words), which ProgrammingForm reads back.
The load command's code 0x4C is the program's own choice (021 Device.LoadCommand), not a known device code.
Given HOST_PORT (the other end of the pair), it lists that port where the program's port dialog
looks, HKLM\HARDWARE\DEVICEMAP\SERIALCOMM, in Mono's registry under $MONO_REGISTRY_PATH.

    relay_device.py PORT DEVICE_VERSION LOADER_VERSION IMAGE_FILE [HOST_PORT]
"""
import os
import sys

port, device_version, loader_version, image_file = sys.argv[1], int(sys.argv[2], 0), int(sys.argv[3], 0), sys.argv[4]
memory = {}

if len(sys.argv) > 5:
    key = os.path.join(os.environ['MONO_REGISTRY_PATH'], 'LocalMachine', 'hardware', 'devicemap', 'serialcomm')
    os.makedirs(key, exist_ok=True)
    with open(os.path.join(key, 'values.xml'), 'w') as values:
        values.write('<values>\n<value name="relay" type="string">%s</value>\n</values>\n' % sys.argv[5])


def frame_is_valid(frame):
    if len(frame) < 18 or len(frame) != 14 + frame[0] * 8 + 4:
        return False
    lsb, msb = loader_version, device_version
    for i in range(0, len(frame), 2):
        lsb = (lsb + (frame[i] | frame[i + 1] << 8)) & 0xFFFF
        msb = (msb + lsb) & 0xFFFF
    return lsb == 0 and msb == 0


with open(port, 'r+b', buffering=0) as line:
    loading = False
    for text in iter(line.readline, b''):
        data = bytes.fromhex(text.strip().decode('ascii'))
        if not loading:
            loading = len(data) == 2 and data[1] == 0x4C
            continue
        if not frame_is_valid(data):
            line.write(device_version.to_bytes(2, 'big') + loader_version.to_bytes(2, 'big'))
            continue
        address = int.from_bytes(data[2:6], 'little')
        for offset, value in enumerate(data[14:-4]):
            memory[address + offset] = value
        start = min(memory)
        with open(image_file, 'wb') as image:
            image.write(bytes(memory.get(a, 0) for a in range(start, max(memory) + 1)))
        line.write(b'\x55')
