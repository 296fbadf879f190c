/*
 * Checks that the shared Mediator runs every callback registered for a message, in registration
 * order and with the given argument.
 */
using System.Collections.Generic;
using RegistryCleaner.BehaviorPatterns;
using Xunit;

namespace RegistryCleaner.Tests
{
    public class BehaviorPatternsTests
    {
        [Fact]
        public void NotifyColleagues_RunsTheRegisteredCallbacksInOrderWithTheArgument()
        {
            var calls = new List<string>();
            Mediator.Instance.Register(MediatorMessages.RefreshBackupView, o => calls.Add("first " + o));
            Mediator.Instance.Register(MediatorMessages.RefreshBackupView, o => calls.Add("second " + o));

            Mediator.Instance.NotifyColleagues(MediatorMessages.RefreshBackupView, "x");
            // Only the two callbacks above add to calls, so this notification for another message
            // must leave the list as it is and must not throw.
            Mediator.Instance.NotifyColleagues((MediatorMessages)99, "y");

            Assert.Equal(new[] { "first x", "second x" }, calls);
        }
    }
}
