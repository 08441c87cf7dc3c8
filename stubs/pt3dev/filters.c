/* Part of the tap stand-in (pt3dev.h): the filters and simple filters the tap holds and saves. */
#include <stdbool.h>
#include <string.h>
#include "pt3dev.h"

/* A filter and its on flag as a file: the filter's bytes, then u32 on. */
static void load(PT3Device *dev, const char *file, void *filter, long size, uint32_t *on)
{
    uint8_t buf[sizeof(SimpleFilter) + 4] = { 0 };
    pt3dev_load(dev, file, buf, size + 4);
    memcpy(filter, buf, size);
    memcpy(on, buf + size, 4);
}

void pt3dev_filters_load(PT3Device *dev)
{
    load(dev, "filters.bin", &dev->filters, sizeof(Filters), &dev->filtersOn);
    load(dev, "simplefilters.bin", &dev->simpleFilter, sizeof(SimpleFilter), &dev->simpleFilterOn);
}

static PT3Device *dev_of(PT3Features *f) { return f ? f->device : NULL; }

static bool save(PT3Features *f, const char *file, bool simple)
{
    PT3Device *d = dev_of(f);
    if (!d)
        return false;
    uint8_t buf[sizeof(SimpleFilter) + 4];
    long size = simple ? sizeof(SimpleFilter) : sizeof(Filters);
    pthread_mutex_lock(&d->lock);
    memcpy(buf, simple ? (void *)&d->simpleFilter : (void *)&d->filters, size);
    memcpy(buf + size, simple ? &d->simpleFilterOn : &d->filtersOn, 4);
    pthread_mutex_unlock(&d->lock);
    return pt3dev_save(d, file, buf, 0, size + 4) == 0;
}

/* Set copies the filter in and turns it on, Clear turns it off, Get copies it out and says if on. */

bool PT3FeaturesSetFilters(PT3Features *f, Filters *in)
{
    PT3Device *d = dev_of(f);
    if (!d || !in)
        return false;
    pthread_mutex_lock(&d->lock);
    d->filters = *in;
    d->filtersOn = 1;
    pthread_mutex_unlock(&d->lock);
    return true;
}

bool PT3FeaturesClearFilters(PT3Features *f)
{
    PT3Device *d = dev_of(f);
    if (!d)
        return false;
    pthread_mutex_lock(&d->lock);
    d->filtersOn = 0;
    pthread_mutex_unlock(&d->lock);
    return true;
}

bool PT3FeaturesGetFilters(PT3Features *f, Filters *out)
{
    PT3Device *d = dev_of(f);
    if (!d || !out)
        return false;
    pthread_mutex_lock(&d->lock);
    *out = d->filters;
    bool on = d->filtersOn;
    pthread_mutex_unlock(&d->lock);
    return on;
}

bool PT3FeaturesSaveConfigFilters(PT3Features *f) { return save(f, "filters.bin", false); }

bool PT3FeaturesSetSimpleFilters(PT3Features *f, SimpleFilter *in)
{
    PT3Device *d = dev_of(f);
    if (!d || !in)
        return false;
    pthread_mutex_lock(&d->lock);
    d->simpleFilter = *in;
    d->simpleFilterOn = 1;
    pthread_mutex_unlock(&d->lock);
    return true;
}

bool PT3FeaturesClearSimpleFilters(PT3Features *f)
{
    PT3Device *d = dev_of(f);
    if (!d)
        return false;
    pthread_mutex_lock(&d->lock);
    d->simpleFilterOn = 0;
    pthread_mutex_unlock(&d->lock);
    return true;
}

bool PT3FeaturesGetSimpleFilters(PT3Features *f, SimpleFilter *out)
{
    PT3Device *d = dev_of(f);
    if (!d || !out)
        return false;
    pthread_mutex_lock(&d->lock);
    *out = d->simpleFilter;
    bool on = d->simpleFilterOn;
    pthread_mutex_unlock(&d->lock);
    return on;
}

bool PT3FeaturesSaveConfigSimpleFilters(PT3Features *f) { return save(f, "simplefilters.bin", true); }
