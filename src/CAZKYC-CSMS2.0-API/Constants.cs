/*
 * Exposes fixed string codes as read-only static properties; the three encryption-mode codes are
 * distinct single digits, and encKey returns the same value as strWithoutEncryption.
 */
namespace OBREREX
{
    public static class Constants
    {

        public static string strAESEncryption
        {
            get { return "0"; }
        }
        public static string strBase64Encryption
        {
            get { return "1"; }
        }
        public static string strWithoutEncryption
        {
            get { return "2"; }
        }
        public static string encKey
        {
            get
            {
                return "2";
            }
        }

      
    }
}
