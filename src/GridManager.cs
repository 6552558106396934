using UnityEngine;

public class GridManager : MonoBehaviour
{
    public static int LEVEL_SELECTED;
    // The grid's size, set in the scene; Unity keeps no two-dimensional array in a scene.
    public int width;
    public int height;
    public int[,] MapLevel;
    public Tile[,] Grid;
    // Pieces turning now; the grid waits while any piece turns.
    public int puzzlesrotating;

    public struct XY
    {
        public int X;
        public int Y;
    }

    public class Tile
    {
    }

    void Awake()
    {
        MapLevel = new int[width, height];
        Grid = new Tile[width, height];
    }

    public void ReportPuzzleStartRotate()
    {
        puzzlesrotating++;
    }

    public void ReportPuzzleStopRotate()
    {
        puzzlesrotating--;
    }
}
