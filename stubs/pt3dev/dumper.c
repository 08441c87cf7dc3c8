/* Part of the tap stand-in (see pt3dev.h): PT3DiskDumper, captures to disk. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include "pt3dev.h"

#define SNAP 65000      /* longest frame part written (an ERF record's length is 16 bits) */

enum { PCAPNG, PCAP, ERF };

typedef struct {
    uint64_t writtenSize, droppedSize, usedCacheSize;
    int32_t running;
} DiskDumpStatus;

typedef struct {
    DiskDumpStatus status;
    char name[4096];
    int format;
    uint64_t maxFileSize, cacheSize;
    uint32_t files;
    uint8_t loop, stopIfFull;
    PT3Flow flows[PT3_MAX_FLOWS];
    int nFlows;
    pthread_t thread;
    int started;
    volatile int stop;
} Capture;

typedef struct { PT3Device *device; Capture *capture; } PT3DiskDumper;

static void be16(uint8_t *p, uint32_t v) { p[0] = (uint8_t)(v >> 8); p[1] = (uint8_t)v; }

static uint16_t csum(const uint8_t *p, uint32_t n)
{
    uint32_t s = 0;
    for (uint32_t i = 0; i + 1 < n; i += 2)
        s += (uint32_t)p[i] << 8 | p[i + 1];
    if (n & 1)
        s += (uint32_t)p[n - 1] << 8;
    while (s >> 16)
        s = (s & 0xFFFF) + (s >> 16);
    return (uint16_t)~s;
}

static uint32_t crc32(const uint8_t *p, uint32_t n)
{
    uint32_t c = 0xFFFFFFFFu;
    while (n--) {
        c ^= *p++;
        for (int k = 0; k < 8; k++)
            c = c >> 1 ^ (0xEDB88320u & -(c & 1));
    }
    return ~c;
}

/* The flow's frame, FCS included: Ethernet, IPv4 or IPv6, then UDP, TCP or ICMP. */
static uint8_t *frame(const PT3Flow *f)
{
    static const uint8_t bc[6] = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, mc4[6] = { 1, 0, 0x5E, 0, 0, 1 },
                         mc6[6] = { 0x33, 0x33, 0, 0, 0, 1 };
    uint32_t n = f->size, a = f->attrs, ip6 = a & FLOW_IPV6, hl = ip6 ? 40 : 20;
    uint32_t l3 = n > 18 ? n - 18 : 0, l4 = l3 > hl ? l3 - hl : 0;
    uint8_t *p = calloc(1, n + 128), *ip = p + 14, *l = ip + hl;
    uint8_t peer = (uint8_t)(3 - f->port), proto = a & FLOW_TCP ? 6 : a & FLOW_ICMP ? (ip6 ? 58 : 1) : 17;
    uint8_t uc[6] = { 2, 0, 0, 0, 0, peer }, src[6] = { 2, 0, 0, 0, 0, (uint8_t)f->port };
    if (!p)
        return NULL;
    memcpy(p, a & FLOW_BCAST ? bc : a & FLOW_MCAST ? (ip6 ? mc6 : mc4) : uc, 6);
    memcpy(p + 6, src, 6);
    uint8_t srcIP[16], dstIP[16];
    pt3dev_flow_addrs(f, srcIP, dstIP);
    if (ip6) {
        be16(p + 12, 0x86DD);
        ip[0] = 0x60, ip[6] = proto, ip[7] = 64;
        be16(ip + 4, l4);
        memcpy(ip + 8, srcIP, 16);
        memcpy(ip + 24, dstIP, 16);
    } else {
        be16(p + 12, 0x0800);
        ip[0] = 0x45, ip[6] = 0x40, ip[8] = 64, ip[9] = proto;
        be16(ip + 2, l3);
        memcpy(ip + 12, srcIP, 4);
        memcpy(ip + 16, dstIP, 4);
        be16(ip + 10, csum(ip, 20));
    }
    if (proto == 17) {
        be16(l, 1024), be16(l + 2, 9), be16(l + 4, l4);
    } else if (proto == 6) {
        be16(l, 1024), be16(l + 2, 80), be16(l + 14, 65535);
        l[12] = 0x50, l[13] = 0x18;
    } else {
        l[0] = ip6 ? 128 : 8;
        if (!ip6)
            be16(l + 2, csum(l, l4));
    }
    if (n >= 4) {
        uint32_t fcs = crc32(p, n - 4);
        fcs = a & FLOW_CRC ? ~fcs : fcs;
        memcpy(p + n - 4, &fcs, 4);
    }
    return p;
}

static uint32_t record_len(int format, uint32_t cap)
{
    return format == PCAP ? 16 + cap : format == PCAPNG ? 32 + ((cap + 3) & ~3u) : 18 + cap;
}

