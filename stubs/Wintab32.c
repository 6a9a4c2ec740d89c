/*
 * Wintab32.c : a plain stand-in for the pen tablet driver library Wintab32.dll.
 *
 * A machine without a tablet has no Wintab32.dll.  003_JsDrawControl builds this file with gcc
 * into a shared library named Wintab32.dll beside its output (see JsDrawControl.csproj), where
 * the DllImport of WinTab.cs reaches it under Mono and where JsPenTab.IsValid finds it when the
 * program is started from its own folder.
 *
 * It answers as one tablet with no pen activity: WTInfo gives a default context, WTOpen opens a
 * context (one for each document window), WTPacketsGet returns no packets, WTClose closes it.
 */
#include <string.h>

#define WTI_DEFCONTEXT  3
#define WTI_DEFSYSCTX   4
#define LCNAMELEN       40
#define CXO_SYSTEM      0x0001
#define MAXCTX          64

/* The layout of WinTab.LOGCONTEXT */
typedef struct
{
    unsigned char lcName[LCNAMELEN];
    unsigned int lcOptions, lcStatus, lcLocks, lcMsgBase, lcDevice, lcPktRate;
    unsigned int lcPktData, lcPktMode, lcMoveMask, lcBtnDnMask, lcBtnUpMask;
    int lcInOrgX, lcInOrgY, lcInOrgZ, lcInExtX, lcInExtY, lcInExtZ;
    int lcOutOrgX, lcOutOrgY, lcOutOrgZ, lcOutExtX, lcOutExtY, lcOutExtZ;
    int lcSensX, lcSensY, lcSensZ;
    int lcSysMode, lcSysOrgX, lcSysOrgY, lcSysExtX, lcSysExtY, lcSysSensX, lcSysSensY;
} LOGCONTEXT;

/* Open contexts: handle n is open when _open[n - 1] is set */
static int _open[MAXCTX];

static int IsOpen(unsigned int hCtx)
{
    return 0 < hCtx && hCtx <= MAXCTX && _open[hCtx - 1];
}

/* Default context of the stand-in tablet: 10000 x 10000 units, mapped 1:1 */
unsigned int WTInfo(unsigned int wCategory, unsigned int nIndex, LOGCONTEXT *lpOutput)
{
    if ((wCategory != WTI_DEFCONTEXT && wCategory != WTI_DEFSYSCTX) || nIndex != 0)
        return 0;
    if (lpOutput != NULL)
    {
        memset(lpOutput, 0, sizeof(LOGCONTEXT));
        strcpy((char *)lpOutput->lcName, "Wintab stand-in");
        lpOutput->lcOptions = (wCategory == WTI_DEFSYSCTX) ? CXO_SYSTEM : 0;
        lpOutput->lcPktRate = 100;
        lpOutput->lcInExtX = lpOutput->lcOutExtX = lpOutput->lcSysExtX = 10000;
        lpOutput->lcInExtY = lpOutput->lcOutExtY = lpOutput->lcSysExtY = 10000;
        lpOutput->lcSensX = lpOutput->lcSensY = lpOutput->lcSysSensX = lpOutput->lcSysSensY = 0x10000;
    }
    return sizeof(LOGCONTEXT);
}

/* Opens a context and returns its handle; 0 when no context is given or all are open */
unsigned int WTOpen(void *hWnd, LOGCONTEXT *lpLogCtx, int fEnable)
{
    unsigned int i;
    (void)hWnd;
    (void)fEnable;
    if (lpLogCtx == NULL)
        return 0;
    for (i = 0; i < MAXCTX; i++)
    {
        if (!_open[i])
        {
            _open[i] = 1;
            return i + 1;
        }
    }
    return 0;
}

int WTClose(unsigned int hCtx)
{
    if (!IsOpen(hCtx))
        return 0;
    _open[hCtx - 1] = 0;
    return 1;
}

int WTQueueSizeSet(unsigned int hCtx, int nPkts)
{
    return IsOpen(hCtx) && 0 < nPkts;
}

int WTOverlap(unsigned int hCtx, int fToTop)
{
    (void)fToTop;
    return IsOpen(hCtx);
}

/* No pen activity: no packets are queued */
int WTPacketsGet(unsigned int hCtx, int cMaxPkts, void *lpPkts)
{
    (void)hCtx;
    (void)cMaxPkts;
    (void)lpPkts;
    return 0;
}
