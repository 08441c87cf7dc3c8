/*
 * Stand-in for the network tap and its driver library. It exports the PT3* functions that the
 * program imports as "pt3dev" (src/Module1.cs, src/PT3Device.cs) and behaves as a plain two-port
 * tap. Built with gcc into libpt3dev.so by src/PT3Stats.csproj.
 *
 * Settings (environment):
 *   PT3DEV_COUNT    number of taps (default 1).
 *   PT3DEV_TRAFFIC  text file of flows, one a line: "port fps size attr...", attrs among
 *                   ipv4 ipv6 udp tcp icmp bcast mcast ucast crc; and "poe V1 I1 V2 I2".
 *                   No file: no traffic, every counter 0.
 *   PT3DEV_STATE    folder where each tap keeps what it stores (default /tmp/pt3dev), one
 *                   sub-folder a tap named by its serial.
 *
 * Layouts shared with C# (64-bit; src/PT3Device.cs declares the same):
 *   PT3Features     { PT3Device *device; }            device set by PT3FeaturesAttach
 *   PT3Version      { PT3Device *device; }            device set by PT3VersionAttach
 *   PT3Flasher      { PT3Device *device; }            the program's own (C#)
 *   PT3CtrlDevEnum  { void *devices; }
 *   PT3DiskDumper   { PT3Device *device; void *capture; }
 *   DiskDumpStatus  { u64 writtenSize, droppedSize, usedCacheSize; i32 running; }
 *   PTVersions      { u32 appMajor, appMinor; }
 *   POEStatus       { u32 status; }                   1: PoE present
 *   SFPInfo         { u8 data[64]; }
 *   Filters         { u8 data[32]; u32 mask; i32 length; }
 *   SimpleFilter    { u32 mask; u8 flags; u8 mask8[6]; u8 dstMAC[6], srcMAC[6];
 *                     u8 dstIP[16], srcIP[16]; u8 dstPort[2], srcPort[2]; }   (60 bytes)
 *   CounterV2Native { u64 *counters; CounterV2 *rules; }   by value to PT3VersionGetCounters
 *                   (counters2.c): 16 rules in, 17 counters out (16, then droppedCount, 0);
 *                   returns 0, or -1 without a device or a pointer.
 *   CounterV2       { i32 ipv4, ipv6, bcast, ucast, mcast, icmp, udp, tcp, crcOk;
 *                     u8 ipv4Addr[4], ipv4Mask[4], ipv6Addr[16], ipv6Mask[16];
 *                     i32 sizeMode; u32 size, ports; i32 bytes; }   (92 bytes)
 *                   tri-states 0 must not, 1 must, 2 don't care (crcOk: no CRC error);
 *                   addresses in network order, matched under their mask; sizeMode 0 don't
 *                   care, 1 greater than size, 2 less, 3 equal; ports bit 0 port 1, bit 1
 *                   port 2; bytes 0 counts frames, 1 their bytes.
 *                   Counter i: the frames (or bytes) since the open of the flows that match
 *                   rule i, n = floor(fps * t) a flow; a rule's address matches a flow when,
 *                   under its mask, it equals the flow's source or destination address (the
 *                   addresses of its frames in a capture, below; pt3dev_flow_addrs).
 *   PT3Features.Features values are bit numbers of the 32-bit feature mask (GetEnabled).
 *
 * Register map of PT3DeviceTransfer(dev, addr, out, outLen, in, inLen): writes outLen bytes of
 * out at addr, then reads inLen bytes at addr into in; returns 0, or -1 on a bad address/length.
 *   0x00000000  STATS  read only: PT3StatsBlock below, sampled at the time of the read.
 *   0x01000000  EEPROM read/write, PT3_EEPROM_SIZE bytes, kept in PT3DEV_STATE/<serial>/eeprom.bin
 *   0x02000000  FLASH  read/write, PT3_FLASH_SIZE bytes, kept in PT3DEV_STATE/<serial>/flash.bin
 * A region is read and written at addr + offset, offset + length within its size (STATS too).
 * Each write is saved at once; eeprom.bin and flash.bin hold the region up to the highest byte
 * written so far, and bytes past the end of the file read as 0. The folder is made as needed.
 *
 * Firmware image (file, written whole at the start of FLASH by the program's PT3FlashFirmware):
 *    0 u32 typeId        PT3DeviceTypeGetId(PT3DeviceGetType(dev)) (0x103); force skips the check
 *    4 u8  firmware[n]
 *  4+n u32 crc           CRC-32 (reflected 0xEDB88320, init and xorout all ones) of bytes 0 to 3+n
 *
 * EEPROM config (read at PT3DeviceOpen, which then sets the enabled feature mask from it):
 *    0 u32 magic         PT3_EEPROM_MAGIC (0x43335450, "PT3C"): a config is saved
 *    4 u32 features      feature mask
 *    8 u32 timestamps    timestamp mode (0: off), written on its own; whatever the magic, the
 *                        open sets feature bit PT3_FEATURE_TIMESTAMP (28) when it is non-zero
 *                        and clears it when it is 0
 *
 * Filters (filters.c): PT3FeaturesSetFilters / SetSimpleFilters set the filter the tap holds and
 * turn it on; Clear... turns it off and keeps it; Get... copies it out and returns 1 while it is on.
 * SaveConfigFilters / SaveConfigSimpleFilters write it with its on flag to PT3DEV_STATE/<serial>/
 * filters.bin { Filters; u32 on } and simplefilters.bin { SimpleFilter; u32 on }, which
 * PT3DeviceOpen loads (no file: a zero filter, off). SimpleFilter.mask8 bits: 0-5 dstMAC[i],
 * 6-11 srcMAC[i], 12-27 dstIP[i], 28-43 srcIP[i] (1: the byte is matched); ports little endian.
 *
 * Locking: PT3DevLock/PT3DevUnlock take the device's mutex, which is recursive, so a thread that
 * holds it may call PT3DeviceTransfer and the others (they take it too).
 *
 * Capture to disk (PT3DiskDumper; capture points to the stand-in's own capture state). Frames go
 * from the tap down into a cache (download side) and from the cache up into a ring of files
 * (upload side):
 *   Open(dev)                binds a new capture to the tap, taking its flows (closes any before).
 *   Format(name)             the file, UTF-16 (C# chars); the extension picks the format: .pcap
 *                            (microseconds, Ethernet), .erf (type ETH, port in the flags), else
 *                            pcapng (one interface a port, FCS length 4).
 *   SetFanoutSW(on)          stop if full: 1, the capture stops by itself when a frame finds no
 *                            room (cache full, or ring full without loop); 0, the frame is dropped.
 *   Upload(bytes)            a file's largest size (0: no limit); then the next file of the ring.
 *   SetUploadInitBLKNum(n)   the number of files of the ring (0 as 1): name, name_1.ext, ...
 *   SetUploadFanoutSW(on)    loop: after the last file, the first is written again.
 *   Download(bytes)          starts the capture with a cache of that many bytes (needs a name).
 *   GetStatus()              DiskDumpStatus: bytes written to the files (headers too), bytes of
 *                            records dropped, bytes the cache held at the last 10 ms turn,
 *                            running (0 once stopped).
 *   Close()                  stops the capture, waits for it, and frees it. Dtor: the same.
 *   SetInitBLKNum is not used by a capture to disk; the stand-in has none.
 * Each flow's frame k (k = 1, 2, ...) is written at k / fps seconds after Download, its size the
 * flow's, FCS included (wrong for crc): dst MAC ff:ff:ff:ff:ff:ff (bcast), 01:00:5e:00:00:01 or
 * 33:33:00:00:00:01 (mcast), else 02:00:00:00:00:<other port>; src 02:00:00:00:00:<port>; IPv6
 * (fd00::port to ff02::1 or fd00::other) or else IPv4 (10.0.0.port to 255.255.255.255, 224.0.0.1
 * or 10.0.0.other); TCP, ICMP, or else UDP (port 1024 to 9).
 *
 * PT3StatsBlock (272 bytes, little endian):
 *    0 u64 dateMs        ms since the tap was opened
 *    8 u64 droppedCount
 *   16 u64 linkUp        link up time, 50 MHz ticks
 *   24 u64 linkDown      link down time, 50 MHz ticks
 *   32 u32 features      enabled feature mask
 *   36 u32 status
 *   40 f64 poe[4]        V1, I1, V2, I2
 *   72 u16 phyRegs[2][5] per port
 *   96 PT3PortStats ports[2], 88 bytes each:
 *        u64 lessThan64, between64And1518, moreThan1518, collision, crcError, jabber, bytes,
 *            totalValid, totalInvalid, hwDropped; f32 bwPercent; u32 reserved
 *
 * Counters at t seconds after the open, per flow of the port: n = floor(fps * t) frames;
 * size < 64 lessThan64, 64..1518 between64And1518, > 1518 moreThan1518; a crc flow counts
 * crcError and totalInvalid (and jabber when size > 1518); a runt without crc is invalid too;
 * any other frame is valid; bytes += n * size; collision, hwDropped, droppedCount, linkDown 0.
 * bwPercent = sum of fps * (size + 20) * 8 / 1e9 * 100 (20 bytes of preamble and gap; % of
 * 1 Gb/s, instant). dateMs = t * 1000, linkUp = t * 50e6, status 3 (both links up), poe from
 * the poe line (else 0), phyRegs fixed (0x1140, 0x796D, 0x0141, 0x0DD1, 0x01E1).
 */