/* One record of the frame at wall time ts (seconds) seen on port, into out. */
static void record(uint8_t *out, int format, const uint8_t *frame, uint32_t size, int port, double ts)
{
    uint32_t cap = size > SNAP ? SNAP : size, len = record_len(format, cap), n;
    uint64_t us = (uint64_t)(ts * 1e6), sec = (uint64_t)ts;
    if (format == PCAP) {
        uint32_t h[4] = { (uint32_t)(us / 1000000), (uint32_t)(us % 1000000), cap, size };
        memcpy(out, h, n = 16);
    } else if (format == PCAPNG) {
        uint32_t h[7] = { 6, len, (uint32_t)port - 1, (uint32_t)(us >> 32), (uint32_t)us, cap, size };
        memcpy(out, h, n = 28);
        memset(out + n + cap, 0, len - n - cap);
        memcpy(out + len - 4, &len, 4);
    } else {
        uint64_t t = (sec << 32) + (uint64_t)((ts - (double)sec) * 4294967296.0);
        memcpy(out, &t, 8);
        out[8] = 2, out[9] = (uint8_t)(port - 1) | 4;
        be16(out + 10, len), be16(out + 12, 0), be16(out + 14, size > 65535 ? 65535 : size);
        out[16] = out[17] = 0;
        n = 18;
    }
    memcpy(out + n, frame, cap);
}

/* File i of the ring: the name itself, then name_i.ext. */
static void ring_name(Capture *c, uint32_t i, char *buf, int len)
{
    const char *slash = strrchr(c->name, '/'), *dot = strrchr(c->name, '.');
    if (!dot || (slash && dot < slash))
        dot = c->name + strlen(c->name);
    if (i == 0)
        snprintf(buf, len, "%s", c->name);
    else
        snprintf(buf, len, "%.*s_%u%s", (int)(dot - c->name), c->name, i, dot);
}

static const uint32_t pcap_header[6] = { 0xA1B2C3D4u, 0x00040002u, 0, 0, 65535, 1 };
static const uint32_t pcapng_header[23] = {
    0x0A0D0D0Au, 28, 0x1A2B3C4Du, 1, 0xFFFFFFFFu, 0xFFFFFFFFu, 28,     /* section */
    1, 32, 1, 0, 0x0001000Du, 4, 0, 32,                                /* port 1, FCS 4 bytes */
    1, 32, 1, 0, 0x0001000Du, 4, 0, 32 };                              /* port 2 */

/* Every 10 ms: the flows' frames due by now, in time order, into the cache; then the cache into
 * the ring of files. What does not fit stops the capture (stopIfFull) or is dropped. */
static void *capture_run(void *arg)
{
    Capture *c = arg;
    uint8_t *tmpl[PT3_MAX_FLOWS] = { 0 }, *cache = malloc(c->cacheSize);
    uint64_t k[PT3_MAX_FLOWS] = { 0 }, fileSize = 0, hdr = c->format == PCAP ? sizeof pcap_header :
                                  c->format == PCAPNG ? sizeof pcapng_header : 0;
    uint32_t index = 0;
    int full = 0;
    FILE *fp = NULL;
    char path[4200];
    struct timespec w;
    clock_gettime(CLOCK_REALTIME, &w);
    double t0 = pt3dev_now(), w0 = w.tv_sec + w.tv_nsec / 1e9;
    for (int i = 0; i < c->nFlows; i++)
        if (!(tmpl[i] = frame(&c->flows[i])))
            c->stop = 1;
    while (cache && !c->stop) {
        double t = pt3dev_now() - t0;
        uint64_t used = 0;
        for (;;) {
            int b = -1;
            for (int i = 0; i < c->nFlows; i++)
                if (k[i] < (uint64_t)(c->flows[i].fps * t) && (b < 0 || (k[i] + 1) / c->flows[i].fps < (k[b] + 1) / c->flows[b].fps))
                    b = i;
            if (b < 0)
                break;
            PT3Flow *f = &c->flows[b];
            uint32_t len = record_len(c->format, f->size > SNAP ? SNAP : f->size);
            k[b]++;
            if (used + 4 + len > c->cacheSize && c->stopIfFull) {
                c->stop = 1;
                break;
            }
            if (used + 4 + len > c->cacheSize) {
                c->status.droppedSize += len;
                continue;
            }
            memcpy(cache + used, &len, 4);
            record(cache + used + 4, c->format, tmpl[b], f->size, f->port, w0 + k[b] / f->fps);
            used += 4 + len;
        }
        c->status.usedCacheSize = used;
        uint32_t len = 0;
        for (uint64_t off = 0; off < used && !c->stop; off += 4 + len) {
            memcpy(&len, cache + off, 4);
            if (fp && c->maxFileSize && fileSize + len > c->maxFileSize && fileSize > hdr) {
                fclose(fp);
                fp = NULL;
                if (++index == c->files)
                    index = 0, full = !c->loop;
            }
            if (!full && !fp) {
                ring_name(c, index, path, sizeof path);
                if (!(fp = fopen(path, "wb"))) {
                    c->stop = 1;
                    break;
                }
                fwrite(c->format == PCAP ? (const void *)pcap_header : pcapng_header, 1, hdr, fp);
                c->status.writtenSize += fileSize = hdr;
            }
            if (full && c->stopIfFull)
                c->stop = 1;
            else if (full)
                c->status.droppedSize += len;
            else if (fwrite(cache + off + 4, 1, len, fp) == len)
                c->status.writtenSize += len, fileSize += len;
        }
        if (fp)
            fflush(fp);
        usleep(10000);
    }
    if (fp)
        fclose(fp);
    for (int i = 0; i < c->nFlows; i++)
        free(tmpl[i]);
    free(cache);
    c->status.running = 0;
    return NULL;
}

