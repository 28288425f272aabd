/*
 * Declares how callers obtain the path to the SQLite database file.
 */
using System;

namespace BelneLin.DL.Contracts
{
    public interface ISqlLiteConnectionHelper
    {
        String DatabaseFilePath();
    }
}
