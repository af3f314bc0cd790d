/*
 * Values use bit flags: Read 4, Write 2, Execute 1, and combinations are their sums.
 */
namespace FTP.Logic
{
    public enum Permissions
    {
        None = 0,
        Execute = 1,
        Write = 2,
        WriteExecute = 3,
        Read = 4,
        ReadExecute = 5,
        ReadWrite = 6,
        ReadWriteExecute = 7,
    }
}
