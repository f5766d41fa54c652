using UnityEngine;

public class PEBall : MonoBehaviour
{
    public int number;

    public void Remove()
    {
        // Without a parent the ball no longer counts as on the table.
        transform.SetParent(null);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        DestroyBody(0.2f, 0.0f);
    }

    public void DestroyBody(float duration, float delay)
    {
        LeanTween.delayedCall(delay, () => LeanTween.scale(gameObject, Vector3.zero, duration));
        Destroy(gameObject, delay + duration);
    }
}
