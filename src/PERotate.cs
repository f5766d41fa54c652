/*
 * Holds the aim as a position and an angle in radians, which GetDirection turns into a unit
 * vector. With the aim enabled, not paused, not blocked by UI and the left button held, Update
 * points the angle at the pointer. A pointer one unit straight above gives π/2 and direction (0,
 * 1). Restart and SetTarget move the aim and show it.
 */
using UnityEngine;

public class PERotate : MonoBehaviour
{
    public float startAngle;
    public bool enable = true;
    public bool pause;
    public bool uiIgnore;

    float _angle;

    public bool visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void Restart(Vector3 position)
    {
        transform.position = position;
        _angle = startAngle;
        visible = true;
    }

    public void SetTarget(PEBall ball)
    {
        transform.position = ball.transform.position;
        visible = true;
        enable = true;
    }

    public Vector2 GetDirection()
    {
        return new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle));
    }

    public void SetRandomAngle()
    {
        _angle = Random.Range(0, 2 * Mathf.PI);
    }

    void Update()
    {
        if (!enable || pause || uiIgnore || !Input.GetMouseButton(0)) return;
        var offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        _angle = Mathf.Atan2(offset.y, offset.x);
    }
}
