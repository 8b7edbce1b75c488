/*
 * Drives QLuaAPI through a Session against a FakeScript or QuikStandIn on loopback and checks what
 * callers see. It checks the order in which queued RunScript calls reach the script, and that a
 * timed-out request returns null with an error while the connection keeps working. It also checks
 * that a version mismatch stops the connector for good and that a dropped script is reconnected
 * to. The using blocks dispose the Session before the script, so the API stops before the
 * listeners close.
 */
using System.Linq;
using System.Threading;
using Connector;
using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// The rules the library's jobs rest on: request priority, timeouts, the version check's
    /// refusals and reconnection.
    /// </summary>
    public class QLuaServiceTests
    {
        [Fact]
        public void RequestsLeaveInPriorityOrder()
        {
            using (var script = new FakeScript())
            using (var s = Session.Connected(script.Port))
            {
                // Each pair is a code and the third RunScript argument. "hold" goes first and
                // blocks the script; the other three start in the order low, high, mid but must
                // reach the script as high, mid, low, so the larger value leaves the queue first.
                var requests = new[] { ("hold", 0f), ("low", 1f), ("high", 999f), ("mid", 5f) };
                var results = new string[requests.Length];
                // Each thread writes the first element of its answer into its own slot by index,
                // so results keep the input order whatever the arrival order. The 10000 ms timeout
                // outlasts the hold, and ?[0] leaves null if a call times out.
                var threads = requests.Select((r, i) => new Thread(() => results[i] = s.Api.RunScript<string[]>(r.Item1, 10000, r.Item2)?[0])).ToArray();
                threads[0].Start();
                // Waiting until "hold" has arrived makes sure the connection is busy, so the other
                // three have to queue instead of being sent at once.
                Assert.True(QuikStandIn.WaitFor(() => script.Received.Contains("hold")));
                foreach (var t in threads.Skip(1)) t.Start();
                // Each waits for its answer once queued; one that waited for the queue's lock has queued 100 ms later
                Assert.True(QuikStandIn.WaitFor(() => threads.All(t => t.ThreadState == ThreadState.WaitSleepJoin)));
                Thread.Sleep(100);
                // Once "hold" is answered, the queued requests go out one by one, which is what
                // lets their order be seen.
                script.Release.Set();
                foreach (var t in threads) t.Join();

                // SkipWhile drops the version-check codes that the connect put into Received
                // before "hold".
                Assert.Equal(new[] { "hold", "high", "mid", "low" }, script.Received.SkipWhile(c => c != "hold"));
                Assert.Equal(new[] { "hold", "low", "high", "mid" }, results);
            }
        }

        [Fact]
        public void NoAnswerInTimeGivesNullAndTheNextRequestGoesOn()
        {
            using (var script = new FakeScript())
            using (var s = Session.Connected(script.Port))
            {
                // "never" is recorded but not answered, so the 300 ms timeout runs out; the error
                // must name both the method and the timeout.
                Assert.Null(s.Api.RunScript<string[]>("never", 300));
                Assert.Contains(s.Errors, e => e.Contains("RunScript") && e.Contains("300"));
                // The next request on the same connection gets its own answer, so the unanswered
                // one neither blocks the queue nor takes this reply.
                Assert.Equal("next", s.Api.RunScript<string[]>("next")?[0]);
                Assert.Equal(ConnectorState.Connected, s.Api.State);
            }
        }

        [Theory]
        [InlineData("1.0.0.1", "9.1.0.5", "lua скрипт версии 1.0.0.0")]
        [InlineData("1.0.0.0", "7.27.0.9", "QUIK версии 7.27.1.0")]
        public void AnotherScriptOrAnOldTerminalStopsTheConnector(string script_version, string quik_version, string error)
        {
            // A plain Session is used, since Session.Connected would throw when no connect passes
            // the check.
            using (var script = new FakeScript(script_version, quik_version))
            using (var s = new Session(script.Port))
            {
                // States keeps the whole history, so the Disconnected transition is found even if
                // the current state has moved on.
                Assert.True(QuikStandIn.WaitFor(() => s.States.Contains(ConnectorState.Disconnected)));
                Assert.Contains(s.Errors, e => e.Contains(error));
                // Stays stopped: no new connection after the retry interval (1 s)
                Assert.False(QuikStandIn.WaitFor(() => script.Connections > 1, 1500));
                Assert.Equal(ConnectorState.Disconnected, s.Api.State);
            }
        }

        [Fact]
        public void TheOldestTerminalAcceptedIs7_27_1()
        {
            using (var script = new FakeScript("1.0.0.0", "7.27.1"))
            using (var s = Session.Connected(script.Port))
            {
                Assert.Equal("x", s.Api.RunScript<string[]>("x")?[0]);
                Assert.Equal(ConnectorState.Connected, s.Api.State);
                Assert.Empty(s.Errors);
            }
        }

        [Fact]
        public void ReconnectsAfterTheScriptComesBack()
        {
            // Kept outside a using because it is replaced midway; the finally disposes whichever
            // instance quik holds at the end.
            var quik = new QuikStandIn();
            try
            {
                using (var s = Session.Connected(quik.Port))
                {
                    quik.Dispose();
                    Assert.True(QuikStandIn.WaitFor(() => s.Api.State != ConnectorState.Connected));
                    // No connection: null
                    Assert.Null(s.Api.RunScript<long[]>("return {1}"));

                    quik = new QuikStandIn(quik.Port);
                    // Connects reaches 2 only after a second connect has passed the version check;
                    // 10 s leaves room for the retry interval.
                    Assert.True(QuikStandIn.WaitFor(() => s.Connects == 2 && s.Api.State == ConnectorState.Connected, 10000));
                    Assert.Equal(new long[] { 1 }, s.Api.RunScript<long[]>("return {1}"));
                    // A lost connection goes from Connected straight to Disconnected
                    Assert.Equal(new[] { ConnectorState.Connecting, ConnectorState.Connected, ConnectorState.Disconnected, ConnectorState.Connecting, ConnectorState.Connected }, s.States.ToArray());
                    // The loss is reported once, though both sockets close
                    Assert.Equal(new[] { "IOException: Lua скрипт закрыл соединение" }, s.Errors);
                }
            }
            finally
            {
                quik.Dispose();
            }
        }
    }
}
