/*
 * Stand-in for Windows' kernel32 INI functions (GetPrivateProfileString,
 * WritePrivateProfileString, GetPrivateProfileSectionNames) as IniFile calls them.
 * Built with gcc into libkernel32.so by IniFile's project; Mono finds it through the dllmap in
 * Draravo.Repositories.Fendafen.dll.config.
 * Like Windows: '\' is a path separator, file, section and key names are matched without regard
 * to case, a missing file, section or key gives the default, a write creates the file (but not
 * its folder), a NULL value deletes the key and a NULL key deletes the section.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* Turns '\' into '/' and resolves every existing part of the path without regard to case. */
static void resolve_path(const char *in, char *out, size_t size)
{
    char work[4096];
    struct stat st;
    size_t len = 0;
    char *part, *save = NULL;

    snprintf(work, sizeof work, "%s", in);
    for (char *p = work; *p; p++)
        if (*p == '\\')
            *p = '/';
    out[0] = '\0';
    if (work[0] == '/')
        len = snprintf(out, size, "/");
    for (part = strtok_r(work, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
        char candidate[4096];
        snprintf(candidate, sizeof candidate, "%s%s", out, part);
        if (stat(candidate, &st) != 0) {
            DIR *dir = opendir(len ? out : ".");
            struct dirent *entry;
            while (dir && (entry = readdir(dir)) != NULL) {
                if (strcasecmp(entry->d_name, part) == 0) {
                    part = entry->d_name;
                    break;
                }
            }
            len = snprintf(out + len, size - len, "%s/", part) + len;
            if (dir)
                closedir(dir);
        } else {
            len = snprintf(out + len, size - len, "%s/", part) + len;
        }
    }
    if (len > 1 && out[len - 1] == '/')
        out[len - 1] = '\0';
}

/* The file's lines without their line ends; NULL when the file cannot be read. */
static char **read_lines(const char *path, int *count)
{
    FILE *f = fopen(path, "rb");
    char **lines = NULL;
    char *text, *line;
    long n;

    *count = 0;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = calloc(n + 2, 1);
    n = fread(text, 1, n, f);
    fclose(f);
    /* lines[-1] keeps the text for free_lines. */
    lines = calloc(n + 3, sizeof *lines);
    *lines++ = text;
    for (char *p = text; p <= text + n; ) {
        char *end = strchr(p, '\n');
        if (end)
            *end = '\0';
        line = p;
        if (*line || end) {
            size_t l = strlen(line);
            if (l && line[l - 1] == '\r')
                line[l - 1] = '\0';
            lines[(*count)++] = line;
        }
        if (!end)
            break;
        p = end + 1;
    }
    return lines;
}

static void free_lines(char **lines)
{
    if (lines) {
        free(lines[-1]);
        free(lines - 1);
    }
}

/* Copies s without surrounding blanks into out. */
static void trim(const char *s, size_t n, char *out, size_t size)
{
    while (n && isspace((unsigned char) *s)) { s++; n--; }
    while (n && isspace((unsigned char) s[n - 1])) n--;
    if (n >= size)
        n = size - 1;
    memcpy(out, s, n);
    out[n] = '\0';
}

/* The section's name when the line is a section header, else NULL. */
static const char *section_of(const char *line, char *name, size_t size)
{
    const char *start = line, *end;
    while (isspace((unsigned char) *start))
        start++;
    if (*start != '[' || (end = strchr(start, ']')) == NULL)
        return NULL;
    trim(start + 1, end - start - 1, name, size);
    return name;
}

/* The key of a key=value line, with its value, else 0. */
static int key_of(const char *line, char *key, size_t ksize, char *value, size_t vsize)
{
    const char *eq = strchr(line, '=');
    if (!eq)
        return 0;
    trim(line, eq - line, key, ksize);
    trim(eq + 1, strlen(eq + 1), value, vsize);
    size_t l = strlen(value);
    if (l >= 2 && (value[0] == '"' || value[0] == '\'') && value[l - 1] == value[0]) {
        memmove(value, value + 1, l - 2);
        value[l - 2] = '\0';
    }
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char path[4096], name[1024], k[1024], v[4096];
    const char *found = def ? def : "";
    int count, in_section = 0;
    char **lines;

    resolve_path(file, path, sizeof path);
    lines = read_lines(path, &count);
    for (int i = 0; i < count; i++) {
        if (section_of(lines[i], name, sizeof name))
            in_section = strcasecmp(name, section) == 0;
        else if (in_section && key_of(lines[i], k, sizeof k, v, sizeof v) && strcasecmp(k, key) == 0) {
            found = v;
            break;
        }
    }
    if (size <= 0) {
        free_lines(lines);
        return 0;
    }
    snprintf(ret, size, "%s", found);
    free_lines(lines);
    return (int) strlen(ret);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value,
                              const char *file)
{
    char path[4096], name[1024], k[1024], v[4096];
    int count, in_section = 0, section_found = 0, written = 0, last_in_section = -1;
    char **lines;
    FILE *f;

    resolve_path(file, path, sizeof path);
    lines = read_lines(path, &count);
    /* Where the section's last key line is, to add a new key after it. */
    for (int i = 0; i < count; i++) {
        if (section_of(lines[i], name, sizeof name))
            in_section = strcasecmp(name, section) == 0;
        else if (in_section && lines[i][strspn(lines[i], " \t")] != '\0')
            last_in_section = i;
        if (in_section && !section_found) {
            section_found = 1;
            last_in_section = i;
        }
    }
    f = fopen(path, "wb");
    if (!f) {
        free_lines(lines);
        return 0;
    }
    in_section = 0;
    for (int i = 0; i < count; i++) {
        if (section_of(lines[i], name, sizeof name))
            in_section = strcasecmp(name, section) == 0;
        if (in_section && key == NULL)
            continue;
        if (in_section && key_of(lines[i], k, sizeof k, v, sizeof v) && strcasecmp(k, key) == 0) {
            if (value && !written)
                fprintf(f, "%s=%s\r\n", key, value);
            written = 1;
            continue;
        }
        fprintf(f, "%s\r\n", lines[i]);
        if (i == last_in_section && key && value && !written) {
            fprintf(f, "%s=%s\r\n", key, value);
            written = 1;
        }
    }
    if (!section_found && key && value)
        fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    fclose(f);
    free_lines(lines);
    return 1;
}

unsigned int GetPrivateProfileSectionNames(char *buffer, unsigned int size, const char *file)
{
    char path[4096], name[1024];
    unsigned int used = 0;
    int count;
    char **lines;

    if (size < 2)
        return 0;
    resolve_path(file, path, sizeof path);
    lines = read_lines(path, &count);
    for (int i = 0; i < count; i++) {
        if (!section_of(lines[i], name, sizeof name))
            continue;
        size_t l = strlen(name);
        if (used + l + 2 > size) {
            /* Like Windows: a full buffer holds what fits and the result is size - 2. */
            l = size - 2 - used;
            memcpy(buffer + used, name, l);
            buffer[size - 2] = buffer[size - 1] = '\0';
            free_lines(lines);
            return size - 2;
        }
        memcpy(buffer + used, name, l + 1);
        used += l + 1;
    }
    buffer[used] = '\0';
    if (used == 0)
        buffer[1] = '\0';
    free_lines(lines);
    return used;
}
