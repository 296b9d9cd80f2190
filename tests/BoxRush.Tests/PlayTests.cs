/*
 * Checks the play screen of a started level. It covers the settings of each level band, how a
 * dragged shape becomes a body resting on the cart, and the translucent look while dragging. It
 * also covers the bat's mass and what happens once the cart drives: the countdown, the timer, the
 * camera, the backgrounds and the removal of passed obstacles. Box2D positions are in metres and
 * are compared with screen pixels at 32 px per metre. Pointer presses, moves and releases the
 * touch directly when a test needs the state between press and release.
 */
using System;
using System.Collections.Generic;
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
    /// Placing the shapes and driving the cart.
    /// </summary>
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameFixture fx;

        public PlayTests(GameFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>
        /// Each row is the first or last level of a band. For example, 29 and 30 differ in timer
        /// (60 against 50 s), distance (7000 against 8000 px) and cart count.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 30, 5000, 0, false)]
        [InlineData(5, 4, 30, 5000, 2, false)]
        [InlineData(6, 4, 40, 5300, 2, false)]
        [InlineData(15, 5, 50, 6800, 3, false)]
        [InlineData(29, 6, 60, 7000, 3, false)]
        [InlineData(30, 6, 50, 8000, 3, true)]
        [InlineData(35, 6, 60, 8000, 3, true)]
        public void EachLevelBandSetsItsShapesTimerDistanceObstaclesAndCarts(int level, int shapes, int timer, float distance, int obstacles, bool twoCarts)
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(level, 40);
                Assert.Equal(shapes, Waiting(game).Count);
                Assert.Equal(timer, game.getTimerCount());
                Assert.Equal(distance, game.getDistance().X);
                Assert.Equal(obstacles, Get<int>(game, "i_NumOfObstacle"));
                // mVehicle2 is null unless the level has a second cart.
                Assert.Equal(twoCarts, Get<Vehicle>(game, "mVehicle2") != null);
            });
        }

        [Fact]
        public void ADroppedShapeBecomesABodyThatFallsAndRestsOnTheCart()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                Player shape = Waiting(game).Single();
                // The drag starts on the waiting shape at (80, 105) and ends above the cart. The
                // 60 frames below let it fall and settle.
                fx.Drag(80, 105, 150, 300);
                fx.Frames(60);

                Assert.Empty(Waiting(game));
                Assert.Same(shape, Placed(game).Single());
                // The cart's base is 200 x 20 px centred at (150, 390); the 128 x 32 px rectangle lies on it.
                Body body = Get<Body>(shape, "RectangleBody");
                // The body is measured in metres, so times 32 gives pixels. The resting height is
                // 390 - 10 - 16 = 364 px: the base's half height is 10 and the rectangle's is 16.
                Assert.Equal(150, body.GetPosition().X * 32, 2.0);
                Assert.Equal(364, body.GetPosition().Y * 32, 1.0);
                Assert.Equal(0, body.GetAngle(), 0.02);
            });
        }

        [Fact]
        public void AShapeStaysWaitingUnlessPickedCloseAndReleasedInThePlayArea()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                // A press at (110, 105), 30 px from the shape's spot, is too far away, and the
                // shape stays waiting.
                fx.Drag(110, 105, 150, 300);
                Assert.Single(Waiting(game));

                // A release at y 420 is outside the play area, so the shape goes back to its slot
                // at (80, 105).
                fx.Drag(80, 105, 150, 420);
                Assert.Single(Waiting(game));
                Assert.Empty(Placed(game));
                Assert.Equal(new Vector2(80, 105), Waiting(game)[0].Position());
            });
        }

        [Fact]
        public void ADraggedShapeShowsTranslucentWhileItsPathCrossesABody()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                Player shape = Waiting(game).Single();
                // Passing true presses, passing no flag moves, and passing false releases.
                Pointer(80, 105, true);
                fx.Frames(2);
                // At y 395 the path crosses the cart's base, which spans y 380 to 400, so the
                // shape turns translucent. At (150, 200) it is clear again.
                Pointer(150, 395);
                fx.Frames(2);
                Assert.True(Get<bool>(shape, "b_playerOpacity"));

                Pointer(150, 200);
                fx.Frames(2);
                Assert.False(Get<bool>(shape, "b_playerOpacity"));
                Pointer(150, 200, false);
                fx.Frames(1);
            });
        }

        [Fact]
        public void TheBatWeighsWhatItsDensityAndSizeGive()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                // Mass is density times area: 0.4375 x 4.0625 ≈ 1.777, checked to 3 decimals. The
                // sides are 14 and 130 px at 32 px per metre.
                Body bat = Get<Body>(new Test(game), "mBatbody");
                // 0.4375 m by 4.0625 m at density 1.
                Assert.Equal(0.4375f * 4.0625f, bat.GetMass(), 3);
            });
        }

        [Fact]
        public void AfterTheLastShapeTheCountdownRunsThenTheTimerCountsAndTheCartDrives()
        {
            fx.Run(() =>
            {
                // Seeded so that both obstacles of level 2 are single bumps.
                Box2D.XNA.BoxRush.Framework.Rand.rand = new Random(35);
                GamePlayScreen game = fx.StartLevel(2, 2);
                InGameMenuScreen hud = fx.Screen<InGameMenuScreen>();
                List<GroundObstacle> obstacles = Get<List<GroundObstacle>>(game, "m_arrObstacle");
                Assert.Equal(2, obstacles.Count);

                // Placing the second, and last, shape starts the in-game menu's countdown
                // animation.
                Vehicle cart = fx.Place(game, 150, 300, 150, 250);
                Assert.True(Get<bool>(hud, "b_AnimationStarted"));
                MenuEntry timer = Get<MenuEntry>(hud, "TimerLabel");
                Assert.Equal("30", timer.Text);
                // Over 31 frames the timer label goes from 30 to 29.
                fx.Frames(31);
                Assert.Equal("29", timer.Text);

                // Up to speed, slowing to 5 m/s over the bump at 2000 px.
                fx.Drive(game, cart, x => x > 1900 && x < 2300 ? 5 : Math.Min(25, (float)Math.Sqrt(25 + 5 * Math.Max(0, 1900 - x) / 32)),
                         new[] { 5, 3 }, new[] { 4, 2 }, () => cart.getRightWheelPos().X > 3100);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Vector2 wheel = cart.getRightWheelPos();
                Assert.True(wheel.X > 3100);
                // The camera sits 200 px ahead of the right wheel.
                Assert.Equal(wheel.X + 200, Get<Camera>(game, "mCamera")._pos.X, 1.0);
                // The three backgrounds have each jumped ahead once, and the bump behind is gone.
                Assert.Equal(new[] { 2400f, 3200f, 4000f },
                             new[] { "BackGround1Pos", "BackGround2Pos", "BackGround3Pos" }.Select(f => Get<Vector2>(game, f).X));
                // Of the two obstacles, only the one still ahead is left.
                Assert.Single(obstacles);

                // Holding a touch for 3 frames must brake the cart by at least 2 speed units.
                int speed = Get<int>(cart, "_Speed");
                Pointer(200, 300, true);
                fx.Frames(3);
                Pointer(200, 300, false);
                Assert.True(Get<int>(cart, "_Speed") <= speed - 2);
            });
        }
    }
}
