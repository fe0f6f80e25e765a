/*
 * Holds the game state and builds each level. NewTurn starts a run at level 0 with 19 health.
 * NextLevel goes to the next level with one extra health and a new random seed, then calls Initmap.
 * Initmap places start and goal, fills the tiles, sets the countdown and repaints. Other scripts
 * read and write these fields directly, and map values index int2string when drawn.
 */
using System;

namespace Linking
{
    public static class GameCore
    {
        public const int N = 8;
        public const int M = 8;
        public static int[,] map = new int[N,M];
        public static string[] int2string = {"Green","Black", "Red", "Blue", "Yellow","Orange","Pink"};
        public static int lv;
        public static int hp;
        private static int mindis = 7;
        public static int posx, posy, enx, eny;
        private static Random rand;
        public static bool selected = false;
        public static bool RunTimer = false;
        public static bool paused = false;
        public static double timer = 0;
        public static double maxtimer = 5;
        public static int llx, lly, lx, ly;

        public static void NewTurn()
        {
            hp = 19;
            lv = 0;
            NextLevel();
        }
        public static void NextLevel()
        {
            selected = false;
            hp++;
            ++lv;
            rand = new Random();
            Initmap();
        }

        private static void Initmap()
        {
            // Draws new start and goal squares until they are at least mindis (7) apart in
            // Manhattan distance.
            while (true)
            {
                posx = rand.Next(0, N);
                posy = rand.Next(0, M);
                enx = rand.Next(0, N);
                eny = rand.Next(0, M);
                if (Math.Abs(posx - enx) + Math.Abs(posy - eny) >= mindis)
                    break;
            }
            for (int i = 0; i < N; i++)
                for (int j = 0; j < M; j++)
                {
                    // Next(1, 3) gives 1 or 2. After level 20, each 2 becomes 5 with chance (lv −
                    // 20) / 480; for example, 120/480 = 1 in 4 at level 140.
                    map[i, j] = rand.Next(1, 3);
                    if (map[i, j] == 2 && lv > 20 && rand.Next(1, 481) <= lv - 20)
                        map[i, j] = 5;
                }
            map[posx, posy]=3;
            map[enx, eny]=4;
            // One healing tile (0) is placed on every tenth level and otherwise with a 5% chance.
            // The loop redraws until the square is neither start nor goal.
            if (lv % 10 == 0 || rand.Next(1, 101) <= 5)
            {
                int x, y;
                while (true)
                {
                    x = rand.Next(0, N);
                    y = rand.Next(0, M);
                    if (x == posx && y == posy)
                        continue;
                    if (x == enx && y == eny)
                        continue;
                    break;
                }
                map[x, y] = 0;
            }
            // The pieces join at their edges: level 20 gives 4.5, level 60 gives 3.9, level 140
            // gives 3.5 and level 300 gives 3.18, which holds from then on.
            if (lv <= 20)
                timer = 5 - 0.025 * lv;
            else if (lv <= 60)
                timer = 4.5 - 0.015 * (lv - 20);
            else if (lv <= 140)
                timer = 3.9 - 0.005 * (lv - 60);
            else if (lv <= 300)
                timer = 3.5 - 0.002 * (lv - 140);
            else timer = 3.18;
            // maxtimer keeps the level's full time so that GUI_Load can draw the time bar as a
            // fraction of it.
            maxtimer = timer;
            RunTimer = true;
            GUI_Grid.Drawing();
        }
    }
}
