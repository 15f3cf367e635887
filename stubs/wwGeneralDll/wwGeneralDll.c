/* Stand-in for the direct label printer's native libraries wwGeneralDll.dll and brimeraComm.dll (NODriverPrint.cs).
 * Built twice, as libwwGeneralDll.so and libbrimeraComm.so; each exports every function.
 * WW_CONNECT_TYPE: connection type reported (unset: 0, no printer, so printing goes to the system's printer).
 * WW_LOG: call log (default wwGeneralDll.log); WW_OUTPUT_DIR: printed bitmaps (default ww_output);
 * WW_PRINT_RESULT: brimeraLabePrint's answer (default 0). */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static int printed;

static const char *env(const char *name, const char *def)
{
    const char *v = getenv(name);
    return v && *v ? v : def;
}

static int logcall(int ret, const char *fmt, ...)
{
    FILE *f = fopen(env("WW_LOG", "wwGeneralDll.log"), "a");
    va_list ap;
    if (!f)
        return ret;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fprintf(f, " = %d\n", ret);
    fclose(f);
    return ret;
}

static int copyfile(const char *src, const char *dst)
{
    char buf[65536];
    size_t n;
    FILE *in = fopen(src, "rb"), *out = in ? fopen(dst, "wb") : NULL;
    if (out)
        while ((n = fread(buf, 1, sizeof buf, in)) > 0)
            fwrite(buf, 1, n, out);
    if (in)
        fclose(in);
    return out && fclose(out) == 0 ? 0 : -1;
}

int getConnectType(void)
{
    return logcall(atoi(env("WW_CONNECT_TYPE", "0")), "getConnectType()");
}

/* 2: 300 dpi heads; 1: 203 dpi. */
int getDots(int connType)
{
    int dots = connType == 2 || connType == 6 || connType == 8 || connType == 10 || connType == 11 ? 2 : 1;
    return logcall(dots, "getDots(%d)", connType);
}

int brimeraLabePrint(int type, int filecount, const char *path, int hd, int count, int cutmodel)
{
    const char *dir = env("WW_OUTPUT_DIR", "ww_output"), *base = path ? path : "", *p;
    char dst[4096];
    int ret = atoi(env("WW_PRINT_RESULT", "0"));
    for (p = base; *p; p++)
        if (*p == '/' || *p == '\\')
            base = p + 1;
    mkdir(dir, 0777);
    do
        snprintf(dst, sizeof dst, "%s/%04d_%s", dir, ++printed, base);
    while (access(dst, F_OK) == 0);
    return logcall(ret, "brimeraLabePrint(%d, %d, %s, %d, %d, %d) -> %s%s", type, filecount, path ? path : "(null)",
        hd, count, cutmodel, dst, copyfile(path ? path : "", dst) ? " (copy failed)" : "");
}

int OpenPortW(int connettype) { return logcall(0, "OpenPortW(%d)", connettype); }
int ClosePort(void) { return logcall(0, "ClosePort()"); }
int setNfcContent(const char *rfidString) { return logcall(0, "setNfcContent(%s)", rfidString ? rfidString : "(null)"); }
int setCutterDeviation(int cutterDeviation) { return logcall(0, "setCutterDeviation(%d)", cutterDeviation); }
int setLableOfGapOrBlack(int testMode) { return logcall(0, "setLableOfGapOrBlack(%d)", testMode); }
int setCurrentInd(int pageIndex) { return logcall(0, "setCurrentInd(%d)", pageIndex); }
int setP1200Blackness(unsigned blackness) { return logcall(0, "setP1200Blackness(%u)", blackness); }
