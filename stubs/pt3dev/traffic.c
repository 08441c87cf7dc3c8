/* Part of the tap stand-in (pt3dev.h): reads PT3DEV_TRAFFIC and computes the PT3StatsBlock. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "pt3dev.h"

static const char *attr_names[] = { "ipv4", "ipv6", "udp", "tcp", "icmp", "bcast", "mcast", "ucast", "crc" };

/* One line: "port fps size attr..." or "poe V1 I1 V2 I2"; anything else is skipped. */
static void parse_line(PT3Device *dev, char *line)
{
    char *hash = strchr(line, '#');
    if (hash)
        *hash = 0;
    char *tok = strtok(line, " \t\r\n");
    if (!tok)
        return;
    if (strcmp(tok, "poe") == 0) {
        for (int i = 0; i < 4; i++) {
            char *v = strtok(NULL, " \t\r\n");
            dev->poe[i] = v ? atof(v) : 0;
        }
        dev->hasPoe = 1;
        return;
    }
    char *fps = strtok(NULL, " \t\r\n"), *size = strtok(NULL, " \t\r\n");
    int port = atoi(tok);
    if ((port != 1 && port != 2) || !fps || !size || atof(fps) < 0 || atol(size) <= 0)
        return;
    if (dev->nFlows >= PT3_MAX_FLOWS)
        return;
    PT3Flow *f = &dev->flows[dev->nFlows++];
    f->port = port;
    f->fps = atof(fps);
    f->size = (uint32_t)atol(size);
    f->attrs = 0;
    while ((tok = strtok(NULL, " \t\r\n")) != NULL)
        for (unsigned i = 0; i < sizeof attr_names / sizeof attr_names[0]; i++)
            if (strcmp(tok, attr_names[i]) == 0)
                f->attrs |= 1u << i;
}

void pt3dev_flow_addrs(const PT3Flow *f, uint8_t src[16], uint8_t dst[16])
{
    uint8_t peer = (uint8_t)(3 - f->port);
    memset(src, 0, 16);
    memset(dst, 0, 16);
    if (f->attrs & FLOW_IPV6) {
        src[0] = dst[0] = 0xFD, src[15] = (uint8_t)f->port, dst[15] = peer;
        if (f->attrs & (FLOW_BCAST | FLOW_MCAST))
            dst[0] = 0xFF, dst[1] = 0x02, dst[15] = 1;
    } else {
        src[0] = dst[0] = 10, src[3] = (uint8_t)f->port, dst[3] = peer;
        if (f->attrs & FLOW_BCAST)
            memset(dst, 0xFF, 4);
        else if (f->attrs & FLOW_MCAST)
            dst[0] = 224, dst[3] = 1;
    }
}

void pt3dev_traffic_load(PT3Device *dev)
{
    char line[512];
    const char *path = getenv("PT3DEV_TRAFFIC");
    dev->nFlows = 0;
    dev->hasPoe = 0;
    memset(dev->poe, 0, sizeof dev->poe);
    FILE *fp = path && *path ? fopen(path, "r") : NULL;
    if (!fp)
        return;
    while (fgets(line, sizeof line, fp))
        parse_line(dev, line);
    fclose(fp);
}

void pt3dev_stats(PT3Device *dev, PT3StatsBlock *b)
{
    static const uint16_t phy[PT3_N_PHY_REGS] = { 0x1140, 0x796D, 0x0141, 0x0DD1, 0x01E1 };
    double t = pt3dev_elapsed(dev), bw[2] = { 0, 0 };
    memset(b, 0, sizeof *b);
    b->dateMs = (uint64_t)(t * 1000);
    b->linkUp = (uint64_t)(t * 50e6);
    b->features = dev->features;
    b->status = 3;
    memcpy(b->poe, dev->poe, sizeof b->poe);
    for (int p = 0; p < 2; p++)
        memcpy(b->phyRegs[p], phy, sizeof phy);
    for (int i = 0; i < dev->nFlows; i++) {
        PT3Flow *f = &dev->flows[i];
        PT3PortStats *s = &b->ports[f->port - 1];
        uint64_t n = (uint64_t)(f->fps * t);       /* floor: both are >= 0 */
        if (f->size < 64)
            s->lessThan64 += n;
        else if (f->size <= 1518)
            s->between64And1518 += n;
        else
            s->moreThan1518 += n;
        if (f->attrs & FLOW_CRC) {
            s->crcError += n;
            s->totalInvalid += n;
            if (f->size > 1518)
                s->jabber += n;
        } else if (f->size < 64) {
            s->totalInvalid += n;
        } else {
            s->totalValid += n;
        }
        s->bytes += n * f->size;
        bw[f->port - 1] += f->fps * (f->size + 20) * 8 / 1e9 * 100;
    }
    b->ports[0].bwPercent = (float)bw[0];
    b->ports[1].bwPercent = (float)bw[1];
}
