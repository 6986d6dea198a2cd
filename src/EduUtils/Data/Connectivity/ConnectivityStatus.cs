/*
 * States of a connectivity check: not yet checked, checking, connected or not connected.
 */
namespace EduUtils.Data.Connectivity
{
    public enum ConnectivityStatus
    {
        NOT_CHECKED,
        CHECKING,
        CONNECTED,
        NOT_CONNECTED
    }
}
