/* Stands in for the PKCS#11 modules DLL\Av337CryptokiD.dll and DLL\AvSW1CryptokiD.dll (one build
   per module, -DMODULE=name): C_GetSlotInfo and C_GetTokenInfo over the software-token folders that
   the DsLib stand-in uses (DSLIB_TOKEN_DIR, else Tokens next to this library; a folder per slot). */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#define STR_(x) #x
#define STR(x) STR_(x)

typedef struct { unsigned char slotDescription[64], manufacturerID[32]; unsigned int flags; unsigned short hw, fw; } CK_SLOT_INFO;
typedef struct { unsigned char label[32]; } CK_TOKEN_INFO;

static int is_slot(const struct dirent *d) { return d->d_type == DT_DIR && d->d_name[0] != '.'; }
static int by_name(const struct dirent **a, const struct dirent **b) { return strcmp((*a)->d_name, (*b)->d_name); }
static void pad(unsigned char *dst, size_t n, const char *s) { size_t l = strlen(s); memset(dst, ' ', n); memcpy(dst, s, l < n ? l : n); }

/* Copies the name of slot id into name; returns 0, or 3 (CKR_SLOT_ID_INVALID). */
static unsigned long slot_name(unsigned long id, char *name, size_t n)
{
    char dir[4096], self[4096];
    const char *root = getenv("DSLIB_TOKEN_DIR");
    Dl_info di;
    if (root && *root) snprintf(dir, sizeof dir, "%s/%s", root, STR(MODULE));
    else { dladdr((void *)slot_name, &di); snprintf(self, sizeof self, "%s", di.dli_fname); snprintf(dir, sizeof dir, "%s/Tokens/%s", dirname(self), STR(MODULE)); }
    struct dirent **list;
    int cnt = scandir(dir, &list, is_slot, by_name);
    unsigned long rv = 3;
    for (int i = 0; i < cnt; i++) {
        if ((unsigned long)i == id) { snprintf(name, n, "%s", list[i]->d_name); rv = 0; }
        free(list[i]);
    }
    if (cnt >= 0) free(list);
    return rv;
}

unsigned long C_GetSlotInfo(unsigned long id, CK_SLOT_INFO *info)
{
    char name[256];
    unsigned long rv = slot_name(id, name, sizeof name);
    if (rv) return rv;
    pad(info->slotDescription, 64, name);
    pad(info->manufacturerID, 32, "DsLib software token");
    info->flags = 1; /* CKF_TOKEN_PRESENT */
    info->hw = info->fw = 0;
    return 0;
}

unsigned long C_GetTokenInfo(unsigned long id, CK_TOKEN_INFO *info)
{
    char name[256];
    unsigned long rv = slot_name(id, name, sizeof name);
    if (!rv) pad(info->label, 32, name);
    return rv;
}
