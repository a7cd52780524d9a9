using System;
using Xunit;

namespace RuckingenurTests
{
    public class PlayerTests
    {
        [Fact]
        public void PlaysALevelAndCallsUpdateEveryTick()
        {
            Play play = new Play("TestPoint;name=TP;x=100;y=100;displaylevel=10;id=1",
                "n = 0\nfunction LEVEL_Update(dt) n = n + 1 if n == 3 then print('updated ' .. n .. (dt > 0 and ' ok' or '')) end end");
            play.Run(6);
            Assert.Contains("updated 3 ok", play.Console);
        }
    }
}
