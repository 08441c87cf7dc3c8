/* Part of the tap stand-in (pt3dev.h): the V2 counters, the flow frames that match each rule. */
#include <string.h>
#include "pt3dev.h"

enum { RULE_MUST_NOT = 0, RULE_MUST = 1, RULE_DONT_CARE = 2 };

typedef struct {
    int32_t ipv4, ipv6, bcast, ucast, mcast, icmp, udp, tcp, crcOk;
    uint8_t ipv4Addr[4], ipv4Mask[4], ipv6Addr[16], ipv6Mask[16];
    int32_t sizeMode;
    uint32_t size, ports;
    int32_t bytes;
} CounterV2;
_Static_assert(sizeof(CounterV2) == 92, "layout in pt3dev.h");

typedef struct { uint64_t *counters; CounterV2 *rules; } CounterV2Native;

static int tri(int32_t rule, int has)
{
    return rule == RULE_DONT_CARE || (rule == RULE_MUST) == (has != 0);
}

/* The flow's address ip equals the rule's addr under its mask. */
static int addr_ok(const uint8_t *addr, const uint8_t *mask, const uint8_t *ip, int len)
{
    for (int i = 0; i < len; i++)
        if ((addr[i] ^ ip[i]) & mask[i])
            return 0;
    return 1;
}

static int match(const CounterV2 *r, const PT3Flow *f)
{
    uint32_t a = f->attrs;
    if (!(r->ports & (1u << (f->port - 1))))
        return 0;
    if (!tri(r->ipv4, a & FLOW_IPV4) || !tri(r->ipv6, a & FLOW_IPV6) || !tri(r->bcast, a & FLOW_BCAST)
        || !tri(r->ucast, a & FLOW_UCAST) || !tri(r->mcast, a & FLOW_MCAST) || !tri(r->icmp, a & FLOW_ICMP)
        || !tri(r->udp, a & FLOW_UDP) || !tri(r->tcp, a & FLOW_TCP) || !tri(r->crcOk, !(a & FLOW_CRC)))
        return 0;
    if ((r->sizeMode == 1 && f->size <= r->size) || (r->sizeMode == 2 && f->size >= r->size)
        || (r->sizeMode == 3 && f->size != r->size))
        return 0;
    uint8_t src[16], dst[16];
    pt3dev_flow_addrs(f, src, dst);
    if ((a & FLOW_IPV4) && !addr_ok(r->ipv4Addr, r->ipv4Mask, src, 4) && !addr_ok(r->ipv4Addr, r->ipv4Mask, dst, 4))
        return 0;
    return !(a & FLOW_IPV6) || addr_ok(r->ipv6Addr, r->ipv6Mask, src, 16) || addr_ok(r->ipv6Addr, r->ipv6Mask, dst, 16);
}

int PT3VersionGetCounters(PT3Version *v, CounterV2Native n)
{
    PT3Device *dev = v ? v->device : NULL;
    if (!dev || !n.counters || !n.rules)
        return -1;
    pthread_mutex_lock(&dev->lock);
    double t = pt3dev_elapsed(dev);
    memset(n.counters, 0, 17 * sizeof *n.counters);
    for (int i = 0; i < 16; i++)
        for (int j = 0; j < dev->nFlows; j++) {
            const PT3Flow *f = &dev->flows[j];
            uint64_t frames = (uint64_t)(f->fps * t);      /* floor: both are >= 0 */
            if (match(&n.rules[i], f))
                n.counters[i] += n.rules[i].bytes ? frames * f->size : frames;
        }
    pthread_mutex_unlock(&dev->lock);
    return 0;
}
