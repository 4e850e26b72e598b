using System;

namespace VMC.BAU
{
    /// <summary>
    /// Status codes returned by ExecutionContext.Run as the process exit code. Run also returns 9
    /// for a SocketException and 11 for a SoapException, which have no member here.
    /// </summary>
    public enum StatusCode
    {
        ERROR_INCORRECT_PARAMETER_COUNT = 1,
        ERROR_INVALID_PARAMETER = 2,
        ERROR_URI = 3,
        ERROR_FILE_NOT_FOUND = 4,
        ERROR_AUTHENTICATION = 5,
        ERROR_COMPRESSION = 6,
        ERROR_DIGEST_FAILURE = 7,
        ERROR_WEB_SERVICE = 10,
        ERROR_FAILED = 13
    }
}
