/*
 * Moves a Rigidbody2D in a given direction at a given speed, and feeds the direction to an
 * ICharacterAnimation as MoveX and MoveY. Subclasses call or override move. Clearing Moving stops
 * both the body and the animation, and Death also sets the Dead flag.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(ICharacterAnimation))]
public class Movement : MonoBehaviour {
    public MovementType MovementType;
    [HideInInspector]
    public Vector2 LastDirection = new Vector2(0, 1);

    public float speed = 2.5f;
    [HideInInspector]
    private bool moving;
    public bool Moving {
		get {
			return moving;
		}
		set {
			moving = value;
			if(anim != null) {
				anim.SetBool("Moving", moving);
			}
			if(! moving) {
				// A zero movement leaves LastDirection untouched while zeroing velocity.
				move(Vector2.zero, 0);
			}
		}
	}
	protected Rigidbody2D rb;
	protected ICharacterAnimation anim;
	
	
	#region Monobehavior
    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<ICharacterAnimation>();
    }
	#endregion
	#region Movement management
    protected virtual void move(Vector2 movement, float speed) {
	    if(movement != Vector2.zero){
	      LastDirection = movement;
	    }

	    // The direction is not normalized here, so a direction of (1,1) at speed 2.5 gives a
	    // velocity of (2.5,2.5).
	    rb.velocity = movement * speed;
	    animateMovement(movement);
	}
    protected virtual void animateMovement(Vector2 movement)
    {
        if (anim != null)
        {
            anim.SetFloat("MoveX", movement.x);
            anim.SetFloat("MoveY", movement.y);
        }
        else if (movement != Vector2.zero)
        {
            // Without an animator the object is rotated around Z to face the movement; standing
            // still keeps the last facing.
            float angle = Mathf.Atan2(movement.y, movement.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
    public virtual void Death() {
        if (anim != null)
        {
            anim.SetBool("Moving", false);
            anim.SetBool("Dead", true);
        }
        Moving = false;
    }
	#endregion
}
