/*
 * Stand-in for the native VISA runtime library (visa32): a simulated instrument bus.
 *
 * No instrument hardware or vendor VISA runtime is present on this machine, so this library
 * simulates one bus holding the instruments listed in a small text file. The file is read from the
 * path in the environment variable VISA32_CONF, else from visa32.conf beside this library.
 * Each line reads:   RESOURCE | *IDN? reply | key=value ...
 * with the keys alias, manf, model, slot, mainframe, class, parent, manfname, modelname.
 *
 * Each simulated instrument takes a message when a write ends with END. A message that starts
 * with '*' is parsed as IEEE 488.2 common commands (*IDN?, *STB?, *ESR?, *ESE, *SRE, *OPC, *OPC?,
 * *CLS, *RST, *TST?, *WAI, *TRG) and SYST:ERR?, which reads the error queue where an unknown
 * command queues a command error; any other message is sent back as the instrument's response
 * (loopback), so data written can be read again. The status byte follows 488.2 (MAV, ESB, RQS),
 * and a new request for service calls the handlers installed for VI_EVENT_SERVICE_REQ.
 * Only the entry points the project calls are exported.
 * While the I/O monitor traces, each call is sent to it (see the tracing at the end of this file).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int ViStatus;
typedef unsigned int ViSession;
typedef ViStatus (*ViHndlr)(ViSession vi, unsigned int eventType, unsigned int context, void *userHandle);

#define VI_SUCCESS 0
#define VI_SUCCESS_TERM_CHAR 0x3FFF0005
#define VI_SUCCESS_MAX_CNT 0x3FFF0006
#define VI_WARN_UNKNOWN_STATUS 0x3FFF0085
#define VI_ERROR_INV_OBJECT ((ViStatus)0xBFFF000E)
#define VI_ERROR_RSRC_LOCKED ((ViStatus)0xBFFF000F)
#define VI_ERROR_INV_EXPR ((ViStatus)0xBFFF0010)
#define VI_ERROR_RSRC_NFOUND ((ViStatus)0xBFFF0011)
#define VI_ERROR_INV_RSRC_NAME ((ViStatus)0xBFFF0012)
#define VI_ERROR_TMO ((ViStatus)0xBFFF0015)
#define VI_ERROR_NSUP_ATTR ((ViStatus)0xBFFF001D)
#define VI_ERROR_SESN_NLOCKED ((ViStatus)0xBFFF009C)
#define VI_ERROR_ALLOC ((ViStatus)0xBFFF003C)
#define VI_EVENT_SERVICE_REQ 0x3FFF200B

#define MAX_RSRC 64
#define MAX_SESN 256
#define BUFSZ 65536

typedef struct {
    char name[256], alias[64], idn[256], rclass[16];
    char key[256], host[128], dev[128], serial[128], manfname[64], modelname[64];
    int type, num, pad, sad, la, port, usbintf;
    int manf, model, slot, mainframe, devclass, parent;
    unsigned char in[BUFSZ], out[BUFSZ];
    int inlen, outlen, outpos;
    int esr, ese, sre, rqs, lastsum, ren, lockedby, nerr;
} Rsrc;

enum { S_FREE, S_RM, S_FIND, S_INSTR };
typedef struct {
    int kind; Rsrc *r; ViSession rm;
    int tmo, termchar, termchar_en, send_end;
    int findpos; char expr[256];
    ViHndlr hndlr; void *userHandle; int srq_enabled;
} Sesn;

static Rsrc g_rsrc[MAX_RSRC];
static int g_nrsrc = -1;
static Sesn g_sesn[MAX_SESN + 1];
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

static void upcase(char *s) { for (; *s; s++) *s = (char)toupper((unsigned char)*s); }

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Splits a resource name into its interface type, board number, the "::" fields that follow,
   and its class. Returns the number of address fields or -1 when the name is malformed. */
static int parse_name(const char *name, int *type, int *num, char f[4][128], char *rclass)
{
    static const struct { const char *p; int t; } pre[] = {
        {"GPIB-VXI", 3}, {"GPIB", 1}, {"VXI", 2}, {"ASRL", 4}, {"TCPIP", 6}, {"USB", 7}};
    char buf[256], *p, *tok[8];
    int i, n = 0, len;
    if (strlen(name) >= sizeof buf) return -1;
    strcpy(buf, name);
    for (i = 0; i < 6; i++)
        if (!strncasecmp(buf, pre[i].p, strlen(pre[i].p))) break;
    if (i == 6) return -1;
    *type = pre[i].t;
    p = buf + strlen(pre[i].p);
    *num = 0;
    if (isdigit((unsigned char)*p)) *num = (int)strtol(p, &p, 10);
    if (*p && strncmp(p, "::", 2)) return -1;
    if (*p) {
        for (p += 2;;) {
            char *q = strstr(p, "::");
            tok[n++] = p;
            if (!q) break;
            *q = 0;
            p = q + 2;
            if (n == 8) return -1;
        }
    }
    strcpy(rclass, "INSTR");
    if (n > 0 && (!strcasecmp(tok[n - 1], "INSTR") || !strcasecmp(tok[n - 1], "INTFC") ||
                  !strcasecmp(tok[n - 1], "SOCKET") || !strcasecmp(tok[n - 1], "BACKPLANE") ||
                  !strcasecmp(tok[n - 1], "SERVANT") || !strcasecmp(tok[n - 1], "MEMACC"))) {
        strcpy(rclass, tok[--n]);
        upcase(rclass);
    }
    if (n > 4) return -1;
    for (i = 0; i < n; i++) {
        len = (int)strlen(tok[i]);
        if (len == 0 || len >= 128) return -1;
        strcpy(f[i], tok[i]);
    }
    /* TCPIP INSTR without a device name means the default device inst0. */
    if (*type == 6 && !strcmp(rclass, "INSTR") && n == 1) strcpy(f[n++], "inst0");
    return n;
}

/* The canonical upper-case form used to compare names: GPIB::2 equals GPIB0::2::INSTR. */
static int canon(const char *name, char *out, int *type, int *num, char *rclass)
{
    static const char *pre[] = {"", "GPIB", "VXI", "GPIB-VXI", "ASRL", "", "TCPIP", "USB"};
    char f[4][128];
    int i, n = parse_name(name, type, num, f, rclass);
    if (n < 0) return -1;
    /* USB ids compare by value (0x0957 is 2391), and a missing USB interface number is 0. */
    if (*type == 7 && n >= 2) {
        for (i = 0; i < 2; i++) sprintf(f[i], "0x%04lX", strtol(f[i], NULL, 0));
        if (n == 3) strcpy(f[n++], "0");
    }
    sprintf(out, "%s%d", pre[*type], *num);
    for (i = 0; i < n; i++) { strcat(out, "::"); strcat(out, f[i]); }
    strcat(out, "::"); strcat(out, rclass);
    upcase(out);
    return n;
}

