/*
 * Process exit codes that Main returns: success, rejected arguments, or a caught exception.
 */
namespace RegProducts
{
    public enum ExitCodes
    {
        Success = 0,
        InvalidArguments = 1,
        Error = 2
    }
}
