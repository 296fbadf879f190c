/*
 * Lists the message keys that Mediator callbacks are registered and notified under.
 */
namespace RegistryCleaner.BehaviorPatterns
{
    public enum MediatorMessages
    {
        RefreshBackupView,       
    }
}
