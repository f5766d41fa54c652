/*
 * Keeps the rack balls as children of this object. Restart clears them and puts one copy of
 * ballPrefab on each spot, numbered from 1.
 */
using UnityEngine;

public class PEBalls : MonoBehaviour
{
    public GameObject ballPrefab;
    public Transform[] spots;

    public int count
    {
        // Destroy takes effect at frame end, so straight after Restart this count still includes
        // the old balls.
        get { return transform.childCount; }
    }

    public void Restart()
    {
        foreach (Transform ball in transform)
        {
            Destroy(ball.gameObject);
        }
        for (var i = 0; i < spots.Length; i++)
        {
            var ball = Instantiate(ballPrefab, spots[i].position, Quaternion.identity, transform);
            ball.GetComponent<PEBall>().number = i + 1;
        }
    }
}
