using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesTheWorldAndOpensTheMainPanel()
        {
            TestGame.Start();

            Assert.NotNull(TMonoSingleton<UIMgr>.S.FindPanel(UIID.MainGamePanel));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
