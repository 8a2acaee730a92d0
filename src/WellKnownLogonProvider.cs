/*
 * Names the two built-in logon providers, Local and NT, as constants.
 */
namespace BPM
{
    public class WellKnownLogonProvider
    {
        public const string Local = "Local";
        public const string NT = "NT";
    }
}
