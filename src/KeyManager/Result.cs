/*
 * Integer result codes where zero means success, low values flag bad input or connection trouble,
 * and codes from 997 up flag database, web service and general exceptions.
 */
namespace KeyManager
{
    public struct Result
    {
        public const int Success = 0;
        public const int InvalidKey = 1;
        public const int WrongArgNumber = 2;
        public const int Error = 3;
        public const int NoInternetConnection = 4;
        public const int InvalidEmail = 5;
        public const int EmailError = 101;
        public const int DbException = 997;
        public const int WebServiceException = 998;
        public const int ExceptionError = 999;
    }
}
