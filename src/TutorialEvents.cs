/*
 * Static hub for tutorial events: start and end, step advance, game start, target creation and
 * result, and enemy fire. Each raiser invokes its event only when a handler is attached.
 */
using UnityEngine;

public static class TutorialEvents {

    public static event TutorialStartAction OnTutorialStart;
    public delegate void TutorialStartAction();

    public static event TutorialEndAction OnTutorialEnd;
    public delegate void TutorialEndAction();

    public static event NextStepAction OnNextStep;
    public delegate void NextStepAction();

    /// <summary>
    /// PlayerMovement subscribes to StartGame and begins waiting for the first touch when it fires.
    /// </summary>
    public static event StartGameAction OnStartGame;
    public delegate void StartGameAction();

    public static event CreateTargetAction OnCreateTarget;
    /// <summary>
    /// CreateTarget passes which TutorialTargetType to make; creating the target is left to the
    /// handlers.
    /// </summary>
    public delegate void CreateTargetAction(TutorialTargetType type);

    public static event TargetResultAction OnTargetResult;
    /// <summary>
    /// TargetResult reports whether a target was hit as a single bool, so one handler covers both
    /// outcomes.
    /// </summary>
    public delegate void TargetResultAction(bool hit);

    public static event EnemyFireAction OnEnemyFire;
    public delegate void EnemyFireAction();

    public static void TutorialStart()
    {
        if (OnTutorialStart != null)
        {
            OnTutorialStart();
        }
    }

    public static void TutorialEnd()
    {
        if (OnTutorialEnd != null)
        {
            OnTutorialEnd();
        }
    }

    public static void NextStep()
    {
        if (OnNextStep != null)
        {
            OnNextStep();
        }
    }

    public static void StartGame()
    {
        if (OnStartGame != null)
        {
            OnStartGame();
        }
    }

    public static void CreateTarget(TutorialTargetType type)
    {
        if (OnCreateTarget != null)
        {
            OnCreateTarget(type);
        }
    }

    public static void TargetResult(bool hit)
    {
        if (OnTargetResult != null)
        {
            OnTargetResult(hit);
        }
    }

    public static void EnemyFire()
    {
        if(OnEnemyFire != null) {
            OnEnemyFire();
        }
    }
}
