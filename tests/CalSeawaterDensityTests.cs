/*
 * Checks CalSeawaterDensity.Cal(25, 35) against 1.02334 to five decimal places.
 */
using Xunit;
using 函数库;

namespace tests
{
    public class CalSeawaterDensityTests
    {
        [Fact]
        public void Cal_gives_the_density_at_sea_level()
        {
            Assert.Equal(1.02334, CalSeawaterDensity.Cal(25, 35), 5);
        }
    }
}
