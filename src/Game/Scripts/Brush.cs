/*
 * Records a held mouse stroke in two forms. For shape recognition it adds rounded world positions
 * to Chain_Points.points, one on press and one each time the movement switches to another diagonal
 * quadrant, and keeps an empty GameObject for each in p. For display it builds a LineRenderer that
 * gains a position on draw ticks and slowly shifts color. Update computes _speed and the positions
 * before DrawDir and PrimitiveDraw read them. Chain_Points adds the release point and clears both
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class Brush : MonoBehaviour
{
    public Vector3 _mPos;
    public Vector3 _startPos;
    public Vector3 _vPos;
    public List<GameObject> p = new List<GameObject>();
    public Material _lineMaterial;

    private Vector3 _speed;
    private Vector3 _lastPosSpeed;
    private LineRenderer _primitiveBrush;
    private Color[] _colors = { Color.red, Color.green, Color.cyan, Color.blue, Color.yellow };
    private GameObject obj;
    private Camera mainCam;
    private Chain_Points _cPoints;
    private int _stillPoint;
    private float TimerDraw;
    private int _lineIndex;
    private float TimeColor;
    private int _number;
    /// <summary>
    /// Which diagonal recorded the last point: 0 right-up, 1 right-down, 2 left-up, 3 left-down.
    /// Only one is true at a time, so a new point is added only when the quadrant changes.
    /// </summary>
    private bool[] dir = new bool[4];

    void Start()
    {
        mainCam = Camera.main;
        _cPoints = GetComponent<Chain_Points>();

    }

    void Update()
    {
        // Cursor velocity in world units per second since the previous frame; it is zero when the
        // cursor has not moved, which makes DrawDir and PrimitiveDraw skip the frame.
        _speed = (mainCam.ScreenToWorldPoint(Input.mousePosition) - _lastPosSpeed) / Time.deltaTime;
        _lastPosSpeed = mainCam.ScreenToWorldPoint(Input.mousePosition);
        // Grid-snapped cursor position, e.g. (2.4, -0.6) becomes (2, -1), used for recognition
        // points; _vPos keeps the exact position for the drawn line.
        _mPos = new Vector2(Mathf.Round(mainCam.ScreenToWorldPoint(Input.mousePosition).x), Mathf.Round(mainCam.ScreenToWorldPoint(Input.mousePosition).y));
        _vPos = new Vector2(mainCam.ScreenToWorldPoint(Input.mousePosition).x, mainCam.ScreenToWorldPoint(Input.mousePosition).y);
        
        if (Input.GetMouseButtonDown(0))
        {    
            Transform _newPoint = new GameObject().transform;
            _newPoint.position = _mPos;

            _cPoints.points.Add(_newPoint.position);
            p.Add(_newPoint.gameObject);

        }

        if (Input.GetMouseButton(0))
        {
            DrawDir();
        }

        // When TimerDraw reaches zero it is reset to 0.005 before PrimitiveDraw runs, so that
        // frame draws nothing. With normal frame times, one frame subtracts more than 0.005 and
        // the next resets it, so the line grows about every other frame.
        if (TimerDraw > 0)
        {
            TimerDraw -= Time.deltaTime;
        }
        else
        {
            TimerDraw = 0.005f;
        }

        PrimitiveDraw();
    }
    private void DrawDir()
    {
         if (_speed == Vector3.zero) return;

        // Motion with zero x or zero y matches no branch, so purely horizontal or vertical
        // movement adds no point here.
        if (_speed.x > 0)
        {         
            if (_speed.y > 0 && !dir[0])
            {
                Transform _newPoint = new GameObject().transform;
                _newPoint.position = _mPos;

                _cPoints.points.Add(_newPoint.position);
                p.Add(_newPoint.gameObject);
                dir[0] = true;
                dir[1] = false;
                dir[2] = false;
                dir[3] = false;
            }
            else if (_speed.y < 0 && !dir[1])
            {
                Transform _newPoint = new GameObject().transform;
                _newPoint.position = _mPos;

                _cPoints.points.Add(_newPoint.position);
                p.Add(_newPoint.gameObject);
                dir[0] = false;
                dir[1] = true;
                dir[2] = false;
                dir[3] = false;
            }
        }
        else if (_speed.x < 0)
        {
            if (_speed.y > 0 && !dir[2])
            {
                Transform _newPoint = new GameObject().transform;
                _newPoint.position = _mPos;

                _cPoints.points.Add(_newPoint.position);
                p.Add(_newPoint.gameObject);
                dir[0] = false;
                dir[1] = false;
                dir[2] = true;
                dir[3] = false;
            }
            else if (_speed.y < 0 && !dir[3])
            {
                Transform _newPoint = new GameObject().transform;
                _newPoint.position = _mPos;

                _cPoints.points.Add(_newPoint.position);
                p.Add(_newPoint.gameObject);
                dir[0] = false;
                dir[1] = false;
                dir[2] = false;
                dir[3] = true;
            }
        }   
    }
    private void Paint()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Transform newObj = new GameObject().transform;
        }
        else if (Input.GetMouseButton(0))
        {
            if (speedMouse() == Vector2.zero)
            {
                if (_stillPoint == 0)
                {
                    Transform newObj = new GameObject().transform;
                    newObj.position = mainCam.ScreenToWorldPoint(Input.mousePosition);
                    _stillPoint = 1;
                }
            }
            else
            {
                Debug.Log("no zero");
                _stillPoint = 0;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
        }
    }
    private Vector2 speedMouse()
    {
        Vector3 s = (mainCam.ScreenToWorldPoint(Input.mousePosition) - _lastPosSpeed) / Time.deltaTime;
        _lastPosSpeed = mainCam.ScreenToWorldPoint(Input.mousePosition);

        return s;
    }

    private void PrimitiveDraw()
    {
        if (Input.GetMouseButton(0))
        {
            // The first held frame creates the line with a LineManager, puts positions 0 and 1 at
            // the cursor, and hands the object to Chain_Points as the line to classify on release.
            if (_primitiveBrush == null)
            {
                _primitiveBrush = new GameObject().AddComponent<LineRenderer>();
                _primitiveBrush.gameObject.AddComponent<LineManager>();
                _primitiveBrush.sortingOrder = 11;
                _primitiveBrush.material = _lineMaterial;
                _primitiveBrush.useWorldSpace = false;
                _primitiveBrush.SetPosition(0, _vPos);
                _primitiveBrush.SetPosition(1, _vPos);
                _primitiveBrush.startWidth = 0.3f;
                _primitiveBrush.endWidth = 0.3f;
                _primitiveBrush.numCapVertices = 10;
                _cPoints.CurrentLineRender = _primitiveBrush.gameObject;
            }
           else if (TimerDraw <= 0)
            {        
                // Steps the color toward a palette entry that RandomNumber changes only every 0.5
                // s, giving a gradual drift. This runs before the speed check, so the color shifts
                // even while the cursor is still.
                _primitiveBrush.material.color = Color.Lerp(_primitiveBrush.material.color, _colors[RandomNumber(0, _colors.Length, 0.5f)],  Time.deltaTime * 2.5f);

                if (_speed == Vector3.zero) return;

                // Index 1 reuses the two starting positions. From 2 on, the count grows to
                // _lineIndex + 1 so the new index is valid; e.g. index 2 needs three positions.
                _lineIndex++;
                if (_lineIndex > 1)
                {
                    _primitiveBrush.numPositions = _lineIndex + 1;
                }

                _primitiveBrush.SetPosition(_lineIndex, _vPos);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Dropping the reference makes the next press build a new line; the finished one stays
            // in the scene.
            _primitiveBrush = null;
            _lineIndex = 0;
        }                  
    }
    /// <summary>
    /// Returns the same index until _delay seconds pass, then draws a new one. The int Random.Range
    /// excludes _max, so passing the palette length stays in bounds.
    /// </summary>
    private int RandomNumber(int _min, int _max, float _delay)
    {        
        if (TimeColor <= 0)
        {
            TimeColor = _delay;
            _number = Random.Range(_min, _max);

            return _number;
        }
        else
        {
            TimeColor -= Time.deltaTime;

            return _number;
        }
    }
}
