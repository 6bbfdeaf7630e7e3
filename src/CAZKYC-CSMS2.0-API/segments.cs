/*
 * Pairs two strings, baktrf and seg, set through the constructor and still publicly settable.
 */
namespace OBREREX
{
    public class segments
    {
        public segments(string backoff, string sseg)
        {
            baktrf = backoff;
            seg = sseg;
        }

        public string baktrf { get; set; }

        public string seg { get; set; }
    }
}