PT3DiskDumper *PT3DiskDumperCtor(PT3DiskDumper *d)
{
    d->device = NULL;
    d->capture = NULL;
    return d;
}

void PT3DiskDumperClose(PT3DiskDumper *d)
{
    Capture *c = d->capture;
    if (c && c->started) {
        c->stop = 1;
        pthread_join(c->thread, NULL);
    }
    free(c);
    d->capture = NULL;
    d->device = NULL;
}

void PT3DiskDumperDtor(PT3DiskDumper *d) { PT3DiskDumperClose(d); }

void PT3DiskDumperOpen(PT3DiskDumper *d, PT3Device *dev)
{
    PT3DiskDumperClose(d);
    Capture *c = calloc(1, sizeof *c);
    if (!c || !dev) {
        free(c);
        return;
    }
    c->files = 1;
    pthread_mutex_lock(&dev->lock);
    memcpy(c->flows, dev->flows, sizeof c->flows);
    c->nFlows = dev->nFlows;
    pthread_mutex_unlock(&dev->lock);
    d->device = dev;
    d->capture = c;
}

/* The name comes as UTF-16 (C# chars) and is kept as UTF-8. */
void PT3DiskDumperFormat(PT3DiskDumper *d, const uint16_t *name)
{
    Capture *c = d->capture;
    size_t n = 0;
    if (!c || c->started)
        return;
    for (; *name && n + 5 < sizeof c->name; name++) {
        uint32_t u = *name;
        if (u >= 0xD800 && u < 0xDC00 && name[1] >= 0xDC00 && name[1] < 0xE000)
            u = 0x10000 + ((u - 0xD800) << 10) + (*++name - 0xDC00);
        if (u < 0x80) {
            c->name[n++] = (char)u;
        } else {
            int m = u < 0x800 ? 1 : u < 0x10000 ? 2 : 3;
            c->name[n++] = (char)((0xFF00 >> (m + 1)) | (u >> 6 * m));
            while (m--)
                c->name[n++] = (char)(0x80 | ((u >> 6 * m) & 0x3F));
        }
    }
    c->name[n] = 0;
    const char *dot = strrchr(c->name, '.');
    c->format = dot && strcmp(dot, ".pcap") == 0 ? PCAP : dot && strcmp(dot, ".erf") == 0 ? ERF : PCAPNG;
}

void PT3DiskDumperSetFanoutSW(PT3DiskDumper *d, uint8_t on) { if (d->capture) d->capture->stopIfFull = on; }
void PT3DiskDumperSetUploadInitBLKNum(PT3DiskDumper *d, uint32_t n) { if (d->capture) d->capture->files = n ? n : 1; }
void PT3DiskDumperSetUploadFanoutSW(PT3DiskDumper *d, uint8_t on) { if (d->capture) d->capture->loop = on; }
void PT3DiskDumperUpload(PT3DiskDumper *d, uint64_t bytes) { if (d->capture) d->capture->maxFileSize = bytes; }

void PT3DiskDumperDownload(PT3DiskDumper *d, uint64_t cacheBytes)
{
    Capture *c = d->capture;
    if (!c || c->started || !c->name[0])
        return;
    c->cacheSize = cacheBytes;
    c->status.running = 1;
    c->started = pthread_create(&c->thread, NULL, capture_run, c) == 0;
    c->status.running = c->started;
}

DiskDumpStatus *PT3DiskDumperGetStatus(PT3DiskDumper *d)
{
    static DiskDumpStatus idle;
    return d->capture ? &d->capture->status : &idle;
}