static void load_config(void)
{
    char path[1024], line[1024], f[4][128], c[256];
    const char *env = getenv("VISA32_CONF");
    Dl_info info;
    FILE *fp;
    g_nrsrc = 0;
    if (env && *env) snprintf(path, sizeof path, "%s", env);
    else if (dladdr((void *)load_config, &info) && info.dli_fname && strrchr(info.dli_fname, '/'))
        snprintf(path, sizeof path, "%.*s/visa32.conf",
                 (int)(strrchr(info.dli_fname, '/') - info.dli_fname), info.dli_fname);
    else strcpy(path, "visa32.conf");
    fp = fopen(path, "r");
    if (!fp) return;
    while (fgets(line, sizeof line, fp) && g_nrsrc < MAX_RSRC) {
        Rsrc *r = &g_rsrc[g_nrsrc];
        char *name = trim(line), *idn, *keys, *kv, *save = NULL;
        int n;
        if (!*name || *name == '#') continue;
        idn = strchr(name, '|');
        keys = idn ? strchr(idn + 1, '|') : NULL;
        if (idn) *idn++ = 0;
        if (keys) *keys++ = 0;
        memset(r, 0, sizeof *r);
        name = trim(name);
        n = parse_name(name, &r->type, &r->num, f, r->rclass);
        if (n < 0) continue;
        canon(name, r->key, &r->type, &r->num, c);
        snprintf(r->name, sizeof r->name, "%s", name);
        snprintf(r->idn, sizeof r->idn, "%s", idn ? trim(idn) : "");
        r->sad = -1; r->la = -1; r->slot = -1; r->mainframe = -1;
        if (r->type == 1) { r->pad = n > 0 ? atoi(f[0]) : 0; if (n > 1) r->sad = atoi(f[1]); }
        if (r->type == 2 || r->type == 3) { r->la = n > 0 ? atoi(f[0]) : 0; r->mainframe = 0; }
        if (r->type == 6) {
            snprintf(r->host, sizeof r->host, "%s", n > 0 ? f[0] : "");
            if (!strcmp(r->rclass, "SOCKET")) r->port = n > 1 ? atoi(f[1]) : 0;
            else snprintf(r->dev, sizeof r->dev, "%s", f[1]);
        }
        if (r->type == 7 && n >= 3) {
            r->manf = (int)strtol(f[0], NULL, 0); r->model = (int)strtol(f[1], NULL, 0);
            snprintf(r->serial, sizeof r->serial, "%s", f[2]);
            r->usbintf = n > 3 ? atoi(f[3]) : 0;
        }
        /* The maker and model names default to the first two fields of the identity. */
        sscanf(r->idn, "%63[^,],%63[^,]", r->manfname, r->modelname);
        for (kv = keys ? strtok_r(keys, " \t\r\n", &save) : NULL; kv; kv = strtok_r(NULL, " \t\r\n", &save)) {
            char *v = strchr(kv, '=');
            if (!v) continue;
            *v++ = 0;
            if (!strcmp(kv, "alias")) snprintf(r->alias, sizeof r->alias, "%s", v);
            else if (!strcmp(kv, "manf")) r->manf = (int)strtol(v, NULL, 0);
            else if (!strcmp(kv, "model")) r->model = (int)strtol(v, NULL, 0);
            else if (!strcmp(kv, "slot")) r->slot = atoi(v);
            else if (!strcmp(kv, "mainframe")) r->mainframe = atoi(v);
            else if (!strcmp(kv, "class")) r->devclass = atoi(v);
            else if (!strcmp(kv, "parent")) r->parent = atoi(v);
            else if (!strcmp(kv, "manfname")) snprintf(r->manfname, sizeof r->manfname, "%s", v);
            else if (!strcmp(kv, "modelname")) snprintf(r->modelname, sizeof r->modelname, "%s", v);
        }
        g_nrsrc++;
    }
    fclose(fp);
}

static Rsrc *lookup(const char *name)
{
    char c[256], rc[16];
    int i, t, n;
    for (i = 0; i < g_nrsrc; i++)
        if (g_rsrc[i].alias[0] && !strcasecmp(g_rsrc[i].alias, name)) return &g_rsrc[i];
    if (canon(name, c, &t, &n, rc) < 0) return NULL;
    for (i = 0; i < g_nrsrc; i++)
        if (!strcmp(g_rsrc[i].key, c)) return &g_rsrc[i];
    return NULL;
}

static Sesn *sesn(ViSession vi, int kind)
{
    if (vi == 0 || vi > MAX_SESN || g_sesn[vi].kind == S_FREE) return NULL;
    if (kind != S_FREE && g_sesn[vi].kind != kind) return NULL;
    return &g_sesn[vi];
}

static ViSession new_sesn(int kind)
{
    ViSession i;
    for (i = 1; i <= MAX_SESN; i++)
        if (g_sesn[i].kind == S_FREE) {
            memset(&g_sesn[i], 0, sizeof g_sesn[i]);
            g_sesn[i].kind = kind;
            return i;
        }
    return 0;
}

/* VISA regular expressions: ? any character, [set] with ranges and ^, * and + repeat the item
   before them, \ quotes; the match is case-insensitive and covers the whole name. */
static int item_len(const char *p)
{
    if (*p == '\\' && p[1]) return 2;
    if (*p == '[') { const char *e = strchr(p + 1, ']'); return e ? (int)(e - p) + 1 : 1; }
    return 1;
}

static int item_match(const char *p, int len, char c)
{
    int neg, hit = 0;
    const char *q, *e;
    c = (char)toupper((unsigned char)c);
    if (*p == '?') return c != 0;
    if (*p == '\\' && len == 2) return c == toupper((unsigned char)p[1]);
    if (*p != '[' || len == 1) return c == toupper((unsigned char)*p);
    q = p + 1; e = p + len - 1;
    neg = *q == '^';
    if (neg) q++;
    for (; q < e; q++) {
        if (q + 2 < e && q[1] == '-') {
            if (c >= toupper((unsigned char)q[0]) && c <= toupper((unsigned char)q[2])) hit = 1;
            q += 2;
        } else if (c == toupper((unsigned char)*q)) hit = 1;
    }
    return c && (neg ? !hit : hit);
}

static int rx_match(const char *p, const char *s)
{
    int len;
    if (!*p) return !*s;
    len = item_len(p);
    if (p[len] == '*' || p[len] == '+') {
        const char *t = s;
        if (p[len] == '+') { if (!item_match(p, len, *t)) return 0; t++; }
        for (;;) {
            if (rx_match(p + len + 1, t)) return 1;
            if (!item_match(p, len, *t)) return 0;
            t++;
        }
    }
    return item_match(p, len, *s) && rx_match(p + len, s + 1);
}

static int find_from(Sesn *f, char *desc)
{
    for (; f->findpos < g_nrsrc; f->findpos++)
        if (rx_match(f->expr, g_rsrc[f->findpos].key)) {
            if (desc) strcpy(desc, g_rsrc[f->findpos].name);
            f->findpos++;
            return 1;
        }
    return 0;
}

static ViStatus sim_viOpenDefaultRM(ViSession *vi)
{
    pthread_mutex_lock(&g_lock);
    if (g_nrsrc < 0) load_config();
    *vi = new_sesn(S_RM);
    pthread_mutex_unlock(&g_lock);
    return *vi ? VI_SUCCESS : VI_ERROR_ALLOC;
}

