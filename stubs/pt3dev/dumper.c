/* Part of the tap stand-in (see pt3dev.h): PT3DiskDumper, captures to disk. */
#include <stddef.h>
#include "pt3dev.h"

typedef struct { PT3Device *device; void *capture; } PT3DiskDumper;

PT3DiskDumper *PT3DiskDumperCtor(PT3DiskDumper *d)
{
    d->device = NULL;
    d->capture = NULL;
    return d;
}
