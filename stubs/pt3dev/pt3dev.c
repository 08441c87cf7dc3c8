/* Part of the tap stand-in (pt3dev.h): enumeration, device, version, features, transfer, lock. */
#include <errno.h>
#include <fcntl.h>
#include <stdbool.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include "pt3dev.h"

static pthread_mutex_t enum_lock = PTHREAD_MUTEX_INITIALIZER;
static PT3Device *devs;
static int ndevs;

double pt3dev_now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

double pt3dev_elapsed(PT3Device *dev)
{
    double t = dev->open ? pt3dev_now() - dev->openedAt : 0;
    return t > 0 ? t : 0;
}

/* PT3DEV_STATE/<serial>/<file>, or the tap's folder when file is NULL. */
const char *pt3dev_state_path(PT3Device *dev, const char *file, char *buf, int len)
{
    const char *dir = getenv("PT3DEV_STATE");
    if (!dir || !*dir)
        dir = "/tmp/pt3dev";
    if (file)
        snprintf(buf, len, "%s/%s/%s", dir, dev->serial, file);
    else
        snprintf(buf, len, "%s/%s", dir, dev->serial);
    return buf;
}

int pt3dev_save(PT3Device *dev, const char *file, const void *data, long off, long len)
{
    char path[4096];
    pt3dev_state_path(dev, NULL, path, sizeof path);
    for (char *p = path + 1; ; p++) {           /* mkdir -p */
        char c = *p;
        if (c == '/' || c == 0) {
            *p = 0;
            if (mkdir(path, 0755) != 0 && errno != EEXIST)
                return -1;
            *p = c;
        }
        if (c == 0)
            break;
    }
    pt3dev_state_path(dev, file, path, sizeof path);
    int fd = open(path, O_WRONLY | O_CREAT, 0644);
    if (fd < 0)
        return -1;
    long done = 0;
    while (done < len) {
        ssize_t w = pwrite(fd, (const char *)data + done, len - done, off + done);
        if (w <= 0)
            break;
        done += w;
    }
    close(fd);
    return done == len ? 0 : -1;
}

long pt3dev_load(PT3Device *dev, const char *file, void *buf, long size)
{
    char path[4096];
    int fd = open(pt3dev_state_path(dev, file, path, sizeof path), O_RDONLY);
    if (fd < 0)
        return -1;
    long done = 0;
    ssize_t r;
    while (done < size && (r = read(fd, (char *)buf + done, size - done)) > 0)
        done += r;
    close(fd);
    return done;
}

static void load_eeprom(PT3Device *dev)
{
    memset(dev->eeprom, 0, sizeof dev->eeprom);
    pt3dev_load(dev, "eeprom.bin", dev->eeprom, sizeof dev->eeprom);
}

/* Enumeration: PT3DEV_COUNT taps, built once and never freed. */

PT3CtrlDevEnum *PT3CtrlDevEnumCtor(PT3CtrlDevEnum *e) { if (e) e->devices = NULL; return e; }

int PT3CtrlDevEnumInit(PT3CtrlDevEnum *e)
{
    pthread_mutex_lock(&enum_lock);
    if (!devs) {
        const char *s = getenv("PT3DEV_COUNT");
        int n = s && *s ? atoi(s) : 1;
        n = n < 0 ? 0 : n > 64 ? 64 : n;
        devs = calloc(n ? n : 1, sizeof *devs);
        pthread_mutexattr_t attr;
        pthread_mutexattr_init(&attr);
        pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
        for (int i = 0; devs && i < n; i++) {
            PT3Device *d = &devs[i];
            d->index = i;
            snprintf(d->name, sizeof d->name, "Network tap %d", i + 1);
            snprintf(d->serial, sizeof d->serial, "PT3SIM%04d", i + 1);
            d->type = 0x0103;
            pthread_mutex_init(&d->lock, &attr);
            load_eeprom(d);
        }
        pthread_mutexattr_destroy(&attr);
        ndevs = devs ? n : 0;
    }
    pthread_mutex_unlock(&enum_lock);
    if (e)
        e->devices = devs;
    return ndevs;
}

int PT3CtrlDevEnumGetDevCnt(PT3CtrlDevEnum *e)
{
    return e && e->devices ? ndevs : 0;
}

