/*
 * Keeps the list of spare balls that PEGamePlay uses up after fouls and misses, always taking
 * index 0. The balls are spawned from a prefab as children and stacked in a column. CueBall
 * creates a separate cue ball that is not added to the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PELives : MonoBehaviour
{
    public GameObject ballPrefab;
    public float scale;
    public float offset;

    [SerializeField]
    public int count;
    List<PEBall> _lives = new List<PEBall>();

    public int Count
    {
        get
        {
            return _lives.Count;
        }
    }

    public PEBall this[int i]
    {
        get
        {
            return _lives[i];
        }
    }

    public void RemoveAt(int idx)
    {
        _lives.RemoveAt(idx);
    }


    void Awake()
    {
        // PEGamePlay.Restart clears and rebuilds this list again when the round starts.
        if (PlayerPrefs.GetInt("aaa") == 0)
        {
            Restart();
        }
        else
        {
            add();
        }
      
    }

    void Update()
    {
    }

    public void add()
    {
        ClearLives();
        CreateLives(3);
    }

    public void Restart()
    {
        ClearLives();
        CreateLives(1);
    }

    public void CreateLives(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            _lives.Add(CreateLive(i, scale, offset));
        }
    }

    public void ClearLives()
    {
        foreach (PEBall ball in _lives)
        {
            Destroy(ball.gameObject);
        }
        _lives.Clear();
    }

    private PEBall CreateLive(int idx, float s, float o)
    {
        GameObject go = Instantiate(ballPrefab, transform);
        go.transform.localScale = Vector3.one * s;

        // The step is one collider diameter scaled by s and o, pointing downward. For example, a
        // radius of 0.5 with s 0.6 and o 1.2 gives a step of -0.72, so the ball at idx 2 sits 1.44
        // below the parent.
        float value = go.GetComponent<CircleCollider2D>().radius * 2.0f * (-1.0f);
        float step = value * s * o;
        go.transform.position = transform.position + (new Vector3(0.0f, step) * idx);

        return go.GetComponent<PEBall>();
    }

    public PEBall CueBall(Vector3 position)
    {
        // With scale 1 and offset 0, the ball spawns at the parent and is then moved to the given
        // position.
        PEBall ball = CreateLive(0, 1.0f, 0.0f);
        ball.transform.position = position;
        ball.GetComponent<CircleCollider2D>().isTrigger = false;
        return ball;
    }
}
