using System;
using System.Linq;
using Box2D.XNA;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Xunit;
using static BoxRush.Tests.GameFixture;

namespace BoxRush.Tests
{
    /// <summary>
    /// Levels 30 to 40: two carts joined by a link, and the last level.
    /// </summary>
    [Collection("Game")]
    public class TwoCartTests
    {
        readonly GameFixture fx;

        public TwoCartTests(GameFixture fixture)
        {
            fx = fixture;
        }

        // Level 40's two rectangles at the far ends of the carts and its four squares between,
        // side by side on the bases, which run from 50 to 450 px.
        static readonly int[] Layout40 = { 90, 330, 410, 330, 178, 330, 226, 330, 274, 330, 322, 330 };

        [Fact]
        public void TwoCartsAreJoinedByALinkBetweenTheirBasesAndDriveTogether()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(40, 40);
                Vehicle lead = Get<Vehicle>(game, "mVehicle");
                Vehicle trailer = Get<Vehicle>(game, "mVehicle2");
                Assert.NotNull(trailer);
                Assert.True(Get<bool>(game, "b_SecondTrolley"));

                // The link runs from 2.5 m behind the lead base's centre to 2.5 m ahead of the trailer's.
                DistanceJoint link = Get<DistanceJoint>(game, "distanceJoint");
                Body leadBase = lead.getBody(), trailerBase = trailer.getBody();
                Assert.Equal(leadBase.GetPosition() - new Vector2(2.5f, 0), link.GetAnchorA());
                Assert.Equal(trailerBase.GetPosition() + new Vector2(2.5f, 0), link.GetAnchorB());
                float length = (link.GetAnchorA() - link.GetAnchorB()).Length();

                Vehicle cart = fx.Place(game, Layout40);
                Assert.Same(lead, cart);
                fx.Drive(game, cart, x => 10, new[] { 6, 0 }, new[] { 0, 6 }, () => cart.getRightWheelPos().X > 1200);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Assert.Equal(length, (link.GetAnchorA() - link.GetAnchorB()).Length(), 0.05);
                Assert.True(trailer.getRightWheelPos().X > 1000);
                Assert.Equal(lead.getRightWheelPos().X - 200, trailer.getRightWheelPos().X, 5.0);
            });
        }

        [Fact]
        public void Level40EndsOnly200PxPastTheFlagWithTheYouWinPopupWhoseMenuGoesToTheMainMenu()
        {
            fx.Run(() =>
            {
                // Seeded so that the three obstacles are single bumps.
                Box2D.XNA.BoxRush.Framework.Rand.rand = new Random(35);
                GamePlayScreen game = fx.StartLevel(40, 40);
                Vehicle cart = fx.Place(game, Layout40);

                // Up to speed between the bumps at 2000, 4000 and 6000 px, 4 m/s over them.
                Func<float, float> target = x =>
                {
                    float speed = 40;
                    foreach (int bump in new[] { 1940, 3940, 5940 })
                    {
                        if (x > bump && x < bump + 400)
                            return 4;
                        if (x <= bump)
                            speed = Math.Min(speed, (float)Math.Sqrt(16 + 6 * (bump - x) / 32));
                    }
                    return speed;
                };
                fx.Drive(game, cart, target, new[] { 6, 0 }, new[] { 0, 6 }, () => cart.getRightWheelPos().X >= 8000);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Assert.True(cart.getRightWheelPos().X < 8200);

                fx.Drive(game, cart, x => 40, new[] { 6, 0 }, new[] { 0, 6 }, () => fx.Top is YouWinPopUp);
                Assert.IsType<YouWinPopUp>(fx.Top);
                Assert.True(cart.getRightWheelPos().X >= 8200);
                Assert.Equal(40, new UserProfileData().numLevelsUnLocked);

                fx.Click(405, 310);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }
    }
}
