/*
 * Builds the 8×8 board of image tiles and repaints it from the game state. Awake creates one child
 * per square, and each child gets an Image and a GUI_Pointer. Drawing is called after the map
 * changes: it sets each tile's sprite from GameCore.map via GameCore.int2string and
 * GUI_Settings.Pic, and resizes the health bar.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Linking
{
    public class GUI_Grid : MonoBehaviour
    {
        private void Create(int x,int y)
        {
            // 生成Gameobject
            GameObject tile = new GameObject();
            tile.transform.SetParent(transform, false);
            // The "Grid x y" name is what GUI_Pointer splits and parses to get the square's
            // coordinates, so this format and that parsing must stay in step.
            tile.name = string.Format("Grid {0} {1}",x,y);
            tile.AddComponent<Image>();
            tile.AddComponent<GUI_Pointer>();
            Grid[x,y] = tile;
        }
        
        void Awake()
        {
            for (int i = 0; i < GameCore.N; i++)
                for (int j = 0; j < GameCore.M; j++)
                    Create(i, j);
        }
        
        public static void Drawing()
        {
            for (int i = 0; i < GameCore.N; i++)
                for (int j = 0; j < GameCore.M; j++)
                    Grid[i, j].GetComponent<Image>().sprite = GUI_Settings.Pic[GameCore.int2string[GameCore.map[i,j]]];
            // The health bar's right offset grows with hp; for example, hp 20 gives 20 × 33.333333
            // − 5 ≈ 661.67.
            GUI_Settings.HP.offsetMax = new Vector2(GameCore.hp* 33.333333f-5f,0);

        }

        private static GameObject[,] Grid = new GameObject[GameCore.N, GameCore.M];
    }
}