#ifndef PT3DEV_H
#define PT3DEV_H

#include <stdint.h>
#include <pthread.h>

#define PT3_ADDR_STATS   0x00000000ULL
#define PT3_ADDR_EEPROM  0x01000000ULL
#define PT3_ADDR_FLASH   0x02000000ULL
#define PT3_EEPROM_SIZE  4096
#define PT3_FLASH_SIZE   (4 * 1024 * 1024)
#define PT3_MAX_FLOWS    64
#define PT3_N_PHY_REGS   5
#define PT3_EEPROM_MAGIC 0x43335450u
#define PT3_FEATURE_TIMESTAMP 28

typedef struct {
    uint64_t lessThan64, between64And1518, moreThan1518, collision, crcError, jabber, bytes,
             totalValid, totalInvalid, hwDropped;
    float bwPercent;
    uint32_t reserved;
} PT3PortStats;

typedef struct {
    uint64_t dateMs;
    uint64_t droppedCount;
    uint64_t linkUp;
    uint64_t linkDown;
    uint32_t features;
    uint32_t status;
    double poe[4];
    uint16_t phyRegs[2][PT3_N_PHY_REGS];
    uint32_t reserved;
    PT3PortStats ports[2];
} PT3StatsBlock;
_Static_assert(sizeof(PT3PortStats) == 88 && sizeof(PT3StatsBlock) == 272, "layout above");

