/*
 * Drives the player rightward at a constant horizontal rate. Vertical steering comes from the
 * keyboard axis or, when that is zero, from the active control scheme: swipes in Drag mode or held
 * up/down buttons in Buttons mode. Nothing moves until LookForFirstTouch, started by GameLive or
 * the tutorial's StartGame, sees a vertical key or a touch outside the UI and sets Moving. The
 * control scheme is reread from GameManager on enable, at Start and whenever the game unpauses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class PlayerMovement : Movement
{
    [SerializeField]
    private GameObject buttonControls;

    [SerializeField]
    private ButtonControl upButton;

    [SerializeField]
    private ButtonControl downButton;

    private enum Direction
    {
        Idle = 0,
        Up,
        Down,
        Right
    }

    [HideInInspector]
    public bool Boost;

    /// <summary>
    /// Start overwrites the serialized value with 0.25% of the screen height; a 1920-pixel-tall
    /// screen gives 4.8 pixels of vertical drag per frame before a swipe counts.
    /// </summary>
    [SerializeField]
    private float changeDirectionMin = 1f;

    /// <summary>
    /// Holds the touches that began off the UI; only those fingers, matched by fingerId, can steer.
    /// </summary>
    List<Touch> touches = new List<Touch>();

    Dictionary<Direction, Vector2> directionVectors = new Dictionary<Direction, Vector2>();

    private ControlScheme scheme;
    private Direction lastDirection;
    private Touch firstTouch;
    private Vector3 lastPosition;

    /// <summary>
    /// With Boost on, a speed of 4 and coffee_speed_multiplier at 1.5, the result is 6.
    /// </summary>
    private float moveSpeed {get {
            if(Boost) {
                return speed * StatsManager.GetSetting("coffee_speed_multiplier", 1.5f);
            }
            return speed;
        }
    }

    private void OnEnable()
    {
        GameEvents.OnPauseGame += onPauseGame;
        GameEvents.OnGameLive += gameStart;

        TutorialEvents.OnStartGame += startTutorial;

        setControlScheme();
    }

    /// <summary>
    /// Static events keep their handlers until they are removed, so each += in OnEnable is undone
    /// here.
    /// </summary>
    private void OnDisable()
    {
        GameEvents.OnPauseGame -= onPauseGame;
        GameEvents.OnGameLive -= gameStart;

        TutorialEvents.OnStartGame -= startTutorial;
    }

    private void Start()
    {
        setUpDirections();

        Input.simulateMouseWithTouches = false;
        
        setControlScheme();

        //set this here, once screen dims set
        changeDirectionMin = Screen.height * 0.0025f;
    }

	private void Update () {

        if(Moving) {
            // Raw keyboard input takes priority: touch or button input decides y only when the
            // axis reads zero.
            float y = Input.GetAxisRaw("Vertical");
            if(y == 0) {
                y = getPlayerDirection().y;
            }

            float x = 1f;
        
            move(new Vector2(x, y), moveSpeed);
        }   
	}

    private void onPauseGame(bool pause)
    {
        if(!pause) {
            setControlScheme();
        }
    }

    private void setControlScheme()
    {
        this.scheme = GameManager.ControlScheme;

        buttonControls.SetActive(scheme == ControlScheme.Buttons);
    }


    protected override void animateMovement(Vector2 movement)
    {
        Vector3 vectorMoving = (transform.position - lastPosition).normalized;

        lastPosition = transform.position;

        // Direction comes from the actual displacement since the last call, not from the requested
        // movement; pure leftward motion gives max(-1, 0) = 0, so Moving is set false.
        anim.SetBool("Moving", Mathf.Max(vectorMoving.x, Mathf.Abs(vectorMoving.y)) > 0);



        base.animateMovement(movement);
    }

    private void startTutorial()
    {
        StartCoroutine(LookForFirstTouch());
    }

    private void gameStart()
    {
        StartCoroutine(LookForFirstTouch());
    }

    

    private IEnumerator LookForFirstTouch()
    {
        // Checks once per frame, starting on the next frame, and restarts itself until Moving is
        // set.
        yield return null;
        if(Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0) {
            Moving = true;
        }
        if(!Moving && Input.touchCount > 0) {

            Touch touch = Input.GetTouch(0);
            if(!EventSystem.current.IsPointerOverGameObject(touch.fingerId)) {
                Moving = true;
                touches.Add(touch);
            }
        }

        if(!Moving) {
            StartCoroutine(LookForFirstTouch());
        }
    }

    private Vector2 getPlayerDirection()
    {
        Direction direction = Direction.Idle;

        // Any scheme other than Drag and Buttons stays Idle, giving zero vertical input.
        switch(scheme) {
            case ControlScheme.Drag:
                direction = dragInput();
                break;
            case ControlScheme.Buttons:
                direction = buttonInput();
                break;
        }
        return directionVectors[direction];
    }

    private Direction buttonInput()
    {
        if(upButton.Pressed) {
            return Direction.Up;
        }
        if(downButton.Pressed) {
            return Direction.Down;
        }
        return Direction.Idle;
    }

    private Direction dragInput()
    {
        // Starting from the last direction keeps a swipe's direction while the finger holds still;
        // a new or lifted touch resets it to Idle, and later touches in the same frame override
        // earlier ones.
        Direction direction = lastDirection;

        for(int i = 0; i < Input.touchCount; i++) {
            
            Touch touch = Input.GetTouch(i);

            if(!EventSystem.current.IsPointerOverGameObject(touch.fingerId)) {
                switch(touch.phase) {
                    case TouchPhase.Began:
                        touches.Add(touch);
                        direction = Direction.Idle;
                        break;
                    case TouchPhase.Canceled:
                    case TouchPhase.Ended:
                        // Touch is a struct copy, so stored entries are matched and removed by
                        // fingerId.
                        touches.RemoveAll(x => x.fingerId == touch.fingerId);
                        direction = Direction.Idle;
                        break;
                    case TouchPhase.Moved:
                        if(touches.Exists(x => x.fingerId == touch.fingerId)) {
                            if(Mathf.Abs(touch.deltaPosition.y) > changeDirectionMin) {
                                if(touch.deltaPosition.y > 0) {
                                    direction = Direction.Up;
                                } else {
                                    direction = Direction.Down;
                                }
                            }
                        }     
                        break;
                }
            }
        }
        lastDirection = direction;           
        return direction;
    }

    private void setUpDirections()
    {
        directionVectors.Add(Direction.Idle, new Vector2(0f, 0f));
        directionVectors.Add(Direction.Up, new Vector2(0f, 1f));
        directionVectors.Add(Direction.Down, new Vector2(0f, -1f));
        directionVectors.Add(Direction.Right, new Vector2(1f, 0f));
    }
}
