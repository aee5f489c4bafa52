using System;
using System.IO;
using Brawler2D;
using Xunit;

namespace Tests.Brawler
{
    public class StartTests
    {
        [Fact]
        public void TheProgramStopsAtTheLicenceGate()
        {
            TextWriter error = Console.Error;
            var captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                typeof(GameController).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetError(error);
            }

            Assert.False(BlitNet.DRM);
            Assert.Contains("Please launch Full Metal Furies from the client", captured.ToString());
            Assert.Null(GameController.g_game);
        }
    }
}
