/* Stand-in for the three kernel32 calls that Jalmenex.BinaryVisualizationFormat.Native makes to load the
   device maker's DLLs; under Mono the program's .config maps them here (dllmap). */
#include <dlfcn.h>
#include <errno.h>
#include <stddef.h>

void *LoadLibrary(const char *path)
{
    void *handle = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    if (handle == NULL)
        errno = ENOENT;
    return handle;
}

void *GetProcAddress(void *module, const char *name)
{
    return dlsym(module, name);
}

int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}
