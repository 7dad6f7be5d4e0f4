/*
 * Projectile that flies right at the set speed until it touches an npc or Environment collider,
 * then stops. With an Animator, either expiry after timeToLive or a hit sets explode, and the
 * object is destroyed only when ExplodeOver is called; without one, it is destroyed after
 * timeToLive, or 0.1 seconds after a hit.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class Shot : Ammo
{

    [SerializeField]
    private float speed;

    [SerializeField]
    private float timeToLive = 1f;

    Rigidbody2D rb;

    Animator anim;

    private Collider2D col;

    bool hit = false;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        col = GetComponent<Collider2D>();

        if(anim != null) {
            StartCoroutine(DestroyShot());
        } else {
            Destroy(gameObject, timeToLive);
        }
    }

    IEnumerator DestroyShot()
    {
        yield return new WaitForSeconds(timeToLive);

        anim.SetBool("explode", true);
    }

    void Update()
    {
        if(!hit) {
            // Velocity is reapplied every frame until the hit, so physics contacts cannot slow the
            // shot.
            rb.velocity = Vector2.right * speed;
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        string tag = coll.gameObject.tag;
        if (IsHit(tag))
        {
                hitNpc();
        }
    }

    public bool IsHit(string tag)
    {
        if(tag == "npc" || tag == "Environment") {
            return true;
        }
        return false;
    }

    void hitNpc() {
        hit = true;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0f;
        if(anim != null) {
            anim.SetBool("explode", true);
        } else {
            Destroy(gameObject, 0.1f);
        }
        
    }

    public void ExplodeOver()
    {
        Destroy(gameObject);
    }
}