PT3Device *PT3CtrlDevEnumGetDevice(PT3CtrlDevEnum *e, int i)
{
    return e && e->devices && i >= 0 && i < ndevs ? &devs[i] : NULL;
}

void PT3CtrlDevEnumRelease(PT3CtrlDevEnum *e) { if (e) e->devices = NULL; }

/* Device */

void PT3DevLock(PT3Device *dev) { if (dev) pthread_mutex_lock(&dev->lock); }
void PT3DevUnlock(PT3Device *dev) { if (dev) pthread_mutex_unlock(&dev->lock); }

void PT3DeviceOpen(PT3Device *dev)
{
    if (!dev)
        return;
    pthread_mutex_lock(&dev->lock);
    dev->open = 1;
    dev->openedAt = pt3dev_now();
    pt3dev_traffic_load(dev);
    load_eeprom(dev);
    pt3dev_filters_load(dev);
    uint32_t magic, mask, timestamps;
    memcpy(&magic, dev->eeprom, 4);
    memcpy(&mask, dev->eeprom + 4, 4);
    memcpy(&timestamps, dev->eeprom + 8, 4);
    if (magic == PT3_EEPROM_MAGIC)
        dev->features = mask;
    if (timestamps)
        dev->features |= 1u << PT3_FEATURE_TIMESTAMP;
    else
        dev->features &= ~(1u << PT3_FEATURE_TIMESTAMP);
    pthread_mutex_unlock(&dev->lock);
}

void PT3DeviceClose(PT3Device *dev)
{
    if (!dev)
        return;
    pthread_mutex_lock(&dev->lock);
    dev->open = 0;
    pthread_mutex_unlock(&dev->lock);
}

int PT3DeviceGetName(PT3Device *dev, uint8_t *buf)
{
    if (!buf)
        return 0;
    strcpy((char *)buf, dev ? dev->name : "");
    return (int)strlen((char *)buf);
}

uint32_t PT3DeviceGetType(PT3Device *dev) { return dev ? dev->type : 0; }
uint64_t PT3DeviceTypeGetValue(uint32_t type) { return type; }
uint32_t PT3DeviceTypeGetId(uint32_t type) { return type; }

bool PT3DeviceIsPOE(PT3Device *dev, POEStatus *s)
{
    bool poe = dev && dev->hasPoe;
    if (s)
        s->status = poe;
    return poe;
}

int PT3DeviceTransfer(PT3Device *dev, uint64_t addr, uint8_t *out, int outLen, uint8_t *in, int inLen)
{
    if (!dev || outLen < 0 || inLen < 0 || (outLen && !out) || (inLen && !in))
        return -1;
    uint64_t base = 0, size = sizeof(PT3StatsBlock);
    const char *file = NULL;
    if (addr >= PT3_ADDR_FLASH) {
        base = PT3_ADDR_FLASH, size = PT3_FLASH_SIZE, file = "flash.bin";
    } else if (addr >= PT3_ADDR_EEPROM) {
        base = PT3_ADDR_EEPROM, size = PT3_EEPROM_SIZE, file = "eeprom.bin";
    }
    uint64_t off = addr - base;
    if (off > size || (uint64_t)outLen > size - off || (uint64_t)inLen > size - off || (!file && outLen))
        return -1;
    int rc = 0;
    pthread_mutex_lock(&dev->lock);
    if (!file) {
        PT3StatsBlock b;
        pt3dev_stats(dev, &b);
        memcpy(in, (uint8_t *)&b + off, inLen);
    } else {
        if (base == PT3_ADDR_FLASH && !dev->flash && (dev->flash = calloc(1, PT3_FLASH_SIZE)) != NULL)
            pt3dev_load(dev, file, dev->flash, PT3_FLASH_SIZE);
        uint8_t *mem = base == PT3_ADDR_FLASH ? dev->flash : dev->eeprom;
        if (!mem) {
            rc = -1;
        } else {
            if (outLen) {
                memcpy(mem + off, out, outLen);
                rc = pt3dev_save(dev, file, out, (long)off, outLen);
            }
            if (inLen)
                memcpy(in, mem + off, inLen);
        }
    }
    pthread_mutex_unlock(&dev->lock);
    return rc;
}

