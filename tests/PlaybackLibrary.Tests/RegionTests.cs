/*
 * Checks region validation on the Demo disc. Its drive line gives codes 2 and 4 and a counter of
 * 5, tested against disc region 2 and, with the text changed, region 1.
 */
using Xunit;

namespace PlaybackLibrary.Tests
{
    public class RegionTests
    {
        [Fact]
        public void ADiscSharingARegionWithTheDriveIsValid()
        {
            using (TestDisc disc = TestDisc.Dvd())
            {
                Assert.True(disc.Player.ValidateRegionCode());
                Assert.Equal(new[] { 2, 4 }, disc.Player.DriveRegionCodes);
                Assert.Equal(new[] { 2 }, disc.Player.DiscRegionCodes);
                Assert.Equal(5, disc.Player.DriveRegionCounter);
            }
        }

        [Fact]
        public void AnIncompatibleDiscBecomesValidWhenTheDriveChangesItsCode()
        {
            using (TestDisc disc = TestDisc.Dvd(TestDisc.Demo.Replace("region: 2", "region: 1")))
            {
                Assert.False(disc.Player.ValidateRegionCode());

                // Replacing drive code 4 with 1 is expected to leave codes 2 and 1, use up one
                // change (counter 5 to 4) and make the region-1 disc valid.
                disc.Player.ChangeRegionCode(4, 1);
                Assert.True(disc.Player.ValidateRegionCode());
                Assert.Equal(new[] { 2, 1 }, disc.Player.DriveRegionCodes);
                Assert.Equal(4, disc.Player.DriveRegionCounter);
            }
        }
    }
}
