/*
 * On its first collision, draws debug lines along each contact normal, then stops colliding with
 * that collider.
 */
using UnityEngine;
public class PEGhost : MonoBehaviour {
void OnCollisionEnter2D (Collision2D collision) {
    Color[] cs = {Color.red, Color.blue, Color.green};
    var i = 0;
    foreach(var collisionPoint in collision.contacts) {
        Debug.DrawLine(collisionPoint.point, collisionPoint.point - collisionPoint.normal*3, cs[i++], 100);
    }
    // Later contacts between these two colliders are ignored by the physics engine, so each
    // collider partner triggers this once.
    Physics2D.IgnoreCollision(collision.collider, GetComponent<Collider2D>());
}
}
