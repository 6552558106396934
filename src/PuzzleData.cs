/*
 * A grid piece that turns a quarter turn on each PuzzleRotate call and tells its GridManager when
 * a turn starts and stops. RotateValue counts the 90-degree steps and stays in 0 to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleData : MonoBehaviour {
    public GameObject puzzlegameobject;
    public bool isblock;
    public bool isrotating;
    public int x;
    public int y;
    public int RotateValue;
    public GridManager _grimanager;
    public GameObject pingameobject;
    public PuzzleData(GameObject puzzleobject, int X, int Y,int startrotate)
    {
        puzzlegameobject = puzzleobject;
        x = X;
        y = Y;
        RotateValue = startrotate;
        isblock = false;
        isrotating = false;
        puzzlegameobject.transform.rotation = Quaternion.Euler(0, 0, 90 * startrotate);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    public void PuzzleRotate()
    {       
        StartCoroutine(ThreadRotatePuzzle());
    }
    IEnumerator ThreadRotatePuzzle()
    {     
        _grimanager.ReportPuzzleStartRotate();
        float totalanglerotated = 0;
        // Turns 5 degrees a frame for 18 frames, then snaps to the exact angle so no drift builds
        // up. From RotateValue 1 the target is 180 and RotateValue becomes 2; from 3 it wraps to 0
        // degrees and 0.
        float rotate_target = (RotateValue + 1) * 90;
        while (totalanglerotated < 90)
        {
            totalanglerotated += 5;
            this.transform.Rotate(0,0, 5);            
            yield return null;
        }    
        if (RotateValue == 3)
        {
            transform.rotation = Quaternion.Euler(0,0,0);
            RotateValue = 0;
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, rotate_target);
            RotateValue++;
        }
        isrotating = false;    
        _grimanager.ReportPuzzleStopRotate();
        yield return null;
    }
}
