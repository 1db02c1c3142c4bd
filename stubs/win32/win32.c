/*
 * Stand-in for the few calls of Windows' user32.dll and kernel32.dll that the plug-in and the
 * Zusi stand-in use, so that they run on Linux under Mono (mapped in by dllmap.config).
 * Not Windows: one message queue per thread id, and WH_GETMESSAGE hooks that PeekMessageA
 * calls with each message it hands out. Nothing else of user32 is here.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>

#define WH_GETMESSAGE 3
#define PM_REMOVE 1
#define MAX_HOOKS 16
#define MAX_MESSAGES 256

/* MSG: hwnd, message, wParam, lParam each in a pointer-sized slot, then time and pt */
typedef struct
{
    void *hwnd;
    uintptr_t message;
    uintptr_t wParam;
    intptr_t lParam;
    uint32_t time;
    int32_t x;
    int32_t y;
} MSG;

typedef int (*GetMsgProc)(int nCode, int wParam, void *lParam);

static struct { GetMsgProc proc; uint32_t thread; } hooks[MAX_HOOKS];
static struct { uint32_t thread; MSG msg; } queue[MAX_MESSAGES];
static int queued = 0;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

void *SetWindowsHookExA(int idHook, void *lpfn, void *hMod, uint32_t dwThreadId)
{
    void *handle = NULL;
    if (idHook != WH_GETMESSAGE || lpfn == NULL)
    {
        return NULL;
    }
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOOKS && handle == NULL; i++)
    {
        if (hooks[i].proc == NULL)
        {
            hooks[i].proc = (GetMsgProc)lpfn;
            hooks[i].thread = dwThreadId;
            handle = (void *)(intptr_t)(i + 1);
        }
    }
    pthread_mutex_unlock(&lock);
    return handle;
}

int UnhookWindowsHookEx(void *hhk)
{
    intptr_t i = (intptr_t)hhk - 1;
    int done = 0;
    pthread_mutex_lock(&lock);
    if (i >= 0 && i < MAX_HOOKS && hooks[i].proc != NULL)
    {
        hooks[i].proc = NULL;
        done = 1;
    }
    pthread_mutex_unlock(&lock);
    return done;
}

/* PeekMessageA calls every hook of the thread itself, so there is no next hook to call */
int CallNextHookEx(void *hhk, int nCode, int wParam, void *lParam)
{
    return 0;
}

int PostThreadMessageA(uint32_t idThread, uint32_t msg, uintptr_t wParam, intptr_t lParam)
{
    int done = 0;
    pthread_mutex_lock(&lock);
    if (queued < MAX_MESSAGES)
    {
        memset(&queue[queued], 0, sizeof(queue[queued]));
        queue[queued].thread = idThread;
        queue[queued].msg.message = msg;
        queue[queued].msg.wParam = wParam;
        queue[queued].msg.lParam = lParam;
        queue[queued].msg.time = (uint32_t)(clock() * 1000 / CLOCKS_PER_SEC);
        queued++;
        done = 1;
    }
    pthread_mutex_unlock(&lock);
    return done;
}

int PeekMessageA(MSG *lpMsg, void *hWnd, uint32_t wMsgFilterMin, uint32_t wMsgFilterMax, uint32_t wRemoveMsg)
{
    uint32_t self = GetCurrentThreadId();
    GetMsgProc procs[MAX_HOOKS];
    int found = -1, anzahl = 0;
    MSG msg;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < queued && found < 0; i++)
    {
        uint32_t m = (uint32_t)queue[i].msg.message;
        if (queue[i].thread == self && (wMsgFilterMax == 0 || (m >= wMsgFilterMin && m <= wMsgFilterMax)))
        {
            found = i;
        }
    }
    if (found >= 0)
    {
        msg = queue[found].msg;
        if (wRemoveMsg & PM_REMOVE)
        {
            memmove(&queue[found], &queue[found + 1], (queued - found - 1) * sizeof(queue[0]));
            queued--;
        }
        for (int i = 0; i < MAX_HOOKS; i++)
        {
            if (hooks[i].proc != NULL && hooks[i].thread == self)
            {
                procs[anzahl++] = hooks[i].proc;
            }
        }
    }
    pthread_mutex_unlock(&lock);
    if (found < 0)
    {
        return 0;
    }
    for (int i = 0; i < anzahl; i++)
    {
        procs[i](0, (int)wRemoveMsg, &msg);
    }
    *lpMsg = msg;
    return 1;
}
