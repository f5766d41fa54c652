/*
 * Runs one round of a 2D pool game. After each shot it waits until every ball and cue ball body is
 * asleep, then decides whether the round is a foul, a miss, a win or the next turn. The
 * enableBoard setter is the hub of this logic. Turning it off starts the sleep-check coroutine,
 * and the coroutine turns it back on through label callbacks, which is when foul and miss handling
 * runs. Pocket events feed the score and the foul flag. Fouls and misses use up spare balls from
 * PELives, and the round ends when none are left.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PEGamePlay : MonoBehaviour
{
    private PEBall _currBall;
    private PEBall _tempBall;

    public PELives lives;
    public PEBalls balls;
    public PERotate rotate;
    public Transform pockets;
    public float lifeBallSpeed;
    public PEPocketLabels labels;

    public PEGameOver gameOver;
    public PEGameHud gameHud;
    public Transform startPosition;

    private bool _missed;
    private bool _fouled;
    private bool _gameOver;

    private bool _coroutineRunning;
    private IEnumerator _coroutine;

    private int _pottedCount;
    private int _shotCount;

    private bool _enableBoard;
    public bool enableBoard
    {
        set
        {
            // Repeated assignments and any change after game over are ignored. This is why
            // GameOver clears the board before it sets _gameOver, and why Restart clears _gameOver
            // before it enables the board.
            if (value == _enableBoard) return;
            if (_gameOver) return;
           
            
            _enableBoard = value;
            // Each switch decides the miss from the pots counted since the previous switch, then
            // resets that count. For example, if nothing is potted between CueForce turning the
            // board off and the coroutine turning it back on, _missed becomes true.
            _missed = _pottedCount == 0;
            _pottedCount = 0;
            


            if (value)
            {
                // A foul takes priority over a miss. A miss is only punished after more than one
                // shot, so an empty first shot is never punished.
                if (_fouled)
                {
                    Fouled();
                    return;
                }
                if (_missed)
                {
                    if (_shotCount > 1)
                    {
                        Missed();
                        return;
                    }
                }
                rotate.SetTarget(_currBall);
            }
            else
            {
               
                // The handle is kept so that StopAllCoroutine can stop this check when the round
                // restarts.
                _coroutine = CheckIsAllBallsSleeping();
                StartCoroutine(_coroutine);
            }
        }
        get { return _enableBoard; }
    }

    void Awake()
    {
       
    }

    void Start()
    {
        Restart();
    }

    void OnEnable()
    {
        SubscribeToPockets();
    }

    void OnDisable()
    {
        UnsubscribeToPockets();
    }

    public void CueForce(float value)
    {
        rotate.visible = false;
        _shotCount++;
        Rigidbody2D rb = _currBall.GetComponent<Rigidbody2D>();
        // The speed equals value in the aimed direction, because the direction is normalized
        // first.
        rb.velocity = rotate.GetDirection().normalized * value;
        enableBoard = false;
        PESoundManager.instance.Play("hit_1");
    }

    public void Missed()
    {
        // No spare balls left ends the round as a loss. Otherwise a spare ball replaces the cue
        // ball.
        if (lives.Count == 0) GameOver();
        else
        {
            OnMiss();
        }
    }

    public void Fouled()
    {
        if (lives.Count == 0) GameOver();
        else
        {
            OnFoul();
        }
    }

    public void GameOver(bool isWin = false)
    {
        rotate.enable = false;
        enableBoard = false;
        _gameOver = true;
        gameOver.Appear(isWin, 1f);
    }

    public void GameCompleted()
    {//胜利
        GameOver(true);
    }

    public void Restart()
    {
       
        // A cue ball that is still moving into place is also destroyed, so no ball from the old
        // round remains.
        if (_currBall != null) Destroy(_currBall.gameObject);
       
        
        if (_tempBall != null) Destroy(_tempBall.gameObject);
       
        StopAllCoroutine();
        balls.Restart();
        gameHud.Restart();
        // A value of 1 gives one spare ball, and any other value, including an unset key, gives
        // three.
        if (PlayerPrefs.GetInt("aaa") == 1){
            Debug.Log("正常开局");
            lives.Restart();
        }
        else
        {
            Debug.Log("开局加道具");
            lives.add();
        }
        
        labels.Restart();
        rotate.Restart(startPosition.position);
        _currBall = lives.CueBall(startPosition.position);

        // The flags are reset before enableBoard is set to true, because the setter returns early
        // while _gameOver is true.
        _gameOver = false;
        _pottedCount = 0;
        _shotCount = 0;
        _missed = false;
        _fouled = false;

        rotate.enable = true;
        enableBoard = true;
    }

    private void StopAllCoroutine()
    {
        // StopCoroutine is only called while the check is marked as running.
        if (_coroutineRunning)
        {
            _coroutineRunning = false;
            StopCoroutine(_coroutine);
        }
        _coroutine = null;
    }

    private void OnFoul(bool withAnimation = true)
    {
  
        _fouled = false;
        // The spare ball is removed from the list right away, but it stays alive and is tracked in
        // _tempBall until the tween callback makes it the cue ball.
        _tempBall = lives[0];

        AnimateCueBallTo(_tempBall, startPosition.position, () =>
        {
            UpdateCurrBall(_tempBall);
            _tempBall = null;
        });
        PESoundManager.instance.Play("foul");
        lives.RemoveAt(0);
    }

    private void OnMiss(bool withAnimation = true)
    {
      
        _missed = false;
        _tempBall = lives[0];

        Vector3 startAt = startPosition.position;

        // After a miss, the new ball goes to where the old cue ball stopped rather than to the
        // start position.
        if (_currBall != null)
        {
            startAt = _currBall.transform.position;
            _currBall.DestroyBody(0.2f, 0.0f);
        }
      

        AnimateCueBallTo(_tempBall, startAt, () =>
        {
            UpdateCurrBall(_tempBall);
            _tempBall = null;
        });
        PESoundManager.instance.Play("foul");
        lives.RemoveAt(0);
    }

    private void AnimateCueBallTo(PEBall ball, Vector3 destination, Action callback)
    {
        // For example, a distance of 3 at a lifeBallSpeed of 6 gives a 0.5 second move.
        float duration = CalculateDuration(ball.transform.position, destination, lifeBallSpeed);
        LTSeq s = LeanTween.sequence();
        s.append(LeanTween.move(ball.gameObject, destination, duration).setEaseInOutCubic());
        // The ball grows back to unit scale after the move, and the callback runs only once both
        // tweens have finished.
        s.append(LeanTween.scale(ball.gameObject, Vector3.one, 0.2f).setEaseInOutCubic());
        s.append(callback);
    }

    private IEnumerator CheckIsAllBallsSleeping()
    {
        // The bodies are collected once, so entries destroyed while the check waits are skipped by
        // the null test.
        Rigidbody2D[] rigidbodies = FindObjectsOfType(typeof(Rigidbody2D)) as Rigidbody2D[];
        bool sleeping = false;
        _coroutineRunning = true;

        LayerMask layerMask = (1 << LayerMask.NameToLayer("Ball") | 1 << LayerMask.NameToLayer("CueBall"));
        while (!sleeping)
        {
            sleeping = true;
            for (int i = 0; i < rigidbodies.Length; ++i)
            {
                Rigidbody2D rb = rigidbodies[i];
                if (rb == null) continue;

                LayerMask layer = (1 << rb.gameObject.layer);
                // Only bodies on the Ball or CueBall layers are checked. A body that is awake
                // makes the loop yield one frame and then rescan from the start.
                if ((layerMask.value & layer.value) != layer.value) continue;

                if (!rb.IsSleeping())
                {
                    sleeping = false;
                    yield return null;
                    break;
                }
            }
        }

        rotate.SetRandomAngle();

        if (_fouled || _pottedCount == 0)
        {
            if (lives.Count == 0)
            {
                GameOver();
                _coroutineRunning = false;
                yield break;
            }
        }

        // Potting a ball, or taking the first shot, continues the turn. When the table is empty,
        // the round counts as a win if spare balls remain or the cue ball still has a parent.
        if (_pottedCount > 0 || _shotCount == 1)
        {
            if (balls.count == 0)
            {
                if (lives.Count > 0 || (lives.Count == 0 && _currBall.transform.parent != null))
                {
                    GameCompleted();
                    _coroutineRunning = false;
                    yield break;
                }
            }

            labels.Action(_shotCount, () => { enableBoard = true; });
        }
        else
        {
            labels.AppearLine(() => { enableBoard = true; });
        }
        _coroutineRunning = false;
    }

    public float CalculateDuration(Vector3 start, Vector3 end, float speed)
    {
        float distance = Vector3.Distance(start, end);
        return distance / speed;
    }

    public void PottedBall(PEPocket sender, PEBall ball)
    {
        if (ball == _currBall)
        {
            _fouled = true;
        }
        else
        {
            int multiplier = labels.ScoreForPocketInt(sender.transform);
            // The first shot always scores 10 per ball number. Later shots use the pocket's
            // multiplier. For example, shot 3 into a pocket worth 4 with ball 7 adds 28.
            int score = (_shotCount <= 1) ? 10 : multiplier;
            _pottedCount += 1;
            gameHud.score += (score * ball.number);
        }
    }

    private void SubscribeToPockets()
    {
        foreach (Transform child in pockets)
        {
            PEPocket pocket = child.GetComponent<PEPocket>();
            // Subscribing here and unsubscribing in OnDisable keeps one handler per pocket. Every
            // child of pockets must have a PEPocket.
            pocket.pottedBall += PottedBall;
        }
    }

    private void UnsubscribeToPockets()
    {
        foreach (Transform child in pockets)
        {
            PEPocket pocket = child.GetComponent<PEPocket>();
            pocket.pottedBall -= PottedBall;
        }
    }

    private void UpdateCurrBall(PEBall ball)
    {
        this._currBall = ball;
        // The collider is made solid again so that the replacement ball collides as the cue ball.
        this._currBall.GetComponent<CircleCollider2D>().isTrigger = false;
        rotate.SetTarget(this._currBall);
    }
}
