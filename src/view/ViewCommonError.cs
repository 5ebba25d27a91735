/*
 * Error codes with explicit values 0 to 10. CE_OK is 0, the default value, so a zero code reads as
 * success.
 */
namespace view
{
    public enum ViewCommonError
    {
        CE_OK = 0,
        CE_SERVER_BUSY = 1,
        CE_NOT_LOGIN = 2,
        CE_SIGNATURE_ERROR = 3,
        CE_USER_STATE_ERROR = 4,
        CE_SESSION_ERROR = 5,
        CE_TS_DEBUG = 6,
        CE_DEBUG_BAN = 7,
        CE_FBLOGIN_BASE_CODE = 8,
        CE_ACCOUNT_BANNED = 9,
        CE_NOT_SELECT_CHANNEL = 10
    }
}
