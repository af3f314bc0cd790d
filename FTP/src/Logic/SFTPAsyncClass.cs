/*
 * Declares an empty internal abstract subclass of BaseFTPAsyncThreads that adds no members.
 */
namespace FTP.Logic
{
    abstract class SFTPAsyncClass : BaseFTPAsyncThreads
    {
    }
}