/* Features: the enabled mask lives in the device. */

PT3Features *PT3FeaturesCtor(PT3Features *f) { if (f) f->device = NULL; return f; }

void PT3FeaturesAttach(PT3Features *f, PT3Device *dev) { if (f) f->device = dev; }
void PT3FeaturesDtor(PT3Features *f) { (void)f; }

static PT3Device *fdev(PT3Features *f) { return f ? f->device : NULL; }

void PT3FeaturesEnable(PT3Features *f, uint32_t bit)
{
    PT3Device *d = fdev(f);
    if (d && bit < 32) {
        pthread_mutex_lock(&d->lock);
        d->features |= 1u << bit;
        pthread_mutex_unlock(&d->lock);
    }
}

void PT3FeaturesDisable(PT3Features *f, uint32_t bit)
{
    PT3Device *d = fdev(f);
    if (d && bit < 32) {
        pthread_mutex_lock(&d->lock);
        d->features &= ~(1u << bit);
        pthread_mutex_unlock(&d->lock);
    }
}

bool PT3FeaturesGetEnabled(PT3Features *f, uint32_t *m)
{
    PT3Device *d = fdev(f);
    if (m)
        *m = d ? d->features : 0;
    return d != NULL;
}

void PT3FeaturesGetCapabilities(PT3Features *f, uint32_t *c)
{
    if (c)
        *c = fdev(f) ? 0xFFFFFFFFu : 0;
}

bool PT3FeaturesGetSupported(PT3Features *f, uint32_t *s)
{
    if (s)
        *s = fdev(f) ? 0xFFFFFFFFu : 0;
    return fdev(f) != NULL;
}

void PT3FeaturesSetMode(PT3Features *f, uint8_t mode) { if (fdev(f)) f->device->mode = mode; }
bool PT3FeaturesSetRange(PT3Features *f, uint32_t a, uint32_t b) { (void)a; (void)b; return fdev(f) != NULL; }
bool PT3FeaturesApply(PT3Features *f) { return fdev(f) != NULL; }

/* Version: fixed versions; the serial number follows the tap's index. */

PT3Version *PT3VersionCtor(PT3Version *v) { if (v) v->device = NULL; return v; }

void PT3VersionAttach(PT3Version *v, PT3Device *dev) { if (v) v->device = dev; }

static PT3Device *vdev(PT3Version *v) { return v ? v->device : NULL; }

void PT3VersionGetPTVersions(PT3Version *v, PTVersions *p)
{
    if (vdev(v) && p) {
        p->appMajor = 1;
        p->appMinor = 2;
    }
}

void PT3VersionGetText(PT3Version *v, uint8_t *buf)
{
    PT3Device *d = vdev(v);
    if (!buf)
        return;
    buf[0] = 0;
    if (d)
        snprintf((char *)buf, 128, "SW 1.2  HW 3  FPGA 0x15  SN %d", 1000 + d->index + 1);
}

int PT3VersionGetSoftwareVersion(PT3Version *v, uint8_t *b)
{
    if (!vdev(v) || !b)
        return -1;
    b[0] = 1;
    b[1] = 2;
    return 0;
}

int PT3VersionGetHardwareVersion(PT3Version *v, uint8_t *b)
{
    if (!vdev(v) || !b)
        return -1;
    b[0] = 3;
    return 0;
}

uint8_t PT3VersionGetFPGAFirmwareVersion(PT3Version *v, uint8_t *b)
{
    if (!vdev(v))
        return 0;
    if (b)
        b[0] = 0x15;
    return 0x15;
}

int PT3VersionGetFPGAVerSN(PT3Version *v, uint64_t *sn)
{
    if (!vdev(v) || !sn)
        return -1;
    *sn = 1000 + v->device->index + 1;
    return 0;
}

int PT3VersionGetFPGAVer(PT3Version *v, uint16_t *x)
{
    if (!vdev(v) || !x)
        return -1;
    *x = 0x0015;
    return 0;
}

int PT3VersionGetSFPInfo(PT3Version *v, SFPInfo *info) { (void)v; (void)info; return -1; }   /* no SFP */
