using System;
using System.Linq;
using RouterManualControl;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// The matrix connection of the router (019): the host's connect events and the watch on
    /// requests the matrix does not answer.
    /// </summary>
    public class MatrixHostEventsTests : IDisposable
    {
        private readonly RouterFixture _router = new RouterFixture();

        public void Dispose()
        {
            _router.Dispose();
        }

        private static void Fire(string type)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Sender = "HOST";
            Assert.True(EventManager.FireEvent(evt));
        }

        [Fact]
        public void MatrixIsOutOfChargeWhileItsHostIsDisconnectedOrItLeavesARequestUnanswered()
        {
            _router.Host.Settings.SetValue("Machine\\RouterControlSettings\\Timeout", 1);
            _router.Start();

            Fire("HOST_DISCONNECTED");
            Assert.True(RouterFixture.PumpUntil(() => RouterMatrixManager.MatrixManager.ActiveMatrixControl == null));
            Fire("HOST_CONNECTED");
            _router.Next("get_status");
            Assert.True(RouterFixture.PumpUntil(() => RouterMatrixManager.MatrixManager.ActiveMatrixControl != null));

            // The matrix server goes away: the next request gets no reply within the timeout.
            var matrix = _router.Matrix1;
            ((IBasePlugin)_router.Host.Plugins.Single(p => p.UniqueId == "Matrix1").Plugin).Shutdown();
            matrix.GetConfigRequest();
            _router.Next("get_config");
            Assert.True(RouterFixture.PumpUntil(() => RouterMatrixManager.MatrixManager.ActiveMatrixControl == null, 3000));
            Assert.False(matrix.IsActive());
        }
    }
}