typedef enum {
    FLOW_IPV4 = 1, FLOW_IPV6 = 2, FLOW_UDP = 4, FLOW_TCP = 8, FLOW_ICMP = 16,
    FLOW_BCAST = 32, FLOW_MCAST = 64, FLOW_UCAST = 128, FLOW_CRC = 256
} PT3FlowAttr;

typedef struct {
    int port;          /* 1 or 2 */
    double fps;        /* frames a second */
    uint32_t size;     /* frame size in bytes */
    uint32_t attrs;    /* PT3FlowAttr bits */
} PT3Flow;

typedef struct { uint8_t data[32]; uint32_t mask; int32_t length; } Filters;
typedef struct {
    uint32_t mask;
    uint8_t flags, mask8[6], dstMAC[6], srcMAC[6], dstIP[16], srcIP[16], dstPort[2], srcPort[2];
} SimpleFilter;
_Static_assert(sizeof(Filters) == 40 && sizeof(SimpleFilter) == 60, "layout above");

typedef struct PT3Device {
    int index;
    char name[64];
    char serial[32];
    uint32_t type;
    int open;
    double openedAt;            /* monotonic seconds when opened */
    uint32_t features;          /* enabled feature mask */
    PT3Flow flows[PT3_MAX_FLOWS];
    int nFlows;
    double poe[4];
    int hasPoe;                 /* the traffic file had a poe line */
    uint8_t mode;               /* PT3FeaturesSetMode */
    uint8_t eeprom[PT3_EEPROM_SIZE];
    uint8_t *flash;             /* PT3_FLASH_SIZE bytes, allocated on first use */
    Filters filters;            /* the filters the tap holds (filters.c) */
    uint32_t filtersOn;
    SimpleFilter simpleFilter;
    uint32_t simpleFilterOn;
    pthread_mutex_t lock;
} PT3Device;

typedef struct { PT3Device *device; } PT3Features;
typedef struct { PT3Device *device; } PT3Version;
typedef struct { void *devices; } PT3CtrlDevEnum;
typedef struct { uint32_t appMajor, appMinor; } PTVersions;
typedef struct { uint32_t status; } POEStatus;
typedef struct { uint8_t data[64]; } SFPInfo;

double pt3dev_now(void);                       /* monotonic seconds */
double pt3dev_elapsed(PT3Device *dev);         /* seconds since the tap was opened */
const char *pt3dev_state_path(PT3Device *dev, const char *file, char *buf, int len);
                                               /* PT3DEV_STATE/<serial>/file; file NULL: the folder */
int pt3dev_save(PT3Device *dev, const char *file, const void *data, long off, long len);
                                               /* writes data at off, making folders; 0 or -1 */
long pt3dev_load(PT3Device *dev, const char *file, void *buf, long size);
                                               /* reads up to size bytes; bytes read, or -1 */
void pt3dev_traffic_load(PT3Device *dev);      /* parses PT3DEV_TRAFFIC into flows and poe */
void pt3dev_stats(PT3Device *dev, PT3StatsBlock *b);   /* the block at the time of the call */
void pt3dev_flow_addrs(const PT3Flow *f, uint8_t src[16], uint8_t dst[16]);
                                               /* the flow's IP addresses (4 bytes, or 16 for ipv6) */
void pt3dev_filters_load(PT3Device *dev);      /* the saved filters, at PT3DeviceOpen */

#endif
