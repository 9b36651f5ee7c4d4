/*
 * Classifies the stroke Brush recorded once the mouse button is released. Update adds the release
 * point, and Init drops consecutive duplicates and sets a flag for each segment direction. Check
 * maps the flag mix to a shape code on the current line's LineManager. LateUpdate runs after all
 * Updates in the frame, so the points and helper GameObjects are cleared only after classification
 * has read them. Check resets the flags so each stroke starts clean.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chain_Points : MonoBehaviour
{
   
    public List<Vector2> points = new List<Vector2>();
    public GameManager _gm;

    public bool _diagonalL;
    public bool _diagonalR;
    public bool _vertical;
    public bool _horizontal;
    public GameObject CurrentLineRender;
    private Brush _brush;
    private LineManager _line;

    void Start()
    {
        _brush = GetComponent<Brush>();   
    }

    void Update()
    {
           if (Input.GetMouseButtonUp(0))
           {
               Transform _newPoint = new GameObject().transform;
               _newPoint.position = _brush._mPos;

               points.Add(_newPoint.position);
               _brush.p.Add(_newPoint.gameObject);

               Init();
               Check();
            }
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            points.Clear();

            for(int i = 0; i < _brush.p.Count; i++)
            {
                Destroy(_brush.p[i]);
            }

            _brush.p.Clear();

        }
    }

    private void Init()
    {
        for (int i = 0; i < points.Count; i++)
        {          
            if (i + 1 == points.Count)  
            {    
                return;
            }

            // Removes one copy of the repeated value and rescans from the start by recursion,
            // since indices have shifted.
            if (points[i] == points[i + 1])
            {
                points.Remove(points[i + 1]);
                Init();
                return;
            }

            if (points.Count > 1)
            {        
                // Rising x with falling y, or falling x with rising y, sets _diagonalR; the
                // opposite pairs set _diagonalL. Equal rounded y sets _horizontal, and equal x
                // sets _vertical. Example: (0,1) to (1,0) sets _diagonalR.
                if(points[i].x < points[i + 1].x)
                {
                    if (points[i].y > points[i + 1].y)
                    {
                        _diagonalR = true;
                    }
                    else if (Mathf.Round(points[i].y) == Mathf.Round(points[i + 1].y))
                    {
                        _horizontal = true;
                    }
                    else if (points[i].y < points[i + 1].y)
                    {
                        _diagonalL = true;
                    }
                }
                else if (points[i].x > points[i + 1].x)
                {
                    if (points[i].y > points[i + 1].y)
                    {           
                        _diagonalL = true;
                    }
                    else if (Mathf.Round(points[i].y) == Mathf.Round(points[i + 1].y))
                    {
                        _horizontal = true;
                    }
                    else if (points[i].y < points[i + 1].y)
                    {
                        _diagonalR = true;
                    }                  
                }
                else if(points[i].x == points[i + 1].x)
                {
                   _vertical = true;  
                }
            }
        }
    }

    private void Check()
    {

        if (_line == null)
        {
            _line = CurrentLineRender.GetComponent<LineManager>();
        }

        // The first match wins: any right diagonal, or a left one without horizontal, gives V. So
        // Z is reached only with a left diagonal plus horizontal; then come I (vertical without
        // horizontal) and - (horizontal without vertical).
        if (_diagonalR || (_diagonalL && !_horizontal))
        {      
            _line._type = "V";
            _line.colorCur = true;
            CurrentLineRender = null;
            _line = null;
        }
        else if (_horizontal && (_diagonalL || _diagonalR))
        {
            _line._type = "Z";
            _line.colorCur = true;
            CurrentLineRender = null;
            _line = null;
        }
        else if (_vertical && !_horizontal)
        {     
            _line._type = "I";
            _line.colorCur = true;
            CurrentLineRender = null;
            _line = null;
        }
        else if (_horizontal && !_vertical)
        {
            _line._type = "-";
            _line.colorCur = true;
            CurrentLineRender = null;
            _line = null;
        }
        else
        {
            _line._type = "none";
            _line.colorCur = true;
            Debug.Log("none");
        }

        _diagonalL = _diagonalR = _horizontal = _vertical =  false;
    }

    public void KillMagic(string _type)
    {
        _gm.DamageEnemy(_type);
    }
}
