/* Stands in for a function of the customer's business database: LEN(), which the program's SQL for that
 * database uses (FileFormat goods/bills look-ups order by len(...)) and SQLite lacks. Loaded into the SQLite
 * stand-in by the SQLite ODBC driver through the connection string's "LoadExt=<path>/libbusinessdb.so".
 * Build: gcc -shared -fPIC -O2 -o libbusinessdb.so businessdb.c   (headers from libsqlite3-dev)
 *
 * len(x): number of characters of x without trailing spaces (as the business database counts them); NULL
 * stays NULL. */
#include <sqlite3ext.h>
SQLITE_EXTENSION_INIT1

static void len_func(sqlite3_context *context, int argc, sqlite3_value **argv)
{
    const unsigned char *text;
    int bytes;
    sqlite3_int64 count = 0;
    int i;

    (void)argc;
    if (sqlite3_value_type(argv[0]) == SQLITE_NULL)
    {
        sqlite3_result_null(context);
        return;
    }
    text = sqlite3_value_text(argv[0]);
    bytes = sqlite3_value_bytes(argv[0]);
    while (bytes > 0 && text[bytes - 1] == ' ')
    {
        bytes--;
    }
    for (i = 0; i < bytes; i++)
    {
        /* count UTF-8 lead bytes only */
        if ((text[i] & 0xC0) != 0x80)
        {
            count++;
        }
    }
    sqlite3_result_int64(context, count);
}

int sqlite3_businessdb_init(sqlite3 *db, char **error, const sqlite3_api_routines *api)
{
    (void)error;
    SQLITE_EXTENSION_INIT2(api);
    return sqlite3_create_function(db, "len", 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, len_func, 0, 0);
}
