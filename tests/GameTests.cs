/*
 * Drives Linking through the example's scene: buttons, pointer drags and frames, then reads what
 * the screen holds. The game state is static, so the tests run one at a time.
 */
using System;
using Linking.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace Linking.Tests
{
    /// <summary>
    /// Game state lives in static fields and in the one scene Scene builds, so each test inherits
    /// what the previous test left and sets only what it needs.
    /// </summary>
    public class GameTests
    {
        // Each test begins on a fresh run, as after a click on the start button.
        public GameTests()
        {
            // Cleared first because begin after a pause resumes rather than restarts, and a test
            // may end paused.
            GameCore.paused = false;
            GUI_Load.btn_Begin(Scene.Label);
        }

        // A known board: every square 1 but the marker's (3) and the goal's (4).
        static void Known(int px, int py, int gx, int gy, int hp)
        {
            // Replaces the whole map and the marker position but leaves the goal coordinates and
            // the level as they were. Drawing then repaints the squares and the health bar.
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 8; y++)
                    GameCore.map[x, y] = 1;
            GameCore.map[px, py] = 3;
            GameCore.map[gx, gy] = 4;
            GameCore.posx = px;
            GameCore.posy = py;
            GameCore.hp = hp;
            GUI_Grid.Drawing();
        }

        static string Sprite(int x, int y)
        {
            return Scene.Tile(x, y).GetComponent<Image>().sprite.name;
        }

        /// <summary>
        /// Comparing tuples makes a failure report both counts at once; (1, 1) means exactly one
        /// marker and one goal are drawn.
        /// </summary>
        static void AssertSquares(int start, int goal)
        {
            int blue = 0, yellow = 0;
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 8; y++)
                {
                    blue += Sprite(x, y) == "Blue" ? 1 : 0;
                    yellow += Sprite(x, y) == "Yellow" ? 1 : 0;
                }
            Assert.Equal((start, goal), (blue, yellow));
        }

        [Fact]
        public void BoardHas64NamedTilesWithImageAndPointer()
        {
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 8; y++)
                {
                    GameObject tile = Scene.Tile(x, y);
                    Assert.NotNull(tile.GetComponent<Image>());
                    Assert.NotNull(tile.GetComponent<GUI_Pointer>());
                    Assert.Same(Scene.Board.transform, tile.transform.parent);
                }
        }

        [Fact]
        public void BeginStartsLevelOne()
        {
            Assert.Equal((1, 20), (GameCore.lv, GameCore.hp));
            Assert.True(Math.Abs(GameCore.posx - GameCore.enx) + Math.Abs(GameCore.posy - GameCore.eny) >= 7);
            // InitmapPlacesSquaresTimerAndHealingTile expects the same 4.975 after NextLevel from
            // level 0.
            Assert.Equal(4.975, GameCore.timer, 9);
            Assert.Equal("Blue", Sprite(GameCore.posx, GameCore.posy));
            Assert.Equal("Yellow", Sprite(GameCore.enx, GameCore.eny));
            AssertSquares(1, 1);
            // The expected health bars fit hp × 100 / 3 − 5, so 20 gives 661.67, 12 gives 395 and
            // 3 gives 95.
            Assert.Equal(661.67f, GUI_Settings.HP.offsetMax.x, 0.01f);
            Assert.Equal("再来一局", Scene.Label.text);
            Assert.Equal(1080f, GUI_Settings.LoadBoard.offsetMin.x);
            Assert.True(Scene.GameInView);
        }

        [Fact]
        public void PauseStopsTheCountdownAndShowsTheRecord()
        {
            // With level 3 the record must report 2 levels passed, one less than the level.
            GameCore.lv = 3;
            GUI_Load.btn_Pause(Scene.Label);
            double timer = GameCore.timer;
            Scene.Wait(0.5);
            Assert.Equal(timer, GameCore.timer);
            Assert.Equal("继续", Scene.Label.text);
            Assert.Equal("<color=yellow>游戏暂停\r\n你已经通过了2关!</color>", GUI_Settings.recordinfo.text);
            Assert.False(Scene.GameInView);
            Assert.Equal(0f, GUI_Settings.LoadBoard.offsetMax.x);
        }

        [Fact]
        public void ResumeKeepsTheBoardAndRunsOn()
        {
            Scene.Wait(0.1);
            int[,] map = (int[,])GameCore.map.Clone();
            double timer = GameCore.timer;
            // Pause followed by begin is a resume, so the map, level and timer must all be kept.
            GUI_Load.btn_Pause(Scene.Label);
            GUI_Load.btn_Begin(Scene.Label);
            Assert.Equal(map, GameCore.map);
            Assert.Equal((1, timer), (GameCore.lv, GameCore.timer));
            Assert.Equal("再来一局", Scene.Label.text);
            Assert.True(Scene.GameInView);
            Scene.Wait(0.1);
            Assert.True(GameCore.timer < timer);
        }

        [Fact]
        public void CountdownDrawsTheBarAndTheLevelText()
        {
            GameCore.timer = 2.5;
            GameCore.maxtimer = 5;
            Engine.Frame(0.25f);
            // The text shows 2.50 and the bar 495, both taken from the timer before this frame
            // subtracts 0.25; 495 is 2.5 / 5 × 1000 − 5, the same scale as the health bar.
            Assert.Equal(495f, GUI_Settings.TIME.offsetMax.x, 0.001f);
            Assert.Equal("<color=fuchsia>LV 1    2.50</color> ", GUI_Settings.levelinfo.text);
            Assert.Equal(2.25, GameCore.timer, 6);
        }

        [Fact]
        public void DragAlongARowOntoTheGoalStartsTheNextLevel()
        {
            Known(0, 0, 0, 7, 20);
            Scene.Drag(0, 0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7);
            // Health rises from 20 to 21, and the timer of 4.95 is 0.025 below the level-one
            // value.
            Assert.Equal((2, 21), (GameCore.lv, GameCore.hp));
            Assert.Equal(4.95, GameCore.timer, 9);
            AssertSquares(1, 1);
            Assert.Equal("Blue", Sprite(GameCore.posx, GameCore.posy));
            Assert.False(GameCore.selected);
        }

        [Fact]
        public void FloatingMessageRisesThenHides()
        {
            // Paused so that no countdown or timeout can change the message during the wait.
            GUI_Load.btn_Pause(Scene.Label);
            GUI_Settings.Showinfo("超时了...", new Vector3(540f, 192f, 0f));
            Text info = GUI_Settings.info.GetComponent<Text>();
            RectTransform rect = GUI_Settings.info.GetComponent<RectTransform>();
            Assert.True(info.enabled);
            // The anchor is the position divided by the stub screen size: 540 / 1080 = 0.5 and 192
            // / 1920 = 0.1.
            Assert.Equal((0.5f, 0.1f), (rect.anchorMin.x, rect.anchorMin.y));
            Engine.Frame(0.02f);
            Assert.Equal(0.102f, rect.anchorMax.y, 0.0001f);
            Assert.True(info.enabled);
            Scene.Wait(1);
            Assert.False(info.enabled);
            Assert.False(GUI_Settings.acting);
            Assert.True(rect.anchorMin.y <= GUI_Settings.EndPos.y);
        }

        [Fact]
        public void DrawingPaintsEveryValueAndTheHealthBar()
        {
            for (int v = 0; v < 7; v++)
                GameCore.map[v, 0] = v;
            GameCore.hp = 3;
            GUI_Grid.Drawing();
            for (int v = 0; v < 7; v++)
                Assert.Equal(GameCore.int2string[v], Sprite(v, 0));
            Assert.Equal(95f, GUI_Settings.HP.offsetMax.x, 0.001f);
        }

        [Fact]
        public void TileEffectsChangeHealthAndLeaveBlackBehind()
        {
            Known(3, 3, 7, 7, 10);
            GameCore.map[3, 4] = 0;
            GameCore.map[3, 5] = 2;
            GameCore.map[3, 6] = 5;
            // Each drag moves one square: code 0 adds 5 (10 to 15), code 2 takes 1 and code 5
            // takes 2. The test expects every square left behind to be drawn Black.
            Scene.Drag(3, 3, 3, 4);
            Assert.Equal(15, GameCore.hp);
            Scene.Drag(3, 4, 3, 5);
            Assert.Equal(14, GameCore.hp);
            Scene.Drag(3, 5, 3, 6);
            Assert.Equal(12, GameCore.hp);
            Assert.Equal(("Black", "Black", "Black", "Blue"), (Sprite(3, 3), Sprite(3, 4), Sprite(3, 5), Sprite(3, 6)));
            Assert.Equal(395f, GUI_Settings.HP.offsetMax.x, 0.01f);
        }

        [Fact]
        public void HealthAtZeroEndsTheGame()
        {
            GameCore.lv = 4;
            // Level 4 makes the record report 3 levels passed, and health 1 with a code-2 square
            // makes this step end the game with the marker still on (3, 3).
            Known(3, 3, 7, 7, 1);
            GameCore.map[3, 4] = 2;
            Scene.Drag(3, 3, 3, 4);
            Assert.Equal(0, GameCore.hp);
            Assert.Equal("<color=yellow>游戏结束\r\n你一共通过了3关!</color>", GUI_Settings.recordinfo.text);
            Assert.False(GameCore.RunTimer);
            Assert.False(Scene.GameInView);
            Assert.Equal((3, 3), (GameCore.posx, GameCore.posy));
        }

        [Fact]
        public void TimeoutTakesEightHealthThenGoesOnOrEnds()
        {
            // A zero timer makes the next frame time out, giving health 20 − 8 = 13, and the game
            // goes on at level 2.
            GameCore.timer = 0;
            Engine.Frame(0.02f);
            Assert.Equal((2, 13), (GameCore.lv, GameCore.hp));
            Assert.Equal("超时了...", GUI_Settings.info.GetComponent<Text>().text);
            Assert.True(GameCore.RunTimer);
            // With exactly 8 health the same timeout leaves 0 and ends the game, and at level 2
            // the record reports 1 level passed.
            GameCore.hp = 8;
            GameCore.timer = 0;
            Engine.Frame(0.02f);
            Assert.Equal((2, 0), (GameCore.lv, GameCore.hp));
            Assert.Equal("<color=yellow>游戏结束\r\n你一共通过了1关!</color>", GUI_Settings.recordinfo.text);
            Assert.False(Scene.GameInView);
        }

        [Fact]
        public void FarTargetMovesAlongTheLargerGapOnly()
        {
            Known(2, 2, 7, 7, 20);
            // From (2, 2) to (5, 3) the gaps are 3 and 1, so only x changes. From (5, 2) to (4, 6)
            // they are 1 and 4, so only y changes.
            Scene.Drag(2, 2, 5, 3);
            Assert.Equal((5, 2), (GameCore.posx, GameCore.posy));
            Scene.Drag(5, 2, 4, 6);
            Assert.Equal((5, 6), (GameCore.posx, GameCore.posy));
            Assert.Equal("Blue", Sprite(5, 6));
        }

        [Fact]
        public void PressOffTheMarkerIsIgnored()
        {
            Known(2, 2, 7, 7, 20);
            // The press is on (3, 3), not on the marker at (2, 2), so nothing is selected and the
            // entered squares keep code 1, which is drawn Black.
            Scene.Drag(3, 3, 3, 2, 2, 3);
            Assert.False(GameCore.selected);
            Assert.Equal((2, 2), (GameCore.posx, GameCore.posy));
            Assert.Equal(("Blue", "Black", "Black"), (Sprite(2, 2), Sprite(3, 2), Sprite(2, 3)));
        }

        [Fact]
        public void DiagonalIsRoutedByTheLastTwoStepsAndStopsOnTheGoal()
        {
            Known(2, 2, 7, 7, 20);
            Scene.Drag(2, 2, 2, 3, 3, 4);
            Assert.Equal((3, 4), (GameCore.posx, GameCore.posy));
            Assert.Equal("Black", Sprite(2, 4));
            // The goal now lies at (2, 4) on the same route, so the drag must stop there and start
            // level 2, with lx and ly expected at (2, 4).
            Known(2, 2, 2, 4, 20);
            GameCore.lv = 1;
            Scene.Drag(2, 2, 2, 3, 3, 4);
            Assert.Equal(2, GameCore.lv);
            Assert.Equal((2, 4), (GameCore.lx, GameCore.ly));
            Assert.Equal(3, GameCore.map[GameCore.posx, GameCore.posy]);
            AssertSquares(1, 1);
        }

        [Fact]
        public void InitmapPlacesSquaresTimerAndHealingTile()
        {
            (int lv, double timer)[] pieces = { (0, 4.975), (19, 4.5), (59, 3.9), (139, 3.5), (299, 3.18), (400, 3.18) };
            // Each pair gives the level before NextLevel and the timer expected after it; 299 and
            // 400 both give 3.18.
            foreach ((int lv, double timer) in pieces)
            {
                GameCore.lv = lv;
                GameCore.NextLevel();
                Assert.Equal(timer, GameCore.timer, 9);
                Assert.Equal(timer, GameCore.maxtimer);
            }
            Assert.True(Math.Abs(GameCore.posx - GameCore.enx) + Math.Abs(GameCore.posy - GameCore.eny) >= 7);
            // After NextLevel from level 9, the map must hold exactly one code-0 square, with the
            // marker and goal codes at their positions.
            GameCore.lv = 9;
            GameCore.NextLevel();
            int heal = 0;
            foreach (int v in GameCore.map)
                heal += v == 0 ? 1 : 0;
            Assert.Equal(1, heal);
            Assert.Equal(3, GameCore.map[GameCore.posx, GameCore.posy]);
            Assert.Equal(4, GameCore.map[GameCore.enx, GameCore.eny]);
        }
    }
}