static ViStatus sim_viFindRsrc(ViSession rm, const char *expr, ViSession *list, unsigned int *count, char *desc)
{
    ViStatus st = VI_SUCCESS;
    Sesn *f;
    int n = 0;
    pthread_mutex_lock(&g_lock);
    *list = 0; *count = 0;
    if (!sesn(rm, S_RM)) st = VI_ERROR_INV_OBJECT;
    else if (!expr || strlen(expr) >= sizeof f->expr) st = VI_ERROR_INV_EXPR;
    else if (!(*list = new_sesn(S_FIND))) st = VI_ERROR_ALLOC;
    else {
        f = &g_sesn[*list];
        f->rm = rm;
        strcpy(f->expr, expr);
        while (find_from(f, NULL)) n++;
        f->findpos = 0;
        if (n == 0) { f->kind = S_FREE; *list = 0; st = VI_ERROR_RSRC_NFOUND; }
        else { find_from(f, desc); *count = (unsigned int)n; }
    }
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viFindNext(ViSession list, char *desc)
{
    ViStatus st;
    Sesn *f;
    pthread_mutex_lock(&g_lock);
    f = sesn(list, S_FIND);
    st = !f ? VI_ERROR_INV_OBJECT : find_from(f, desc) ? VI_SUCCESS : VI_ERROR_RSRC_NFOUND;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viParseRsrcEx(ViSession rm, const char *name, unsigned short *type, unsigned short *num,
                       char *rclass, char *expanded, char *alias)
{
    ViStatus st = VI_SUCCESS;
    char c[256], rc[16];
    int t, nr;
    Rsrc *r;
    pthread_mutex_lock(&g_lock);
    r = sesn(rm, S_RM) ? lookup(name) : NULL;
    if (!sesn(rm, S_RM)) st = VI_ERROR_INV_OBJECT;
    else if (r) {
        *type = (unsigned short)r->type; *num = (unsigned short)r->num;
        if (rclass) strcpy(rclass, r->rclass);
        if (expanded) strcpy(expanded, r->name);
        if (alias) strcpy(alias, r->alias);
    } else if (canon(name, c, &t, &nr, rc) >= 0) {
        *type = (unsigned short)t; *num = (unsigned short)nr;
        if (rclass) strcpy(rclass, rc);
        if (expanded) strcpy(expanded, c);
        if (alias) *alias = 0;
    } else st = VI_ERROR_INV_RSRC_NAME;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viParseRsrc(ViSession rm, const char *name, unsigned short *type, unsigned short *num)
{
    return sim_viParseRsrcEx(rm, name, type, num, NULL, NULL, NULL);
}

static ViStatus sim_viOpen(ViSession rm, const char *name, unsigned int mode, unsigned int timeout, ViSession *vi)
{
    ViStatus st = VI_SUCCESS;
    char c[256], rc[16];
    int t, n;
    Rsrc *r;
    (void)timeout;
    pthread_mutex_lock(&g_lock);
    *vi = 0;
    r = lookup(name);
    if (!sesn(rm, S_RM)) st = VI_ERROR_INV_OBJECT;
    else if (!r) st = canon(name, c, &t, &n, rc) < 0 ? VI_ERROR_INV_RSRC_NAME : VI_ERROR_RSRC_NFOUND;
    else if ((mode & 1) && r->lockedby) st = VI_ERROR_RSRC_LOCKED;
    else if (!(*vi = new_sesn(S_INSTR))) st = VI_ERROR_ALLOC;
    else {
        Sesn *s = &g_sesn[*vi];
        s->r = r; s->rm = rm; s->tmo = 2000; s->termchar = '\n'; s->send_end = 1;
        s->termchar_en = r->type == 4 || !strcmp(r->rclass, "SOCKET");
        if (mode & 1) r->lockedby = (int)*vi;
    }
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viClose(ViSession vi)
{
    ViStatus st = VI_SUCCESS;
    Sesn *s;
    int i;
    pthread_mutex_lock(&g_lock);
    s = sesn(vi, S_FREE);
    if (!s) st = VI_ERROR_INV_OBJECT;
    else {
        if (s->r && s->r->lockedby == (int)vi) s->r->lockedby = 0;
        /* Closing the resource manager closes every session opened through it. */
        if (s->kind == S_RM)
            for (i = 1; i <= MAX_SESN; i++)
                if (g_sesn[i].kind != S_FREE && g_sesn[i].rm == vi) {
                    if (g_sesn[i].r && g_sesn[i].r->lockedby == i) g_sesn[i].r->lockedby = 0;
                    g_sesn[i].kind = S_FREE;
                }
        s->kind = S_FREE;
    }
    pthread_mutex_unlock(&g_lock);
    return st;
}

static int status_summary(Rsrc *r)
{
    return (r->outpos < r->outlen ? 0x10 : 0) | ((r->esr & r->ese) ? 0x20 : 0);
}

static void respond(Rsrc *r, const char *text, int len)
{
    if (r->outpos >= r->outlen) r->outpos = r->outlen = 0;
    if (r->outlen + len > BUFSZ) len = BUFSZ - r->outlen;
    memcpy(r->out + r->outlen, text, (size_t)len);
    r->outlen += len;
}

/* Runs one complete message through the simulated instrument. */
static void execute(Rsrc *r)
{
    char msg[1024], reply[1024] = "", *unit, *save = NULL;
    int len = r->inlen;
    r->inlen = 0;
    if (len == 0) return;
    if ((r->in[0] != '*' && strncasecmp((char *)r->in, "SYST:ERR?", 9)) || len >= (int)sizeof msg) {
        respond(r, (char *)r->in, len);
        if (r->in[len - 1] != '\n') respond(r, "\n", 1);
        return;
    }
    memcpy(msg, r->in, (size_t)len);
    msg[len] = 0;
    for (unit = strtok_r(msg, ";\r\n", &save); unit; unit = strtok_r(NULL, ";\r\n", &save)) {
        char cmd[64] = "", arg[64] = "", part[300] = "";
        unit = trim(unit);
        sscanf(unit, "%63s %63s", cmd, arg);
        upcase(cmd);
        if (!strcmp(cmd, "*IDN?")) snprintf(part, sizeof part, "%s", r->idn);
        else if (!strcmp(cmd, "*STB?")) {
            int sum = status_summary(r);
            sprintf(part, "%d", sum | ((sum & r->sre & 0xBF) ? 0x40 : 0));
        }
        else if (!strcmp(cmd, "*ESR?")) { sprintf(part, "%d", r->esr); r->esr = 0; }
        else if (!strcmp(cmd, "*ESE?")) sprintf(part, "%d", r->ese);
        else if (!strcmp(cmd, "*SRE?")) sprintf(part, "%d", r->sre);
        else if (!strcmp(cmd, "*OPC?")) strcpy(part, "1");
        else if (!strcmp(cmd, "*TST?")) strcpy(part, "0");
        else if (!strcmp(cmd, "*ESE")) r->ese = atoi(arg) & 0xFF;
        else if (!strcmp(cmd, "*SRE")) r->sre = atoi(arg) & 0xBF;
        else if (!strcmp(cmd, "*OPC")) r->esr |= 0x01;
        else if (!strcmp(cmd, "*CLS")) { r->esr = 0; r->rqs = 0; r->nerr = 0; }
        else if (!strcmp(cmd, "*RST") || !strcmp(cmd, "*WAI") || !strcmp(cmd, "*TRG")) ;
        else if (!strcmp(cmd, "SYST:ERR?")) { strcpy(part, r->nerr ? "-100,\"Command error\"" : "+0,\"No error\""); if (r->nerr) r->nerr--; }
        else { r->esr |= 0x20; r->nerr++; } /* command error */
        if (part[0]) {
            if (reply[0]) strcat(reply, ";");
            strncat(reply, part, sizeof reply - strlen(reply) - 2);
        }
    }
    if (reply[0]) { strcat(reply, "\n"); respond(r, reply, (int)strlen(reply)); }
}

typedef struct { ViHndlr h; ViSession vi; void *user; } Call;

/* Collects the handlers to call when the instrument newly requests service. */
static int check_srq(Rsrc *r, Call *calls)
{
    int i, n = 0, sum = status_summary(r) & r->sre & 0xBF;
    if (sum && !r->lastsum) {
        r->rqs = 1;
        for (i = 1; i <= MAX_SESN; i++)
            if (g_sesn[i].kind == S_INSTR && g_sesn[i].r == r && g_sesn[i].hndlr && g_sesn[i].srq_enabled) {
                calls[n].h = g_sesn[i].hndlr; calls[n].vi = (ViSession)i; calls[n].user = g_sesn[i].userHandle;
                n++;
            }
    }
    r->lastsum = sum;
    return n;
}

static void run_calls(Call *calls, int n)
{
    int i;
    for (i = 0; i < n; i++) calls[i].h(calls[i].vi, VI_EVENT_SERVICE_REQ, 0, calls[i].user);
}

static ViStatus io_sesn(ViSession vi, Sesn **s)
{
    *s = sesn(vi, S_INSTR);
    if (!*s) return VI_ERROR_INV_OBJECT;
    if ((*s)->r->lockedby && (*s)->r->lockedby != (int)vi) return VI_ERROR_RSRC_LOCKED;
    return VI_SUCCESS;
}

static ViStatus sim_viWrite(ViSession vi, const unsigned char *buf, unsigned int count, unsigned int *ret)
{
    Call calls[MAX_SESN];
    int n = 0;
    Sesn *s;
    ViStatus st;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    if (ret) *ret = 0;
    if (st == VI_SUCCESS) {
        Rsrc *r = s->r;
        if (r->inlen + (int)count > BUFSZ) count = (unsigned int)(BUFSZ - r->inlen);
        memcpy(r->in + r->inlen, buf, count);
        r->inlen += (int)count;
        if (ret) *ret = count;
        if (s->send_end) { execute(r); n = check_srq(r, calls); }
    }
    pthread_mutex_unlock(&g_lock);
    run_calls(calls, n);
    return st;
}

static ViStatus sim_viBufWrite(ViSession vi, const unsigned char *buf, unsigned int count, unsigned int *ret)
{
    return sim_viWrite(vi, buf, count, ret);
}

static ViStatus sim_viRead(ViSession vi, unsigned char *buf, unsigned int count, unsigned int *ret)
{
    Sesn *s;
    ViStatus st;
    unsigned int n = 0;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    if (st == VI_SUCCESS) {
        Rsrc *r = s->r;
        if (r->outpos >= r->outlen) st = VI_ERROR_TMO;
        else {
            st = VI_SUCCESS_MAX_CNT;
            while (n < count && r->outpos < r->outlen) {
                unsigned char c = r->out[r->outpos++];
                buf[n++] = c;
                if (s->termchar_en && c == (unsigned char)s->termchar) { st = VI_SUCCESS_TERM_CHAR; break; }
            }
            if (r->outpos >= r->outlen) { st = VI_SUCCESS; r->outpos = r->outlen = 0; }
            r->lastsum = status_summary(r) & r->sre & 0xBF;
        }
    }
    if (ret) *ret = n;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viReadSTB(ViSession vi, unsigned short *stb)
{
    Sesn *s;
    ViStatus st;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    if (st == VI_SUCCESS) {
        /* A serial poll reports RQS once and clears it. */
        *stb = (unsigned short)(status_summary(s->r) | (s->r->rqs ? 0x40 : 0));
        s->r->rqs = 0;
    }
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viClear(ViSession vi)
{
    Sesn *s;
    ViStatus st;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    if (st == VI_SUCCESS) s->r->inlen = s->r->outlen = s->r->outpos = 0;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viFlush(ViSession vi, unsigned short mask)
{
    Sesn *s;
    ViStatus st;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    /* Flushing the read buffer (VI_READ_BUF or VI_READ_BUF_DISCARD) drops the unread response. */
    if (st == VI_SUCCESS && (mask & 0x05)) s->r->outlen = s->r->outpos = 0;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viAssertTrigger(ViSession vi, unsigned short protocol)
{
    Sesn *s;
    ViStatus st;
    (void)protocol;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viGpibControlREN(ViSession vi, unsigned short mode)
{
    Sesn *s;
    ViStatus st;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    /* Deassert (0) and deassert with go-to-local (2) drop REN; address with GTL (6) keeps it. */
    if (st == VI_SUCCESS && mode != 6) s->r->ren = mode != 0 && mode != 2;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viLock(ViSession vi, unsigned int type, unsigned int timeout, const char *key, char *access)
{
    Sesn *s;
    ViStatus st;
    (void)type; (void)timeout; (void)key;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    if (st == VI_SUCCESS) s->r->lockedby = (int)vi;
    if (access) *access = 0;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viUnlock(ViSession vi)
{
    Sesn *s;
    ViStatus st;
    pthread_mutex_lock(&g_lock);
    st = io_sesn(vi, &s);
    if (st == VI_SUCCESS && s->r->lockedby != (int)vi) st = VI_ERROR_SESN_NLOCKED;
    else if (st == VI_SUCCESS) s->r->lockedby = 0;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viInstallHandler(ViSession vi, unsigned int type, ViHndlr h, void *user)
{
    Sesn *s;
    ViStatus st = VI_SUCCESS;
    pthread_mutex_lock(&g_lock);
    s = sesn(vi, S_INSTR);
    if (!s) st = VI_ERROR_INV_OBJECT;
    else if (type == VI_EVENT_SERVICE_REQ) { s->hndlr = h; s->userHandle = user; }
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viUninstallHandler(ViSession vi, unsigned int type, ViHndlr h, void *user)
{
    Sesn *s;
    ViStatus st = VI_SUCCESS;
    (void)h; (void)user;
    pthread_mutex_lock(&g_lock);
    s = sesn(vi, S_INSTR);
    if (!s) st = VI_ERROR_INV_OBJECT;
    else if (type == VI_EVENT_SERVICE_REQ) s->hndlr = NULL;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus set_event(ViSession vi, unsigned int type, int on)
{
    Sesn *s;
    ViStatus st = VI_SUCCESS;
    pthread_mutex_lock(&g_lock);
    s = sesn(vi, S_INSTR);
    if (!s) st = VI_ERROR_INV_OBJECT;
    else if (type == VI_EVENT_SERVICE_REQ) s->srq_enabled = on;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viEnableEvent(ViSession vi, unsigned int type, unsigned short mech, unsigned int ctx)
{
    (void)mech; (void)ctx;
    return set_event(vi, type, 1);
}

static ViStatus sim_viDisableEvent(ViSession vi, unsigned int type, unsigned short mech)
{
    (void)mech;
    return set_event(vi, type, 0);
}

static ViStatus sim_viDiscardEvents(ViSession vi, unsigned int type, unsigned short mech)
{
    (void)type; (void)mech;
    return sesn(vi, S_INSTR) ? VI_SUCCESS : VI_ERROR_INV_OBJECT;
}

static const char *intf_name(int type)
{
    static const char *n[] = {"", "GPIB", "VXI", "GPIB-VXI", "ASRL", "", "TCPIP", "USB"};
    return type >= 0 && type < 8 ? n[type] : "";
}

/* Kinds of traced values (see the tracing below); viGetAttribute notes which one it gave. */
enum { K_U32, K_I32, K_U16, K_HEX, K_PTR, K_STR, K_BUF, K_ATTR };
static __thread int g_attr_kind;

static ViStatus sim_viGetAttribute(ViSession vi, unsigned int attr, void *value)
{
    Sesn *s;
    Rsrc *r;
    ViStatus st = VI_SUCCESS;
    int u16 = -0x10000, i32 = -0x10000;
    const char *str = NULL;
    char tmp[64];
    pthread_mutex_lock(&g_lock);
    s = sesn(vi, S_INSTR);
    if (!s) { pthread_mutex_unlock(&g_lock); return VI_ERROR_INV_OBJECT; }
    r = s->r;
    switch (attr) {
    case 0xBFFF0001: str = r->rclass; break;                           /* RSRC_CLASS */
    case 0xBFFF0002: str = r->name; break;                             /* RSRC_NAME */
    case 0x3FFF0171: u16 = r->type; break;                             /* INTF_TYPE */
    case 0x3FFF0176: u16 = r->num; break;                              /* INTF_NUM */
    case 0x0FFF802C: sprintf(tmp, "%s%d", intf_name(r->type), r->num); str = tmp; break;
    case 0x3FFF001A: i32 = s->tmo; break;                              /* TMO_VALUE */
    case 0x3FFF0018: u16 = s->termchar; break;                         /* TERMCHAR */
    case 0x3FFF0038: u16 = s->termchar_en; break;                      /* TERMCHAR_EN */
    case 0x3FFF0016: u16 = s->send_end; break;                         /* SEND_END_EN */
    case 0x3FFF0004: i32 = r->lockedby == (int)vi ? 1 : 0; break;      /* RSRC_LOCK_STATE */
    case 0x3FFF00AC: i32 = r->outlen - r->outpos; break;               /* ASRL_AVAIL_NUM */
    case 0x3FFF0172: if (r->type == 1 || r->type == 3) u16 = r->pad; break;
    case 0x3FFF0173: if (r->type == 1 || r->type == 3) u16 = r->sad; break;
    case 0x3FFF0181: if (r->type == 1 || r->type == 7) u16 = r->ren; break; /* REN state */
    case 0x3FFF0070: if (r->type == 2 || r->type == 3) u16 = r->mainframe; break;
    case 0x3FFF00D5: if (r->type == 2 || r->type == 3) u16 = r->la; break;
    case 0x3FFF00E8: if (r->type == 2 || r->type == 3) u16 = r->slot; break;
    case 0x3FFF006C: if (r->type == 2 || r->type == 3) u16 = r->devclass; break;
    case 0x3FFF0101: if (r->type == 3) u16 = r->parent; break;         /* INTF_PARENT_NUM */
    case 0x3FFF00D9: if (r->type == 2 || r->type == 3 || r->type == 7) u16 = r->manf; break;
    case 0x3FFF00DF: if (r->type == 2 || r->type == 3 || r->type == 7) u16 = r->model; break;
    case 0xBFFF0072: if (r->type == 7) str = r->manfname; break;       /* MANF_NAME */
    case 0xBFFF0077: if (r->type == 7) str = r->modelname; break;      /* MODEL_NAME */
    case 0xBFFF0196: if (r->type == 6) str = r->host; break;           /* TCPIP_HOSTNAME */
    case 0xBFFF0195:                                                   /* TCPIP_ADDR */
        if (r->type == 6) str = !strcasecmp(r->host, "LOCALHOST") ? "127.0.0.1" : r->host;
        break;
    case 0xBFFF0199: if (r->type == 6 && !r->port) str = r->dev; break;
    case 0x3FFF0197: if (r->type == 6 && r->port) u16 = r->port; break; /* TCPIP_PORT */
    case 0x0FFF001F: if (r->type == 6 && !r->port) i32 = 2; break;     /* protocol: VXI-11 */
    case 0xBFFF01A0: if (r->type == 7) str = r->serial; break;
    case 0x3FFF01A1: if (r->type == 7) u16 = r->usbintf; break;
    case 0x3FFF019F: if (r->type == 7) u16 = 1; break;                 /* 4882_COMPLIANT */
    }
    if (str) strcpy((char *)value, str);
    else if (u16 != -0x10000) *(unsigned short *)value = (unsigned short)u16;
    else if (i32 != -0x10000) *(int *)value = i32;
    else st = VI_ERROR_NSUP_ATTR;
    g_attr_kind = str ? K_STR : u16 != -0x10000 ? K_U16 : K_I32;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viSetAttribute(ViSession vi, unsigned int attr, unsigned int value)
{
    Sesn *s;
    ViStatus st = VI_SUCCESS;
    pthread_mutex_lock(&g_lock);
    s = sesn(vi, S_INSTR);
    if (!s) st = VI_ERROR_INV_OBJECT;
    else if (attr == 0x3FFF001A) s->tmo = (int)value;
    else if (attr == 0x3FFF0018) s->termchar = (int)(value & 0xFF);
    else if (attr == 0x3FFF0038) s->termchar_en = value != 0;
    else if (attr == 0x3FFF0016) s->send_end = value != 0;
    else st = VI_ERROR_NSUP_ATTR;
    pthread_mutex_unlock(&g_lock);
    return st;
}

static ViStatus sim_viStatusDesc(ViSession vi, ViStatus status, char *desc)
{
    static const struct { ViStatus s; const char *d; } t[] = {
        {VI_SUCCESS, "VI_SUCCESS: Operation completed successfully."},
        {VI_SUCCESS_TERM_CHAR, "VI_SUCCESS_TERM_CHAR: The specified termination character was read."},
        {VI_SUCCESS_MAX_CNT, "VI_SUCCESS_MAX_CNT: The number of bytes read is equal to the input count."},
        {VI_ERROR_INV_OBJECT, "VI_ERROR_INV_OBJECT: The given session or object reference is invalid."},
        {VI_ERROR_RSRC_LOCKED, "VI_ERROR_RSRC_LOCKED: Specified type of lock cannot be obtained or specified operation cannot be performed, because the resource is locked."},
        {VI_ERROR_INV_EXPR, "VI_ERROR_INV_EXPR: Invalid expression specified for search."},
        {VI_ERROR_RSRC_NFOUND, "VI_ERROR_RSRC_NFOUND: Insufficient location information or resource not present in the system."},
        {VI_ERROR_INV_RSRC_NAME, "VI_ERROR_INV_RSRC_NAME: Invalid resource reference specified. Parsing error."},
        {VI_ERROR_TMO, "VI_ERROR_TMO: Timeout expired before operation completed."},
        {VI_ERROR_NSUP_ATTR, "VI_ERROR_NSUP_ATTR: The specified attribute is not defined by the referenced session."},
        {VI_ERROR_SESN_NLOCKED, "VI_ERROR_SESN_NLOCKED: The current session did not have any lock on the resource."},
        {VI_ERROR_ALLOC, "VI_ERROR_ALLOC: Insufficient system resources to perform necessary memory allocation."}};
    size_t i;
    (void)vi;
    for (i = 0; i < sizeof t / sizeof t[0]; i++)
        if (t[i].s == status) { strcpy(desc, t[i].d); return VI_SUCCESS; }
    sprintf(desc, "Unknown status code 0x%08X.", (unsigned int)status);
    return VI_WARN_UNKNOWN_STATUS;
}

/*
 * Tracing, for the I/O monitor. While the monitor traces, its shared trace memory (the file
 * mapping Agilent_Shared_Trace_Memory_{...}, which the kernel32 stand-in keeps in POSIX shared
 * memory of that name) holds the version 20020226 and a set global enable byte. Then each call of
 * the functions below sends an entry event (20) before the simulation above runs and an exit
 * event (21) after it, as a source of the subsystem urn:Agilent/IOLibraries/TraceSystem/TraceEvents
 * in the role "visa32|Agilent VISA". The description is a Method_Enter or Method_Exit element
 * naming the function, the caller's program, process and thread, the session's resource and the
 * time of the call (the monotonic clock in ns, which the kernel32 stand-in's performance counter
 * also reads); the exit adds the elapsed ns. Each parameter is one Parameter element: numbers and
 * strings as Value, buffers as BinHexValue (at most the memory's parameter size limit); out values
 * come in the exit of a call that succeeded.
 * The events go to the event server stand-in (stubs/Ivi.EventServer.Interop) of every process
 * with sinks for the subsystem: each listens on a Unix socket <temporary folder>/IviEventServer/
 * <subsystem, other characters than letters and digits as '_'>/<process id>. An event is one
 * connection carrying its fields, each ended by a NUL: process id, event code, time (ms since
 * 1970), host, subsystem, role, view, description, then the parameters. A socket that refuses
 * the connection is left over from a process that has ended and is removed.
 */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <stdarg.h>
#include <sys/mman.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <sys/time.h>
#include <sys/un.h>
#include <time.h>
#include <unistd.h>

#define TRACE_MEMORY "/Agilent_Shared_Trace_Memory_{924EF5BF-0D81-4b68-8814-362239404D5C}"
#define TRACE_VERSION 20020226
#define TRACE_SUBSYSTEM "urn:Agilent/IOLibraries/TraceSystem/TraceEvents"
#define TRACE_ROLE "visa32|Agilent VISA"

/* The head of the shared trace memory, as the monitor lays it out. */
typedef struct { int version; unsigned char globalEnable, newLayersEnabled; int maxParamSize; } TraceMemory;

enum { P_IN = 1, P_OUT = 2, P_RET = 4 };
typedef struct { const char *name, *type; int dir, kind; const void *val; const unsigned int *len; } Parm;
typedef struct { int on; const char *method; char addr[256]; long long start, t0; Parm *p; int n; ViStatus st; } Trace;
typedef struct { char *p; size_t len, cap; } Buf;

static const volatile TraceMemory *g_tmem;
static pthread_mutex_t g_tlock = PTHREAD_MUTEX_INITIALIZER;

/* True while the monitor's shared trace memory enables tracing; the memory is looked for until
   the monitor has made it. */
static int trace_on(void)
{
    pthread_mutex_lock(&g_tlock);
    if (!g_tmem) {
        struct stat st;
        int fd = shm_open(TRACE_MEMORY, O_RDONLY, 0);
        if (fd >= 0 && fstat(fd, &st) == 0 && st.st_size >= (off_t)sizeof(TraceMemory)) {
            void *m = mmap(NULL, sizeof(TraceMemory), PROT_READ, MAP_SHARED, fd, 0);
            if (m != MAP_FAILED) g_tmem = m;
        }
        if (fd >= 0) close(fd);
    }
    pthread_mutex_unlock(&g_tlock);
    return g_tmem && g_tmem->version == TRACE_VERSION && g_tmem->globalEnable;
}

static long long now_ns(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (long long)ts.tv_sec * 1000000000LL + ts.tv_nsec;
}

static void put(Buf *b, const void *s, size_t n)
{
    if (b->len + n + 1 > b->cap) {
        size_t cap = (b->len + n + 1) * 2;
        char *p = realloc(b->p, cap);
        if (!p) return;
        b->p = p;
        b->cap = cap;
    }
    memcpy(b->p + b->len, s, n);
    b->len += n;
    b->p[b->len] = 0;
}

static void putf(Buf *b, const char *fmt, ...)
{
    char t[512];
    va_list a;
    va_start(a, fmt);
    vsnprintf(t, sizeof t, fmt, a);
    va_end(a);
    put(b, t, strlen(t));
}

static void put_xml(Buf *b, const char *s)
{
    for (; *s; s++) {
        const char *e = *s == '&' ? "&amp;" : *s == '<' ? "&lt;" : *s == '>' ? "&gt;" : *s == '"' ? "&quot;" : NULL;
        put(b, e ? e : s, e ? strlen(e) : 1);
    }
}

/* The caller's program: the first argument that is no option when the program is run by mono. */
static const char *app_name(void)
{
    static char name[256];
    char cmd[4096], *a, *end;
    ssize_t n;
    int fd;
    if (name[0]) return name;
    fd = open("/proc/self/cmdline", O_RDONLY);
    n = fd >= 0 ? read(fd, cmd, sizeof cmd - 1) : -1;
    if (fd >= 0) close(fd);
    if (n <= 0) return "";
    cmd[n] = 0;
    end = cmd + n;
    a = cmd;
    if (!strncmp(strrchr(a, '/') ? strrchr(a, '/') + 1 : a, "mono", 4))
        for (a += strlen(a) + 1; a < end && *a == '-'; a += strlen(a) + 1) ;
    if (a >= end) a = cmd;
    snprintf(name, sizeof name, "%s", strrchr(a, '/') ? strrchr(a, '/') + 1 : a);
    return name;
}

static void put_parm(Buf *b, const Parm *p, int exit, int ok)
{
    int kind = p->kind == K_ATTR ? g_attr_kind : p->kind;
    int show = p->val && (!(p->dir & P_OUT) || (exit && (ok || (p->dir & P_RET))));
    putf(b, "<Parameter Name=\"%s\" RetVal=\"%s\" InParam=\"%s\" OutParam=\"%s\" ParamType=\"%s\">", p->name,
         p->dir & P_RET ? "True" : "False", p->dir & P_IN ? "True" : "False", p->dir & P_OUT ? "True" : "False", p->type);
    if (show && kind == K_BUF) {
        static const char hex[] = "0123456789ABCDEF";
        const unsigned char *d = p->val;
        unsigned int i, n = p->len ? *p->len : 0;
        if (g_tmem->maxParamSize > 0 && n > (unsigned int)g_tmem->maxParamSize) n = (unsigned int)g_tmem->maxParamSize;
        put(b, "<Element BinHexValue=\"", 22);
        for (i = 0; i < n; i++) {
            char h[2] = {hex[d[i] >> 4], hex[d[i] & 15]};
            put(b, h, 2);
        }
        put(b, "\"/>", 3);
    } else if (show) {
        put(b, "<Element Value=\"", 16);
        if (kind == K_STR) put_xml(b, p->val);
        else if (kind == K_U32) putf(b, "%u", *(const unsigned int *)p->val);
        else if (kind == K_I32) putf(b, "%d", *(const int *)p->val);
        else if (kind == K_U16) putf(b, "%u", *(const unsigned short *)p->val);
        else if (kind == K_HEX) putf(b, "0x%08X", *(const unsigned int *)p->val);
        else putf(b, "%p", *(void *const *)p->val);
        put(b, "\"/>", 3);
    }
    put(b, "</Parameter>", 12);
}

/* Sends one event of the call to every process listening to the trace events. */
static void trace_event(Trace *t, int code, long long elapsed)
{
    const char *tmp = getenv("TMPDIR");
    char dir[512], host[256] = "";
    struct sockaddr_un addr;
    struct timeval tv;
    struct dirent *e;
    Buf m = {0};
    DIR *d;
    int i;
    if (!tmp || !*tmp) tmp = getenv("TMP");
    if (!tmp || !*tmp) tmp = getenv("TEMP");
    if (!tmp || !*tmp) tmp = "/tmp";
    snprintf(dir, sizeof dir, "%s/IviEventServer/%s", tmp, TRACE_SUBSYSTEM);
    for (i = (int)strlen(dir) - (int)strlen(TRACE_SUBSYSTEM); dir[i]; i++)
        if (!isalnum((unsigned char)dir[i])) dir[i] = '_';
    d = opendir(dir);
    if (!d) return;
    gettimeofday(&tv, NULL);
    gethostname(host, sizeof host - 1);
    putf(&m, "%d", (int)getpid());
    put(&m, "", 1);
    putf(&m, "%d", code);
    put(&m, "", 1);
    putf(&m, "%lld", (long long)tv.tv_sec * 1000 + tv.tv_usec / 1000);
    put(&m, "", 1);
    put(&m, host, strlen(host) + 1);
    put(&m, TRACE_SUBSYSTEM, sizeof TRACE_SUBSYSTEM);
    put(&m, TRACE_ROLE, sizeof TRACE_ROLE);
    put(&m, "", 1);
    putf(&m, "<%s TraceSource=\"Agilent VISA\" MethodName=\"%s\" Timestamp=\"%lld\" AppName=\"",
         code == 20 ? "Method_Enter" : "Method_Exit", t->method, t->start);
    put_xml(&m, app_name());
    putf(&m, "\" ThreadID=\"%ld\" ProcessID=\"%d\" Address=\"", (long)syscall(SYS_gettid), (int)getpid());
    put_xml(&m, t->addr);
    putf(&m, "\" ParamCount=\"%d\"", t->n);
    if (code == 21) putf(&m, " ElapsedNS=\"%lld\"", elapsed);
    put(&m, "/>", 3);   /* with the NUL that ends the description */
    for (i = 0; i < t->n; i++) {
        put_parm(&m, &t->p[i], code == 21, t->st >= 0);
        put(&m, "", 1);
    }
    while (m.p && (e = readdir(d)) != NULL) {
        size_t sent = 0;
        ssize_t n = 0;
        int fd;
        if (e->d_name[0] == '.') continue;
        memset(&addr, 0, sizeof addr);
        addr.sun_family = AF_UNIX;
        if (snprintf(addr.sun_path, sizeof addr.sun_path, "%s/%s", dir, e->d_name) >= (int)sizeof addr.sun_path) continue;
        fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
        if (fd < 0) break;
        if (connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0) {
            if (errno == ECONNREFUSED) unlink(addr.sun_path);
        } else
            while (sent < m.len && (n = send(fd, m.p + sent, m.len - sent, MSG_NOSIGNAL)) > 0) sent += (size_t)n;
        close(fd);
    }
    closedir(d);
    free(m.p);
}

/* Sends the entry event of a call; the address is the session's resource unless given. */
static void trace_begin(Trace *t, const char *method, ViSession vi, const char *addr, Parm *p, int n)
{
    Sesn *s;
    t->on = trace_on();
    if (!t->on) return;
    t->method = method; t->p = p; t->n = n; t->st = VI_SUCCESS;
    pthread_mutex_lock(&g_lock);
    s = addr ? NULL : sesn(vi, S_INSTR);
    snprintf(t->addr, sizeof t->addr, "%s", addr ? addr : s ? s->r->name : "");
    pthread_mutex_unlock(&g_lock);
    t->start = now_ns();
    trace_event(t, 20, 0);
    t->t0 = now_ns();
}

static void trace_end(Trace *t, ViStatus st)
{
    if (!t->on) return;
    t->st = st;
    trace_event(t, 21, now_ns() - t->t0);
}

/* The body of an exported function: traces the call of the simulation with the parameters
   given, and the status it returns. */
#define TRACED(method, vi, addr, call, ...) \
    { \
        ViStatus st_ = VI_SUCCESS; \
        Parm p_[] = {__VA_ARGS__, {"status", "ViStatus", P_OUT | P_RET, K_I32, &st_, NULL}}; \
        Trace t_; \
        trace_begin(&t_, method, vi, addr, p_, (int)(sizeof p_ / sizeof p_[0])); \
        st_ = call; \
        trace_end(&t_, st_); \
        return st_; \
    }
#define IN(name, type, kind, val) {name, type, P_IN, kind, val, NULL}
#define OUT(name, type, kind, val) {name, type, P_OUT, kind, val, NULL}
#define VI IN("vi", "ViSession", K_U32, &vi)

ViStatus viOpenDefaultRM(ViSession *vi)
TRACED("viOpenDefaultRM", 0, "", sim_viOpenDefaultRM(vi), OUT("sesn", "ViSession", K_U32, vi))

ViStatus viFindRsrc(ViSession rm, const char *expr, ViSession *list, unsigned int *count, char *desc)
TRACED("viFindRsrc", rm, "", sim_viFindRsrc(rm, expr, list, count, desc), IN("sesn", "ViSession", K_U32, &rm),
       IN("expr", "ViString", K_STR, expr), OUT("findList", "ViFindList", K_U32, list),
       OUT("retCnt", "ViUInt32", K_U32, count), OUT("instrDesc", "ViString", K_STR, desc))

ViStatus viFindNext(ViSession list, char *desc)
TRACED("viFindNext", list, "", sim_viFindNext(list, desc), IN("findList", "ViFindList", K_U32, &list),
       OUT("instrDesc", "ViString", K_STR, desc))

ViStatus viParseRsrcEx(ViSession rm, const char *name, unsigned short *type, unsigned short *num,
                       char *rclass, char *expanded, char *alias)
TRACED("viParseRsrcEx", rm, name, sim_viParseRsrcEx(rm, name, type, num, rclass, expanded, alias),
       IN("sesn", "ViSession", K_U32, &rm), IN("rsrcName", "ViRsrc", K_STR, name),
       OUT("intfType", "ViUInt16", K_U16, type), OUT("intfNum", "ViUInt16", K_U16, num),
       OUT("rsrcClass", "ViString", K_STR, rclass), OUT("expandedUnaliasedName", "ViString", K_STR, expanded),
       OUT("aliasIfExists", "ViString", K_STR, alias))

ViStatus viParseRsrc(ViSession rm, const char *name, unsigned short *type, unsigned short *num)
TRACED("viParseRsrc", rm, name, sim_viParseRsrc(rm, name, type, num), IN("sesn", "ViSession", K_U32, &rm),
       IN("rsrcName", "ViRsrc", K_STR, name), OUT("intfType", "ViUInt16", K_U16, type),
       OUT("intfNum", "ViUInt16", K_U16, num))

ViStatus viOpen(ViSession rm, const char *name, unsigned int mode, unsigned int timeout, ViSession *vi)
TRACED("viOpen", rm, name, sim_viOpen(rm, name, mode, timeout, vi), IN("sesn", "ViSession", K_U32, &rm),
       IN("rsrcName", "ViRsrc", K_STR, name), IN("accessMode", "ViAccessMode", K_U32, &mode),
       IN("openTimeout", "ViUInt32", K_U32, &timeout), OUT("vi", "ViSession", K_U32, vi))

ViStatus viClose(ViSession vi)
TRACED("viClose", vi, NULL, sim_viClose(vi), VI)

ViStatus viWrite(ViSession vi, const unsigned char *buf, unsigned int count, unsigned int *ret)
TRACED("viWrite", vi, NULL, sim_viWrite(vi, buf, count, ret), VI, {"buf", "array_byte", P_IN, K_BUF, buf, &count},
       IN("count", "ViUInt32", K_U32, &count), OUT("retCount", "ViUInt32", K_U32, ret))

ViStatus viBufWrite(ViSession vi, const unsigned char *buf, unsigned int count, unsigned int *ret)
TRACED("viBufWrite", vi, NULL, sim_viBufWrite(vi, buf, count, ret), VI, {"buf", "array_byte", P_IN, K_BUF, buf, &count},
       IN("count", "ViUInt32", K_U32, &count), OUT("retCount", "ViUInt32", K_U32, ret))

ViStatus viRead(ViSession vi, unsigned char *buf, unsigned int count, unsigned int *ret)
TRACED("viRead", vi, NULL, sim_viRead(vi, buf, count, ret), VI, {"buf", "array_byte", P_OUT, K_BUF, buf, ret},
       IN("count", "ViUInt32", K_U32, &count), OUT("retCount", "ViUInt32", K_U32, ret))

ViStatus viReadSTB(ViSession vi, unsigned short *stb)
TRACED("viReadSTB", vi, NULL, sim_viReadSTB(vi, stb), VI, OUT("statusByte", "ViUInt16", K_U16, stb))

ViStatus viClear(ViSession vi)
TRACED("viClear", vi, NULL, sim_viClear(vi), VI)

ViStatus viFlush(ViSession vi, unsigned short mask)
TRACED("viFlush", vi, NULL, sim_viFlush(vi, mask), VI, IN("mask", "ViUInt16", K_U16, &mask))

ViStatus viAssertTrigger(ViSession vi, unsigned short protocol)
TRACED("viAssertTrigger", vi, NULL, sim_viAssertTrigger(vi, protocol), VI, IN("protocol", "ViUInt16", K_U16, &protocol))

ViStatus viGpibControlREN(ViSession vi, unsigned short mode)
TRACED("viGpibControlREN", vi, NULL, sim_viGpibControlREN(vi, mode), VI, IN("mode", "ViUInt16", K_U16, &mode))

ViStatus viLock(ViSession vi, unsigned int type, unsigned int timeout, const char *key, char *access)
TRACED("viLock", vi, NULL, sim_viLock(vi, type, timeout, key, access), VI, IN("lockType", "ViAccessMode", K_U32, &type),
       IN("timeout", "ViUInt32", K_U32, &timeout), IN("requestedKey", "ViKeyId", K_STR, key),
       OUT("accessKey", "ViKeyId", K_STR, access))

ViStatus viUnlock(ViSession vi)
TRACED("viUnlock", vi, NULL, sim_viUnlock(vi), VI)

ViStatus viInstallHandler(ViSession vi, unsigned int type, ViHndlr h, void *user)
TRACED("viInstallHandler", vi, NULL, sim_viInstallHandler(vi, type, h, user), VI,
       IN("eventType", "ViEventType", K_HEX, &type), IN("handler", "ViHndlr", K_PTR, &h), IN("userHandle", "ViAddr", K_PTR, &user))

ViStatus viUninstallHandler(ViSession vi, unsigned int type, ViHndlr h, void *user)
TRACED("viUninstallHandler", vi, NULL, sim_viUninstallHandler(vi, type, h, user), VI,
       IN("eventType", "ViEventType", K_HEX, &type), IN("handler", "ViHndlr", K_PTR, &h), IN("userHandle", "ViAddr", K_PTR, &user))

ViStatus viEnableEvent(ViSession vi, unsigned int type, unsigned short mech, unsigned int ctx)
TRACED("viEnableEvent", vi, NULL, sim_viEnableEvent(vi, type, mech, ctx), VI, IN("eventType", "ViEventType", K_HEX, &type),
       IN("mechanism", "ViUInt16", K_U16, &mech), IN("context", "ViEventFilter", K_U32, &ctx))

ViStatus viDisableEvent(ViSession vi, unsigned int type, unsigned short mech)
TRACED("viDisableEvent", vi, NULL, sim_viDisableEvent(vi, type, mech), VI, IN("eventType", "ViEventType", K_HEX, &type),
       IN("mechanism", "ViUInt16", K_U16, &mech))

ViStatus viDiscardEvents(ViSession vi, unsigned int type, unsigned short mech)
TRACED("viDiscardEvents", vi, NULL, sim_viDiscardEvents(vi, type, mech), VI, IN("eventType", "ViEventType", K_HEX, &type),
       IN("mechanism", "ViUInt16", K_U16, &mech))

ViStatus viGetAttribute(ViSession vi, unsigned int attr, void *value)
TRACED("viGetAttribute", vi, NULL, sim_viGetAttribute(vi, attr, value), VI, IN("attribute", "ViAttr", K_HEX, &attr),
       OUT("attrState", "ViAttrState", K_ATTR, value))

ViStatus viSetAttribute(ViSession vi, unsigned int attr, unsigned int value)
TRACED("viSetAttribute", vi, NULL, sim_viSetAttribute(vi, attr, value), VI, IN("attribute", "ViAttr", K_HEX, &attr),
       IN("attrState", "ViAttrState", K_U32, &value))

ViStatus viStatusDesc(ViSession vi, ViStatus status, char *desc)
TRACED("viStatusDesc", vi, NULL, sim_viStatusDesc(vi, status, desc), VI, IN("statusCode", "ViStatus", K_I32, &status),
       OUT("desc", "ViString", K_STR, desc))
